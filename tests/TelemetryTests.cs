/*
 * Exercises the telemetry data object and the end-of-match and lobby telemetry records through
 * their public members. The first test writes a small attribute set into a temporary folder and
 * builds telemetry data over it with four inventory adds. It then drives that data through
 * inventory counting, loadout counting, name lookups, the final unit and structure reports and a
 * reset, in that order, since the reports read state set by InitPlayerEndData. The second test
 * checks per-player stat storage, stat queries and sums, and the clearing of both records.
 */
using System.Collections.Generic;
using System.Linq;
using Carbon.Attributes;
using Carbon.Core.Collections;
using Carbon.Network;
using Carbon.Online.Inventory;
using Carbon.Simulation.Data;
using Xunit;

namespace Game.Common.Tests
{
    /// <summary>
    /// Both facts build their own objects, so they share no state beyond the static blue faction
    /// ID.
    /// </summary>
    public class TelemetryTests
    {
        /// <summary>
        /// Settable profile item, so the test can give each owned item an attribute ID matching an
        /// inventory add's item ID, plus a quantity.
        /// </summary>
        private sealed class ProfileItem : IProfileItem
        {
            public string AttributeID { get; set; }
            public int Quantity { get; set; }
        }

        /// <summary>
        /// Keeps a concrete List for the test to add to, while the interface sees the same items as
        /// a plain sequence.
        /// </summary>
        private sealed class ProfileInventory : IProfileInventory
        {
            public List<IProfileItem> Items { get; } = new List<IProfileItem>();
            /// <summary>
            /// The explicit implementation returns the same list instance, so items added after
            /// construction are visible through the interface.
            /// </summary>
            IEnumerable<IProfileItem> IProfileInventory.Items { get { return Items; } }
        }

        /// <summary>
        /// Same ID as the "blue" faction record; used as the loadout faction, the faction of every
        /// inventory add and the faction passed to the structure report.
        /// </summary>
        private static readonly Suid kBlue = Suid.Parse("blue");

        /// <summary>
        /// Each string is one JSON attribute record: two factions, a structure mapping in which the
        /// lab is tied to blue and the forge to red, a tags lookup naming hqTags as the HQ tags, a
        /// tier list whose single tier needs armorTech, and two blueprints of which only tankBp
        /// lists tankTiers among its elements.
        /// </summary>
        private static IAttributeDatabase WriteTelemetryAttributes(TestFolder folder)
        {
            return folder.OpenAttributes(
                "{ \"Type\": \"FactionAttributes\", \"ID\": \"blue\" }",
                "{ \"Type\": \"FactionAttributes\", \"ID\": \"red\" }",
                "{ \"Type\": \"TagsTelemetryKvpAttributes\", \"ID\": \"structures\", \"TagsKvps\": [ " +
                    "{ \"StructureTagsAttr\": \"hqTags\", \"TelemetryString\": \"HQ\" }, " +
                    "{ \"StructureTagsAttr\": \"barracksTags\", \"TelemetryString\": \"Barracks\" }, " +
                    "{ \"StructureTagsAttr\": \"labTags\", \"SpecialFactionAttr\": \"blue\", \"TelemetryString\": \"Blue Lab\" }, " +
                    "{ \"StructureTagsAttr\": \"forgeTags\", \"SpecialFactionAttr\": \"red\", \"TelemetryString\": \"Red Forge\" } ] }",
                "{ \"Type\": \"SearchAttributesLookup\", \"ID\": \"search\" }",
                "{ \"Type\": \"TagsLookup\", \"ID\": \"tags\", \"HQTagsAttr\": \"hqTags\" }",
                "{ \"Type\": \"TierTechAttributes\", \"ID\": \"tankTiers\", \"Tiers\": [ { \"Tech\": \"armorTech\" } ] }",
                "{ \"Type\": \"EntityBlueprint\", \"ID\": \"tankBp\", \"Elements\": [ \"tankTiers\" ] }",
                "{ \"Type\": \"EntityBlueprint\", \"ID\": \"scoutBp\" }");
        }

        private static OrcaTelemetryData MakeTelemetry(IAttributeDatabase database)
        {
            var data = new OrcaTelemetryData();
            // Init runs before TagLookup is set; the test later expects the structure mapping and
            // search lookup records to be held by reference.
            data.Init(database);
            data.TagLookup = database.GetObject<TagsLookup>(Suid.Parse("tags"));
            // Both pairs share the key "rarity"; the test later expects the first value, "rare",
            // to be the one kept.
            var metadata = new[] { new KeyValuePair<string, string>("rarity", "rare"), new KeyValuePair<string, string>("rarity", "common") };
            data.TelemetryInventoryAdd("Tank", 0, metadata, "Unit", Suid.Parse("tankBp"), "tankItem", Suid.Parse("tankRoster"), kBlue);
            // Repeats the tank's blueprint, item ID and roster ID under another name; the expected
            // inventory list shows this add leaves the list unchanged.
            data.TelemetryInventoryAdd("Tank again", 0, metadata, "Unit", Suid.Parse("tankBp"), "tankItem", Suid.Parse("tankRoster"), kBlue);
            data.TelemetryInventoryAdd("Scout", 0, metadata, "Unit", Suid.Parse("scoutBp"), "scoutItem", Suid.Parse("scoutRoster"), kBlue);
            // The boss is added as a Commander rather than a Unit, with Suid.Empty as its
            // blueprint.
            data.TelemetryInventoryAdd("Boss", 0, metadata, "Commander", Suid.Empty, "bossItem", Suid.Parse("bossRoster"), kBlue);
            return data;
        }

