/*
 * Base for the rewards data source. It leaves reward queries to subclasses and raises start and
 * finish callbacks for a game result's reward request.
 */
using Carbon.Core.Collections;
using Game.Common.UI.DataHooks.Quests;
using Game.Common.UI.DataSources;
using System;

namespace Game.Common.UI
{
  public abstract class UIRewardsDataSourceBase : UIDataSourceBase, IUIRewardsDataSource
  {
    public abstract bool GetRewardsPending(IGameResult gameResult);
    public abstract Collection<IQuestReward> GetRewards(IGameResult gameResult);

    /// <summary>
    /// These are plain delegate properties rather than events, so any caller can replace or invoke
    /// them. The Notify methods skip them when they are unset.
    /// </summary>
    public RewardRequestStarted OnRewardRequestStarted { get; set; }
    public RewardRequestFinished OnRewardRequestFinished { get; set; }

    protected void NotifyRewardRequestStarted(IGameResult gameResult)
    {
      OnRewardRequestStarted?.Invoke(gameResult);
    }

    protected void NotifyRewardRequestFinished(IGameResult gameResult, Collection<IQuestReward> rewards, Int32 softCurrencyCount)
    {
      OnRewardRequestFinished?.Invoke(gameResult, rewards, softCurrencyCount);
    }
  }

}
