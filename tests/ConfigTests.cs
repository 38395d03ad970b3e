/*
 * Checks how the project and runtime configuration objects derive their folder and file paths from
 * a root. The dev config locates its project from a starting folder or falls back to a given one,
 * and the standalone config depends on an executable file sitting next to its own assembly. An
 * attribute source loads JSON objects, links their references and reports the files it cannot
 * read. Each test builds its layout inside a disposable TestFolder, so expected paths are built
 * from that folder rather than fixed locations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Carbon.Attributes;
using Carbon.Core;
using Carbon.Core.Pipeline.Attributes;
using Carbon.Simulation.Data;
using Game.Common.Config;
using Game.Common.Pipeline;
using Xunit;

namespace Game.Common.Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// Initialize is given game/Assets/Scripts, and ProjectDir is expected to be the test
        /// folder itself, three levels above that start. Every derived path hangs off either that
        /// root or the game folder.
        /// </summary>
        [Fact]
        public void DevProjectConfigFindsTheProjectAndFillsItsPaths()
        {
            using (var folder = new TestFolder())
            {
                // Only directories are created, no files, and Initialize is still expected to
                // succeed.
                Directory.CreateDirectory(folder.Combine("game", "Assets", "Scripts"));
                var config = new OrcaDevProjectConfig();

                Assert.True(config.Initialize(folder.Combine("game", "Assets", "Scripts")));

                string game = folder.Combine("game");
                Assert.Equal(folder.Path, config.ProjectDir.Value);
                // SourceDir is expected as a sibling of game named source, though the test never
                // creates it, so this path is derived rather than found on disk.
                Assert.Equal(folder.Combine("source"), config.SourceDir.Value);
                Assert.Equal(game, config.UnityProjectDir.Value);
                Assert.Equal(Path.Combine(game, "Assets"), config.UnityProjectAssetsDir.Value);
                Assert.Equal(Path.Combine(game, "Data"), config.DataDir.Value);
                // In the dev layout PersistenceDir is the game folder itself, while
                // StagingLevelsDir sits under game/Persistence/Maps. The standalone test below
                // expects Storage/Maps instead.
                Assert.Equal(game, config.PersistenceDir.Value);
                Assert.Equal(Path.Combine(game, "Logs"), config.LogsDir.Value);
                Assert.Equal(Path.Combine(game, "Replays"), config.ReplaysDir.Value);
                Assert.Equal(Path.Combine(game, "Campaign"), config.CampaignSavesDir.Value);
                Assert.Equal(Path.Combine(game, "Storage"), config.StorageDir.Value);
                Assert.Equal(Path.Combine(game, "Data", "Maps"), config.BundledLevelsDir.Value);
                Assert.Equal(Path.Combine(game, "Persistence", "Maps"), config.StagingLevelsDir.Value);
                Assert.Equal(Path.Combine(game, "Data", "bundles_manifest.json"), config.AssetBundleManifestPath.Value);
                Assert.Equal(Path.Combine(game, "Data", "BoneAttributes.json"), config.AssetBoneLookupFilePath.Value);
                Assert.Equal(Path.Combine(game, "Data", "Audio", "WwiseProjectData.xml"), config.AudioProjectFilePath.Value);
                Assert.Equal(Path.Combine(game, "Data", "Audio", "OrcaAudioTags.csv"), config.AudioTagFilePath.Value);

                // CommonAttributes is cast to the concrete source type to reach ID and SourcePath.
                // The cast throws if the config hands back another implementation.
                var common = (OrcaAttributeSourceConfig)config.CommonAttributes;
                Assert.Equal("Common", common.ID);
                Assert.Equal(Path.Combine(game, "Data", "Attributes"), common.SourcePath.Value);
                Assert.Null(common.Parent);
                Assert.Equal(Path.Combine(game, "Data", "Modes", "Core", "Attributes"), config.ModeCoreAttributes.SourcePath.Value);
                // The mode sources form a parent chain: Core has no parent here, PvP's parent is
                // Core and Campaign's is PvP, while Common has no parent.
                Assert.Same(config.ModeCoreAttributes, config.ModePvpAttributes.Parent);
                Assert.Same(config.ModePvpAttributes, config.ModeCampaignAttributes.Parent);
                // Only Campaign and Common are keys of the Attributes map. The keys are sorted
                // before comparing because dictionary enumeration order is not guaranteed.
                Assert.Equal(new[] { "Campaign", "Common" }, config.Attributes.Keys.OrderBy(id => id));

                // Assert.IsType checks the exact runtime-data type and returns the value already
                // cast, so the dev-only folders can be read from it.
                var runtime = Assert.IsType<OrcaDevRuntimeDataConfig>(config.RuntimeData);
                Assert.Equal(game, runtime.GameRootDir.Value);
                Assert.Equal(Path.Combine(game, "Assets"), runtime.UnityDataDir.Value);
                Assert.Equal(Path.Combine(game, "Data"), runtime.CustomDataDir.Value);
                Assert.Equal(Path.Combine(game, "Data", "Attributes"), runtime.BaseAttributesDir.Value);
                // Each attribute source carries three paths: the loose JSON folder plus two
                // archives beside it. For example, Data/Attributes gives Data/Attributes.zip and
                // Data/AttributesLocal.zip.
                Assert.Equal(Path.Combine(game, "Data", "Attributes"), runtime.CommonAttributes.SourcePath.Value);
                Assert.Equal(Path.Combine(game, "Data", "Attributes.zip"), runtime.CommonAttributes.ArchivePath.Value);
                Assert.Equal(Path.Combine(game, "Data", "AttributesLocal.zip"), runtime.CommonAttributes.ArchiveLocalPath.Value);
                // The runtime built-in modes are keyed Campaign and PvP, a different set from the
                // project config's Attributes keys above.
                Assert.Equal(new[] { "Campaign", "PvP" }, runtime.BuiltInGameModes.Keys.OrderBy(id => id));
                OrcaRuntimeGameModeConfig pvp = runtime.BuiltInGameModes["PvP"];
                Assert.Equal("PvP", pvp.ID);
                Assert.Equal(Path.Combine(game, "Data", "Modes", "PvP", "Attributes"), pvp.Attributes.SourcePath.Value);
                Assert.Equal(Path.Combine(game, "Data", "Modes", "PvP", "Attributes.zip"), pvp.Attributes.ArchivePath.Value);
                Assert.Equal(Path.Combine(game, "Data", "Modes", "Campaign", "AttributesLocal.zip"), runtime.BuiltInGameModes["Campaign"].Attributes.ArchiveLocalPath.Value);
                Assert.Equal(Path.Combine(game, "Storage"), runtime.StorageDir.Value);
                Assert.Equal(Path.Combine(game, "Logs"), runtime.LogsDir.Value);
            }
        }

        /// <summary>
        /// When outside does not lead to a project, an existing fallback is used. A fallback that
        /// does not exist, or no fallback at all, makes Initialize return false rather than throw.
        /// </summary>
        [Fact]
        public void DevProjectConfigFallsBackToAnExistingFolderElseFails()
        {
            using (var outside = new TestFolder())
            using (var fallback = new TestFolder())
            {
                var config = new OrcaDevProjectConfig();
                // outside holds no game layout, so ProjectDir coming out equal to fallback shows
                // the fallback was taken.
                Assert.True(config.Initialize(outside.Path, fallback.Path));
                Assert.Equal(fallback.Path, config.ProjectDir.Value);

                Assert.False(new OrcaDevProjectConfig().Initialize(outside.Path, fallback.Combine("missing")));
                Assert.False(new OrcaDevProjectConfig().Initialize(outside.Path));
            }
        }

        /// <summary>
        /// The standalone config looks for a fixed executable name in the folder of the assembly
        /// that defines it. The test writes an empty file there and deletes it in finally, because
        /// a leftover file would break the first assertion on the next run.
        /// </summary>
        [Fact]
        public void StandaloneProjectConfigFindsTheGameExecutableOrFails()
        {
            string gameDir = Path.GetDirectoryName(typeof(OrcaStandaloneProjectConfig).Assembly.Location);
            string executable = Path.Combine(gameDir, "Crossfire_Legion.exe");

            // This runs before the file is written, so it also requires that no earlier run left
            // the executable in place.
            Assert.False(new OrcaStandaloneProjectConfig().Initialize());

            File.WriteAllText(executable, string.Empty);
            try
            {
                var config = new OrcaStandaloneProjectConfig();
                Assert.True(config.Initialize());

                Assert.Equal(gameDir, config.ProjectDir.Value);
                Assert.Equal(Path.Combine(gameDir, "Data", "Maps"), config.BundledLevelsDir.Value);
                // Unlike the dev layout, staged levels here live under Storage/Maps.
                Assert.Equal(Path.Combine(gameDir, "Storage", "Maps"), config.StagingLevelsDir.Value);
                Assert.Equal(Path.Combine(gameDir, "Data", "bundles_manifest.json"), config.AssetBundleManifestPath.Value);
                Assert.Equal(Path.Combine(gameDir, "Data", "Audio", "OrcaAudioTags.csv"), config.AudioTagFilePath.Value);
                var common = (OrcaAttributeSourceConfig)config.CommonAttributes;
                // In the standalone layout the common source path points straight at the archive
                // file, not a folder. The Attributes map holds that same instance under Common.
                Assert.Equal(Path.Combine(gameDir, "Data", "Attributes.zip"), common.SourcePath.Value);
                Assert.Same(common, config.Attributes["Common"]);
            }
            finally
            {
                File.Delete(executable);
            }
        }

        /// <summary>
        /// Four JSON files are written: two valid objects that refer to each other by ID, one
        /// truncated document and one with an unregistered Type. The two bad files are expected in
        /// failedToLoad, while the good ones still load and link.
        /// </summary>
        [Fact]
        public void AttributeSourceOpensItsObjectsForEditingAndReportsUnreadableFiles()
        {
            using (var folder = new TestFolder())
            {
                folder.WriteFile("Attributes/Factions/Faction.json", "{ \"Type\": \"FactionAttributes\", \"ID\": \"gr\", \"Roster\": \"grRoster\" }");
                folder.WriteFile("Attributes/Roster.json", "{ \"Type\": \"RosterCollectionAttributes\", \"ID\": \"grRoster\", \"Faction\": \"gr\" }");
                string broken = folder.WriteFile("Attributes/Broken.json", "{ \"Type\": ");
                string unknown = folder.WriteFile("Attributes/Unknown.json", "{ \"Type\": \"NoSuchAttributes\", \"ID\": \"x\" }");
                // The source is built by hand with ID Common, no parent, the Attributes folder as
                // source path and a null last argument. The archive paths asserted next are
                // derived from that folder.
                var source = new OrcaAttributeSourceConfig("Common", null, Path<HostPathSystem>.Raw(folder.Combine("Attributes")), null);

                IEditableAttributeDatabase database = source.OpenEditable(out ICollection<Exception> setupErrors, out ICollection<AttributeLoadFailure> failedToLoad);

                // Both archives sit beside the source folder, not inside it: folder/Attributes
                // gives folder/Attributes.zip and folder/AttributesLocal.zip.
                Assert.Equal(folder.Combine("Attributes.zip"), source.UnityEditorArchivePath.Value);
                Assert.Equal(folder.Combine("AttributesLocal.zip"), source.UnityEditorArchiveLocalPath.Value);
                // The comparison is order-sensitive; broken was written before unknown and also
                // sorts first by name.
                Assert.Equal(new[] { broken, unknown }, failedToLoad.Select(failure => failure.File));
                FactionAttributes faction = database.GetAll<FactionAttributes>().Single();
                RosterCollectionAttributes roster = faction.Roster;
                // The faction's Roster resolves to the roster object, whose Faction points back to
                // the same faction instance, so references across files resolve to shared objects.
                Assert.Same(faction, (FactionAttributes)roster.Faction);
            }
        }

        /// <summary>
        /// The internal layout treats the parent of the given data folder as the game root. For
        /// example, folder/Game_Data gives GameRootDir folder, with Data, Packages and Replays as
        /// siblings of Game_Data.
        /// </summary>
        [Fact]
        public void StandaloneRuntimeDataFoldersLieUnderTheGameRootOrThePersistentDataPath()
        {
            using (var folder = new TestFolder())
            {
                var dataDir = Path<HostPathSystem>.Raw(folder.Combine("Game_Data"));
                var intern = new OrcaStandaloneInternalRuntimeDataConfig(dataDir);

                Assert.Equal(folder.Path, intern.GameRootDir.Value);
                Assert.Equal(folder.Combine("Data"), intern.CustomDataDir.Value);
                Assert.Equal(folder.Combine("Data", "Attributes.zip"), intern.CommonAttributes.ArchivePath.Value);
                Assert.Equal(folder.Combine("Packages"), intern.GamePackagesDir.Value);
                // Built-in modes here live under Packages/<mode>, not under Data/Modes as in the
                // dev layout.
                Assert.Equal(folder.Combine("Packages", "Campaign", "Attributes"), intern.BuiltInGameModes["Campaign"].Attributes.SourcePath.Value);
                Assert.Equal(folder.Combine("Packages", "PvP", "Attributes.zip"), intern.BuiltInGameModes["PvP"].Attributes.ArchivePath.Value);
                Assert.Equal(folder.Combine("Replays"), intern.ReplaysDir.Value);

                // The external variant reads Unity's persistentDataPath. The test points it at a
                // folder in the temp directory and restores the old value in finally, so later
                // tests see the original.
                string previous = UnityEngine.Application.persistentDataPath;
                UnityEngine.Application.persistentDataPath = folder.Combine("Persistent");
                try
                {
                    var external = new OrcaStandaloneExternalRuntimeDataConfig(dataDir);
                    Assert.Equal(folder.Combine("Data"), external.CustomDataDir.Value);
                    // CustomDataDir still comes from the game root, but PersistenceDir moves to
                    // the persistent data path.
                    Assert.Equal(folder.Combine("Persistent"), external.PersistenceDir.Value);

                    // None of the four writable subfolders exist before this call, and the loop
                    // below expects each of them under the persistent path afterwards.
                    external.CheckDirVaild();

                    foreach (string dir in new[] { "Logs", "Replays", "Storage", "Campaign" })
                    {
                        Assert.True(Directory.Exists(folder.Combine("Persistent", dir)), dir);
                    }
                }
                finally
                {
                    UnityEngine.Application.persistentDataPath = previous;
                }
            }
        }
    }
}
