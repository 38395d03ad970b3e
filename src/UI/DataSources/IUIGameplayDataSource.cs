/*
 * In-game data for the UI: the win condition, outcome, result and quest progress of the current
 * game, plus three events for results posting, lifetime stage and loading state.
 */
namespace Game.Common.UI.DataSources
{
    using Constants;
    using Carbon.Core.Collections;
    using Carbon.Online.Quest;
    using Carbon.Simulation;
    using Carbon.Simulation.Data;
    using Carbon.Core.Pipeline;

    public interface IUIGameplayDataSource : IUIDataSource
    {
        event GameResultsPosted OnGameResultsPosted;
        event GameLifetimeStageChanged OnGameLifetimeStageChanged;
        event GameLoadingStateChanged OnGameLoadingStateChanged;

        GameplayWinCondition WinCondition { get; }
        GameplayOutcome Outcome { get; }
        IGameResult Result { get; }
        Collection<QuestProgressUpdate> QuestProgression { get; }
        GameAttributes GameAttributes { get; }
        GameModeConfigLookupAttribute GameModeConfigLookupAttributes { get; }
        int GraphicsDiaplayExpectSpan { get; }

        /// <summary>
        /// Returns the loading state through four out values: the level, player and asset progress
        /// as floats, and a message. A bool result comes back alongside them.
        /// </summary>
        bool GetGameLoadingStatus(out LevelMetadataInfo level, out float playerLoading, out float assetLoading, out string message);
        /// <summary>
        /// Works out an outcome for a given result and player network ID, whereas the Outcome
        /// property takes no player.
        /// </summary>
        GameplayOutcome GetGameplayOutcome(IGameResult result, string playerNetworkID);
    }
}
