/*
 * Pairs a VfsPackInfo with an OrcaLevelSourceManager in private fields.
 */
using Carbon.Core;

namespace Game.Common.Pipeline
{
    public class OrcaGameModeSourceConfig
    {
        VfsPackInfo Package;
        OrcaLevelSourceManager Levels;
    }
}
