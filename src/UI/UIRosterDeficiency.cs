/*
 * Value type describing one roster deficiency: an info view attribute ID with flags for having
 * none or having few, set once through the constructor into readonly fields.
 */
using Carbon.Attributes;
using Carbon.Simulation.Data;

namespace Game.Common.UI
{
    public struct UIRosterDeficiency
    {
        public readonly Suid InfoViewAttributeID;
        public readonly bool HasNone;
        public readonly bool HasFew;

        public UIRosterDeficiency(Suid infoViewAttributeID, bool hasNone, bool hasFew)
        {
            InfoViewAttributeID = infoViewAttributeID;
            HasNone = hasNone;
            HasFew = hasFew;
        }

        /// <summary>
        /// Equality compares all three fields. For example, the same ID with HasFew true is not
        /// equal to that ID with HasFew false.
        /// </summary>
        public bool Equals(UIRosterDeficiency other)
        {
            return (InfoViewAttributeID == other.InfoViewAttributeID) &&
                   (HasNone == other.HasNone) &&
                   (HasFew == other.HasFew);
        }

        public static UIRosterDeficiency None;


    }
}
