/*
 * Base for the group player slot data source: derived classes open a slot, close it or fill it
 * with a bot by slot ID, and report each changed slot through OnGroupPlayerSlotChanged.
 */
using Game.Common.UI.DataHooks;

namespace Game.Common.UI
{
    public abstract class UIGroupPlayerSlotDataSourceBase : UIDataSourceBase, Game.Common.UI.DataSources.IUIGroupPlayerSlotDataSource
    {
        public event Game.Common.UI.DataSources.GroupPlayerSlotChangedHandler OnGroupPlayerSlotChanged;

        protected void NotifyGroupPlayerSlotChanged(GroupPlayerSlotData slot)
        {
            if (OnGroupPlayerSlotChanged != null)
            {
                OnGroupPlayerSlotChanged(slot);
            }
        }

        public abstract void Open(int slotID);
        public abstract void Close(int slotID);
        public abstract void AddBot(int slotID, int difficulty);
    }
}
