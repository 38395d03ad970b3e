/*
 * Declares how the UI requests and reads player leaderboards. The request methods return nothing.
 * Completion is signalled by the data-less OnReceivedPlayerLeaderboard event, after which
 * GetPlayerLeaderboard copies entries into a collection the caller owns. Leaderboard IDs come from
 * GetLeaderboardID, built from a region plus either a match type or a faction.
 */
namespace Game.Common.UI.DataSources
{
    using Carbon.Core.Collections;
    using Carbon.Online.Statistics;
    using Game.Common.UI.DataHooks;

    public delegate void ReceivedPlayerLeaderboard();

    public interface IUIPlayerLeaderboardDataSource : IUIDataSource
    {
        event ReceivedPlayerLeaderboard OnReceivedPlayerLeaderboard;

        /// <summary>
        /// Pages by start position and entry count, whereas the Around variant takes a user ID
        /// instead of a start position.
        /// </summary>
        void RequestPlayerLeaderboard(string leaderboardId, int startPosition, int entryCount, bool friendsOnly);
        void RequestPlayerLeaderboardAround(string userId, string leaderboardId, int entryCount, bool friendsOnly);

        bool GetPlayerLeaderboard(string leaderboardId, Collection<ILeaderBoardEntry> leaderboardDatas, LeaderboardType dataType);
        string GetLeaderboardID(RankMatchRegion matchRegion, RankMatchType matchType);
        string GetLeaderboardID(RankMatchRegion matchRegion, RankMatchFaction matchFaction);
        uint GetSteamServerTime();
        void ActivateGameOverlayToUser(string page, string ID);
    }
}
