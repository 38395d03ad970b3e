/*
 * Delegate receiving the changed GroupPlayerSlotData; IUIGroupPlayerSlotDataSource exposes it as
 * an event.
 */
namespace Game.Common.UI.DataSources
{
    using Game.Common.UI.DataHooks;

    public delegate void GroupPlayerSlotChangedHandler(GroupPlayerSlotData slot);
}
