using Carbon.Attributes;
using Carbon.Core.Collections;
using System;

namespace Game.Common.UI.DataHooks
{
    /// <summary>
    /// One roster slot: the equipped entry (Current) and the entries that may replace it.
    /// Equippable is rebuilt from Available whenever Current changes.
    /// </summary>
    public class UIRosterSlot
    {
        // Roster slot data
        const int kCommanderSlot = -1;
        public UIRosterSlotEntry Current { get; private set; } // Currently Equipped Roster Item
        public readonly Collection<UIRosterSlotEntry> Available; // All available Items in a Roster Slot
        public readonly Collection<UIRosterSlotEntry> Equippable; // All available Items EXCEPT Current. Needed for Element and Variant Lists
        public readonly bool IsCommander = false; // Commanders don't have available slots, so they need something to poll off
        public readonly int SlotIndex; // Slot Index so we can equip and remove directly

        public bool Edittable { get; private set; } // Used for menu state. Should be seperated into editable state maybe

        // Callbacks
        private Action mOnSelectionChanged;
        private Action<UIRosterSlot> mOnSelected;

        // Exposed Callbacks to listen to
        public Action UpdatedValues = () => { }; //Value Changed

        // Constructor for expandable Roster Slots (Element, Weapon, etc)
        public UIRosterSlot(Action<UIRosterSlot> onSelected, Action onSelectionChanged, int numSlots, GetRosterItemAvailable rosterItemAvailDel, bool isCommander, int slotIndex = kCommanderSlot)
        {
            mOnSelectionChanged = onSelectionChanged;
            mOnSelected = onSelected;
            // numSlots fixes how many entries Available holds; later updates only rewrite the IDs
            // of these same entries.
            Available = new Collection<UIRosterSlotEntry>(numSlots);
            Equippable = new Collection<UIRosterSlotEntry>(numSlots);
            for(int i = 0; i < numSlots; i++)
            {
                Available.Add(new UIRosterSlotEntry(SelectRosterEntry, rosterItemAvailDel));
            }
            // Current is still null here, so every entry counts as equippable.
            Equippable.AddRange(Available);
            IsCommander = isCommander;
            SlotIndex = slotIndex;
        }

        // Contructur for commmander slots
        public UIRosterSlot(Suid rosterID, bool isCommander)
        {
            // Available and Equippable stay null here. Only Current, IsEquipped, SetEdittable and
            // Select may be used on such a slot, and Select does nothing since there is no
            // callback.
            IsCommander = isCommander;
            Current = new UIRosterSlotEntry(rosterID);
        }

        public void UpdateAvailable(Collection<Carbon.Simulation.Data.RosterItemAttributes> newAvailable)
        {
            // newAvailable must hold no more items than numSlots; items past that have no entry to
            // go to.
            for (int i = 0; i < newAvailable.Count; i++)
            {
                Available[i].UpdateEntry(newAvailable[i].ID);
            }

            // Entries left over are set to Suid.Empty so UpdateEquippable drops them, e.g. 4
            // entries and 2 items leave entries 2 and 3 empty.
            for (int i = newAvailable.Count; i < Available.Count; i++) // in the case that player has removed something and we arnt updating the older ones
            {
                Available[i].UpdateEntry(Suid.Empty);
            }
            // Every update equips the first entry again, even when newAvailable is empty and that
            // entry holds Suid.Empty.
            Current = Available[0]; // They have at least one entry per slot
            UpdateEquippable();
            UpdatedValues();
        }

        public void UpdateCurrent(Suid newEntry)
        {
            if (Current == null || !Current.RosterItemID.Equals(newEntry))
            {
                // An ID not found among Available leaves Current null, which UIRoster writes out
                // as an empty item.
                Current = null;
                foreach(var entry in Available)
                {
                    if (entry.RosterItemID.Equals(newEntry))
                    {
                        Current = entry;
                        break;
                    }
                }
                UpdateEquippable();
                UpdatedValues();
            }
        }

        public void SetEdittable(bool newState)
        {
            if (newState != Edittable)
            {
                Edittable = newState;
                if (Available != null)
                {
                    foreach (var entry in Available)
                    {
                        entry.SetEdittable(newState);
                    }
                }
                UpdatedValues();
            }
        }

        private void SelectRosterEntry(UIRosterSlotEntry slotEntry)
        {
            if (Current != slotEntry)
            {
                Current = slotEntry;
                UpdateEquippable();
                // The owner is told before UpdatedValues, so the roster's loadout is already
                // rewritten when this slot's listeners run.
                mOnSelectionChanged();
                UpdatedValues();
            }
        }

        private void UpdateEquippable()
        {
            Equippable.Clear();
            for (int i = 0; i < Available.Count; i++)
            {
                if(Current != Available[i] && !Suid.Empty.Equals(Available[i].RosterItemID))
                {
                    Equippable.Add(Available[i]);
                }
            }
        }

        public bool IsEquipped(Suid rosterItemID)
        {
            return Current != null && Current.RosterItemID.Equals(rosterItemID);
        }

        public void UpdateLevelsAndAvailability()
        {
            foreach (var entry in Available)
            {
                entry.UpdateLevelsAndAvailability();
            }
        }

        public void Select()
        {
            mOnSelected?.Invoke(this);
        }
    }
}
