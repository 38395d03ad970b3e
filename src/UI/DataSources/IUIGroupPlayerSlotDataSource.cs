/*
 * Slot control by int slot ID, with Open and Close calls and a slot-change event.
 */
namespace Game.Common.UI.DataSources
{
    public interface IUIGroupPlayerSlotDataSource : IUIDataSource
    {
        event GroupPlayerSlotChangedHandler OnGroupPlayerSlotChanged;

        void Open(int slotID);
        void Close(int slotID);
    }
}
