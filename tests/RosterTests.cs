/*
 * Checks the roster code against the attributes written by WriteRosterAttributes. RosterService
 * fills, saves, reads back and writes five saved rosters, stored one JSON entry per line in
 * rosters.json. Roster turns a roster collection into a commander slot and seven unit slots of
 * available items. UIRoster edits a loadout across the factions it is offered. Each test writes
 * the attributes into its own TestFolder, and BindRosterService wires a service to them, to
 * folder-backed online storage and to a localization table. The editor tests also set up a
 * TestGameUI over a TestRosterDataSource and tear it down in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Carbon.Attributes;
using Carbon.Core;
using Carbon.Core.Collections;
using Carbon.Core.Services;
using Carbon.Localization.Core;
using Carbon.Online;
using Carbon.Online.Storage;
using Carbon.Simulation.Data;
using Game.Common.Pipeline;
using Game.Common.UI.DataHooks;
using LitJson;
using Xunit;

namespace Game.Common.Tests
{
    [Collection("GameUI")]
    public class RosterTests
    {
        /// <summary>
        /// Passed as the second argument of every UIRoster built here.
        /// </summary>
        private static readonly Suid kPvp = Suid.Parse("pvp");

        /// <summary>
        /// Two factions, blue and red, each with two commanders and seven unit slots of two items (&lt;faction&gt;U&lt;slot&gt;a, b).
        /// blueU0a and blueU1b are behind a feature flag that is off; red hides in the lobby. A third collection has commanders only.
        /// </summary>
        internal static IAttributeDatabase WriteRosterAttributes(TestFolder folder)
        {
            // The default display name attribute points at loc_roster_name, which
            // BindRosterService maps to "Roster {0}". The commandersOnly collection is blue, hides
            // in the lobby and has no unit category.
            var files = new List<string>
            {
                "{ \"Type\": \"FeatureFlagAttributes\", \"ID\": \"flagOff\", \"Enabled\": false }",
                "{ \"Type\": \"DefaultLoadoutDisplayNameAttributes\", \"ID\": \"defaultName\", \"DisplayName\": \"loc_roster_name\" }",
                Collection("commandersOnly", "blue", true, false)
            };
            foreach (string faction in new[] { "blue", "red" })
            {
                // Each faction names its own collection as Roster, so
                // GetObject<FactionAttributes>(...).Roster leads to blueRoster or redRoster.
                files.Add("{ \"Type\": \"FactionAttributes\", \"ID\": \"" + faction + "\", \"Roster\": \"" + faction + "Roster\" }");
                // Only red is hidden in the lobby; the editor test reads this back through
                // HideInLobby.
                files.Add(Collection(faction + "Roster", faction, faction == "red", true));
                var items = new List<string> { faction + "Cmd0", faction + "Cmd1" };
                // Two commanders plus seven slots of two units make sixteen roster items per
                // faction.
                for (int slot = 0; slot < 7; ++slot)
                {
                    items.Add(faction + "U" + slot + "a");
                    items.Add(faction + "U" + slot + "b");
                }
                foreach (string item in items)
                {
                    // With flagOff disabled, blue's slot 0 offers only blueU0b and slot 1 only
                    // blueU1a.
                    string flag = item == "blueU0a" || item == "blueU1b" ? ", \"FeatureFlag\": \"flagOff\"" : string.Empty;
                    // Each item's blueprint is its ID with Bp appended; SetAvailableItems later
                    // filters by these blueprint IDs, not by item IDs.
                    files.Add("{ \"Type\": \"RosterItemAttributes\", \"ID\": \"" + item + "\", \"Blueprint\": \"" + item + "Bp\"" + flag + " }");
                }
            }
            return folder.OpenAttributes(files.ToArray());
        }

        private static string Collection(string id, string faction, bool hideInLobby, bool withUnits)
        {
            // Seven unit slots, each offering the a and b item of that slot.
            string units = string.Join(", ", Enumerable.Range(0, 7).Select(slot => "{ \"Items\": [ \"" + faction + "U" + slot + "a\", \"" + faction + "U" + slot + "b\" ] }"));
            // Without units the collection has only the Commander category, which Roster reports
            // as CommanderOnly.
            return "{ \"Type\": \"RosterCollectionAttributes\", \"ID\": \"" + id + "\", \"Faction\": \"" + faction + "\", \"HideInLobby\": " + (hideInLobby ? "true" : "false") +
                ", \"AvailableRoster\": [ { \"CategoryID\": \"Commander\", \"RosterSlots\": [ { \"Items\": [ \"" + faction + "Cmd0\", \"" + faction + "Cmd1\" ] } ] }" +
                (withUnits ? ", { \"CategoryID\": \"Units\", \"RosterSlots\": [ " + units + " ] }" : string.Empty) + " ] }";
        }

        private static string[] ItemIDs(PlayerLoadoutRoster loadout)
        {
            // Commander first, then the units in slot order: eight IDs for a full roster, the
            // shape every loadout assertion here compares.
            return new[] { loadout.Commander.ItemID.ToString() }.Concat(loadout.Units.Select(unit => unit.ItemID.ToString())).ToArray();
        }

        private static RosterService BindRosterService(IAttributeDatabase database, string storageDir)
        {
            var service = new RosterService();
            var localization = new LocalizationService();
            // The {0} is filled with the roster's index, giving the names Roster 0 to Roster 4.
            localization.SetString("loc_roster_name", "Roster {0}");
            ((IUse<IAttributeDatabase>)service).Bind(database);
            ((IUse<IOnlineServices>)service).Bind(new FolderOnlineServices(storageDir));
            ((IUse<LocalizationService>)service).Bind(localization);
            return service;
        }

        [Fact]
        public void RosterServiceFillsSavesAndWritesTheSavedRosters()
        {
            using (var folder = new TestFolder())
            {
                IAttributeDatabase database = WriteRosterAttributes(folder);
                // Storage lives under the test folder, so rosters.json is a plain file the test
                // can read and delete.
                RosterService service = BindRosterService(database, folder.Combine("Storage"));
                int changes = 0;
                service.OnRosterEntriesChanged += () => ++changes;

                ((ISetUp)service).SetUp();

                Assert.True(service.HasLoadedSavedRosters());
                // Filling all five rosters raises OnRosterEntriesChanged only once.
                Assert.Equal(1, changes);
                Collection<PlayerLoadoutRosterEntry> rosters = service.GetSavedRosters();
                Assert.Equal(new[] { "Roster 0", "Roster 1", "Roster 2", "Roster 3", "Roster 4" }, rosters.Select(entry => entry.DisplayName));
                // Filled rosters alternate between the two factions, starting with blue.
                Assert.Equal(new[] { "blue", "red", "blue", "red", "blue" }, rosters.Select(entry => entry.Loadout.Faction.ToString()));
                // Index 0 takes the first available item of each slot; blueU0a and blueU1b are
                // flagged off, which leaves blueU0b and blueU1a.
                Assert.Equal(new[] { "blueCmd0", "blueU0b", "blueU1a", "blueU2a", "blueU3a", "blueU4a", "blueU5a", "blueU6a" }, ItemIDs(rosters[0].Loadout));
                // The default player loadout is the very object held by the first saved roster.
                Assert.Same(rosters[0].Loadout, service.GetDefaultPlayerLoadoutRoster());
                string storedFile = folder.Combine("Storage", "rosters.json");
                // One line per saved roster.
                Assert.Equal(5, File.ReadAllLines(storedFile).Length);

                // The last argument picks which available item of each slot to use; 1 here means
                // the second.
                PlayerLoadoutRosterEntry mine = service.GetDefaultLoadout(database.GetObject<FactionAttributes>(Suid.Parse("red")), "Mine", 1);
                service.SaveRoster(mine, 2);

                Assert.Equal("Mine", service.GetSavedRosters()[2].DisplayName);
                PlayerLoadoutRosterEntry stored = JsonMapper.ToObject<PlayerLoadoutRosterEntry>(File.ReadAllLines(storedFile)[2]);
                Assert.Equal("Mine", stored.DisplayName);
                Assert.Equal(mine.Loadout, stored.Loadout);

                // The file is deleted before TearDown; finding five lines afterwards shows that
                // TearDown writes the rosters again.
                File.Delete(storedFile);
                ((ISetUp)service).TearDown();
                Assert.Equal(5, File.ReadAllLines(storedFile).Length);
            }
        }

        [Fact]
        public void RosterServiceReadsSavedRostersBackAndSkipsUnreadableLines()
        {
            using (var folder = new TestFolder())
            {
                IAttributeDatabase database = WriteRosterAttributes(folder);
                // This service is never set up; it only builds an entry in the form that SetUp
                // reads.
                RosterService first = BindRosterService(database, folder.Combine("Storage"));
                PlayerLoadoutRosterEntry saved = first.GetDefaultLoadout(database.GetObject<FactionAttributes>(Suid.Parse("red")), "Saved", 1);
                folder.WriteFile("Storage/rosters.json", JsonMapper.ToJson(saved) + "\n{ \"Loadout\": [ broken\n");

                RosterService service = BindRosterService(database, folder.Combine("Storage"));
                ((ISetUp)service).SetUp();

                Collection<PlayerLoadoutRosterEntry> rosters = service.GetSavedRosters();
                // The good line keeps slot 0; the broken line is skipped, and its slot, like the
                // rest, is filled with a default named after its index.
                Assert.Equal(new[] { "Saved", "Roster 1", "Roster 2", "Roster 3", "Roster 4" }, rosters.Select(entry => entry.DisplayName));
                Assert.Equal(saved.Loadout, rosters[0].Loadout);
                // The file holds five lines again, one per roster.
                Assert.Equal(5, File.ReadAllLines(folder.Combine("Storage", "rosters.json")).Length);
            }
        }

        /// <summary>Cloud storage whose read has not come back yet; it counts the uploads asked of it.</summary>
        private sealed class PendingStorage : IOnlineServices, IStorageService, IRequest<IStorageObject>
        {
            /// <summary>
            /// Counts UploadStorageObject calls; the test expects none.
            /// </summary>
            public int Uploads;

            public IStorageService Storage { get { return this; } }
            /// <summary>
            /// No result and an event that ignores its handlers, so the read never reports that it
            /// has finished.
            /// </summary>
            public IStorageObject Result { get { return null; } }
            public event RequestStateChanged StateChanged { add { } remove { } }

            /// <summary>
            /// Every storage call returns this same request object.
            /// </summary>
            public IRequest<IStorageObject> GetStorageObject(string folder, string name) { return this; }
            public IRequest UploadStorageObject(string folder, string name, Stream data) { ++Uploads; return this; }
            public void Execute() { }
        }

        [Fact]
        public void RosterServiceTornDownBeforeItsRostersAreReadWritesNothing()
        {
            using (var folder = new TestFolder())
            {
                RosterService service = BindRosterService(WriteRosterAttributes(folder), folder.Combine("Storage"));
                // Bound after BindRosterService, so the service's read of the saved rosters never
                // finishes before TearDown.
                var storage = new PendingStorage();
                ((IUse<IOnlineServices>)service).Bind(storage);

                ((ISetUp)service).SetUp();
                ((ISetUp)service).TearDown();

                // Nothing was read, so the rosters count as not loaded and TearDown uploads
                // nothing.
                Assert.False(service.HasLoadedSavedRosters());
                Assert.Equal(0, storage.Uploads);
            }
        }

        [Fact]
        public void DefaultLoadoutTakesTheIndexedItemOrTheLastFallingBackToTheFirstAvailable()
        {
            using (var folder = new TestFolder())
            {
                IAttributeDatabase database = WriteRosterAttributes(folder);
                RosterService service = BindRosterService(database, folder.Combine("Storage"));
                var blue = database.GetObject<FactionAttributes>(Suid.Parse("blue"));

                // Index 1 gives blueCmd1 and the b item of slots 2 to 6; slots 0 and 1 offer one
                // item each, so for them the index falls back to their last and only item.
                Assert.Equal(new[] { "blueCmd1", "blueU0b", "blueU1a", "blueU2b", "blueU3b", "blueU4b", "blueU5b", "blueU6b" }, ItemIDs(service.GetDefaultLoadout(blue, "Second", 1).Loadout));
                // Index 5 is past the end of every slot, so each slot takes its last item, which
                // here is the same as index 1.
                Assert.Equal(ItemIDs(service.GetDefaultLoadout(blue, "Last", 1).Loadout), ItemIDs(service.GetDefaultLoadout(blue, "Past the end", 5).Loadout));
                // before any roster is loaded, the first faction's default
                Assert.Equal(ItemIDs(service.GetDefaultLoadout(blue, string.Empty, 0).Loadout), ItemIDs(service.GetDefaultPlayerLoadoutRoster()));
            }
        }

        [Fact]
        public void FactionRosterOffersTheAvailableItemsOfEachSlot()
        {
            using (var folder = new TestFolder())
            {
                IAttributeDatabase database = WriteRosterAttributes(folder);
                RosterCollectionAttributes blueRoster = database.GetObject<FactionAttributes>(Suid.Parse("blue")).Roster;

                var roster = new Roster(blueRoster);

                Assert.Equal(Suid.Parse("blue"), roster.Faction.ID);
                // Blue has a Units category, so it is not CommanderOnly.
                Assert.False(roster.CommanderOnly);
                Assert.False(roster.HideInLobby);
                // Both commanders are available, since neither carries a feature flag.
                Assert.Equal(new[] { "blueCmd0", "blueCmd1" }, roster.CommanderSlot.AvailableItems.Select(item => item.ID.ToString()));
                Assert.Equal(7, roster.UnitSlots.Count);
                // The flagged-off item is left out of its slot's available items.
                Assert.Equal(new[] { "blueU0b" }, roster.UnitSlots[0].AvailableItems.Select(item => item.ID.ToString()));
                Assert.Equal(new[] { "blueU1a" }, roster.UnitSlots[1].AvailableItems.Select(item => item.ID.ToString()));
                Assert.Equal(new[] { "blueU2a", "blueU2b" }, roster.UnitSlots[2].AvailableItems.Select(item => item.ID.ToString()));
                Assert.Equal(Suid.Parse("blue"), roster.DefaultLoadout.Faction);
                Assert.Equal(new[] { "blueCmd0", "blueU0b", "blueU1a", "blueU2a", "blueU3a", "blueU4a", "blueU5a", "blueU6a" }, ItemIDs(roster.DefaultLoadout));

                // The set holds blueprint IDs; blueU2aBp removes blueU2a from slot 2.
                var forbidden = new BBIHashSet<Suid> { Suid.Parse("blueU2aBp") };
                roster.SetAvailableItems(forbidden);
                Assert.Equal(new[] { "blueU2b" }, roster.UnitSlots[2].AvailableItems.Select(item => item.ID.ToString()));
                // The default loadout follows the new availability and picks blueU2b for slot 2.
                Assert.Equal(Suid.Parse("blueU2b"), roster.DefaultLoadout.Units[2].ItemID);

                var commandersOnly = new Roster(database.GetObject<RosterCollectionAttributes>(Suid.Parse("commandersOnly")));
                Assert.True(commandersOnly.CommanderOnly);
                Assert.True(commandersOnly.HideInLobby);
                // With no unit category, the unit entries of the default loadout are
                // PlayerLoadoutRosterItem.Empty.
                Assert.Equal(PlayerLoadoutRosterItem.Empty, commandersOnly.DefaultLoadout.Units[0]);
            }
        }

        [Fact]
        public void RosterEditorEquipsTheChosenEntriesOfTheSelectedFaction()
        {
            using (var folder = new TestFolder())
            {
                IAttributeDatabase database = WriteRosterAttributes(folder);
                // TestRosterDataSource feeds the written attributes to the editor through the game
                // UI.
                var gameUI = new TestGameUI(new TestRosterDataSource(database));
                gameUI.SetUp();
                try
                {
                    // The predicate marks every item available except blueCmd1, which shows up as
                    // the commander slot's second entry.
                    var editor = new UIRoster(rosterItemID => rosterItemID != Suid.Parse("blueCmd1"), kPvp);
                    // Red is offered even though its collection hides in the lobby.
                    Assert.Equal(new[] { "blue", "red" }, editor.AvailableFactions.Select(faction => faction.FactionAttributeID.ToString()));
                    Assert.Equal(7, editor.UnitSlots.Count);

                    // Editing is turned on before SetupDefaultLoadout; the next test shows that a
                    // non-editable editor ignores selections.
                    editor.SetEdittable(true);
                    editor.SetupDefaultLoadout();
                    Assert.Equal(Suid.Parse("blue"), editor.CurrentFaction.FactionAttributeID);
                    Assert.Equal(new[] { "blueCmd0", "blueU0b", "blueU1a", "blueU2a", "blueU3a", "blueU4a", "blueU5a", "blueU6a" }, ItemIDs(editor.GetLoadout()));
                    Assert.False(editor.CommanderSlot.Available[1].Available);

                    // The second entry of slot 2 is blueU2b.
                    editor.UnitSlots[2].Available[1].SelectEntry();
                    editor.ChangeName("Mine");
                    PlayerLoadoutRosterEntry entry = editor.GetLoadoutEntry();
                    Assert.Equal("Mine", entry.DisplayName);
                    Assert.Equal(Suid.Parse("blueU2b"), entry.Loadout.Units[2].ItemID);
                    // Same name and same loadout, so nothing has changed.
                    Assert.False(editor.HasChanged(entry));
                    Assert.True(editor.HasChanged(new PlayerLoadoutRosterEntry(entry.Loadout, "Other")));
                    // A CreateFrom copy with slot 2 set back to blueU2a differs in one unit only,
                    // and HasChanged detects that too.
                    PlayerLoadoutRoster otherUnit = PlayerLoadoutRoster.CreateFrom(entry.Loadout);
                    otherUnit.Units[2] = new PlayerLoadoutRosterItem(Suid.Parse("blueU2a"));
                    Assert.True(editor.HasChanged(new PlayerLoadoutRosterEntry(otherUnit, "Mine")));

                    PlayerLoadoutRoster red = new Roster(database.GetObject<FactionAttributes>(Suid.Parse("red")).Roster).DefaultLoadout;
                    red.Units[6] = new PlayerLoadoutRosterItem(Suid.Parse("redU6b"));
                    // Loading a red loadout switches the current faction to red and takes
                    // HideInLobby from red's collection.
                    editor.SetFromPlayerLoadoutRoster(red);
                    Assert.Equal(Suid.Parse("red"), editor.CurrentFaction.FactionAttributeID);
                    Assert.True(editor.HideInLobby);
                    Assert.Equal(red, editor.GetLoadout());

                    // Loading an entry restores both its name and its blue loadout.
                    editor.SetFromPlayerLoadoutRosterEntry(entry);
                    Assert.Equal("Mine", editor.DisplayName);
                    Assert.Equal(entry.Loadout, editor.GetLoadout());
                }
                finally
                {
                    gameUI.TearDown();
                }
            }
        }

        [Fact]
        public void RosterEditorChangesNothingWhileNotEditable()
        {
            using (var folder = new TestFolder())
            {
                var gameUI = new TestGameUI(new TestRosterDataSource(WriteRosterAttributes(folder)));
                gameUI.SetUp();
                try
                {
                    var editor = new UIRoster(rosterItemID => true, kPvp);
                    editor.SetEdittable(true);
                    editor.SetupDefaultLoadout();
                    // Editing is switched off only after the default loadout is set, so the
                    // selections below are ignored.
                    editor.SetEdittable(false);

                    editor.UnitSlots[2].Available[1].SelectEntry();
                    // Selecting the second faction, red, is ignored as well.
                    editor.AvailableFactions[1].SelectFaction();

                    Assert.Equal(Suid.Parse("blue"), editor.CurrentFaction.FactionAttributeID);
                    Assert.Equal(Suid.Parse("blueU2a"), editor.GetLoadout().Units[2].ItemID);
                }
                finally
                {
                    gameUI.TearDown();
                }
            }
        }

        [Fact]
        public void RosterEditorBuiltFromALoadoutShowsIt()
        {
            using (var folder = new TestFolder())
            {
                IAttributeDatabase database = WriteRosterAttributes(folder);
                var gameUI = new TestGameUI(new TestRosterDataSource(database));
                gameUI.SetUp();
                try
                {
                    PlayerLoadoutRoster red = new Roster(database.GetObject<FactionAttributes>(Suid.Parse("red")).Roster).DefaultLoadout;

                    var view = new UIRoster(red, kPvp);

                    Assert.Equal(Suid.Parse("red"), view.CurrentFaction.FactionAttributeID);
                    Assert.Equal(Suid.Parse("redCmd0"), view.CommanderSlot.Current.RosterItemID);
                    // Skip(1) drops the commander, so the unit IDs line up with the seven unit
                    // slots.
                    Assert.Equal(ItemIDs(red).Skip(1), view.UnitSlots.Select(slot => slot.Current.RosterItemID.ToString()));
                    Assert.Equal(red, view.GetLoadout());
                    // GetLoadout returns an equal but separate loadout, not the one passed in.
                    Assert.NotSame(red, view.GetLoadout());
                }
                finally
                {
                    gameUI.TearDown();
                }
            }
        }
    }
}
