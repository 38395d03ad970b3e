/*
 * Base for the front-end data source that drives mode changes. Derived classes report whether
 * co-op, mods and multiplayer are available, supply default match settings, and enter or leave
 * campaign, replay, mod, multiplayer and gameplay modes. Phase transitions and front-end resets
 * reach the UI through two events raised by the protected Notify methods, and each is skipped when
 * nobody listens.
 */
using Carbon.Core.AppFlow;
using Carbon.Simulation.Data;
using Game.Common.UI.DataSources;
using Game.Common.Constants;

namespace Game.Common.UI
{
    public abstract class UIFrontEndDataSourceBase : UIDataSourceBase, Game.Common.UI.DataSources.IUIFrontEndDataSource
    {
        public event ApplicationPhaseChanged OnApplicationPhaseChanged;
        public event ApplicationFEReset OnApplicationFEReset;

        /// <summary>
        /// Both the old and the new phase are passed, so a listener can react to one specific
        /// transition rather than only to the phase that is now current.
        /// </summary>
        protected void NotifyApplicationPhaseChanged(ApplicationPhase oldPhase, ApplicationPhase newPhase)
        {
            if (OnApplicationPhaseChanged != null)
            {
                OnApplicationPhaseChanged(oldPhase, newPhase);
            }
        }

        protected void NotifyApplicationFEReset(ApplicationFEResetReason resetReason)
        {
            if (OnApplicationFEReset != null)
            {
                OnApplicationFEReset(resetReason);
            }
        }

        public abstract bool IsCoopAvailable { get; }
        public abstract bool IsModBrowserAvailable { get; }
        public abstract bool IsMultiplayerAvailable { get; }
        public abstract bool CanChangeMode { get; }
        public abstract string GameModeID { get; }

        public abstract GameModeDefinitionAttribute GetCurrentGameModeAttribute();
        public abstract bool GetAllowBotsDefaultValue();
        public abstract bool GetShowFriendlyCommandersDefaultValue();
        public abstract bool GetShowEnemyCommandersDefaultValue();
        public abstract bool GetShowObjectivesDefaultValue();
        public abstract Difficulty GetDifficultyDefaultValue();
        public abstract IApplicationLayer GetApplicationLayerForPhase(ApplicationPhase phase);
        public abstract bool IsTopApplicationLayer(IApplicationLayer layer);
        public abstract void EnterCampaignMode();
        public abstract void EnterReplayMode(string replayFileName, bool isLoadReplayFromLocalFile = false);
        public abstract void DownloadReplay(string replayFileName);
        public abstract void EnterModMode();
        public abstract void EnterMultiplayerMode(string multiplayerModeID, string searchPlaylist);
        public abstract void EnterGameplayMode();
        public abstract void ExitMode();
        /// <summary>
        /// ResetFE takes the same reason type that NotifyApplicationFEReset sends, so a derived
        /// reset can pass its reason straight through to listeners.
        /// </summary>
        public abstract void ResetFE(ApplicationFEResetReason resetReason);
        public abstract ApplicationPhase GetCurrentApplicationPhase();
    }
}
