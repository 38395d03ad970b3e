/*
 * Builds a campaign game result and works out, from the campaign's full mission list, whether the
 * played level has a following mission and whether that mission is unlocked. The list is fetched
 * into a static scratchpad that every instance shares. The constructor clears it before returning,
 * so each construction starts from an empty list.
 */
using System.Collections.Generic;

namespace Game.Common
{
    using UI;
    using UI.DataHooks;
    using Carbon.Attributes;

    public class CampaignResult : GameResult, ICampaignResult
    {
        private const int kExpectedMaxMissions = 20;

        /// <summary>
        /// Shared by all instances. kExpectedMaxMissions only sets the initial capacity, not a
        /// limit.
        /// </summary>
        private static Carbon.Core.Collections.Collection<ICampaignMission> sMissionScratchpad = new Carbon.Core.Collections.Collection<ICampaignMission>(kExpectedMaxMissions);

        public bool NextMissionUnlocked { get; private set; }
        public bool HasNextMission { get; private set; }

        public CampaignResult(string modeVariant, string subModeVariant, string levelID, IEnumerable<GamePlayerResult> players)
            : base(modeVariant, subModeVariant, levelID, players)
        {
            GameUIBase.Instance.CampaignFrontEndDataSource.GetAllMissions(sMissionScratchpad);

            // Stays -1 when no mission's Map matches the level. In that case both flags keep their
            // default of false.
            var currentMissionIndex = -1;

            var missionSuid = Suid.Parse(levelID);

            for (var i = 0; i < sMissionScratchpad.Count; ++i)
            {
                if (sMissionScratchpad[i].Map == missionSuid)
                {
                    currentMissionIndex = i;
                    break;
                }
            }

            if (currentMissionIndex != -1)
            {
                // With five missions and the level at index 4, HasNextMission is false. At index 2
                // it is true, and the unlocked flag is read from the mission at index 3.
                HasNextMission = currentMissionIndex < sMissionScratchpad.Count - 1;
                
                if (HasNextMission)
                    NextMissionUnlocked = !sMissionScratchpad[currentMissionIndex + 1].Locked;
            }

            sMissionScratchpad.Clear();
        }
    }
}
