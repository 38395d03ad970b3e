/*
 * Exercises loading a level out of a package. Test packages are written as folders or zips holding
 * a package.json, a level JSON that names ten layer objects by ID, and a binary chunk; the package
 * service discovers them, and the level is loaded either synchronously or through the async
 * loader. The async path is driven by hand: the loader starts under a Unity synchronization
 * context, and the test pumps that context's queued tasks until the loader finishes or 30 seconds
 * pass.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Carbon.Attributes;
using Carbon.Core.Pipeline.Attributes;
using Carbon.Core.Services;
using Carbon.Simulation.Data;
using Carbon.Online.UGC;
using Game.Common.Pipeline;
using Game.Common.Pipeline.Packaging;
using UnityEngine;
using Xunit;

namespace Game.Common.Tests
{
    public class LevelLoadingTests
    {
        /// <summary>
        /// Names of the ten layer reference fields of a level. Each gets a layer object with ID
        /// levelId_layer, so the async load count below scales with this array's length.
        /// </summary>
        private static readonly string[] kLayers =
        {
            "AudioLayerRef", "DecalLayerRef", "HideTerrainLayerRef", "PathfindingLayerRef", "SplatLayerRef",
            "UnbuildableLayerRef", "PlacedEntitiesLayer", "SplineLayerRef", "SetDecorationRef", "TerrainLayerRef"
        };

        /// <summary>
        /// Serves as both provider and processor: it yields only itself and records every database
        /// passed to PostProcess, so tests can check which databases were processed and how often.
        /// </summary>
        private sealed class RecordingPostProcessors : IDatabasePostProcessorProvider, IDatabasePostProcessor
        {
            public readonly List<IAttributeDatabase> Processed = new List<IAttributeDatabase>();

            public IEnumerable<IDatabasePostProcessor> PostProcessors { get { yield return this; } }

            public void PostProcess(IAttributeDatabase database)
            {
                Processed.Add(database);
            }
        }

        /// <summary>The files of a level package: package.json, the level, its ten layers but the left-out ones, and its binary.</summary>
        private static string[] LevelPackageFiles(string levelId, params string[] leftOutLayers)
        {
            // The array alternates relative path and content, to be consumed in pairs;
            // package.json comes first and lists just this one level.
            var files = new List<string> { "package.json", LevelPackageTests.Package(LevelPackageTests.Level(levelId)) };
            // Every layer field is always written into the level JSON; for example, level hills
            // gets TerrainLayerRef hills_TerrainLayerRef. A left-out layer gets no file, so its
            // reference names an ID that no file defines.
            string level = "{ \"Type\": \"LevelAttributes\", \"ID\": \"" + levelId + "\"";
            foreach (string layer in kLayers)
            {
                level += ", \"" + layer + "\": \"" + levelId + "_" + layer + "\"";
                if (!leftOutLayers.Contains(layer))
                {
                    files.Add("Layers/" + layer + ".json");
                    files.Add("{ \"Type\": \"LevelLayerAttributes\", \"ID\": \"" + levelId + "_" + layer + "\" }");
                }
            }
            files.Add("Level.json");
            files.Add(level + " }");
            // The binary holds the plain text terrain, which the tests decode back from
            // LevelBinaryChunk.
            files.Add("Level.bin");
            files.Add("terrain");
            return files.ToArray();
        }

        private static PackageMetadataService DiscoverPackages(OrcaDevProjectConfig config)
        {
            // The project config is bound through the IUse interface and the workshop service
            // through the plain overload, both before DiscoverPackages runs.
            var packages = new PackageMetadataService();
            ((IUse<Carbon.Core.Pipeline.ICarbonProjectConfig>)packages).Bind(config);
            packages.Bind(new LocalUGCManagementService());
            packages.DiscoverPackages();
            return packages;
        }

        private static void WriteFolderPackage(TestFolder folder, string packageDir, string[] files)
        {
            // Steps by two over path and content pairs, so the array must have an even length.
            for (int i = 0; i < files.Length; i += 2)
            {
                folder.WriteFile(Path.Combine(packageDir, files[i]), files[i + 1]);
            }
        }

        /// <summary>
        /// With true as the second argument, the test expects layer references resolved to objects
        /// and both the binary chunk and its path filled.
        /// </summary>
        [Fact]
        public void LoadLevelFromPackageReadsTheLevelAndResolvesItsReferences()
        {
            using (var folder = new TestFolder())
            {
                OrcaDevProjectConfig config = folder.MakeDevProject();
                WriteFolderPackage(folder, "game/Data/Maps/Hills", LevelPackageFiles("hills"));
                PackageMetadataService packages = DiscoverPackages(config);

                // The level database is opened on top of the dev project's common attributes. The
                // recording post-processor is passed, but this test does not inspect it.
                LevelPackageLoadResult result = LevelPackageHelpers.LoadLevelFromPackage(Suid.Parse("hills"), true, TestFolder.OpenCommonAttributes(config), new RecordingPostProcessors(), packages);

                Assert.Equal(Suid.Parse("hills"), result.Level.ID);
                Assert.Same(result.Level, result.LevelDb.GetObject<LevelAttributes>(Suid.Parse("hills")));
                Assert.Equal("terrain", System.Text.Encoding.UTF8.GetString(result.Level.LevelBinaryChunk));
                // LevelBinaryPath points at Level.bin inside the package folder Hills, whose name
                // differs in case from the level ID.
                Assert.Equal(folder.Combine("game", "Data", "Maps", "Hills", "Level.bin"), result.Level.LevelBinaryPath);
                Assert.Equal(Suid.Parse("hills_TerrainLayerRef"), result.Level.TerrainLayerRef.ReferenceObject.ID);
                Assert.IsType<LevelLayerAttributes>(result.Level.AudioLayerRef.ReferenceObject);
            }
        }

        /// <summary>
        /// Loads from a zipped package with false and no post-processor provider. The layer object
        /// is in the level database, but the level's reference to it stays unresolved.
        /// </summary>
        [Fact]
        public void LoadLevelFromPackageReadsAZippedPackageAndLeavesLazyReferencesAlone()
        {
            using (var folder = new TestFolder())
            {
                OrcaDevProjectConfig config = folder.MakeDevProject();
                // An object written into the common attributes folder is expected to be found
                // through the level database too.
                folder.WriteFile("game/Data/Attributes/Base.json", "{ \"Type\": \"FactionAttributes\", \"ID\": \"baseFaction\" }");
                TestFolder.WriteZip(folder.Combine("game", "Data", "Maps", "Zipped"), LevelPackageFiles("zipped"));
                PackageMetadataService packages = DiscoverPackages(config);

                LevelPackageLoadResult result = LevelPackageHelpers.LoadLevelFromPackage(Suid.Parse("zipped"), false, TestFolder.OpenCommonAttributes(config), null, packages);

                Assert.Equal("terrain", System.Text.Encoding.UTF8.GetString(result.Level.LevelBinaryChunk));
                Assert.Null(result.Level.TerrainLayerRef.ReferenceObject);
                Assert.NotNull(result.LevelDb.GetObject<LevelLayerAttributes>(Suid.Parse("zipped_TerrainLayerRef")));
                Assert.NotNull(result.LevelDb.GetObject<FactionAttributes>(Suid.Parse("baseFaction")));
            }
        }

        /// <summary>
        /// Writes the async package, starts the loader for the given level ID, and pumps the
        /// main-thread context until IsFinished or a 30-second cap. The loader is returned either
        /// way, so callers check its state themselves.
        /// </summary>
        private static AsyncLevelDataLoader StartLoad(TestFolder folder, string levelId, RecordingPostProcessors postProcessors, List<LevelPackageLoadResult> results, params string[] leftOutLayers)
        {
            OrcaDevProjectConfig config = folder.MakeDevProject();
            WriteFolderPackage(folder, "game/Data/Maps/Async", LevelPackageFiles("async", leftOutLayers));
            var loader = new AsyncLevelDataLoader(Suid.Parse(levelId), TestFolder.OpenCommonAttributes(config), postProcessors, DiscoverPackages(config), results.Add);

            // StartLoad runs with this context current, which the loader needs (see the last
            // test). The previous context is restored right after, because later work reaches the
            // test only through ExecuteTasks on this object.
            var mainThread = new UnitySynchronizationContext();
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(mainThread);
            try
            {
                loader.StartLoad();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            var clock = Stopwatch.StartNew();
            // When ExecuteTasks returns false, the loop sleeps 5 ms before polling again. The
            // 30-second cap keeps a loader that never finishes from hanging the test run.
            while (!loader.IsFinished && clock.Elapsed < TimeSpan.FromSeconds(30))
            {
                if (!mainThread.ExecuteTasks())
                {
                    Thread.Sleep(5);
                }
            }
            return loader;
        }

        [Fact]
        public void AsyncLevelDataLoaderLoadsOnAWorkerAndCallsBackOnTheMainThread()
        {
            using (var folder = new TestFolder())
            {
                var postProcessors = new RecordingPostProcessors();
                var results = new List<LevelPackageLoadResult>();

                AsyncLevelDataLoader loader = StartLoad(folder, "async", postProcessors, results);

                Assert.True(loader.IsFinished);
                LevelPackageLoadResult result = Assert.Single(results);
                // The expected total is 20 loads for each of the level and its ten layers: (1 +
                // 10) * 20 = 220.
                Assert.Equal((1 + kLayers.Length) * 20, loader.TotalLoads);
                Assert.Equal(0, loader.PendingLoads);
                // The post-processors ran exactly once, on the level database.
                Assert.Equal(new IAttributeDatabase[] { result.LevelDb }, postProcessors.Processed);
                Assert.All(new[] { result.Level.AudioLayerRef, result.Level.PlacedEntitiesLayer, result.Level.TerrainLayerRef }, reference => Assert.NotNull(reference.ReferenceObject));
            }
        }

        [Fact]
        public void AsyncLevelDataLoaderGoesOnPastAReferenceThatFails()
        {
            using (var folder = new TestFolder())
            {
                var results = new List<LevelPackageLoadResult>();

                // SplatLayerRef is left out of the package, so its reference names an ID with no
                // file. The load still ends with one result, with that reference null and the
                // others resolved.
                AsyncLevelDataLoader loader = StartLoad(folder, "async", new RecordingPostProcessors(), results, "SplatLayerRef");

                LevelPackageLoadResult result = Assert.Single(results);
                Assert.Null(result.Level.SplatLayerRef.ReferenceObject);
                Assert.NotNull(result.Level.TerrainLayerRef.ReferenceObject);
                Assert.Equal(0, loader.PendingLoads);
            }
        }

        [Fact]
        public void AsyncLevelDataLoaderFinishesWithoutCallbackWhenTheLevelIsNotInItsPackage()
        {
            using (var folder = new TestFolder())
            {
                var postProcessors = new RecordingPostProcessors();
                var results = new List<LevelPackageLoadResult>();

                // The package written by StartLoad holds only level async, so asking for elsewhere
                // finishes with no callback and no post-processing.
                AsyncLevelDataLoader loader = StartLoad(folder, "elsewhere", postProcessors, results);

                Assert.True(loader.IsFinished);
                Assert.Empty(results);
                Assert.Empty(postProcessors.Processed);
            }
        }

        /// <summary>
        /// With no synchronization context current, StartLoad throws InvalidOperationException. The
        /// previous context is restored in finally so other tests on this thread are unaffected.
        /// </summary>
        [Fact]
        public void AsyncLevelDataLoaderCannotStartWithoutAMainThreadContext()
        {
            using (var folder = new TestFolder())
            {
                OrcaDevProjectConfig config = folder.MakeDevProject();
                var loader = new AsyncLevelDataLoader(Suid.Parse("any"), TestFolder.OpenCommonAttributes(config), new RecordingPostProcessors(), DiscoverPackages(config), result => { });
                SynchronizationContext previous = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(null);
                try
                {
                    Assert.Throws<InvalidOperationException>(() => loader.StartLoad());
                }
                finally
                {
                    SynchronizationContext.SetSynchronizationContext(previous);
                }
            }
        }
    }
}
