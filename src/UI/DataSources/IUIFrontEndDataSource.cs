/*
 * Front-end flow control. The Enter methods start campaign, replay, mod, multiplayer or gameplay
 * mode, ExitMode leaves the current mode, and ResetFE takes the same ApplicationFEResetReason that
 * OnApplicationFEReset handlers receive. The phase calls map an ApplicationPhase to its
 * IApplicationLayer and test whether a given layer is the top one. The DefaultValue getters supply
 * starting values for bots, commander visibility, objectives and difficulty.
 */
namespace Game.Common.UI.DataSources
{
    using Constants;
    using DataHooks;
    using Carbon.Core.AppFlow;
    using Carbon.Simulation.Data;

    public interface IUIFrontEndDataSource : IUIDataSource
    {
        event ApplicationPhaseChanged OnApplicationPhaseChanged;
        event ApplicationFEReset OnApplicationFEReset;

        bool IsCoopAvailable { get; }
        bool IsModBrowserAvailable { get; }
        bool IsMultiplayerAvailable { get; }

        IApplicationLayer GetApplicationLayerForPhase(ApplicationPhase phase);
        bool IsTopApplicationLayer(IApplicationLayer layer);
        
        bool CanChangeMode { get; }
        string GameModeID { get; }

        GameModeDefinitionAttribute GetCurrentGameModeAttribute();

        bool GetAllowBotsDefaultValue();
        bool GetShowFriendlyCommandersDefaultValue();
        bool GetShowEnemyCommandersDefaultValue();
        bool GetShowObjectivesDefaultValue();
        Difficulty GetDifficultyDefaultValue();

        void EnterCampaignMode();
        void EnterReplayMode(string replayFileName, bool isLoadReplayFromLocalFile = false);
        void DownloadReplay(string replayFileName);
        void EnterModMode();
        void EnterMultiplayerMode(string gameModeID, string searchPlaylist);
        void EnterGameplayMode();

        void ExitMode();
        void ResetFE(ApplicationFEResetReason resetReason);
        ApplicationPhase GetCurrentApplicationPhase();
    }
}
