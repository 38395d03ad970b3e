/*
 * The data for one quest, plus StartQuest and ClaimReward actions that are called on the quest
 * itself.
 */
namespace Game.Common.UI.DataHooks
{
    using Carbon.Online.Quest;

    public interface IQuestInfo
    {
        void StartQuest();

        void ClaimReward();

        QuestAttributes QuestAttributes { get; }
        QuestProgressState QuestState { get; }
    }
}
