/*
 * Holds small value types for profile items, roster entries and surrender votes, along with the UI
 * model of a player's army roster. UIRoster keeps a working PlayerLoadoutRoster in step with one
 * commander slot and a list of unit slots. Changes arrive either from a saved loadout or from
 * faction and slot callbacks. Each editing path ends by rewriting the loadout from the slots'
 * current picks, after which listeners hear through UpdatedValues. Faction lists and per-faction
 * rosters come from GameUIBase.Instance.RosterDataSource, so that instance must be set up before a
 * roster is built.
 */
using System;
using System.Collections.Concurrent;
using Carbon.Core.Collections;
using Carbon.Attributes;
using Carbon.Core;
using Carbon.Presentation.Data;
using Carbon.Simulation;
using Carbon.Simulation.Data;
using Carbon.Online;
using Carbon.Online.Profile;
using Carbon.Online.MatchMaking;
using Carbon.Online.Statistics;
using Carbon.Network;
using Game.Common.Services;
using Carbon.Audio;
using Carbon.Plugins;
using Game.Common.UI.DataHooks;
using Game.Common.UI.DataHooks.Quests;
using Game.Common.UI.DataSources;

namespace Game.Common.UI.DataSources
{
  public struct ProfileItemIdentifier
  {
    /// <summary>
    /// None carries an empty attribute ID. Equals compares IDs with string ==, which is an ordinal,
    /// case-sensitive match.
    /// </summary>
    public static readonly ProfileItemIdentifier None = new ProfileItemIdentifier(String.Empty);
    public readonly String AttributeID;

    public ProfileItemIdentifier(string attributeID)
    {
      this.AttributeID = attributeID;
    }

    public Boolean Equals(ProfileItemIdentifier rhs)
    {
      return rhs.AttributeID == AttributeID;
    }
  }


  public struct RosterEntry
  {
    /// <summary>
    /// Holds the default value: a null name, index 0 and a default Suid. Unlike
    /// ProfileItemIdentifier.None it is not readonly, so any code can reassign it.
    /// </summary>
    public static RosterEntry None;

    public String DisplayName { get; private set; }
    public Int32 Index { get; private set; }
    public Suid FactionAttributeID { get; private set; }

    public RosterEntry(String displayName, Int32 index, Suid factionAttributeID)
    {
      DisplayName = displayName;
      Index = index;
      FactionAttributeID = factionAttributeID;
    }

    /// <summary>
    /// Two entries are equal only when name, index and faction ID all match. The name is compared
    /// ordinally.
    /// </summary>
    public Boolean Equals(RosterEntry other)
    {
      return DisplayName == other.DisplayName && Index == other.Index && FactionAttributeID == other.FactionAttributeID;
    }
  }

}

namespace Game.Common.UI.DataHooks
{
  //Match
  public struct MatchSurrenderPlayerData
  {
    public NetworkPlayerID PlayerID;
    public SurrenderState SurrenderState;

    public MatchSurrenderPlayerData(NetworkPlayerID networkPlayerID, SurrenderState surrenderState)
    {
      PlayerID = networkPlayerID;
      SurrenderState = surrenderState;
    }

    /// <summary>
    /// Two entries are equal when both the player ID and the surrender state match. The == and !=
    /// operators below route through this overload.
    /// </summary>
    public Boolean Equals(MatchSurrenderPlayerData player)
    {
      return PlayerID == player.PlayerID && SurrenderState == player.SurrenderState;
    }

    public static bool operator ==(MatchSurrenderPlayerData lhs, MatchSurrenderPlayerData rhs)
    {
      return lhs.Equals(rhs);
    }

    public static bool operator !=(MatchSurrenderPlayerData lhs, MatchSurrenderPlayerData rhs)
    {
      return !(lhs == rhs);
    }

    /// <summary>
    /// Mixes the hash codes of both fields, so entries that are equal by Equals produce the same
    /// hash.
    /// </summary>
    public override int GetHashCode()
    {
      return Checksum.Combine(PlayerID.GetHashCode(), SurrenderState.GetHashCode());
    }

    /// <summary>
    /// Orders entries by their combined hash codes from GetHashCode rather than by player or by
    /// state.
    /// </summary>
    public int CompareTo(MatchSurrenderPlayerData other)
    {
      return this.GetHashCode().CompareTo(other.GetHashCode());
    }
  }