        /// <summary>
        /// Builds a blue loadout from a copy of the empty roster made by CreateFrom, with a
        /// commander and units named by roster IDs.
        /// </summary>
        private static PlayerLoadoutRoster Loadout(string commander, params string[] units)
        {
            var loadout = PlayerLoadoutRoster.CreateFrom(PlayerLoadoutRoster.kEmptyRoster);
            loadout.Faction = kBlue;
            loadout.Commander = new PlayerLoadoutRosterItem(Suid.Parse(commander));
            for (int i = 0; i < units.Length; ++i)
            {
                // Units fill slots from index 0 in the given order; later slots keep what the
                // copied empty roster held.
                loadout.Units[i] = new PlayerLoadoutRosterItem(Suid.Parse(units[i]));
            }
            return loadout;
        }

        [Fact]
        public void TelemetryDataTracksTheInventoryLoadoutsAndFinalReport()
        {
            using (var folder = new TestFolder())
            {
                IAttributeDatabase database = WriteTelemetryAttributes(folder);
                OrcaTelemetryData data = MakeTelemetry(database);

                // Assert.Same checks these are the very database objects.
                Assert.Same(database.GetObject<TagsTelemetryKvpAttributes>(Suid.Parse("structures")), data.StructuresMappingAttr);
                Assert.Same(database.GetObject<SearchAttributesLookup>(Suid.Parse("search")), data.SearchModeLookup);
                // Insertion order is kept, and "Tank again" is absent.
                Assert.Equal(new[] { "Tank", "Scout", "Boss" }, data.TelemetryInventoryList.Select(item => item.Name));
                Assert.Equal("rare", data.TelemetryInventoryList[0].MetadateDic["rarity"]);

                var inventory = new ProfileInventory();
                inventory.Items.Add(new ProfileItem { AttributeID = "tankItem", Quantity = 3 });
                inventory.Items.Add(new ProfileItem { AttributeID = "scoutItem", Quantity = 1 });
                data.UpdateTelemetryInventory(inventory);
                // tankItem has quantity 3 yet Tank is expected at 1, so an owned card counts once;
                // Boss, with no matching item, is listed at 0.
                Assert.Equal(new Dictionary<string, int> { { "Tank", 1 }, { "Scout", 1 }, { "Boss", 0 } }, data.AllInventoryCards);

                // Slot 3 is an AI and slot 4 has kInvalidID; both hold the boss and a tank, yet
                // neither is expected to add to the counts.
                var slots = new List<PlayerLoadoutSlot>
                {
                    new PlayerLoadoutSlot(new NetworkPlayerID(1), PlayerType.Human, Loadout("bossRoster", "tankRoster", "scoutRoster")),
                    new PlayerLoadoutSlot(new NetworkPlayerID(2), PlayerType.Human, Loadout("none", "tankRoster")),
                    new PlayerLoadoutSlot(new NetworkPlayerID(3), PlayerType.AI, Loadout("bossRoster", "tankRoster")),
                    new PlayerLoadoutSlot(NetworkPlayerID.kInvalidID, PlayerType.Human, Loadout("bossRoster", "tankRoster"))
                };
                // Worked count: Tank from slots 1 and 2 gives 2, Scout from slot 1 gives 1, Boss
                // from slot 1 gives 1; slot 2's "none" commander matches no inventory add and adds
                // nothing.
                var expectedUse = new Dictionary<string, int> { { "Tank", 2 }, { "Scout", 1 }, { "Boss", 1 } };
                Assert.Equal(expectedUse, data.CalculateMatchLoadout(slots));
                // With these slots, the winning-team count is expected to equal the whole-match
                // count.
                Assert.Equal(expectedUse, data.GetWinningTeamUsingCards(slots));

                data.GameModeMatchDic["pvp"] = "Versus";
                Assert.Equal("Versus", data.GetGameModeNameFromID("pvp"));
                // An unknown game mode ID gives string.Empty rather than throwing.
                Assert.Equal(string.Empty, data.GetGameModeNameFromID("coop"));
                // Reverse lookup from a blueprint to the name given at its inventory add.
                Assert.Equal("Scout", data.GetCardNameByBlueprintID(Suid.Parse("scoutBp")));

                // Starts end data from slot 1's roster, with one unit stat key and one structure
                // stat key, each at 0.
                data.InitPlayerEndData(slots[0].Roster, new Dictionary<string, int> { { "Built", 0 } }, new Dictionary<string, int> { { "UpgradeMaxLevel", 0 } });
                // Completing armorTech meets the only tier of tankTiers, which tankBp lists.
                data.PlayerMatchEndData.CompletedTechIDList.Add(Suid.Parse("armorTech"));

                Dictionary<string, Dictionary<string, int>> units = data.GetFinalReportUnits();
                // Units come from the roster's tank and scout; the boss, held as commander, is not
                // a key.
                Assert.Equal(new[] { "Scout", "Tank" }, units.Keys.OrderBy(name => name));
                Assert.Equal(1, units["Tank"]["IsUpgraded"]);
                // scoutBp has no tier elements, so the Scout row gets no IsUpgraded key at all,
                // rather than a 0.
                Assert.False(units["Scout"].ContainsKey("IsUpgraded"));

                Dictionary<string, Dictionary<string, int>> structures = data.GetFinalReportStructures(kBlue);
                // Red Forge is left out because its special faction is red and the report asks for
                // blue; entries without a special faction are kept.
                Assert.Equal(new[] { "Barracks", "Blue Lab", "HQ" }, structures.Keys.OrderBy(name => name));
                Assert.Equal(0, structures["HQ"]["UpgradeMaxLevel"]);
                // The HQ row is expected at 0 while Barracks reports 1 for the same stat.
                Assert.Equal(1, structures["Barracks"]["UpgradeMaxLevel"]);

                // Setting campaign mode first shows that the reset clears the flag as well as the
                // end-of-match lists.
                data.IsCampaignMode = true;
                data.ResetTheData();
                Assert.False(data.IsCampaignMode);
                Assert.Empty(data.PlayerMatchEndData.ReportUnits);
                Assert.Empty(data.PlayerMatchEndData.ReportStructures);
                Assert.Empty(data.PlayerMatchEndData.CompletedTechIDList);
            }
        }

