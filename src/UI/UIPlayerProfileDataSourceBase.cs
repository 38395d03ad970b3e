/*
 * Base for the player profile data source. Concrete classes supply profile, match history, rank,
 * rating and replay queries. This class owns three change events and raises them through protected
 * Notify methods, each of which does nothing when no handler is attached.
 */
using Carbon.Attributes;
using Carbon.Core.Collections;
using Carbon.Simulation;
using Carbon.Online;
using Carbon.Online.Profile;
using Carbon.Online.Statistics;
using Game.Common.UI.DataHooks;
using Game.Common.UI.DataSources;

namespace Game.Common.UI
{
  public abstract class UIPlayerProfileDataSourceBase : UIDataSourceBase, IUIPlayerProfileDataSource
  {
    public abstract IUIPlayerProfile LocalPlayerProfile { get; }
    public event PlayerProfileChangedHandler OnPlayerProfileChanged;
    public event ReceivedMatchHistoryUpdate OnReceivedMatchHistoryUpdate;
    public event PlayerProfileStatsChanged OnPlayerProfileStatsChanged;
    /// <summary>
    /// GetMatchHistory and GetGameplayStats fill collections owned by the caller instead of
    /// returning new ones.
    /// </summary>
    public abstract void GetMatchHistory(Collection<IMatchHistoryEntry> entries);
    public abstract void RequestMatchHistory(int amountRequested);
    public abstract void ClearMatchHistoryRequest();
    public abstract string GetLocalPlayerNetworkID();
    public abstract int CalculateLevelFromXp(int exp);
    public abstract int CalculateNextLevelRequiredXp(int exp);
    public abstract ProfileRankAttributes GetProfileRank(int mmr);
    public abstract int GetAmountOfRankChange(int oldMmr, int newMmr);
    public abstract int GetLocalPlayerMMR();
    public abstract int Get1V1MMR();
    public abstract int Get2V2MMR();
    public abstract int Get3V3MMR();
    public abstract IStatistic GetGamesWonStat();
    public abstract IStatistic GetGamesLostStat();
    public abstract void GetGameplayStats(Collection<IStatistic> statisticsScratchpad);
    public abstract ObjectBase GetPlayerIconInfoView(int index);
    public abstract LoadReplayFileState LoadCustomReplay(string replyFilePath);
    public abstract void FocusLoadCurrentCustomReplay();

    protected void NotifyPlayerProfileChanged()
    {
      if (OnPlayerProfileChanged != null)
        OnPlayerProfileChanged();
    }

    protected void NotifyMatchHistoryUpdated()
    {
      // The ?. form checks for subscribers just as the explicit null test above does.
      OnReceivedMatchHistoryUpdate?.Invoke();
    }

    protected void NotifyOnPlayerProfileStatsChanged()
    {
      OnPlayerProfileStatsChanged?.Invoke();
    }
  }
}
