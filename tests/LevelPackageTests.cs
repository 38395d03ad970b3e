/*
 * Tests the package metadata service and the level metadata service built on it. Packages are
 * discovered from the bundled and staging map folders, as folders or zips, and from subscribed
 * workshop items. Each level is tagged with where it came from, and duplicate IDs are resolved by
 * origin. Further tests cover rewriting package metadata in a folder or inside a zip, deleting a
 * level's package, reacting to subscribe and unsubscribe through PackagesChanged, and looking up
 * uninstalled levels through the workshop service.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Carbon.Attributes;
using Carbon.Core;
using Carbon.Core.Pipeline;
using Carbon.Core.Services;
using Carbon.Online.UGC;
using Game.Common.Pipeline;
using Game.Common.Pipeline.Packaging;
using Xunit;

namespace Game.Common.Tests
{
    public class LevelPackageTests
    {
        /// <summary>
        /// Builds one level's metadata with a single game-mode entry. The defaults give game mode
        /// pvp, sort order 0 and not a template.
        /// </summary>
        internal static LevelMetadataInfo Level(string id, string gameMode = "pvp", int sortOrder = 0, bool isTemplate = false)
        {
            return new LevelMetadataInfo
            {
                ID = Suid.Parse(id),
                IsTemplate = isTemplate,
                GameModes = { new LevelGameModeInfo { GameModeSuid = Suid.Parse(gameMode), SortOrder = sortOrder } }
            };
        }

        /// <summary>
        /// Wraps the levels in a version 1 package and turns it into package.json text.
        /// </summary>
        internal static string Package(params LevelMetadataInfo[] levels)
        {
            var package = new PackageMetadataInfoV1();
            package.Levels.AddRange(levels);
            return TestFolder.PackageJson(package);
        }

        /// <summary>
        /// Binds the project config through its IUse interface and the given local workshop
        /// service.
        /// </summary>
        private static PackageMetadataService MakeService(ICarbonProjectConfig config, LocalUGCManagementService workshop)
        {
            var service = new PackageMetadataService();
            ((IUse<ICarbonProjectConfig>)service).Bind(config);
            service.Bind(workshop);
            return service;
        }

        /// <summary>
        /// Writes package.json under ugc/&lt;id&gt;, then subscribes the item with that folder as
        /// its content location and returns the folder. In the subscription test, this call alone
        /// raises PackagesChanged.
        /// </summary>
        private static string UgcPackage(TestFolder folder, LocalUGCManagementService workshop, ulong id, string author, params LevelMetadataInfo[] levels)
        {
            string location = folder.Combine("ugc", id.ToString());
            folder.WriteFile(Path.Combine("ugc", id.ToString(), "package.json"), Package(levels));
            workshop.Subscribe(new UGCItemInfo { ID = id, Name = "Item " + id, AuthorName = author, ContentLocation = location });
            return location;
        }

        /// <summary>
        /// Five candidates are set up: a bundled folder package, a zipped staging package, an empty
        /// folder, a folder with truncated JSON and a workshop package. Only three packages are
        /// expected, so the empty and broken folders are skipped without stopping discovery.
        /// </summary>
        [Fact]
        public void DiscoverPackagesReadsBundledStagingAndWorkshopPackages()
        {
            using (var folder = new TestFolder())
            {
                OrcaDevProjectConfig config = folder.MakeDevProject();
                var workshop = new LocalUGCManagementService();
                folder.WriteFile("game/Data/Maps/Bundled/package.json", Package(Level("bundled")));
                // WriteZip takes the package folder and path and content pairs; the level inside
                // this zip is expected to be listed with Staging origin.
                TestFolder.WriteZip(folder.Combine("game", "Persistence", "Maps", "Zipped"), "package.json", Package(Level("zipped")));
                Directory.CreateDirectory(folder.Combine("game", "Data", "Maps", "Empty"));
                folder.WriteFile("game/Data/Maps/Broken/package.json", "{ \"Levels\": [ ");
                string ugcLocation = UgcPackage(folder, workshop, 7, "Modder", Level("fromWorkshop"));

                PackageMetadataService service = MakeService(config, workshop);
                service.DiscoverPackages();

                Assert.Equal(3, service.ListPackages().Count());
                Dictionary<string, LevelMetadataInfo> levels = service.ListLevels().ToDictionary(level => level.ID.ToString());
                Assert.Equal(new[] { "bundled", "fromWorkshop", "zipped" }, levels.Keys.OrderBy(id => id));
                Assert.Equal(ContentOrigin.Bundle, levels["bundled"].Origin);
                // Bundled levels carry a fixed author name, while workshop levels take the author
                // from the subscribed item.
                Assert.Equal("SELRENEX", levels["bundled"].AuthorName);
                Assert.Equal(ContentOrigin.Staging, levels["zipped"].Origin);
                Assert.Equal(ContentOrigin.UGC, levels["fromWorkshop"].Origin);
                Assert.Equal("Modder", levels["fromWorkshop"].AuthorName);

                // The package path is the folder holding the zip, not the zip file. An unknown
                // level ID gives the empty path rather than throwing.
                Assert.Equal(folder.Combine("game", "Persistence", "Maps", "Zipped"), service.GetPackagePathByLevelId(Suid.Parse("zipped")).Value);
                Assert.Equal(ugcLocation, service.GetPackageByLevelId(Suid.Parse("fromWorkshop")).Key.Value);
                Assert.Equal(Path<HostPathSystem>.Empty, service.GetPackagePathByLevelId(Suid.Parse("missing")));
            }
        }

        /// <summary>
        /// Staged holds shared and twice, Bundled holds twice, and the workshop item holds shared.
        /// Two levels remain, and shared keeps its staging copy over the workshop one.
        /// </summary>
        [Fact]
        public void ListLevelsKeepsOneLevelPerIdPreferringStagingOverWorkshop()
        {
            using (var folder = new TestFolder())
            {
                OrcaDevProjectConfig config = folder.MakeDevProject();
                var workshop = new LocalUGCManagementService();
                folder.WriteFile("game/Persistence/Maps/Staged/package.json", Package(Level("shared"), Level("twice")));
                folder.WriteFile("game/Data/Maps/Bundled/package.json", Package(Level("twice")));
                UgcPackage(folder, workshop, 1, "Modder", Level("shared"));

                PackageMetadataService service = MakeService(config, workshop);
                service.DiscoverPackages();

                List<LevelMetadataInfo> levels = service.ListLevels().ToList();
                Assert.Equal(2, levels.Count);
                Assert.Equal(ContentOrigin.Staging, levels.Single(level => level.ID == Suid.Parse("shared")).Origin);
                // neither is staging over workshop: the first one found stays, the other is logged
                Assert.Equal(ContentOrigin.Bundle, levels.Single(level => level.ID == Suid.Parse("twice")).Origin);
            }
        }

        /// <summary>
        /// Rewrites metadata for a folder package whose package.json is read-only and for a zipped
        /// package. The write is expected to succeed despite the read-only flag and, for the zip,
        /// to go into Package.zip rather than a loose file.
        /// </summary>
        [Fact]
        public void SavedPackageMetadataIsReadBackFromAFolderAndFromAZip()
        {
            using (var folder = new TestFolder())
            {
                OrcaDevProjectConfig config = folder.MakeDevProject();
                string plainDir = Path.GetDirectoryName(folder.WriteFile("game/Data/Maps/Plain/package.json", Package(Level("old"))));
                File.SetAttributes(Path.Combine(plainDir, "package.json"), FileAttributes.ReadOnly);
                string zipDir = folder.Combine("game", "Data", "Maps", "Zipped");
                TestFolder.WriteZip(zipDir, "package.json", Package(Level("oldZipped")), "level.bin", "binary");

                PackageMetadataService service = MakeService(config, new LocalUGCManagementService());
                var plain = new PackageMetadataInfoV1();
                plain.Levels.Add(Level("new", "campaign", 3, true));
                service.AddOrReplacePackageMetadata(plain, Path<HostPathSystem>.Raw(plainDir), config.FileOps);
                var zipped = new PackageMetadataInfoV1();
                zipped.Levels.Add(Level("newZipped"));
                service.AddOrReplacePackageMetadata(zipped, Path<HostPathSystem>.Raw(zipDir), config.FileOps);

                // No loose package.json appears beside the zip. The archive keeps level.bin plus
                // package.json, exactly two entries.
                Assert.False(File.Exists(Path.Combine(zipDir, "package.json")));
                using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(zipDir, "Package.zip")))
                {
                    Assert.Equal(new[] { "level.bin", "package.json" }, zip.Entries.Select(entry => entry.FullName).OrderBy(name => name));
                }

                // Rediscovering reads both packages back: the old level IDs are gone, and the
                // template flag, game mode and sort order of new survive the round trip.
                service.DiscoverPackages();
                LevelMetadataInfo level = service.ListLevels().Single(l => l.ID == Suid.Parse("new"));
                Assert.True(level.IsTemplate);
                Assert.Equal(Suid.Parse("campaign"), level.GameModes.Single().GameModeSuid);
                Assert.Equal(3, level.GameModes.Single().SortOrder);
                Assert.Equal(new[] { "new", "newZipped" }, service.ListLevels().Select(l => l.ID.ToString()).OrderBy(id => id));
            }
        }

        /// <summary>
        /// Deleting a staged level removes its whole package folder and raises PackagesChanged
        /// once. A second delete of the same ID returns false.
        /// </summary>
        [Fact]
        public void DeleteLevelRemovesItsPackageFolderAndPackage()
        {
            using (var folder = new TestFolder())
            {
                OrcaDevProjectConfig config = folder.MakeDevProject();
                folder.WriteFile("game/Persistence/Maps/Doomed/package.json", Package(Level("doomed")));
                folder.WriteFile("game/Persistence/Maps/Kept/package.json", Package(Level("kept")));
                PackageMetadataService service = MakeService(config, new LocalUGCManagementService());
                service.DiscoverPackages();
                int changes = 0;
                // The handler is attached after DiscoverPackages, so changes raised by discovery
                // itself are not counted.
                service.PackagesChanged += () => ++changes;

                Assert.True(service.DeleteLevel(Suid.Parse("doomed")));
                Assert.Equal(1, changes);

                Assert.False(Directory.Exists(folder.Combine("game", "Persistence", "Maps", "Doomed")));
                Assert.Equal(new[] { "kept" }, service.ListLevels().Select(l => l.ID.ToString()));
                Assert.False(service.DeleteLevel(Suid.Parse("doomed")));
            }
        }

        [Fact]
        public void WorkshopSubscriptionsRegisterAndRemovePackagesAndAnswerMissingLevels()
        {
            using (var folder = new TestFolder())
            {
                OrcaDevProjectConfig config = folder.MakeDevProject();
                var workshop = new LocalUGCManagementService();
                PackageMetadataService service = MakeService(config, workshop);
                service.DiscoverPackages();
                int changes = 0;
                service.PackagesChanged += () => ++changes;

                // Subscribing after discovery registers the package and raises one change. The
                // unsubscribe below, by ID alone, removes it again and raises a second one.
                UgcPackage(folder, workshop, 42, "Modder", Level("subscribed"));
                Assert.Equal(1, changes);
                Assert.Equal(new[] { "subscribed" }, service.ListLevels().Select(l => l.ID.ToString()));

                workshop.Unsubscribe(new UGCItemInfo { ID = 42 });
                Assert.Equal(2, changes);
                Assert.Empty(service.ListPackages());

                // Publishes an item tagged with the level-ID tag key and value farAway, so the
                // provider can find it by level ID even though nothing is installed.
                workshop.Publish(new UGCItemInfo { ID = 9, Name = "Far Away Map" }, PackageMetadataService.kLevelIdTagKey, "farAway");
                var names = new List<string>();
                // Both lookups only queue their callbacks, and names stays empty until
                // RunCallbacks. A level with no published item answers with an empty name.
                service.GetMissingLevelNameFromProvider(Suid.Parse("farAway"), names.Add);
                service.GetMissingLevelNameFromProvider(Suid.Parse("nowhere"), names.Add);
                workshop.RunCallbacks();
                Assert.Equal(new[] { "Far Away Map", "" }, names);

                var launched = new List<bool>();
                // The found item reports true and is recorded as viewed (item 9); the unknown
                // level reports false and views nothing.
                service.LaunchProviderForMissingLevel(Suid.Parse("farAway"), launched.Add);
                service.LaunchProviderForMissingLevel(Suid.Parse("nowhere"), launched.Add);
                workshop.RunCallbacks();
                Assert.Equal(new[] { true, false }, launched);
                Assert.Equal(new ulong[] { 9 }, workshop.ViewedItems);

                // With the workshop disconnected, even the published level answers with an empty
                // name and a false launch.
                workshop.IsConnected = false;
                names.Clear();
                launched.Clear();
                service.GetMissingLevelNameFromProvider(Suid.Parse("farAway"), names.Add);
                service.LaunchProviderForMissingLevel(Suid.Parse("farAway"), launched.Add);
                workshop.RunCallbacks();
                Assert.Equal(new[] { "" }, names);
                Assert.Equal(new[] { false }, launched);
            }
        }

        /// <summary>
        /// Four levels share one bundled package: second (pvp, order 2, also in the ranked search),
        /// first (pvp, order 1), template (pvp, order 0, a template) and story (campaign).
        /// </summary>
        [Fact]
        public void LevelMetadataServiceAnswersLevelQueriesFromThePackages()
        {
            using (var folder = new TestFolder())
            {
                OrcaDevProjectConfig config = folder.MakeDevProject();
                var workshop = new LocalUGCManagementService();
                LevelMetadataInfo searchable = Level("second", "pvp", 2);
                searchable.GameModeSearches = new List<LevelGameModeSearchInfo> { new LevelGameModeSearchInfo { GameModeSearchSuid = Suid.Parse("ranked"), SortOrder = 1 } };
                folder.WriteFile("game/Data/Maps/Maps/package.json", Package(searchable, Level("first", "pvp", 1), Level("template", "pvp", 0, true), Level("story", "campaign")));
                PackageMetadataService packages = MakeService(config, workshop);
                packages.DiscoverPackages();

                // The level service is bound to the package service and set up explicitly, and
                // LevelsChanged then follows package changes until TearDown.
                var levels = new LevelMetadataService();
                ((IUse<IPackageMetadataService>)levels).Bind(packages);
                ((ISetUp)levels).SetUp();
                int changes = 0;
                levels.LevelsChanged += () => ++changes;

                Assert.Equal(4, levels.ListLevels().Count());
                Assert.True(levels.LevelExists(Suid.Parse("story")));
                Assert.False(levels.LevelExists(Suid.Parse("missing")));
                Assert.Equal(Suid.Parse("first"), levels.GetLevelById(Suid.Parse("first")).ID);
                // By default the template is left out and the rest come in SortOrder, giving first
                // then second. Passing false keeps template, which comes first at order 0.
                Assert.Equal(new[] { "first", "second" }, levels.ListLevelsByGameMode(Suid.Parse("pvp")).Select(l => l.ID.ToString()));
                Assert.Equal(new[] { "template", "first", "second" }, levels.ListLevelsByGameMode(Suid.Parse("pvp"), false).Select(l => l.ID.ToString()));
                Assert.Equal(new[] { "second" }, levels.ListLevelsByGameModeSearch(Suid.Parse("ranked")).Select(l => l.ID.ToString()));

                UgcPackage(folder, workshop, 5, "Modder", Level("added"));
                Assert.Equal(1, changes);
                Assert.True(levels.LevelExists(Suid.Parse("added")));

                ((ISetUp)levels).TearDown();
                // TearDown came first, so this unsubscribe no longer reaches LevelsChanged and the
                // count stays at 1.
                workshop.Unsubscribe(new UGCItemInfo { ID = 5 });
                Assert.Equal(1, changes);
            }
        }
    }
}