        [Fact]
        public void PlayerEndDataAnswersStatQueriesAndLobbyDataClears()
        {
            // Starts from an empty stat collection and an empty per-player map.
            var end = new TelemetryPlayerEndData(new Collection<GamePlayerPerformanceStat>(), new Dictionary<NetworkPlayerID, Collection<GamePlayerPerformanceStat>>());
            var ann = new Collection<GamePlayerPerformanceStat> { new GamePlayerPerformanceStat("k", "kills", 3, "Kills"), new GamePlayerPerformanceStat("d", "deaths", 1, "Deaths") };
            var bob = new Collection<GamePlayerPerformanceStat> { new GamePlayerPerformanceStat("k", "kills", 4, "Kills") };
            NetworkPlayerID annID = new NetworkPlayerID(1), bobID = new NetworkPlayerID(2);

            end.SafeAddAllPlayerStats(annID, ann);
            // A second add for ann is ignored; the later lookup shows she keeps her first
            // collection.
            end.SafeAddAllPlayerStats(annID, bob);
            end.SafeAddAllPlayerStats(bobID, bob);
            // kInvalidID is not stored, so two players remain.
            end.SafeAddAllPlayerStats(NetworkPlayerID.kInvalidID, bob);

            Assert.Equal(2, end.AllPlayersStats.Count);
            Assert.Equal(ann, end.GetPlayerStatsByNetworkID(annID));
            // An unknown player yields an empty collection rather than null or an exception.
            Assert.Empty(end.GetPlayerStatsByNetworkID(new NetworkPlayerID(9)));
            // Queries match the stat's second constructor value ("deaths"), not the first ("d"); a
            // stat missing from a collection gives 0, as for bob.
            Assert.Equal(1, end.GetStatsValueByID("deaths", ann));
            Assert.Equal(0, end.GetStatsValueByID("deaths", bob));
            // Repeated and unknown IDs are dropped, leaving only ann's and bob's collections.
            List<Collection<GamePlayerPerformanceStat>> both = end.GetPlayersStatsListByIDs(new List<NetworkPlayerID> { annID, bobID, annID, new NetworkPlayerID(9) });
            Assert.Equal(2, both.Count);
            // Sum over both collections: 3 kills plus 4 kills gives 7.
            Assert.Equal(7, end.GetPlayersStatsValuesByID("kills", both));

            end.ClearData();
            Assert.Empty(end.AllPlayersStats);

            // Starts successful, with a match type and an MMR, so ClearData has values to reset.
            var lobby = new TelemetryLobbyClosedData(true) { SuccessfulMatchType = "1v1", LobbyAverageMMR1v1 = 1200 };
            lobby.ClearData();
            Assert.False(lobby.IsSuccessful);
            Assert.Equal(string.Empty, lobby.SuccessfulMatchType);
            Assert.Equal(0, lobby.LobbyAverageMMR1v1);
        }
    }
}
