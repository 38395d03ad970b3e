/*
 * Holds the player's saved loadout entries in order, together with a version number.
 */
using System;
using Carbon.Core.Collections;
using Carbon.Simulation.Data;

namespace Game.Common
{
    public class RosterList
    {
        public int Version = 1;

        public Collection<PlayerLoadoutRosterEntry> Rosters = new Collection<PlayerLoadoutRosterEntry>(kRosterCapacity);

        private const int kRosterCapacity = 5;

        /// <summary>
        /// Appends with no limit. The capacity of five only presizes the list.
        /// </summary>
        public void Add(PlayerLoadoutRosterEntry roster)
        {
            Rosters.Add(roster);
        }
    }
}
