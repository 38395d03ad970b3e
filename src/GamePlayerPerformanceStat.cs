/*
 * An immutable stat entry for a player's result, holding attribute and UI identifiers, a display
 * name and an integer value.
 */
using Carbon.Core.Numerics.Q64;

namespace Game.Common
{
    public struct GamePlayerPerformanceStat : IGamePlayerPerformanceStat
    {
        public string StatAttributeID { get; private set; }
        public string StatUIID { get; private set; }
        public int Value { get; private set; }
        public string StatName {get; private set; }

        public GamePlayerPerformanceStat(string statAttributeID, string statUIID, Real value, string statName)
        {
            StatAttributeID = statAttributeID;
            StatUIID = statUIID;
            // The Real input is converted once through Real.IntValue, and only that integer is
            // kept.
            Value = Real.IntValue(value);
            StatName = statName;
        }
    }
}
