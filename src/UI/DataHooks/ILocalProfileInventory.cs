/*
 * Profile inventory for the UI: UpdateInventory takes an IProfileInventory, items are listed as
 * identifiers, and a single item is fetched by its identifier string.
 */
namespace Game.Common.UI.DataHooks
{
    using Game.Common.UI.DataSources;
    using Carbon.Core.Collections;
    using Carbon.Online.Inventory;

    public interface ILocalProfileInventory
    {
        void UpdateInventory(IProfileInventory inventory);
        Collection<ProfileItemIdentifier> GetProfileItemIdentifiers();
        IProfileItem GetProfileItem(string profileItemIdentifier);
    }
}