  /// <summary>
  /// Pairs a faction ID with the callback to run when the player picks it. UIRoster passes its
  /// OnFactionSelected, so SelectFaction routes the choice back to the owning roster, which ignores
  /// it unless the roster is editable.
  /// </summary>
  public class UIFaction
  {
    public readonly Suid FactionAttributeID;

    private Action<UIFaction> mOnSelected;

    public UIFaction(Suid factionAttributeID, Action<UIFaction> onSelected)
    {
      FactionAttributeID = factionAttributeID;
      mOnSelected = onSelected;
    }

    public void SelectFaction()
    {
      mOnSelected(this);
    }
  }

  public class UIRoster
  {
    public String DisplayName;

    public UIFaction CurrentFaction { get; private set; }
    public Collection<UIFaction> AvailableFactions { get; private set; }

    public UIRosterSlot CommanderSlot { get; private set; }
    public Collection<UIRosterSlot> UnitSlots { get; private set; }

    public Boolean Edittable { get; private set; }
    public UIRosterSlot Selected { get; private set; }

    public Boolean CommanderOnlyRoster { get; private set; }
    public Boolean HideInLobby { get; private set; }

    /// <summary>
    /// These start as empty lambdas, so the roster can invoke them without null checks when nothing
    /// is attached. UpdatedValues fires after each change, while ForceUpdateValues fires only when
    /// UpdateAvailableRoster rebuilds the slots.
    /// </summary>
    public Action UpdatedValues = () => { };
    public Action ForceUpdateValues = () => { };
    public Action ResetDefaultValues = () => { };

    private PlayerLoadoutRoster mCurrentLoadout; //Always a copy
    private readonly Suid mGameModeID;

    /// <summary>
    /// Display constructor: the slots are built straight from the given loadout. Edittable stays
    /// false, so faction selection is ignored.
    /// </summary>
    public UIRoster(PlayerLoadoutRoster loadout, Suid gameModeID)
    {
      mGameModeID = gameModeID;

      SetupSlotsAndLoadoutForDisplay(loadout);
    }

    /// <summary>
    /// Builds empty slots whose availability is checked through availDel. Edittable also starts
    /// false here, so editing needs SetEdittable(true) first.
    /// </summary>
    public UIRoster(GetRosterItemAvailable availDel, Suid gameModeID)
    {
      mGameModeID = gameModeID;

      SetupSlotsAndLoadout(availDel);
    }

    public void SetDisplayFromPlayerLoadoutRoster(PlayerLoadoutRoster loadoutRoster)
    {
      // When nothing differs, the rebuild and the notification are skipped. Otherwise the
      // factions, the slots and the loadout copy are all replaced with new objects, so references
      // held to the old slots no longer reflect this roster.
      if (this.mCurrentLoadout.Equals(loadoutRoster))
        return;

      SetupSlotsAndLoadoutForDisplay(loadoutRoster);
      UpdatedValues();
    }

    public void SetFromPlayerLoadoutRosterEntry(PlayerLoadoutRosterEntry loadoutEntry)
    {
      // Unlike SetFromPlayerLoadoutRoster there is no equality check here, so the name and loadout
      // are always reapplied and listeners are always notified.
      DisplayName = loadoutEntry.DisplayName;
      UpdatePlayerLoadout(loadoutEntry.Loadout);
      UpdatedValues();
    }

    public void SetFromPlayerLoadoutRoster(PlayerLoadoutRoster loadoutRoster)
    {
      if (this.mCurrentLoadout.Equals(loadoutRoster))
        return;

      UpdatePlayerLoadout(loadoutRoster);
      UpdatedValues();
    }

    public void ChangeName(string name)
    {
      DisplayName = name;
      UpdatedValues();
    }

    public PlayerLoadoutRoster GetLoadout()
    {
      return mCurrentLoadout;
    }

    /// <summary>
    /// Refreshes every slot and then notifies. UpdatePlayerLoadout calls this too, so its callers
    /// raise UpdatedValues a second time after this one.
    /// </summary>
    public void UpdateLevelsAndAvailability()
    {
      CommanderSlot.UpdateLevelsAndAvailability();
      foreach (UIRosterSlot unit in UnitSlots)
      {
        unit.UpdateLevelsAndAvailability();
      }
      UpdatedValues();
    }

