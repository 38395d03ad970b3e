/*
 * Carries everything recorded about one player at the end of a game: identity, slot, rank, team,
 * loadout, allies, stats and quest stats, plus graph, construction and highlight data. The graph,
 * construction and highlight members are marked JsonIgnore, so LitJson serialization of a result
 * leaves them out.
 */
using Carbon.Core.Collections;
using Carbon.Network;
using Carbon.Online.Quest;
using Carbon.Simulation.Data;
using LitJson;
using System.Collections.Generic;

namespace Game.Common
{
    public class GamePlayerResult
    {
        public static GamePlayerResult sEmpty;

        public string PlayerName;
        public string PlayerNetworkID;
        public int SlotID;
        public int GameRank;
        public string TeamID;

        /// <summary>
        /// NetworkID keeps the typed identifier and PlayerNetworkID holds its string form. The full
        /// constructor sets both together.
        /// </summary>
        public NetworkPlayerID NetworkID;
        public PlayerLoadoutRoster Roster;
        public Collection<int> AlliedSlots;
        public Collection<GamePlayerPerformanceStat> Stats;
        public LocalQuestStats localQuestStats;

        [JsonIgnore]
        public Dictionary<string, Collection<GamePlayerGraphsData>> GraphsDisplayData;

        [JsonIgnore]
        public Collection<GamePlayerConstructData> ConstructData;

        [JsonIgnore]
        public GamePlayerHighlightsData HighlightsData;

        /// <summary>
        /// Allocates empty collections and highlight data so an instance built without arguments
        /// has non-null containers. Roster, localQuestStats and the identity fields stay at their
        /// defaults.
        /// </summary>
        public GamePlayerResult()
        {
            Stats = new Collection<GamePlayerPerformanceStat>();
            AlliedSlots = new Collection<int>();
            GraphsDisplayData = new Dictionary<string, Collection<GamePlayerGraphsData>>();
            ConstructData = new Collection<GamePlayerConstructData>();
            HighlightsData = new GamePlayerHighlightsData();
        }

        public GamePlayerResult(string playerName, NetworkPlayerID playerNetworkID, int slotID, int gameRank, string teamID,
            PlayerLoadoutRoster roster, Collection<int> alliedSlots, Collection<GamePlayerPerformanceStat> stats, LocalQuestStats qusetStats, Dictionary<string, Collection<GamePlayerGraphsData>> graphsDisplayData, Collection<GamePlayerConstructData> constructData, GamePlayerHighlightsData highlightsData)
        {
            // Every argument is stored as given, including collection references and nulls.
            // PlayerNetworkID is the only derived value, taken from playerNetworkID.ToString().
            PlayerName = playerName;
            NetworkID = playerNetworkID;
            PlayerNetworkID = playerNetworkID.ToString();
            SlotID = slotID;
            GameRank = gameRank;
            TeamID = teamID;
            Roster = roster;
            Stats = stats;
            localQuestStats = qusetStats;
            AlliedSlots = alliedSlots;
            GraphsDisplayData = graphsDisplayData;
            ConstructData = constructData;
            HighlightsData = highlightsData;
        }

        static GamePlayerResult()
        {
        }
    }
}
