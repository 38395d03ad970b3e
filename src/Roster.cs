/*
 * Lists, for one faction's roster collection, the items a player may pick for one commander slot
 * and seven unit slots, and derives a default loadout from them. The constructor must create the
 * slots and the default loadout before SetAvailableItems runs, because that method fills the slots
 * and then writes into the loadout. SetAvailableItems can be called again with forbidden units to
 * refill the lists.
 */
using System;
using Carbon.Core.Collections;
using Carbon.Core.Entities;
using Carbon.Presentation;
using Carbon.Simulation;
using Carbon.Simulation.Data;

namespace Game.Common
{
    using Attributes = Carbon.Attributes;

    public class Roster
    {
        public class Slot
        {
            public Collection<RosterItemAttributes> AvailableItems { get; private set; }

            public Slot()
            {
                // AvailableItems starts with room for four entries.
                AvailableItems = new Collection<RosterItemAttributes>(4);
            }
        }

        private RosterCollectionAttributes mRosterCollection;

        private PlayerLoadoutRoster mDefaultLoadout;
        
        public FactionAttributes Faction { get; private set; }
        
        public Slot CommanderSlot { get; private set; }
        
        public Collection<Slot> UnitSlots { get; private set; }
        
        public PlayerLoadoutRoster DefaultLoadout => mDefaultLoadout;

        public bool CommanderOnly { get; private set; }

        public bool HideInLobby { get; private set; }
        
        public Roster(RosterCollectionAttributes rosterCol)
        {
            // Runs before SetAvailableItems, which needs CommanderSlot and UnitSlots to exist.
            SetupSlots();
            mRosterCollection = rosterCol;
            Faction = mRosterCollection.Faction;
            HideInLobby = mRosterCollection.HideInLobby;
            // Created before SetAvailableItems because UpdateDefaultLoadout assigns into it.
            mDefaultLoadout = PlayerLoadoutRoster.CreateFrom(PlayerLoadoutRoster.kEmptyRoster);
            SetAvailableItems();
        }

        void SetupSlots()
        {
            CommanderSlot = new Slot();
            // Unit category slot i maps to UnitSlots[i], so a units category needs no more than
            // these seven slots.
            UnitSlots = new Collection<Slot>(7);
            for (var i = 0; i < 7; i++)
            {
                UnitSlots.Add(new Slot());
            }
        }

        /// <summary>
        /// Only the commander and units categories are read. Items whose feature flag is
        /// unavailable are left out of every list.
        /// </summary>
        public void SetAvailableItems(BBIHashSet<Attributes.Suid> forbiddenUnits = null)
        {
            var unitAvailable = false;
            foreach (var category in mRosterCollection.AvailableRoster)
            {
                if(category.CategoryID == RosterCollectionAttributes.kCommanderCategoryID)
                {
                    CommanderSlot.AvailableItems.Clear();
                    // Commander choices come only from the first roster slot of the commander
                    // category, and forbiddenUnits does not apply to them.
                    foreach (var itemRef in category.RosterSlots[0].Items)
                    {
                        RosterItemAttributes rosterItem = itemRef;
                        if(FeatureFlagAttributes.CheckAvailable(rosterItem.FeatureFlag)) { CommanderSlot.AvailableItems.Add(rosterItem); }
                    }
                }
                else if(category.CategoryID == RosterCollectionAttributes.kUnitsCategoryID)
                {
                    unitAvailable = true;
                    for (var i = 0; i < category.RosterSlots.Count; ++i)
                    {
                        UnitSlots[i].AvailableItems.Clear();
                        foreach (var itemRef in category.RosterSlots[i].Items)
                        {
                            RosterItemAttributes rosterItem = itemRef;
                            // A forbidden unit is skipped by its blueprint reference ID before its
                            // feature flag is checked.
                            if(forbiddenUnits != null && forbiddenUnits.Contains(rosterItem.Blueprint.ReferenceID)) continue;

                            if(FeatureFlagAttributes.CheckAvailable(rosterItem.FeatureFlag)) { UnitSlots[i].AvailableItems.Add(rosterItem); }
                        }
                    }
                }
            }

            // False as soon as a units category exists, even if every item in it was filtered out.
            CommanderOnly = !unitAvailable;

            UpdateDefaultLoadout();
        }

        /// <summary>
        /// Each slot contributes its first available item. An empty unit slot gets
        /// PlayerLoadoutRosterItem.Empty, while an empty commander slot leaves the previous
        /// commander in place.
        /// </summary>
        void UpdateDefaultLoadout()
        {
            mDefaultLoadout.Faction = Faction.ID;
            if(CommanderSlot.AvailableItems.Count > 0)
            {
                mDefaultLoadout.Commander = new PlayerLoadoutRosterItem(CommanderSlot.AvailableItems[0]);
            }
            for(int i=0; i<UnitSlots.Count; ++i)
            {
                mDefaultLoadout.Units[i] = UnitSlots[i].AvailableItems.Count > 0 ? new PlayerLoadoutRosterItem(UnitSlots[i].AvailableItems[0]) : PlayerLoadoutRosterItem.Empty;
            }
        }
    }
}
