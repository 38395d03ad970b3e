/*
 * A quest reward given as a profile item plus an int Delta amount.
 */
namespace Game.Common.UI.DataHooks.Quests
{
    using Carbon.Online.Inventory;

    public interface IQuestReward
    {
        IProfileItem ProfileItem { get; }

        int Delta { get; }
    }
}
