/*
 * Declares the contract the UI uses to load, edit, save and query player rosters per slot and game
 * mode. LoadedRosters and OnRosterLoadStateChanged report loading. Rosters are looked up by match
 * slot or by faction, together with a game mode ID. Edits to the current roster are kept with
 * SaveCurrentRoster or discarded with RevertCurrentRoster. Unit stats and entity capabilities
 * return their values and info views through out parameters.
 */
namespace Game.Common.UI.DataSources
{
    using Carbon.Attributes;
    using Carbon.Core.Collections;
    using Carbon.Presentation.Data;
    using Carbon.Simulation.Data;
    using Carbon.UI.Unity;
    using Game.Common.UI.DataHooks;
    using System.Collections.Generic;

    public delegate void RosterLoadStateChanged();
    public delegate void RosterDataChangedHandler( MatchPlayerSlotData slot );
    public delegate void RosterEntryDataChanged();
    /// <summary>
    /// Filter criteria are a faction ID and free search text.
    /// </summary>
    public delegate void UpdateFilter( Suid faction, string searchText );

    public interface IUIRosterDataSource : IUIDataSource
    {
        event RosterLoadStateChanged OnRosterLoadStateChanged;
        event RosterDataChangedHandler OnRosterDataChanged;
        event RosterEntryDataChanged OnRosterEntryDataChanged;

        bool LoadedRosters { get; }
        /// <summary>
        /// Roster renaming is split across UpdateRosterName, IsUpdatedRosterName and
        /// SetUpdatedRosterName.
        /// </summary>
        void UpdateRosterName(string textInput);
        bool IsUpdatedRosterName();
        void SetUpdatedRosterName();
        void NotifyRosterChanged(MatchPlayerSlotData slot);
        /// <summary>
        /// Returns the UIRoster form for a slot and mode, whereas GetRoster returns the
        /// PlayerLoadoutRoster for the same slot and mode.
        /// </summary>
        UIRoster GetUIRoster( MatchPlayerSlotData slot, Suid gameModeID );
        void RemoveUIRoster(MatchPlayerSlotData slot);
        UIRoster GetLocalRoster(Suid gameModeID);
        PlayerLoadoutRoster GetRoster(MatchPlayerSlotData slot, Suid gameModeID);
        /// <summary>
        /// Results come back through out parameters: the current numeric value, and an info view
        /// object for display.
        /// </summary>
        void GetUnitStats( UnitUpgradeStatType stat, Suid rosterItemAttributeID, out float currentValue, out ObjectBase infoView );
        EntityCapabilityAttributes GetEntityCapabilityAttributes( Suid attributeID );
        /// <summary>
        /// Returns a bool and writes the info view through an out parameter.
        /// </summary>
        bool GetEntityCapability( EntityCapability capability, EntityCapabilityAttributes capabilityAttributes, out ObjectBase infoView );
        void GetRosterEntries(Collection< RosterEntry> rosterEntries);
        void ClearRoster();
        /// <summary>
        /// Fills a data provider with UIRosterDeficiency items for the given rosters, rather than
        /// returning a list.
        /// </summary>
        void PopulateRosterDeficiencies(Collection<PlayerLoadoutRoster> rosters, IUIDataProvider<UIRosterDeficiency> dataProvider);
        IEnumerable< Suid > GetFactionAttributeIDs( Suid gameModeID );
        Roster GetRosterForFaction( Suid faction, Suid gameModeID );
        void SaveCurrentRoster();
        void RevertCurrentRoster();
        bool HasSavedRosterChanged( UIRoster roster );
        /// <summary>
        /// Selection is by index into the roster entries; GetSelectedRosterEntryIndex reads the
        /// selected index back.
        /// </summary>
        bool SelectRoster( int index );
        void UpdateRoster( MatchPlayerSlotData slot );
        PlayerLoadoutRoster GetDefaultRosterForGameMode(Suid gameModeID);
        int GetSelectedRosterEntryIndex();
    }
}
