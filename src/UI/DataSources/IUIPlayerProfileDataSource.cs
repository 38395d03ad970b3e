/*
 * Declares the local player's profile contract for the UI: profile data, match history, MMR
 * values, level math from XP, won and lost statistics, gameplay statistics, rank lookup and custom
 * replay loading. Match history follows a request-then-read pattern. RequestMatchHistory asks for
 * a number of entries, OnReceivedMatchHistoryUpdate signals that they have arrived, and
 * GetMatchHistory copies them into a collection the caller owns.
 */
namespace Game.Common.UI.DataSources
{
    using Carbon.Attributes;
    using Carbon.Core.Collections;
    using Carbon.Online.Profile;
    using Carbon.Online.Statistics;
    using Carbon.Simulation;
    using Game.Common.UI.DataHooks;

    public delegate void PlayerProfileChangedHandler();
    public delegate void PlayerProfileStatsChanged();
    public delegate void ReceivedMatchHistoryUpdate();

    public interface IUIPlayerProfileDataSource : IUIDataSource
    {
        event PlayerProfileChangedHandler OnPlayerProfileChanged;
        event ReceivedMatchHistoryUpdate OnReceivedMatchHistoryUpdate;
        event PlayerProfileStatsChanged OnPlayerProfileStatsChanged;

        IUIPlayerProfile LocalPlayerProfile { get; }

        void GetMatchHistory(Collection<IMatchHistoryEntry> entries);
        void RequestMatchHistory(int amountRequested);
        void ClearMatchHistoryRequest();
        string GetLocalPlayerNetworkID();
        /// <summary>
        /// Both level methods take a raw XP total: one derives the level, the other the XP required
        /// for the next level.
        /// </summary>
        int CalculateLevelFromXp(int exp);
        int CalculateNextLevelRequiredXp(int exp);
        int GetLocalPlayerMMR();
        int Get1V1MMR();
        int Get2V2MMR();
        int Get3V3MMR();
        IStatistic GetGamesWonStat();
        IStatistic GetGamesLostStat();
        void GetGameplayStats(Collection<IStatistic> statisticsScratchpad);
        ObjectBase GetPlayerIconInfoView(int index);
        ProfileRankAttributes GetProfileRank(int mmr);
        /// <summary>
        /// Takes the MMR before and after a match and returns the rank change as an int.
        /// </summary>
        int GetAmountOfRankChange(int oldMmr, int newMmr);
        LoadReplayFileState LoadCustomReplay(string replyFilePath);
        void FocusLoadCurrentCustomReplay();
    }
}
