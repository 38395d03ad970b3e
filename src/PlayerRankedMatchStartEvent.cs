/*
 * Carries the start of a ranked match for the local player: the match GUID, the local player's
 * loadout slot, the game mode ID and the search mode. GetEvent fills a reserved instance. The
 * constructor and OnEventReleased put the loadout back to PlayerLoadoutSlot.kDefaultPlayerLoadout
 * and the strings back to empty.
 */
using Carbon.Core.Events;
using Carbon.Simulation.Data;

namespace Game.Common
{
    public class PlayerRankedMatchStartEvent : SynchronousEvent<PlayerRankedMatchStartEvent>
    {
        public string GUIDMatch { get; private set; }
        public PlayerLoadoutSlot LocalPlayerLoadoutSlot { get; private set; }

        /// <summary>
        /// ID of the game mode attribute that should also be part of this event  
        /// </summary>
        public string GameModeID { get; private set; }

        /// <summary>
        /// ID of either normal or competitive search mode 
        /// </summary>
        public string SearchMode { get; private set; }

        [System.Obsolete("Parameterless constructor required for singleton; not intended for use from code.")]
        public PlayerRankedMatchStartEvent() : base() 
        {
            GUIDMatch = string.Empty;
            // An unfilled event and a released one both hold kDefaultPlayerLoadout here, so the
            // two read the same.
            LocalPlayerLoadoutSlot = PlayerLoadoutSlot.kDefaultPlayerLoadout;
            GameModeID = string.Empty;
            SearchMode = string.Empty;
        }

        public static PlayerRankedMatchStartEvent GetEvent(string matchGUID, PlayerLoadoutSlot localPlayerLoadoutSlot, string gameModeID, string searchMode)
        {
            var evt = Reserve();
            evt.GUIDMatch = matchGUID;
            // Strings are stored as passed, so a null gameModeID or searchMode stays null until
            // release.
            evt.LocalPlayerLoadoutSlot = localPlayerLoadoutSlot;
            evt.GameModeID = gameModeID;
            evt.SearchMode = searchMode;
            return evt;
        }

        protected override void OnEventReleased()
        {
            GUIDMatch = string.Empty;
            LocalPlayerLoadoutSlot = PlayerLoadoutSlot.kDefaultPlayerLoadout;
            GameModeID = string.Empty;
            SearchMode = string.Empty;
        }
    }
}
