/*
 * Carries start-of-match data for an unranked multiplayer match: whether this side hosts, the
 * match GUID, team, player and spectator counts, map and start-location settings, per-faction
 * player counts and loadout slots. Unlike the ranked start event, it keeps these counts flat
 * instead of in HostRankedStartTeamData blocks. GetEvent fills a reserved instance and
 * OnEventReleased restores the zero and empty values.
 */
using Carbon.Core.Events;
using Carbon.Simulation.Data;
using System.Collections.Generic;

namespace Game.Common
{
    public class MultiplayerUnrankedMatchStartEvent : SynchronousEvent<MultiplayerUnrankedMatchStartEvent>
    {
        public bool IsHost { get; private set; }
        public string GUIDMatch { get; private set; }
        public int NumTeams { get; private set; }
        /// <summary>
        /// Playing and spectating players are counted separately; for example, 6 playing and 2
        /// spectating are stored as 6 and 2, not summed.
        /// </summary>
        public int NumPlayersPlaying { get; private set; }
        public int NumPlayersSpectating { get; private set; }
        public string Setting_MapSelected { get; private set; }
        public int Setting_RandomStartLocations { get; private set; }
        /// <summary>
        /// Per-faction counts are stored as passed; nothing here requires them to add up to
        /// NumPlayersPlaying.
        /// </summary>
        public int MatchNumPlayersGlobalRisk { get; private set; }
        public int MatchNumPlayersBlackList { get; private set; }
        public int MatchNumPlayersNewHorizon { get; private set; }
        public List<PlayerLoadoutSlot> LoadoutSlots { get; private set; }

        [System.Obsolete("Parameterless constructor required for singleton; not intended for use from code.")]
        public MultiplayerUnrankedMatchStartEvent() : base() 
        {
            IsHost = false;
            GUIDMatch = string.Empty;
            NumTeams = 0;
            NumPlayersPlaying = 0;
            NumPlayersSpectating = 0;
            Setting_MapSelected = string.Empty;
            Setting_RandomStartLocations = 0;
            MatchNumPlayersGlobalRisk = 0;
            MatchNumPlayersBlackList = 0;
            MatchNumPlayersNewHorizon = 0;
            // GetEvent replaces this with the caller's list and release sets it to null, so after
            // a release it is null rather than empty.
            LoadoutSlots = new List<PlayerLoadoutSlot>();
        }

        public static MultiplayerUnrankedMatchStartEvent GetEvent
        (bool isHost, string matchGUID, int numTeams, int numPlayersPlaying, int numPlayersSpectating,
        string settingMapSelected, int settingRandomLocation, 
        int matchNumPlayersGlobalRisk, int matchNumPlayersBlackList, int matchNumPlayersNewHorizon,
        List<PlayerLoadoutSlot> loadoutSlots)
        {
            var evt = Reserve();
            evt.IsHost = isHost;
            evt.GUIDMatch = matchGUID;
            evt.NumTeams = numTeams;
            evt.NumPlayersPlaying = numPlayersPlaying;
            evt.NumPlayersSpectating = numPlayersSpectating;
            evt.Setting_MapSelected = settingMapSelected;
            evt.Setting_RandomStartLocations = settingRandomLocation;
            evt.MatchNumPlayersGlobalRisk = matchNumPlayersGlobalRisk;
            evt.MatchNumPlayersBlackList = matchNumPlayersBlackList;
            evt.MatchNumPlayersNewHorizon = matchNumPlayersNewHorizon;
            // The list is kept by reference; the event neither copies nor clears it.
            evt.LoadoutSlots= loadoutSlots;
            return evt;
        }

        protected override void OnEventReleased()
        {
            IsHost = false;
            GUIDMatch = string.Empty;
            NumTeams = 0;
            NumPlayersPlaying = 0;
            NumPlayersSpectating = 0;
            Setting_MapSelected= string.Empty;
            Setting_RandomStartLocations = 0;
            MatchNumPlayersGlobalRisk = 0;
            MatchNumPlayersBlackList = 0;
            MatchNumPlayersNewHorizon = 0;
            LoadoutSlots = null;
        }
    }
}
