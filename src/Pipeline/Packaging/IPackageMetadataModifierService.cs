/*
 * Adds or replaces the metadata of the package at a given path, doing its file work through the
 * IFileOps it is handed.
 */
using Carbon.Core;
using Carbon.Core.Pipeline;

namespace Game.Common.Pipeline.Packaging
{
    public interface IPackageMetadataModifierService
    {
        void AddOrReplacePackageMetadata(PackageMetadataInfoV1 packageMetadata, Path<HostPathSystem> packagePath, IFileOps fileOps);
    }
}
