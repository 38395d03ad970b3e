/*
 * Checks the result types built after a match. A multiplayer result keeps its players, level,
 * experience and rank change. A campaign result finds the mission after its level among the
 * missions handed to TestGameUI. The highlight, construction, graph and stat records compare by
 * value and report whether they are valid. The Player helper builds a GamePlayerResult with one
 * fractional stat, and the first test reads that stat back. Only the campaign test needs the game
 * UI, so only it sets up and tears down a TestGameUI.
 */
using System;
using System.Collections.Generic;
using Carbon.Attributes;
using Carbon.Core.Collections;
using Carbon.Core.Entities;
using Carbon.Core.Numerics.Q64;
using Carbon.Network;
using Carbon.Presentation;
using Game.Common.UI.DataHooks;
using Xunit;

namespace Game.Common.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, so the TestGameUI set up here never
    /// overlaps with one set up by another class in the GameUI collection.
    /// </summary>
    [Collection("GameUI")]
    public class MatchResultTests
    {
        /// <summary>
        /// Settable ICampaignMission, so the campaign test can list missions by Map and Locked
        /// alone while every other member keeps its default.
        /// </summary>
        private sealed class CampaignMission : ICampaignMission
        {
            public Suid Map { get; set; }
            public bool Locked { get; set; }
            public string DisplayName { get; set; }
            public string Description { get; set; }
            public bool Available { get; set; }
            public bool Completed { get; set; }
            public bool Next { get; set; }
            public bool HasSave { get; set; }
            public int MissionAct { get; set; }
            public int MissionIndex { get; set; }
            public StreamableAssetDescriptor IconPrimary { get; set; }
            public StreamableAssetDescriptor IconSecondary { get; set; }
            public StreamableAssetDescriptor IconTertiary { get; set; }
        }

        private static GamePlayerResult Player(string name, ulong id)
        {
            // One stat of 12.75 kills; the first test expects its Value to come back as 12, so the
            // fraction is dropped.
            var stats = new Collection<GamePlayerPerformanceStat> { new GamePlayerPerformanceStat("kills", "ui_kills", 12.75, "Kills") };
            return new GamePlayerResult(name, new NetworkPlayerID(id), 1, 2, "team1", null, new Collection<int> { 3 }, stats, null,
                new Dictionary<string, Collection<GamePlayerGraphsData>>(), new Collection<GamePlayerConstructData>(), new GamePlayerHighlightsData());
        }

        [Fact]
        public void MultiplayerResultHoldsItsPlayersExperienceAndRankChange()
        {
            var result = new MultiplayerResult("gamemode-multiplayer", "gamemode-mpvs", "hills", new[] { Player("Ann", 5), Player("Bob", 6) });

            // Old experience 100 plus 25 awarded gives the expected NewExperience of 125.
            result.SetExperienceEarned(100, 25);
            result.SetRankChange(1000, 1040);

            Assert.Equal(new[] { "Ann", "Bob" }, new[] { result.Players[0].PlayerName, result.Players[1].PlayerName });
            // The network ID 5 given to Player comes back as the string "5".
            Assert.Equal("5", result.Players[0].PlayerNetworkID);
            Assert.Equal(12, result.Players[0].Stats[0].Value);
            Assert.Equal("hills", result.LevelID);
            Assert.Equal(100, result.OldExperience);
            Assert.Equal(25, result.AwardedExperience);
            Assert.Equal(125, result.NewExperience);
            Assert.Equal(1000, result.RankChange.OldMMR);
            Assert.Equal(1040, result.RankChange.NewMMR);
        }

        [Fact]
        public void CampaignResultFindsTheNextMissionOfItsLevel()
        {
            var campaign = new TestCampaignFrontEndDataSource();
            // Missions are listed in campaign order: first, second, then a locked last, so each
            // level's next mission is the entry after it.
            campaign.Missions.Add(new CampaignMission { Map = Suid.Parse("first") });
            campaign.Missions.Add(new CampaignMission { Map = Suid.Parse("second") });
            campaign.Missions.Add(new CampaignMission { Map = Suid.Parse("last"), Locked = true });
            var gameUI = new TestGameUI(campaignFrontEndDataSource: campaign);
            gameUI.SetUp();
            // TearDown sits in finally so the game UI is undone even when an assertion throws.
            try
            {
                var first = new CampaignResult("gamemode-spcampaign", string.Empty, "first", new GamePlayerResult[0]);
                Assert.True(first.HasNextMission);
                Assert.True(first.NextMissionUnlocked);

                var second = new CampaignResult("gamemode-spcampaign", string.Empty, "second", new GamePlayerResult[0]);
                Assert.True(second.HasNextMission);
                // The mission after second is last, which is locked, so a next mission exists but
                // is not unlocked.
                Assert.False(second.NextMissionUnlocked);

                var last = new CampaignResult("gamemode-spcampaign", string.Empty, "last", new GamePlayerResult[0]);
                Assert.False(last.HasNextMission);
                Assert.False(last.NextMissionUnlocked);

                // A level that is not among the missions has no next mission at all.
                var elsewhere = new CampaignResult("gamemode-spcampaign", string.Empty, "skirmish", new GamePlayerResult[0]);
                Assert.False(elsewhere.HasNextMission);
                Assert.False(elsewhere.NextMissionUnlocked);
            }
            finally
            {
                gameUI.TearDown();
            }
        }

        [Fact]
        public void ResultDataIsValidAndEqualAsWritten()
        {
            var icon = new StreamableAssetDescriptor("tank_icon");
            var highlight = new HighlightsData("Ann", "Tank", 3, icon);
            Assert.True(highlight.Valid());
            Assert.Equal(highlight, new HighlightsData("Ann", "Tank", 3, icon));
            // Only the count differs, 3 against 4, so the count takes part in equality.
            Assert.NotEqual(highlight, new HighlightsData("Ann", "Tank", 4, icon));
            // A highlight needs both an asset and a non-empty name to be valid.
            Assert.False(new HighlightsData("Ann", "Tank", 3, StreamableAssetDescriptor.kNoAsset).Valid());
            Assert.False(new HighlightsData("", "Tank", 3, icon).Valid());

            Assert.False(new GamePlayerHighlightsData().Valid());
            // One valid highlight between two default ones is enough to make the whole set valid.
            Assert.True(new GamePlayerHighlightsData(new HighlightsData(), highlight, new HighlightsData()).Valid());

            var produced = new Dictionary<string, Real> { { "Tank", 2 } };
            var byEntity = new Dictionary<KeyValueTuple<Entity<Pres>, string>, Real> { { new KeyValueTuple<Entity<Pres>, string>(new Entity<Pres>(), "Tank"), 1.5 } };
            Assert.True(new HighlightsDataCollection(produced, byEntity, byEntity).Valid());
            // An empty third dictionary makes the collection invalid even though the other two
            // hold entries.
            Assert.False(new HighlightsDataCollection(produced, byEntity, new Dictionary<KeyValueTuple<Entity<Pres>, string>, Real>()).Valid());

            var construct = new ConstructionEntitiesData(ConstructionDataType.UnitProduce, "Tank", "Produced", icon);
            Assert.True(construct.Vaild());
            Assert.Equal(construct, new ConstructionEntitiesData(ConstructionDataType.UnitProduce, "Tank", "Produced", icon));
            // Only the construction type differs, so it takes part in equality.
            Assert.NotEqual(construct, new ConstructionEntitiesData(ConstructionDataType.BuildingConstruct, "Tank", "Produced", icon));
            // A null second text makes the construction entry invalid.
            Assert.False(new ConstructionEntitiesData(ConstructionDataType.UnitProduce, "Tank", null, icon).Vaild());
            Assert.False(new GamePlayerConstructData().Valid());
            Assert.True(new GamePlayerConstructData(TimeSpan.FromMinutes(2), new Collection<ConstructionEntitiesData> { construct }).Valid());

            // Graph points compare by both time and value.
            Assert.Equal(new GamePlayerGraphsData(TimeSpan.FromSeconds(30), 1.25), new GamePlayerGraphsData(TimeSpan.FromSeconds(30), 1.25));
            Assert.NotEqual(new GamePlayerGraphsData(TimeSpan.FromSeconds(30), 1.25), new GamePlayerGraphsData(TimeSpan.FromSeconds(30), 1.5));

            // -2.9 becomes -2, and 12.75 became 12 above, so stat values are truncated toward zero
            // rather than floored or rounded.
            Assert.Equal(-2, new GamePlayerPerformanceStat("a", "b", -2.9, "c").Value);
        }
    }
}
