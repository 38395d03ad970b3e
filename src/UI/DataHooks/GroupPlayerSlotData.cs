/*
 * Value type for one slot of a group: the slot number, owning group, open flag and occupying
 * player. It is compared and hashed field by field and ordered by hash code.
 */
using System;
using Carbon.Core;

namespace Game.Common.UI.DataHooks
{
    public struct GroupPlayerSlotData : IEquatable<GroupPlayerSlotData>, IComparable<GroupPlayerSlotData>
    {
        public int SlotID { get; set; }
        public IGroup Group { get; set; }
        public bool IsOpen { get; set; }
        public GroupPlayerData Player { get; set; }

        public bool Equals(GroupPlayerSlotData slot)
        {
            // Player uses GroupPlayerData's ==, so all of its fields are compared. Group is an
            // interface and compares by reference.
            return SlotID == slot.SlotID
                && Group == slot.Group
                && IsOpen == slot.IsOpen
                && Player == slot.Player;
        }

        public override int GetHashCode()
        {
            // SlotID feeds the hash directly, and a null Group contributes 0.
            return Checksum.Combine(SlotID,
                                    Group == null ? 0 : Group.GetHashCode(), 
                                    IsOpen.GetHashCode(), 
                                    Player.GetHashCode());
        }

        public int CompareTo(GroupPlayerSlotData other)
        {
            return GetHashCode().CompareTo(other.GetHashCode());
        }

        public static bool operator ==(GroupPlayerSlotData lhs, GroupPlayerSlotData rhs) { return lhs.Equals(rhs); }
        public static bool operator !=(GroupPlayerSlotData lhs, GroupPlayerSlotData rhs) { return !(lhs == rhs); }

    }
}
