/*
 * Value type holding one group player's ID, name, host and local flags and profile. It provides
 * field-by-field equality, a matching hash and an ordering by hash.
 */
using Carbon.Core;
using Carbon.Network;
using System;

namespace Game.Common.UI.DataHooks
{
    public struct GroupPlayerData : IEquatable<GroupPlayerData>, IComparable<GroupPlayerData>
    {
        public NetworkPlayerID ID { get; set; }
        public string Name { get; set; }
        public bool IsHost { get; set; }
        public bool IsLocal { get; set; }
        public IUIPlayerProfile Profile { get; set; }

        public bool Equals(GroupPlayerData slot)
        {
            // Name uses string value equality. Profile is an interface, so == compares references.
            return ID == slot.ID
                && Name == slot.Name
                && IsHost == slot.IsHost
                && IsLocal == slot.IsLocal
                && Profile == slot.Profile;
        }

        public override int GetHashCode()
        {
            // A null Name or Profile hashes as 0, so default instances can still be hashed.
            return Checksum.Combine(ID.GetHashCode(),
                                    Name == null ? 0 : Name.GetHashCode(), 
                                    IsHost.GetHashCode(),
                                    IsLocal.GetHashCode(),
                                    Profile == null ? 0 : Profile.GetHashCode());
        }

        public int CompareTo(GroupPlayerData other)
        {
            // Ordering by hash is stable but unrelated to names or IDs, and unequal values with
            // equal hashes compare as 0.
            return GetHashCode().CompareTo(other.GetHashCode());
        }

        public static bool operator ==(GroupPlayerData lhs, GroupPlayerData rhs) { return lhs.Equals(rhs); }
        public static bool operator !=(GroupPlayerData lhs, GroupPlayerData rhs) { return !(lhs == rhs); }

    }
}
