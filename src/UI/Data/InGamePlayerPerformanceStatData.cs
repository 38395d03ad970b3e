/*
 * Holds one in-game performance stat for display: the stat's attribute, its stat ID and its
 * current value, with value equality. Equality and hashing both identify the attribute by its ID,
 * so two different attribute objects with the same ID count as equal.
 */
namespace Game.UI.Data
{
    public struct InGamePlayerPerformanceStatData : System.IEquatable<InGamePlayerPerformanceStatData>
    {
        /// <summary>
        /// Left at the default struct value: a null attribute, a null stat ID and a current value
        /// of 0.
        /// </summary>
        public static InGamePlayerPerformanceStatData sEmpty;

        private Carbon.Simulation.StatAttributesBase mStatAttribute;

        private string mStatID;

        private int mCurrentValue;

        public Carbon.Simulation.StatAttributesBase StatAttribute { get => mStatAttribute; set => mStatAttribute = value; }

        public string StatID { get => mStatID; set => mStatID = value; }

        public int CurrentValue { get => mCurrentValue; set => mCurrentValue = value; }

        public InGamePlayerPerformanceStatData(Carbon.Simulation.StatAttributesBase statAttribute, string statID, int currentValue)
        {
            mStatAttribute = statAttribute;
            mStatID = statID;
            mCurrentValue = currentValue;
        }

        public override int GetHashCode()
        {
            // A null stat ID or a null attribute contributes 0 to the hash instead of being
            // dereferenced.
            return Carbon.Core.Checksum.Combine(mStatID == null ? 0 : mStatID.GetHashCode(), mStatAttribute == null ? 0 : mStatAttribute.ID.GetHashCode(), mCurrentValue.GetHashCode());
        }

        public bool Equals(InGamePlayerPerformanceStatData other)
        {
            return mStatAttribute?.ID == other.mStatAttribute?.ID
                && mStatID == other.mStatID
                && mCurrentValue == other.mCurrentValue;
        }

        public int CompareTo(InGamePlayerPerformanceStatData other)
        {
            // Orders by hash code only, so equal values compare as 0, but the order bears no
            // relation to CurrentValue.
            return GetHashCode().CompareTo(other.GetHashCode());
        }

        public static bool operator ==(InGamePlayerPerformanceStatData lhs, InGamePlayerPerformanceStatData rhs)
        {
            return lhs.Equals(rhs);
        }

        public static bool operator !=(InGamePlayerPerformanceStatData lhs, InGamePlayerPerformanceStatData rhs)
        {
            return !lhs.Equals(rhs);
        }
    }
}
