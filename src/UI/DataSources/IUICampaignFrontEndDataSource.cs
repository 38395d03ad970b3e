/*
 * Campaign menu data source. It lists missions into a collection the caller supplies, selects a
 * mission by map Suid, holds a settable Difficulty, and reports changes through four events. Save
 * checks take the mission plus a difficulty given as a string, and GetDifficultyString turns a
 * Difficulty into a string. Calls keyed by act number cover background and transition videos,
 * while the transition read flags are fetched as a collection and set one act at a time.
 */
namespace Game.Common.UI.DataSources
{
    using Constants;
    using DataHooks;
    using Carbon.Attributes;
    using Carbon.Core.Collections;

    public delegate void SelectedMissionChanged();

    public interface IUICampaignFrontEndDataSource : IUIDataSource
    {
        event MissionsChanged OnMissionsChanged;
        event MissionSelected OnMissionSelected;
        event CampaignDifficultyChanged OnDifficultyChanged;
        event MissionSaveStatusChanged OnMissionSaveStatusChanged;

        void GetAllMissions(Collection<ICampaignMission> missions);
        int GetMaxActProgress( bool getMaxAct );
        void SetMissionStartData(ICampaignMission mission, bool useSave );
        bool GetMissionHasSave( ICampaignMission mission, string difficulty );
        Carbon.Online.GameResultRewardAttributes GetMissionRewardAttributes( int missionIndex );

        void SelectMission(Suid map);
        Difficulty Difficulty { get; set; }
        string GetDifficultyString(Difficulty difficulty);
        void ExitCampaign();

        void UpdateTheCheckpointData(Difficulty difficulty);
        Collection<bool> GetTransitionVideoRead();
        void SetTransitionVideoRead(int actRead);
        bool TransitionVideoEnable();
        Carbon.Attributes.StreamableAssetDescriptor GetBackgroundVideo(int actNum);
        Carbon.Attributes.StreamableAssetDescriptor GetTransitionVideo(int actNum);
    }
}
