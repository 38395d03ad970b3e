/*
 * A passive service for quest progress with a parameterless change event. The Populate methods
 * fill an IQuestInfo collection that the caller owns instead of returning a new one.
 */
namespace Game.Common.Services
{
    using Game.Common.UI.DataHooks;
    using Carbon.Core.Collections;

    public delegate void QuestsChanged();

    public interface IQuestProgressService : IPassiveService, IServiceInterface
    {
        event QuestsChanged OnQuestsChanged;
        
        void ResetAllQuestProgress();
        void SetAllQuestsToActive();

        void PopulateActiveUnclaimedQuests( Collection<IQuestInfo> questInfos );
        void PopulateActiveCompletedQuests( Collection<IQuestInfo> questInfos );
    }
}
