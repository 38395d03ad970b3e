/*
 * Carries the start of an unranked match for the local player, holding only the match GUID and the
 * local player's loadout slot. GetEvent fills a reserved instance. The constructor and
 * OnEventReleased set the GUID to empty and the loadout to
 * PlayerLoadoutSlot.kDefaultPlayerLoadout.
 */
using Carbon.Core.Events;
using Carbon.Simulation.Data;

namespace Game.Common
{
    public class PlayerUnrankedMatchStartEvent : SynchronousEvent<PlayerUnrankedMatchStartEvent>
    {
        public string GUIDMatch { get; private set; }
        public PlayerLoadoutSlot LocalPlayerLoadoutSlot { get; private set; }

        [System.Obsolete("Parameterless constructor required for singleton; not intended for use from code.")]
        public PlayerUnrankedMatchStartEvent() : base() 
        {
            GUIDMatch = string.Empty;
            LocalPlayerLoadoutSlot = PlayerLoadoutSlot.kDefaultPlayerLoadout;
        }

        public static PlayerUnrankedMatchStartEvent GetEvent(string matchGUID, PlayerLoadoutSlot localPlayerLoadoutSlot)
        {
            var evt = Reserve();
            evt.GUIDMatch = matchGUID;
            // Stored as passed; nothing compares it with the default loadout.
            evt.LocalPlayerLoadoutSlot = localPlayerLoadoutSlot;
            return evt;
        }

        protected override void OnEventReleased()
        {
            GUIDMatch = string.Empty;
            LocalPlayerLoadoutSlot = PlayerLoadoutSlot.kDefaultPlayerLoadout;
        }
    }
}
