/*
 * Base for the campaign front-end data source: it holds four events for mission lists, mission
 * selection, difficulty and save status, and leaves mission data, videos, checkpoints and
 * difficulty handling to a derived class. The derived class calls the protected Notify methods
 * when its state changes, and SelectMission is the one public entry that raises an event directly.
 * A save-status change is always followed by a missions-changed notice.
 */
using Carbon.Attributes;
using Carbon.Core.Collections;
using Game.Common.Constants;
using Game.Common.UI.DataHooks;
using Carbon.Online;

namespace Game.Common.UI
{
    public abstract class UICampaignFrontEndDataSourceBase : UIDataSourceBase, Game.Common.UI.DataSources.IUICampaignFrontEndDataSource
    {
        public event Game.Common.UI.DataSources.MissionsChanged OnMissionsChanged;
        public event Game.Common.UI.DataSources.MissionSelected OnMissionSelected;
        public event Game.Common.UI.DataSources.CampaignDifficultyChanged OnDifficultyChanged;
        public event Game.Common.UI.DataSources.MissionSaveStatusChanged OnMissionSaveStatusChanged;

        public void SelectMission(Suid mission)
        {
            // Selection only raises OnMissionSelected and stores nothing here, so any record of
            // the chosen mission lives with the listeners or the derived class.
            NotifyMissionSelected(mission);
        }

        protected void NotifyMissionsChanged()
        {
            if (OnMissionsChanged != null)
            {
                OnMissionsChanged();
            }
        }

        protected void NotifyMissionSelected(Suid mission)
        {
            if (OnMissionSelected != null)
            {
                OnMissionSelected(mission);
            }
        }

        protected void NotifyCampaignDifficultyChanged(Difficulty difficulty)
        {
            OnDifficultyChanged?.Invoke(difficulty);
        }

        protected void NotifyMissionSaveStatusChanged(Suid mission, string difficulty)
        {
            // The save-status event goes first, then OnMissionsChanged. This order means a view
            // that subscribed only to the list event still refreshes after a save status changes.
            OnMissionSaveStatusChanged?.Invoke(mission, difficulty);
            NotifyMissionsChanged();
        }

        public abstract void GetAllMissions(Collection<ICampaignMission> missions);
        public abstract int GetMaxActProgress(bool getMaxAct);
        public abstract void SetMissionStartData(ICampaignMission mission, bool useSave);
        public abstract void ExitCampaign();
        public abstract bool GetMissionHasSave(ICampaignMission mission, string difficulty);
        public abstract GameResultRewardAttributes GetMissionRewardAttributes(int missionIndex);
        public abstract Collection<bool> GetTransitionVideoRead();
        public abstract void SetTransitionVideoRead(int actRead);
        public abstract bool TransitionVideoEnable();
        public abstract StreamableAssetDescriptor GetBackgroundVideo(int actNum);
        public abstract StreamableAssetDescriptor GetTransitionVideo(int actNum);

        public abstract Difficulty Difficulty { get; set; }

        public abstract string GetDifficultyString(Difficulty difficulty);

        public abstract void UpdateTheCheckpointData(Difficulty difficulty);
    }
}
