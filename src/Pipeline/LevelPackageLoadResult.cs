/*
 * Immutable pair of a loaded level object and the delta attribute database it was read from, both
 * set once at construction.
 */
using Carbon.Attributes;
using Carbon.Core;
using Carbon.Simulation.Data;

namespace Game.Common.Pipeline
{
    public class LevelPackageLoadResult
    {
        public LevelAttributes Level { get; }
        public DeltaAttributeDatabase LevelDb { get; }

        public LevelPackageLoadResult(LevelAttributes level, DeltaAttributeDatabase levelDb)
        {
            Level = level;
            LevelDb = levelDb;
        }
    }
}
