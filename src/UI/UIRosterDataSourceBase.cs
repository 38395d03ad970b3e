/*
 * Base for the roster data source. Derived classes load, select, rename, save and revert rosters,
 * look up rosters by match slot, faction and game mode, and supply unit stats and entity
 * capabilities for info views. Three events, raised by the protected Notify methods only when
 * listeners exist, report changes to a slot's roster, to roster entries and to the load state.
 */
using System.Collections.Generic;
using Carbon.Attributes;
using Carbon.Core.Collections;
using Carbon.Presentation.Data;
using Carbon.Simulation.Data;
using Carbon.UI.Unity;
using Game.Common.UI.DataHooks;

namespace Game.Common.UI
{
    public abstract class UIRosterDataSourceBase : UIDataSourceBase, Game.Common.UI.DataSources.IUIRosterDataSource
    {
        public event Game.Common.UI.DataSources.RosterDataChangedHandler OnRosterDataChanged;
        public event Game.Common.UI.DataSources.RosterEntryDataChanged OnRosterEntryDataChanged;
        public event Game.Common.UI.DataSources.RosterLoadStateChanged OnRosterLoadStateChanged;

        protected void NotifyRosterDataChanged(MatchPlayerSlotData slot)
        {
            OnRosterDataChanged?.Invoke(slot);
        }

        protected void NotifyRosterEntryDataChanged()
        {
            OnRosterEntryDataChanged?.Invoke();
        }

        protected void NotifyRosterLoadStateChanged()
        {
            OnRosterLoadStateChanged?.Invoke();
        }

        public abstract bool LoadedRosters { get; }

        public abstract void UpdateRosterName(string textInput);
        /// <summary>
        /// This method is public and abstract, unlike the protected NotifyRosterDataChanged above,
        /// so the derived class decides whether and when it raises OnRosterDataChanged.
        /// </summary>
        public abstract void NotifyRosterChanged(MatchPlayerSlotData slot);
        public abstract UIRoster GetUIRoster(MatchPlayerSlotData slot, Suid gameModeID);
        public abstract void RemoveUIRoster(MatchPlayerSlotData slot);
        public abstract PlayerLoadoutRoster GetRoster(MatchPlayerSlotData slot, Suid gameModeID);
        public abstract UIRoster GetLocalRoster(Suid gameModeID);
        /// <summary>
        /// Values come back through out parameters, so a caller gets both the number and the info
        /// view in one call. GetEntityCapability does the same and also returns bool.
        /// </summary>
        public abstract void GetUnitStats(UnitUpgradeStatType stat, Suid rosterItemAttributeID, out float currentValue, out ObjectBase infoView);
        public abstract EntityCapabilityAttributes GetEntityCapabilityAttributes(Suid attributeID);
        public abstract bool GetEntityCapability(EntityCapability capability, EntityCapabilityAttributes capabilityAttributes, out ObjectBase infoView);
        public abstract void GetRosterEntries(Collection<Game.Common.UI.DataSources.RosterEntry> rosterEntries);
        public abstract void ClearRoster();
        /// <summary>
        /// Results go to the given IUIDataProvider of UIRosterDeficiency rather than to a return
        /// value, one provider covering all the listed rosters.
        /// </summary>
        public abstract void PopulateRosterDeficiencies(Collection<PlayerLoadoutRoster> rosters, IUIDataProvider<UIRosterDeficiency> dataProvider);
        public abstract IEnumerable<Suid> GetFactionAttributeIDs(Suid gameModeID);
        public abstract Roster GetRosterForFaction(Suid faction, Suid gameModeID);
        public abstract void SaveCurrentRoster();
        public abstract void RevertCurrentRoster();
        public abstract bool HasSavedRosterChanged(UIRoster roster);
        public abstract bool SelectRoster(int index);
        public abstract void UpdateRoster(MatchPlayerSlotData slot);
        public abstract PlayerLoadoutRoster GetDefaultRosterForGameMode(Suid gameModeID);
        public abstract int GetSelectedRosterEntryIndex();
        public abstract bool IsUpdatedRosterName();
        public abstract void SetUpdatedRosterName();
    }
}
