/*
 * Declares calls for player statistics, leaderboards and achievements. Request-style methods take
 * an int request ID and return a bool, and three events carry the retrieved statistics, the
 * statistics updates and the received leaderboards. A leaderboard ID is built from a region plus
 * either a match type or a faction, through the two GetLeaderboardID overloads, and the resulting
 * string is what UpdatePlayerLeaderboard and GetPlayerLeaderboard take.
 */
namespace Game.Common.Services
{
    using System.Collections.Generic;
    using Carbon.Core;
    using Carbon.Core.Collections;
    using Carbon.Online.Statistics;

    public delegate void OnPlayerStatisticsRetrieved(IPlayerStatistics playerStatistics);

    public interface IPlayerStatisticsService : IActiveService, IServiceInterface
    {
        event OnPlayerStatisticsRetrieved OnPlayerStatisticsRetrieved;
        event OnPlayerStatisticsUpdated OnPlayerStatisticsUpdated;
        event OnPlayerLeaderboardReceived OnPlayerLeaderboardReceived;

        bool RetrievePlayerStats(int requestID);
        bool UpdatePlayerStats(int requestID, IEnumerable<IStatistic> statUpdates);
        /// <summary>
        /// Follows the Try pattern: the bool says whether statType was filled, and the constraint
        /// lets the caller ask for a specific IStatistic type.
        /// </summary>
        bool TryGetPlayerStat<TValue>(string statId, out TValue statType) where TValue : IStatistic;

        RankMatchType GetRankMatchType();
        /// <summary>
        /// Takes a string, while GetRankMatchType hands back a RankMatchType value.
        /// </summary>
        void SetRankMatchType(string strMatchInfo);
        string GetLeaderboardID(RankMatchRegion matchRegion, RankMatchType matchType);
        string GetLeaderboardID(RankMatchRegion matchRegion, RankMatchFaction matchFaction);
        string GetDefaultLeaderboardID();

        bool UpdatePlayerRankMatchResult(int requestId, RawRankMatchResult matchResult);

        /// <summary>
        /// details is an int array sent together with the single score.
        /// </summary>
        bool UpdatePlayerLeaderboard(int requestId, string leaderboardId, int score, int[] details);
        bool UpdatePlayerLeaderboardForAbnormalExit(int requestId, RawRankMatchResult matchResult);
        bool GetDefautTopLeaderboard(int requestId);
        bool GetDefautSelfLeaderboard(int requestId);
        bool GetPlayerLeaderboard(int requestId, string leaderboardId, int startPosition, int entryCount, bool friendsOnly);
        bool GetPlayerLeaderboardAround(int requestId, string userId, string leaderboardId, int entryCount, bool friendsOnly);

        uint GetServerTime();

        void ActivateGameOverlayToUser(string strPage, string userId);

        bool SetAchievement(int requestID, string achievementID);

        Collection<bool> GetTransitionVideoRead(int maxActNum);
        void SetTransitionVideoRead(int actRead);
    }
}
