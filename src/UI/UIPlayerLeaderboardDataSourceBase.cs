/*
 * Base for the player leaderboard data source. Request methods take a board ID, a start position
 * or user, an entry count and a friends-only flag, and return nothing. GetPlayerLeaderboard fills
 * a caller collection and returns bool. OnReceivedPlayerLeaderboard carries no data, so a listener
 * reads results through GetPlayerLeaderboard.
 */
using Carbon.Online.Statistics;
using Carbon.Core.Collections;
using Game.Common.UI.DataHooks;

namespace Game.Common.UI
{
    public abstract class UIPlayerLeaderboardDataSourceBase : UIDataSourceBase, Game.Common.UI.DataSources.IUIPlayerLeaderboardDataSource
    {
        public event Game.Common.UI.DataSources.ReceivedPlayerLeaderboard OnReceivedPlayerLeaderboard;

        protected void NotifyOnReceivedPlayerLeaderboard()
        {
            OnReceivedPlayerLeaderboard?.Invoke();
        }

        public abstract void RequestPlayerLeaderboard(string leaderboardId, int startPosition, int entryCount, bool friendsOnly);
        public abstract void RequestPlayerLeaderboardAround(string userId, string leaderboardId, int entryCount, bool friendsOnly);
        public abstract bool GetPlayerLeaderboard(string leaderboardId, Collection<ILeaderBoardEntry> leaderboardDatas, LeaderboardType dataType);
        /// <summary>
        /// These two overloads map the region, plus either a match type or a faction, to a board ID
        /// string.
        /// </summary>
        public abstract string GetLeaderboardID(RankMatchRegion matchRegion, RankMatchType matchType);
        public abstract string GetLeaderboardID(RankMatchRegion matchRegion, RankMatchFaction matchFaction);
        public abstract void ActivateGameOverlayToUser(string page, string ID);
        public abstract uint GetSteamServerTime();
    }
}
