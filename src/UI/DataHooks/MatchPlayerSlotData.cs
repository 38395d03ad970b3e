/*
 * Extends a group slot with match data for value comparison: team, player type, readiness, MMR,
 * ping, avatar and loadout roster. Equals checks every field, the hash covers all fields except
 * TeamID, and ordering follows the hash.
 */
using System;
using Carbon.Core;
using Carbon.Simulation.Data;

namespace Game.Common.UI.DataHooks
{
    public struct MatchPlayerSlotData : IEquatable<MatchPlayerSlotData>, IComparable<MatchPlayerSlotData>
    {
        // General
        public GroupPlayerSlotData GroupData { get; set; }
        public int TeamID { get; set; }
        public IMatch Match { get; set; }

        // Match Specific
        public PlayerType Type { get; set; }
        public bool IsReady { get; set; }
        public float MMR { get; set; }
        public float Ping { get; set; }
        public int SelectedAvatar { get; set; }
        public PlayerLoadoutRoster Roster { get; set; }

        /// <summary>
        /// Included in Equals and the hash, so flipping it makes an otherwise identical slot
        /// compare unequal.
        /// </summary>
        public bool IsForceUpdate { get; set; }

        public bool Equals(MatchPlayerSlotData slot)
        {
            // MMR and Ping use float ==, so a NaN value never equals itself, even within the same
            // slot.
            return GroupData == slot.GroupData
                && Match == slot.Match
                && TeamID == slot.TeamID
                && Type == slot.Type
                && IsReady == slot.IsReady
                && MMR == slot.MMR
                && Ping == slot.Ping
                && Roster == slot.Roster
                && SelectedAvatar == slot.SelectedAvatar
                && IsForceUpdate == slot.IsForceUpdate;
        }

        public override int GetHashCode()
        {
            // TeamID is left out. Equal slots still hash alike, but slots that differ only by team
            // share a hash and compare as 0.
            return Checksum.Combine(GroupData.GetHashCode(), 
                                    Match == null ? 0 : Match.GetHashCode(),
                                    Type.GetHashCode(), 
                                    IsReady.GetHashCode(), 
                                    MMR.GetHashCode(), 
                                    Ping.GetHashCode(), 
                                    Roster == null ? 0 : Roster.GetHashCode(), 
                                    SelectedAvatar.GetHashCode(),
                                    IsForceUpdate.GetHashCode());
        }

        public int CompareTo(MatchPlayerSlotData other)
        {
            // Sorting by hash gives a stable order that is unrelated to slot or team.
            return GetHashCode().CompareTo(other.GetHashCode());
        }

        public static bool operator ==(MatchPlayerSlotData lhs, MatchPlayerSlotData rhs) { return lhs.Equals(rhs); }
        public static bool operator !=(MatchPlayerSlotData lhs, MatchPlayerSlotData rhs) { return !(lhs == rhs); }

    }
}
