/*
 * Base for the in-game data source: derived classes expose the win condition, outcome, game
 * attributes, result and quest progress, along with loading status and an outcome lookup. Unlike
 * the other bases here, its three Notify methods are public, so code outside the class hierarchy
 * can raise game results, loading-state changes and lifetime-stage changes.
 */
using Carbon.Online;
using Carbon.Simulation;
using Carbon.Simulation.Data;
using Game.Common.Constants;
using Carbon.Core.Collections;
using Carbon.Core.Pipeline;
using Carbon.Online.Quest;

namespace Game.Common.UI
{
    public abstract class UIGameplayDataSourceBase : UIDataSourceBase, Game.Common.UI.DataSources.IUIGameplayDataSource
    {
        public event Game.Common.UI.DataSources.GameResultsPosted OnGameResultsPosted;
        public event Game.Common.UI.DataSources.GameLifetimeStageChanged OnGameLifetimeStageChanged;
        public event Game.Common.UI.DataSources.GameLoadingStateChanged OnGameLoadingStateChanged;

        public void NotifyResult()
        {
            if (OnGameResultsPosted != null)
            {
                // The event carries whatever the abstract Result and QuestProgression return at
                // this moment, so the derived class must have them set before NotifyResult is
                // called.
                OnGameResultsPosted(Result, QuestProgression);
            }
        }

        public void NotifyGameLoadingStateChanged(bool isLoading)
        {
            if (OnGameLoadingStateChanged != null)
            {
                OnGameLoadingStateChanged(isLoading);
            }
        }

        public void NotifyGameStageChanged(GameLifetimeStage oldStage, GameLifetimeStage newStage)
        {
            if (OnGameLifetimeStageChanged != null)
            {
                OnGameLifetimeStageChanged(oldStage, newStage);
            }
        }

        public abstract GameplayWinCondition WinCondition { get; protected set; }
        public abstract GameplayOutcome Outcome { get; }
        public abstract GameAttributes GameAttributes { get; protected set; }
        public abstract IGameResult Result { get; }
        public abstract Collection<QuestProgressUpdate> QuestProgression { get; }
        public abstract GameModeConfigLookupAttribute GameModeConfigLookupAttributes { get; }


        public abstract int GraphicsDiaplayExpectSpan { get; }

        public abstract bool GetGameLoadingStatus(out LevelMetadataInfo level, out float playerLoading, out float assetLoading, out string message);
        /// <summary>
        /// Works from a given result and player network ID, whereas the Outcome property takes no
        /// inputs.
        /// </summary>
        public abstract GameplayOutcome GetGameplayOutcome(IGameResult result, string playerNetworkID);
    }
}
