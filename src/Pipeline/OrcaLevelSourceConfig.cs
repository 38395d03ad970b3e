/*
 * Extends a pack description with an attribute source config for one level. It also declares the
 * abstract manager that lists levels and creates, clones or removes them, reporting each outcome
 * as an OperationResult.
 */
using System.Collections.ObjectModel;
using Carbon.Core;
using Carbon.Core.Pipeline;

namespace Game.Common.Pipeline
{
    public class OrcaLevelSourceConfig : VfsPackInfo
    {
        OrcaAttributeSourceConfig Attributes;
    }

    public abstract class OrcaLevelSourceManager
    {
        public abstract ReadOnlyCollection<OrcaLevelSourceConfig> Levels { get; }

        public abstract OperationResult CreateLevel(string name, out OrcaLevelSourceConfig newLevelConfig);
        public abstract OperationResult CloneLevel(OrcaLevelSourceConfig template, string name, out OrcaLevelSourceConfig newLevelConfig);
        public abstract OperationResult RemoveLevel(OrcaLevelSourceConfig level);
    }
}
