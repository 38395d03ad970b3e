/*
 * One selectable item in a roster slot. It tracks an item ID, whether the item is available and
 * whether the entry may be selected, and raises UpdatedValues when these change. Availability is
 * recomputed through the supplied delegate. Selection is forwarded to the owner's callback, which
 * in UIRosterSlot makes the entry Current.
 */
using Carbon.Attributes;
using System;

namespace Game.Common.UI.DataHooks
{
    public class UIRosterSlotEntry
    {
        public Suid RosterItemID { get;  private set; }
        public bool Available { get;  private set; }
        public bool Edittable { get;  private set; }

        // Callbacks
        private Action<UIRosterSlotEntry> mOnSelected;
        private GetRosterItemAvailable mRosterItemAvailDel;

        //Delegates
        public Action UpdatedValues = () => { };
        
        // Constructor for selectables
        public UIRosterSlotEntry(Action<UIRosterSlotEntry> onSelected, GetRosterItemAvailable rosterItemAvailDel)
        {
            mOnSelected = onSelected;
            mRosterItemAvailDel = rosterItemAvailDel;
            RosterItemID = Suid.Empty;
            Available = false;
        }

        // Constructor for permanent entries (Commander)
        public UIRosterSlotEntry(Suid value)
        {
            // The availability delegate stays null here, so UpdateEntry and
            // UpdateLevelsAndAvailability need the other constructor.
            RosterItemID = value;
        }

        public void UpdateEntry(Suid newEntry)
        {
            RosterItemID = newEntry;
            Available = mRosterItemAvailDel(RosterItemID);
            UpdatedValues();
        }

        public void UpdateLevelsAndAvailability()
        {
            Available = mRosterItemAvailDel(RosterItemID);
            UpdatedValues();
        }

        public void SelectEntry()
        {
            // Edittable starts false, so selection is ignored until SetEdittable(true) is called.
            if (Edittable)
            {
                mOnSelected(this);
            }
        }

        public void SetEdittable(bool newState)
        {
            if (newState != Edittable)
            {
                Edittable = newState;
                UpdatedValues();
            }
        }
    }
}
