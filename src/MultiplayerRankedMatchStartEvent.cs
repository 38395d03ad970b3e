/*
 * Carries start-of-match data for a ranked multiplayer match: match and game mode IDs, team and
 * spectator counts, map and start-location settings, the MMR range, a search mode, and three
 * HostRankedStartTeamData blocks for all players, team one and team two. HostRankedStartTeamData
 * groups player counts per faction, an MMR total and loadout slots. GetEvent fills a reserved
 * instance and OnEventReleased puts each block back to kDefaultData.
 */
using Carbon.Core.Events;
using Carbon.Simulation.Data;
using System.Collections.Generic;

namespace Game.Common
{
    /// <summary>
    /// A value type, so each assignment copies the counts. LoadoutSlots is a list reference,
    /// though, so every copy shares the same list.
    /// </summary>
    public struct HostRankedStartTeamData
    {
        public int NumPlayersPlaying;
        public int MmrTotal;
        public int NumPlayersGlobalRisk;
        public int NumPlayersBlackList;
        public int NumPlayersNewHorizon;
        public List<PlayerLoadoutSlot> LoadoutSlots;

        /// <summary>
        /// Parameters prefixed with match map onto the unprefixed fields; for example,
        /// matchMmrTotal becomes MmrTotal.
        /// </summary>
        public HostRankedStartTeamData(int numPlayersPlaying, int matchMmrTotal, int matchNumPlayersGlobalRisk, int matchNumPlayersBlackList, int matchNumPlayersNewHorizon, List<PlayerLoadoutSlot> loadoutSlots)
        {
            NumPlayersPlaying = numPlayersPlaying;
            MmrTotal = matchMmrTotal;
            NumPlayersGlobalRisk = matchNumPlayersGlobalRisk;
            NumPlayersBlackList = matchNumPlayersBlackList;
            NumPlayersNewHorizon = matchNumPlayersNewHorizon;
            LoadoutSlots = loadoutSlots;
        }

        /// <summary>
        /// All counts are zero and LoadoutSlots is null, so code that reads a default block has to
        /// allow for a null list.
        /// </summary>
        public static readonly HostRankedStartTeamData kDefaultData = new HostRankedStartTeamData
        (
            numPlayersPlaying: 0,
            matchMmrTotal: 0,
            matchNumPlayersGlobalRisk: 0,
            matchNumPlayersBlackList: 0,
            matchNumPlayersNewHorizon: 0,
            loadoutSlots: null
        );
    }

    public class MultiplayerRankedMatchStartEvent : SynchronousEvent<MultiplayerRankedMatchStartEvent>
    {
        public string GUIDMatch { get; private set; }
        public string GameModeID { get; private set; }
        public int NumTeams { get; private set; }
        public int NumPlayersSpectating { get; private set; }
        public string Setting_MapSelected { get; private set; }
        public int Setting_RandomStartLocations { get; private set; }
        /// <summary>
        /// The MMR bounds are stored as passed; nothing here checks that MatchMmrMin is not above
        /// MatchMmrMax.
        /// </summary>
        public int MatchMmrMin { get; private set; }
        public int MatchMmrMax { get; private set; }
        /// <summary>
        /// Each read returns a copy of the struct, so changing a field on the returned value leaves
        /// the event's block unchanged.
        /// </summary>
        public HostRankedStartTeamData AllPlayerData {  get; private set; }
        public HostRankedStartTeamData TeamOneData { get; private set; }
        public HostRankedStartTeamData TeamTwoData { get; private set; }
        public string SearchMode { get; private set; }

        [System.Obsolete("Parameterless constructor required for singleton; not intended for use from code.")]
        public MultiplayerRankedMatchStartEvent() : base()
        {
            GUIDMatch = string.Empty;
            GameModeID = string.Empty;
            NumTeams = 0;
            NumPlayersSpectating = 0;
            Setting_MapSelected = string.Empty;
            Setting_RandomStartLocations = 0;
            MatchMmrMin = 0;
            MatchMmrMax = 0;
            AllPlayerData = HostRankedStartTeamData.kDefaultData;
            TeamOneData = HostRankedStartTeamData.kDefaultData;
            TeamTwoData = HostRankedStartTeamData.kDefaultData;
            SearchMode = string.Empty;
        }

        public static MultiplayerRankedMatchStartEvent GetEvent
        (string matchGUID, string gameModeID, int numTeams, int numPlayersSpectating, 
        string settingMapSelected, int settingRandomLocation, 
        int matchMmrMin, int matchMmrMax,
        HostRankedStartTeamData allPlayerData, HostRankedStartTeamData teamOneData, HostRankedStartTeamData teamTwoData,
        string searchMode)
        {
            var evt = Reserve();
            evt.GUIDMatch = matchGUID;
            evt.GameModeID = gameModeID;
            evt.NumTeams = numTeams;
            evt.NumPlayersSpectating = numPlayersSpectating;
            evt.Setting_MapSelected = settingMapSelected;
            evt.Setting_RandomStartLocations = settingRandomLocation;
            evt.MatchMmrMin = matchMmrMin;
            evt.MatchMmrMax = matchMmrMax;
            // The blocks are copied into the event here, but their LoadoutSlots lists remain the
            // caller's objects.
            evt.AllPlayerData = allPlayerData;
            evt.TeamOneData = teamOneData;
            evt.TeamTwoData = teamTwoData;
            evt.SearchMode = searchMode;
            return evt;
        }

        protected override void OnEventReleased()
        {
            GUIDMatch = string.Empty;
            GameModeID = string.Empty;
            NumTeams = 0;
            NumPlayersSpectating = 0;
            Setting_MapSelected = string.Empty;
            Setting_RandomStartLocations = 0;
            MatchMmrMin = 0;
            MatchMmrMax = 0;
            // Resetting to kDefaultData drops the event's hold on the blocks' loadout lists
            // without clearing them.
            AllPlayerData = HostRankedStartTeamData.kDefaultData;
            TeamOneData = HostRankedStartTeamData.kDefaultData;
            TeamTwoData = HostRankedStartTeamData.kDefaultData;
            SearchMode = string.Empty;
        }
    }
}
