/*
 * Builds a delta attribute database for one level from its package, layered over the base
 * attributes, and returns the level object together with that database. The package is read from a
 * single archive file when one exists and otherwise from the loose source folder. The chosen
 * loader also supplies the level's binary chunk and path.
 */
using Carbon.Attributes;
using Carbon.Core;
using Carbon.Simulation.Data;
using System.Collections.Generic;
using Carbon.Core.Pipeline;
using Carbon.Core.Services;
using Game.Common.Pipeline.Packaging;

namespace Game.Common.Pipeline
{
    public static class LevelPackageHelpers
    {
        public static LevelPackageLoadResult LoadLevelFromPackage(Suid levelId, bool resolveLazyReferences, IAttributeDatabase baseAttributes, IDatabasePostProcessorProvider databasePostProcessorProvider, IPackageMetadataService packageMetadataService)
        {
            var packageDir = packageMetadataService.GetPackagePathByLevelId(levelId);
            var archiveFile = packageDir.Combine(PackageMetadataService.kPackageFileName, true);
            AttributeObjectLoaderBase levelLoader;

            // The archive takes priority, so when both exist the source folder is ignored.
            if (System.IO.File.Exists(archiveFile.Value))
            {
                levelLoader = new ArchiveAttributeObjectLoader(archiveFile.Value);
            }
            else
            {
                levelLoader = new SourceAttributeObjectLoader(packageDir.Value);
            }

            levelLoader.AddTypesFromAllLoadedAssemblies();

            var db = new DeltaAttributeDatabase();
            db.As<DeltaAttributeDatabase, IUse<IDatabasePostProcessorProvider>>((tdb) => tdb.Bind(databasePostProcessorProvider));
            db.SetupAutoLoad(baseAttributes, levelLoader);
            db.Load();

            var level = db.GetObject<LevelAttributes>(levelId);

            // When false, the caller resolves lazy references itself. The Suid list filled here is
            // not returned.
            if (resolveLazyReferences)
            {
                List<Suid> lazyReferences = new List<Suid>();
                AttributeDatabaseUtility.ResolveLazyReferencesForObject(db, level, lazyReferences);
            }

            // Both values come from whichever loader was chosen above, archive or source.
            level.LevelBinaryChunk = levelLoader.BinaryObject;
            level.LevelBinaryPath = levelLoader.GetBinaryFilePath();

            // NOTE: Post-process not run here, LoadLevelAsync needs it to run with paths set, so it's separated (a bit of a hack)
            return new LevelPackageLoadResult(level, db);
        }
    }
}
