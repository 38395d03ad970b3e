/*
 * One point on a player's graph: a time and a Real value, with value equality and hashing over
 * both fields.
 */
using System;
using System.Collections.Generic;
using Carbon.Core.Numerics.Q64;

namespace Game.Common
{
    public struct GamePlayerGraphsData : IEquatable<GamePlayerGraphsData>
    {
        public TimeSpan Time { get; set; }
        public Real Value { get; set; }

        public GamePlayerGraphsData(TimeSpan time, Real value)
        {
            Time = time;
            Value = value;
        }

        public override bool Equals(object obj)
        {
            // Null or any other boxed type gives false.
            return obj is GamePlayerGraphsData && Equals((GamePlayerGraphsData)obj);
        }

        public bool Equals(GamePlayerGraphsData other)
        {
            return Time.Equals(other.Time) &&
                   Value.Equals(other.Value);
        }

        /// <summary>
        /// Hashes Time, then Value, with the same multiply-and-add scheme as the other result
        /// structs. It covers exactly the fields Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = -168177138;
            hashCode = hashCode * -1521134295 + EqualityComparer<TimeSpan>.Default.GetHashCode(Time);
            hashCode = hashCode * -1521134295 + EqualityComparer<Real>.Default.GetHashCode(Value);
            return hashCode;
        }

    }
}