    /// <summary>
    /// Returns true at the first difference from the saved entry, checking in order: name, faction
    /// (a null CurrentFaction always counts as changed), commander, then each saved unit by index.
    /// For example, if only unit 3 differs, the loop returns true at i = 3. UnitSlots must hold at
    /// least as many slots as the saved loadout has units.
    /// </summary>
    public Boolean HasChanged(PlayerLoadoutRosterEntry savedEntry)
    {
      if (savedEntry.DisplayName != DisplayName)
        return true;

      if (CurrentFaction == null || CurrentFaction.FactionAttributeID != savedEntry.Loadout.Faction)
        return true;

      if (!CommanderSlot.IsEquipped(savedEntry.Loadout.Commander.ItemID))
        return true;

      for (int i = 0; i < savedEntry.Loadout.Units.Length; i++)
        if (!UnitSlots[i].IsEquipped(savedEntry.Loadout.Units[i].ItemID))
          return true;

      return false;
    }

    public PlayerLoadoutRosterEntry GetLoadoutEntry()
    {
      return new PlayerLoadoutRosterEntry {Loadout = mCurrentLoadout, DisplayName = DisplayName };
    }

    /// <summary>
    /// Acts only on a real change of state. It pushes the new state to the commander slot and every
    /// unit slot, then sends one notification.
    /// </summary>
    public void SetEdittable(Boolean newState)
    {
      if (Edittable != newState)
      {
        Edittable = newState;
        CommanderSlot.SetEdittable(newState);
        foreach (UIRosterSlot unit in UnitSlots)
          unit.SetEdittable(newState);

        UpdatedValues();
      }
    }
    /// <summary>
    /// Picks the first available faction through the normal selection path. It therefore does
    /// nothing unless the roster is editable, and AvailableFactions must hold at least one faction.
    /// </summary>
    public void SetupDefaultLoadout()
    {
      OnFactionSelected(AvailableFactions[0]);
    }

    private void OnFactionSelected(UIFaction faction)
    {
      if (!Edittable)
        return;

      // Reselecting the current faction does nothing. A different faction rebuilds slot
      // availability and the loadout through UpdateAvailableRoster.
      if (CurrentFaction != faction)
      {
        CurrentFaction = faction;
        UpdateAvailableRoster();
      }
    }

    /// <summary>
    /// Every slot gets this callback when its pick changes. The loadout is rebuilt from all the
    /// slots before listeners hear of the change.
    /// </summary>
    private void OnRosterSlotChanged()
    {
      UpdateCurrentLoadout();
      UpdatedValues();
    }

    private void OnRosterSlotSelected(UIRosterSlot slot)
    {
      Selected = slot;
      UpdatedValues();
    }

    private void SetupFactions()
    {
      // 3 is only the starting capacity. The list takes every faction ID the roster data source
      // returns for this game mode.
      AvailableFactions = new Collection<UIFaction>(3);

      var factions = GameUIBase.Instance.RosterDataSource.GetFactionAttributeIDs(mGameModeID);
      foreach (Suid factionID in factions)
        AvailableFactions.Add(new UIFaction(factionID, OnFactionSelected));
    }

    private void SetupSlotsAndLoadout(GetRosterItemAvailable availDel)
    {
      // Starts from a fresh empty roster, so UpdateCurrentLoadout has a loadout to write the slot
      // picks into.
      mCurrentLoadout = PlayerLoadoutRoster.CreateFrom(PlayerLoadoutRoster.kEmptyRoster);

      SetupFactions();

      // The commander slot is built with true and index -1, and the seven unit slots with false
      // and indices 0 to 6. All of them share the same two callbacks and the same availability
      // delegate.
      CommanderSlot = new UIRosterSlot(OnRosterSlotSelected, OnRosterSlotChanged, 4, availDel, true, -1);

      UnitSlots = new Collection<UIRosterSlot>(7);
      for (Int32 i = 0; i < 7; ++i)
        UnitSlots.Add(new UIRosterSlot(OnRosterSlotSelected, OnRosterSlotChanged, 4, availDel, false, i));
    }

