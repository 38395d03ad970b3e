/*
 * Base for the collection data source: derived classes list collectables and factions, run
 * upgrades and apply filters. They report back through four events raised by the protected Notify
 * methods, each of which does nothing when no listener is subscribed.
 */
using Carbon.Attributes;
using Carbon.Core.Collections;
using Game.Common.UI.DataHooks;

namespace Game.Common.UI
{
    public abstract class UICollectionDataSourceBase : UIDataSourceBase, Game.Common.UI.DataSources.IUICollectionDataSource
    {
        public event Game.Common.UI.DataSources.CollectionChanged OnCollectionChanged;
        public event Game.Common.UI.DataSources.UpgradeRequested OnUpgradeRequested;
        public event Game.Common.UI.DataSources.UpgradeResult OnUpgradeResult;
        public event Game.Common.UI.DataSources.UpdateFilter OnUpdateFilter;

        protected void NotifyCollectionChanged()
        {
            if (OnCollectionChanged != null)
            {
                OnCollectionChanged();
            }
        }

        protected void NotifyUpgradeRequested(ICollectable collectable)
        {
            if (OnUpgradeRequested != null)
            {
                OnUpgradeRequested(collectable);
            }
        }

        /// <summary>
        /// Both levels are passed along with result, so a listener can compare them, for example
        /// oldLevel 2 against newLevel 3.
        /// </summary>
        protected void NotifyUpgradeResult(ICollectable modified, bool result, int newLevel, int oldLevel)
        {
            if (OnUpgradeResult != null)
            {
                OnUpgradeResult(modified, result, newLevel, oldLevel);
            }
        }

        protected void NotifyUpdateFilter(Suid faction, string searchText)
        {
            if (OnUpdateFilter != null)
            {
                OnUpdateFilter(faction, searchText);
            }
        }

        public abstract void Upgrade(ICollectable gameCollectionItem);
        /// <summary>
        /// These getters write into a collection the caller owns rather than returning a new one,
        /// so one list can be reused across refreshes.
        /// </summary>
        public abstract void GetCollectables(Collection<ICollectable> collectables);
        public abstract void GetCollectableFactions(Collection<IFactionCollection> factions);
        public abstract void SetFilter(Suid faction, string searchText);
    }
}
