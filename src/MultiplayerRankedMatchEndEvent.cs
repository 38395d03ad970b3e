/*
 * Carries end-of-match figures for a ranked multiplayer match: the match GUID, whether all players
 * left, actions per minute for the winning, losing and all teams, and win counts under GR, BL and
 * NH. It also holds lists of winning loadout slots, winning-team player IDs and all player IDs.
 * GetEvent fills an instance obtained from Reserve and OnEventReleased resets it. The three lists
 * pass through the event by reference and are not copied.
 */
using Carbon.Core.Events;
using Carbon.Network;
using Carbon.Simulation.Data;
using System.Collections.Generic;

namespace Game.Common
{
    /// <summary>
    /// Forwarded event from the <see cref="GameSimulationCommon"/> when
    /// the Ranked portion of a progression level mission exits
    /// </summary>
    public class MultiplayerRankedMatchEndEvent : SynchronousEvent<MultiplayerRankedMatchEndEvent>
    {
        public string GUIDMatch { get; private set; }
        public bool IsAllPlayerLeave { get; private set; }
        /// <summary>
        /// The three actions-per-minute values are stored as given; nothing here derives the
        /// all-teams figure from the other two.
        /// </summary>
        public int ActionsPerMinuteWinningTeam { get; private set; }
        public int ActionsPerMinuteLosingTeam { get; private set; }
        public int ActionsPerMinuteAllTeams { get; private set; }
        public int WinsByFactionGR { get; private set; }
        public int WinsByFactionBL { get; private set; }
        public int WinsByFactionNH { get; private set; }
        public List<PlayerLoadoutSlot> WinsLoadoutSlots { get; private set; }
        public List<NetworkPlayerID> WinsTeamPlayersIDList { get; private set; }
        public List<NetworkPlayerID> AllPlayersIDList { get; private set; }

        [System.Obsolete("Parameterless constructor required for singleton; not intended for use from code.")]
        public MultiplayerRankedMatchEndEvent() : base()
        {
            GUIDMatch = string.Empty;
            IsAllPlayerLeave = false;
            ActionsPerMinuteWinningTeam = 0;
            ActionsPerMinuteLosingTeam = 0;
            ActionsPerMinuteAllTeams = 0;
            WinsByFactionGR = 0;
            WinsByFactionBL = 0;
            WinsByFactionNH = 0;
            // These empty lists last only until the first GetEvent, which replaces all three with
            // the caller's lists; after a release the properties are null, not empty.
            WinsLoadoutSlots = new List<PlayerLoadoutSlot>();
            WinsTeamPlayersIDList = new List<NetworkPlayerID>();
            AllPlayersIDList = new List<NetworkPlayerID>();
        }

        public static MultiplayerRankedMatchEndEvent GetEvent
        (string matchGUID, bool isAllPlayerLeave, 
        int actionsPerMinuteWinningTeam, int actionsPerMinuteLosingTeam, int actionsPerMinuteAllTeams, 
        int winsByFactionGR, int winsByFactionBL, int winsByFactionNH,
        List<PlayerLoadoutSlot> loadoutSlots,
        List<NetworkPlayerID> winsTeamPlayersIDList, List<NetworkPlayerID> allPlayersIDList)
        {
            var evt = Reserve();
            evt.GUIDMatch = matchGUID;
            evt.IsAllPlayerLeave = isAllPlayerLeave;
            evt.ActionsPerMinuteWinningTeam = actionsPerMinuteWinningTeam;
            evt.ActionsPerMinuteLosingTeam = actionsPerMinuteLosingTeam;
            evt.ActionsPerMinuteAllTeams = actionsPerMinuteAllTeams;
            evt.WinsByFactionGR = winsByFactionGR;
            evt.WinsByFactionBL = winsByFactionBL;
            evt.WinsByFactionNH = winsByFactionNH;
            // The loadoutSlots parameter lands in WinsLoadoutSlots. The caller's list objects are
            // stored, not copied, so later changes the caller makes to them show through the event
            // until release.
            evt.WinsLoadoutSlots = loadoutSlots;
            evt.WinsTeamPlayersIDList = winsTeamPlayersIDList;
            evt.AllPlayersIDList = allPlayersIDList;
            return evt;
        }

        protected override void OnEventReleased()
        {
            GUIDMatch = string.Empty;
            IsAllPlayerLeave = false;
            ActionsPerMinuteWinningTeam = 0;
            ActionsPerMinuteLosingTeam = 0;
            ActionsPerMinuteAllTeams = 0;
            WinsByFactionGR = 0;
            WinsByFactionBL = 0;
            WinsByFactionNH = 0;
            // Nulling drops the event's references to the caller's lists; the lists themselves are
            // not cleared.
            WinsLoadoutSlots = null;
            WinsTeamPlayersIDList = null;
            AllPlayersIDList = null;
        }
    }
}
