/*
 * Announces the start of a mission with its game mode ID, mission GUID, campaign difficulty level
 * and campaign mission Suid. GetEvent fills an instance from Reserve. The constructor and
 * OnEventReleased set the same empty values, so a fresh instance and a released one read alike.
 */
using Carbon.Attributes;
using Carbon.Core.Events;

namespace Game.Common
{
    public class MissionStartEvent : SynchronousEvent<MissionStartEvent>
    {
        public string GameModeID { get; private set; }

        public string GUIDMission { get; private set; }

        public string CampaignDifficultyLevel { get; private set; }

        public Suid CampaignMissionSuid { get; private set; }

        [System.Obsolete("Parameterless constructor required for singleton; not intended for use from code.")]
        public MissionStartEvent() : base()
        {
            GameModeID = string.Empty;
            GUIDMission = string.Empty;
            CampaignDifficultyLevel = string.Empty;
            CampaignMissionSuid = Suid.Empty;
        }

        public static MissionStartEvent GetEvent(string gameModeID, string missionGUID, string campaignDifficultyLevel, Suid campaignMissionSuid)
        {
            var evt = Reserve();
            // Strings are stored as passed, so a null argument stays null until release puts
            // string.Empty back.
            evt.GameModeID = gameModeID;
            evt.GUIDMission = missionGUID;
            evt.CampaignDifficultyLevel = campaignDifficultyLevel;
            evt.CampaignMissionSuid = campaignMissionSuid;
            return evt;
        }

        protected override void OnEventReleased()
        {
            GameModeID = string.Empty;
            GUIDMission = string.Empty;
            CampaignDifficultyLevel = string.Empty;
            CampaignMissionSuid = Suid.Empty;
        }
    }
}
