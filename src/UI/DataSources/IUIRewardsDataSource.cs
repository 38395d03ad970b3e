/*
 * Declares the contract for rewards earned from a game result. Progress is reported through two
 * settable callbacks: one when the request starts, and one when it finishes with the rewards and a
 * soft-currency count. GetRewardsPending and GetRewards let the UI query the same state by game
 * result.
 */
namespace Game.Common.UI.DataSources
{
    using Carbon.Core.Collections;
    using Game.Common.UI.DataHooks.Quests;

    public delegate void RewardRequestStarted(IGameResult gameResult);
    public delegate void RewardRequestFinished(IGameResult gameResult, Collection<IQuestReward> rewards, int softCurrencyCount);

    public interface IUIRewardsDataSource : IUIDataSource
    {
        RewardRequestStarted OnRewardRequestStarted { get; set; }
        RewardRequestFinished OnRewardRequestFinished { get; set; }

        bool GetRewardsPending(IGameResult gameResult);
        Collection<IQuestReward> GetRewards(IGameResult gameResult);
    }
}
