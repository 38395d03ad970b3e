/*
 * Collection screen data. Collectables and per-faction totals are filled into collections the
 * caller supplies, and SetFilter takes a faction Suid plus search text. Upgrade is called on a
 * single collectable and sits beside the OnUpgradeRequested and OnUpgradeResult events.
 */
namespace Game.Common.UI.DataSources
{
    using Game.Common.UI.DataHooks;
    using Carbon.Attributes;
    using Carbon.Core.Collections;

    public interface IUICollectionDataSource : IUIDataSource
    {
        event UpgradeRequested OnUpgradeRequested;
        event UpgradeResult OnUpgradeResult;
        event CollectionChanged OnCollectionChanged;
        event UpdateFilter OnUpdateFilter;

        void Upgrade(ICollectable collectable);
        void GetCollectables(Collection<ICollectable> collectables);
        void GetCollectableFactions(Collection<IFactionCollection> faction);
        void SetFilter(Suid faction, string searchText);
    }
}