    private void UpdatePlayerLoadout(PlayerLoadoutRoster loadoutRoster)
    {
      // The incoming loadout is copied first, then the slots are reconciled. The faction is looked
      // up among AvailableFactions by ID, and slot availability is rebuilt only when the faction
      // differs from the current one. If no faction matches, CurrentFaction stays null and nothing
      // is equipped, so the final UpdateCurrentLoadout writes an empty faction, and the commander
      // and unit entries take whatever the slots still hold.
      mCurrentLoadout.Copy(loadoutRoster);

      if (CurrentFaction == null || CurrentFaction.FactionAttributeID != loadoutRoster.Faction)
      {
        CurrentFaction = null;

        foreach (UIFaction faction in AvailableFactions)
        {
          if (faction.FactionAttributeID == loadoutRoster.Faction)
          {
            CurrentFaction = faction;
            break;
          }
        }

        if (CurrentFaction != null)
          UpdateRosterSlotsForFaction();
      }

      if (CurrentFaction != null)
        EquipRosterItemsFromLoadout(loadoutRoster);


      UpdateLevelsAndAvailability();
      UpdateCurrentLoadout();
    }

    public void UpdateAvailableRoster()
    {
      UpdateRosterSlotsForFaction();
      UpdateCurrentLoadout();

      UpdatedValues();
      ForceUpdateValues();
    }

    private void UpdateRosterSlotsForFaction()
    {
      // Requires CurrentFaction to be set. Slots past roster.UnitSlots.Count keep their previous
      // available items, and the roster must not list more unit slots than UnitSlots holds.
      Roster roster = GameUIBase.Instance.RosterDataSource.GetRosterForFaction(CurrentFaction.FactionAttributeID, mGameModeID);

      CommanderOnlyRoster = roster.CommanderOnly;
      HideInLobby = roster.HideInLobby;

      CommanderSlot.UpdateAvailable(roster.CommanderSlot.AvailableItems);

      for (Int32 i = 0; i < roster.UnitSlots.Count; i++)
        UnitSlots[i].UpdateAvailable(roster.UnitSlots[i].AvailableItems);
    }

    /// <summary>
    /// Units past the loadout's length are cleared with Suid.Empty. For example, a loadout of 5
    /// units fills slots 0 to 4 and empties slots 5 and 6 of the seven.
    /// </summary>
    private void EquipRosterItemsFromLoadout(PlayerLoadoutRoster loadout)
    {
      CommanderSlot.UpdateCurrent(loadout.Commander.ItemID);

      for (Int32 i = 0; i < loadout.Units.Length; i++)
        UnitSlots[i].UpdateCurrent(loadout.Units[i].ItemID);

      for (Int32 i = loadout.Units.Length; i < UnitSlots.Count; ++i)
      {
        UnitSlots[i].UpdateCurrent(Suid.Empty);
      }
    }

    private void UpdateCurrentLoadout()
    {
      // Rebuilds the loadout from UI state alone. No faction gives Suid.Empty, and a slot with no
      // Current gives PlayerLoadoutRosterItem.Empty. The loop runs over the loadout's unit count,
      // so UnitSlots must be at least that long.
      mCurrentLoadout.Faction = CurrentFaction != null ? CurrentFaction.FactionAttributeID : Suid.Empty;

      mCurrentLoadout.Commander = CommanderSlot.Current != null ? new PlayerLoadoutRosterItem(CommanderSlot.Current.RosterItemID) : PlayerLoadoutRosterItem.Empty;

      for (Int32 i = 0; i < mCurrentLoadout.Units.Length; ++i)
        mCurrentLoadout.Units[i] = UnitSlots[i].Current != null ? new PlayerLoadoutRosterItem(UnitSlots[i].Current.RosterItemID) : PlayerLoadoutRosterItem.Empty;
    }

    /// <summary>
    /// The faction object built here has no callback and is not one of AvailableFactions. A later
    /// UpdatePlayerLoadout therefore compares by ID and swaps in the matching available faction.
    /// The unit slot count follows the loadout's unit count instead of a fixed seven.
    /// </summary>
    private void SetupSlotsAndLoadoutForDisplay(PlayerLoadoutRoster loadoutRoster)
    {
      SetupFactions();

      mCurrentLoadout = PlayerLoadoutRoster.CreateFrom(PlayerLoadoutRoster.kEmptyRoster);
      mCurrentLoadout.Copy(loadoutRoster);

      CurrentFaction = new UIFaction(mCurrentLoadout.Faction, null);
      CommanderSlot = new UIRosterSlot(mCurrentLoadout.Commander.ItemID, true);
      UnitSlots = new Collection<UIRosterSlot>(mCurrentLoadout.Units.Length);

      foreach (PlayerLoadoutRosterItem unit in mCurrentLoadout.Units)
        UnitSlots.Add(new UIRosterSlot(unit.ItemID, false));
    }
  }
}
