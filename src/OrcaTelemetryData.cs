/*
 * Collects per-match telemetry for the game client. It holds a list of inventory cards registered
 * through TelemetryInventoryAdd and refreshed from the profile inventory, along with match flags,
 * timings and objective counts. End-of-match unit, worker and structure reports live in a
 * TelemetryPlayerEndData. Init must run before the report methods, because they return empty
 * results while the attribute database is null; GetFinalReportStructures also needs
 * StructuresMappingAttr and TagLookup to be set. InitPlayerEndData seeds report entries from a
 * loadout roster, outside code fills the counters during play, and GetFinalReportUnits and
 * GetFinalReportStructures turn them into dictionaries keyed by card or telemetry name.
 * ResetTheData clears match state between matches but keeps the inventory and lookups.
 */
using Carbon.Attributes;
using Carbon.Core.Collections.Extensions;
using Carbon.Online.Inventory;
using Carbon.Online.MatchMaking;
using Carbon.Simulation;
using Carbon.Simulation.Data;
using Game;
using System;
using System.Collections.Generic;
using Carbon.Network;

namespace Game.Common
{
    public class OrcaTelemetryData
    {
        /// <summary>
        /// Set by Init and set to null by Shutdown; the final report methods check it and return
        /// empty dictionaries while it is null.
        /// </summary>
        private IAttributeDatabase mAttributeDB;
        public FactionAttributesLookUp FactionLookup;
        public Carbon.Online.Inventory.ProfileItemCategoryLookup TelemetryCategoryLookup;
        public GameStatsLookup StatsLookup;
        public TagsLookup TagLookup;
        public TagsTelemetryKvpAttributes StructuresMappingAttr;
        public SearchAttributesLookup SearchModeLookup;

        public Dictionary<string, string> GameModeMatchDic = new Dictionary<string, string>();
        public Dictionary<Suid, int> LevelIndexMatchDic = new Dictionary<Suid, int>();

        public bool IsReplayMode = false;
        public bool IsCampaignMode = false;
        public bool IsCampaignMissionWin = false;

        /// <summary>
        /// Card records in order of registration; lookups by roster ID, blueprint ID, profile item
        /// ID or name all scan this list and take the first match.
        /// </summary>
        public List<OrcaTelemetryInventoryItem> TelemetryInventoryList = new List<OrcaTelemetryInventoryItem>();
        /// <summary>
        /// Maps card name to owned quantity and is rebuilt from TelemetryInventoryList by
        /// UpdateInventoryCardsData; its keys decide which cards the loadout count methods report.
        /// </summary>
        public Dictionary<string, int> AllInventoryCards = new Dictionary<string, int>();

        //Match Attributes
        public string CampaignGUID = string.Empty;
        public DateTime AutomatchStartTime = DateTime.Now;
        public DateTime MatchStartTime = DateTime.Now;
        public TelemetryPlayerEndData PlayerMatchEndData;
        public TelemetryLobbyClosedData LobbyClosedData;
        public List<NetworkPlayerID> DisconnectedPlayers = new List<NetworkPlayerID>();
        public string CurrentCustomGameMode = string.Empty;

        //Match Report Attributes
        public int NumDisconnects = 0;
        public DateTime PauseStartTime = DateTime.Now;
        public int PauseTime = 0;
        public string FirstEngagementDamageDealer = string.Empty;
        public string FirstEngagementDamageReceiver = string.Empty;
        public int FirstEngagementTimeSeconds = 0;
        public Dictionary<string, KeyValuePair<string, bool>> PrimaryObjectives = new Dictionary<string, KeyValuePair<string, bool>>();
        public Dictionary<string, KeyValuePair<string, bool>> OptionalObjectives = new Dictionary<string, KeyValuePair<string, bool>>();
        public int NumPrimaryObjectivesCompleted = 0;
        public int NumOptionalObjectivesCompleted = 0;

        public Dictionary<string, int> ReportStructuresBuilt = new Dictionary<string, int>();
        public Dictionary<string, int> ReportUnitsCreated = new Dictionary<string, int>();

        //Const
        private const string kNumPlayersOwnStr = "NumPlayersOwn";
        private const string kNumPlayersOwnAndUsingFactionStr = "NumPlayersOwnAndUsingFaction";
        private const string kNumPlayersUsingCardStr = "NumPlayersUsingCard";
        private const string kIsUpgradedStr = "IsUpgraded";
        private const string kUpgradeMaxLevel = "UpgradeMaxLevel";
        private const int kIsUpgraded = 1;

        /// <summary>
        /// Both structs are built here so their inner collections exist before ResetTheData calls
        /// ClearData on them.
        /// </summary>
        public OrcaTelemetryData()
        {
            LobbyClosedData = new TelemetryLobbyClosedData(false);
            PlayerMatchEndData = new TelemetryPlayerEndData(new Carbon.Core.Collections.Collection<GamePlayerPerformanceStat>(), new Dictionary<NetworkPlayerID, Carbon.Core.Collections.Collection<GamePlayerPerformanceStat>>());
        }

        public void Init(IAttributeDatabase attributeDB)
        {
            mAttributeDB = attributeDB;
            // Takes the single attribute entry of each type from the database;
            // StructuresMappingAttr maps structure tags to telemetry names per faction and is read
            // by InitPlayerEndData and GetFinalReportStructures.
            StructuresMappingAttr = mAttributeDB.GetAll<TagsTelemetryKvpAttributes>(false).Single();

            SearchModeLookup = mAttributeDB.GetAll<SearchAttributesLookup>(false).Single();
        }

        public void Shutdown()
        {
            mAttributeDB = null;
        }

        public void UpdateInventoryCardsData()
        {
            // The map is rebuilt from scratch: cleared, then refilled from the list.
            AllInventoryCards.Clear();
            foreach (var invItem in TelemetryInventoryList)
            {
                // Records with empty names are skipped, and when two records share a name the
                // first one's quantity is kept.
                if (!invItem.Name.Equals(string.Empty) && !AllInventoryCards.ContainsKey(invItem.Name))
                {
                    AllInventoryCards.Add(invItem.Name, invItem.Quantity);
                }
            }
        }

        /// <summary>
        /// Clears per-match state only; the inventory list, AllInventoryCards, the game mode and
        /// level maps, the lookups and AutomatchStartTime stay as they are. PlayerMatchEndData and
        /// LobbyClosedData are struct fields, so calling ClearData on them changes the stored
        /// fields in place.
        /// </summary>
        public void ResetTheData()
        {
            IsReplayMode = false;
            IsCampaignMode = false;
            IsCampaignMissionWin = false;
            CampaignGUID = string.Empty;
            MatchStartTime = DateTime.Now;
            PrimaryObjectives.Clear();
            OptionalObjectives.Clear();
            ReportStructuresBuilt.Clear();
            ReportUnitsCreated.Clear();
            NumPrimaryObjectivesCompleted = 0;
            NumOptionalObjectivesCompleted = 0;
            NumDisconnects = 0;
            DisconnectedPlayers.Clear();
            CurrentCustomGameMode = string.Empty;
            FirstEngagementTimeSeconds = 0;
            PauseStartTime = DateTime.Now;
            PauseTime = 0;
            FirstEngagementDamageDealer = string.Empty;
            FirstEngagementDamageReceiver = string.Empty;
            PlayerMatchEndData.ClearData();
            LobbyClosedData.ClearData();
        }

        /// <summary>
        /// Returns a map of every card name in AllInventoryCards to the number of card slots across
        /// human players' loadouts that use it; cards no one uses stay at 0. It builds the same
        /// counts as CalculateMatchLoadout.
        /// </summary>
        public Dictionary<string, int> GetWinningTeamUsingCards(List<PlayerLoadoutSlot> loadoutSlots)
        {
            Dictionary<string, int> localMatchLoadout = new Dictionary<string, int>();
            foreach(string cardName in AllInventoryCards.Keys)
            {
                localMatchLoadout.Add(cardName, 0);
            }

            GetAllPlayersUsingCard(localMatchLoadout, loadoutSlots);

            return localMatchLoadout;
        }

        /// <summary>
        /// Every known card starts at 0 so unused cards appear in the result, then
        /// GetAllPlayersUsingCard adds one per use. For example, two human players who each have
        /// card A in their roster give A = 2.
        /// </summary>
        public Dictionary<string, int> CalculateMatchLoadout(List<PlayerLoadoutSlot> loadoutSlots)
        {
            Dictionary<string, int> localMatchLoadout = new Dictionary<string, int>();
            foreach (string cardName in AllInventoryCards.Keys)
            {
                localMatchLoadout.Add(cardName, 0);
            }

            GetAllPlayersUsingCard(localMatchLoadout, loadoutSlots);

            return localMatchLoadout;
        }

        /// <summary>
        /// Returns the mapped name, or an empty string when the ID is not in GameModeMatchDic.
        /// </summary>
        public string GetGameModeNameFromID(string gameModeID)
        {
            string gameModeName = string.Empty;
            if (GameModeMatchDic.ContainsKey(gameModeID))
            {
                gameModeName = GameModeMatchDic[gameModeID];
            }

            return gameModeName;
        }

        /// <summary>
        /// Returns the faction of the first slot that belongs to the player, or Suid.Empty if no
        /// slot matches.
        /// </summary>
        private Suid GetPlayerFactionID(NetworkPlayerID id, List<PlayerLoadoutSlot> loadoutSlots)
        {
            Suid factionID = Suid.Empty;
            foreach (var slot in loadoutSlots)
            {
                if(slot.NetworkPlayerID == id)
                {
                    factionID = slot.Roster.Faction;
                    break;
                }
            }

            return factionID;
        }

        /// <summary>
        /// Only human slots with a valid network ID count. The commander and every non-empty unit
        /// each add one, so a player who uses the same card in two slots counts twice.
        /// </summary>
        private void GetAllPlayersUsingCard(Dictionary<string, int> allPlayerUsingCardsDic, List<PlayerLoadoutSlot> loadoutSlots)
        {
            foreach (var slot in loadoutSlots)
            {
                if(slot.PlayerType == PlayerType.Human && slot.NetworkPlayerID != NetworkPlayerID.kInvalidID)
                {
                    if(slot.Roster.Commander.ItemID != PlayerLoadoutRosterItem.Empty.ItemID)
                    {
                        AddCardDicNum(allPlayerUsingCardsDic, slot.Roster.Commander.ItemID);
                    }

                    foreach (PlayerLoadoutRosterItem item in slot.Roster.Units)
                    {
                        if (item.ItemID != PlayerLoadoutRosterItem.Empty.ItemID)
                        {
                            AddCardDicNum(allPlayerUsingCardsDic, item.ItemID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only names already in the map are incremented. An item ID with no matching inventory
        /// record resolves to an empty string, which UpdateInventoryCardsData never adds as a key,
        /// so that use is dropped.
        /// </summary>
        private void AddCardDicNum(Dictionary<string, int> matchLoadout, Suid suid)
        {
            string cardName = GetCardNameBySuid(suid);
            if (matchLoadout.ContainsKey(cardName))
            {
                matchLoadout[cardName] += 1;
            }
        }

        /// <summary>
        /// Matches on RosterID, the ID carried by loadout roster items, and returns the first
        /// matching name or an empty string.
        /// </summary>
        private string GetCardNameBySuid(Suid suid)
        {
            string cardName = string.Empty;
            foreach(var invItem in TelemetryInventoryList)
            {
                if(invItem.RosterID == suid)
                {
                    cardName = invItem.Name;
                    break;
                }
            }

            return cardName;
        }

        /// <summary>
        /// Same search as GetCardNameBySuid but keyed on BlueprintID; GetFinalReportUnits uses it
        /// to name report units.
        /// </summary>
        public string GetCardNameByBlueprintID(Suid suid)
        {
            string cardName = string.Empty;
            foreach (var invItem in TelemetryInventoryList)
            {
                if (invItem.BlueprintID == suid)
                {
                    cardName = invItem.Name;
                    break;
                }
            }

            return cardName;
        }

        /// <summary>
        /// Returns the faction of the first record with this name, or Suid.Empty.
        /// </summary>
        private Suid GetCardFactionIDByName(string name)
        {
            Suid suid = Suid.Empty;
            foreach (var invItem in TelemetryInventoryList)
            {
                if (invItem.Name == name)
                {
                    suid = invItem.FactionID;
                    break;
                }
            }

            return suid;
        }

        /// <summary>
        /// Copies owned quantities from the profile inventory onto records already registered by
        /// TelemetryInventoryAdd, matching AttributeID to ProfileItemID. Items with no registered
        /// record are ignored, and records missing from the inventory keep their old quantity. A
        /// null inventory changes nothing.
        /// </summary>
        public void UpdateTelemetryInventory(IProfileInventory inventory)
        {
            if(inventory != null)
            {
                foreach(var item in inventory.Items)
                {
                    OrcaTelemetryInventoryItem inventoryItem;
                    if (TryGetInventoryItem(item.AttributeID, out inventoryItem))
                    {
                        inventoryItem.Quantity = item.Quantity;
                        // Quantity is capped at 1, so a stack of 3 is stored as 1.
                        if(inventoryItem.Quantity > 1)
                        {
                            inventoryItem.Quantity = 1;
                        }
                    }
                }

                // Rebuilds the name map so it reflects the new quantities.
                UpdateInventoryCardsData();
            }
        }

        private bool TryGetInventoryItem(string profileItemID, out OrcaTelemetryInventoryItem inventoryItem)
        {
            foreach (var item in TelemetryInventoryList)
            {
                if (item.ProfileItemID.Equals(profileItemID))
                {
                    inventoryItem = item;
                    return true;
                }
            }

            inventoryItem = null;
            return false;
        }

        /// <summary>
        /// A record counts as a match only if its BlueprintID is non-empty, so a roster item whose
        /// record has no blueprint is treated as not found.
        /// </summary>
        private bool TryGetItemBlueprintID(Suid rosterID, out Suid blueprintID)
        {
            foreach (var item in TelemetryInventoryList)
            {
                if (item.RosterID.Equals(rosterID) && item.BlueprintID != Suid.Empty)
                {
                    blueprintID = item.BlueprintID;
                    return true;
                }
            }

            blueprintID = Suid.Empty;
            return false;
        }

        /// <summary>
        /// Returns a map from card name to a copy of each unit's counters. Before copying, units
        /// whose blueprint has a completed tier tech get the IsUpgraded key set to 1, and that
        /// write goes into PlayerMatchEndData itself, not only into the copy.
        /// </summary>
        public Dictionary<string, Dictionary<string, int>> GetFinalReportUnits()
        {
            Dictionary<string, Dictionary<string, int>> telemetryUnits = new Dictionary<string, Dictionary<string, int>>();
            if (mAttributeDB != null)
            {
                foreach (var unit in PlayerMatchEndData.ReportUnits.Keys)
                {
                    EntityBlueprint blueprint = mAttributeDB.GetObject<EntityBlueprint>(unit);
                    if (IsUnitUpgraded(blueprint))
                    {
                        PlayerMatchEndData.ReportUnits[unit][kIsUpgradedStr] = kIsUpgraded;
                    }

                    // Names come from GetCardNameByBlueprintID, so a unit with no matching record
                    // is keyed by an empty string.
                    telemetryUnits.Add(GetCardNameByBlueprintID(unit), new Dictionary<string, int>(PlayerMatchEndData.ReportUnits[unit]));
                }
            }

            return telemetryUnits;
        }

        /// <summary>
        /// Returns a map from telemetry structure name, resolved for the given faction, to a copy
        /// of that structure's counters. Entries that resolve to an empty name are dropped, and
        /// when two tags resolve to the same name the first one wins.
        /// </summary>
        public Dictionary<string, Dictionary<string, int>> GetFinalReportStructures(Suid factionID)
        {
            Dictionary<string, Dictionary<string, int>> telemetryStructures = new Dictionary<string, Dictionary<string, int>>();
            if (mAttributeDB != null)
            {
                foreach (var structure in PlayerMatchEndData.ReportStructures.Keys)
                {
                    if (!IsHQTags(structure))
                    {
                        // Every non-HQ structure has its UpgradeMaxLevel counter raised by one in
                        // the stored data, so each call raises it again. The default structure
                        // dictionary passed to InitPlayerEndData must hold that key, or the
                        // indexer throws KeyNotFoundException.
                        PlayerMatchEndData.ReportStructures[structure][kUpgradeMaxLevel]++;
                    }

                    string structName = StructuresMappingAttr.GetTelemetryString(factionID, structure);
                    if (!telemetryStructures.ContainsKey(structName) && !structName.Equals(string.Empty))
                    {
                        telemetryStructures.Add(structName, new Dictionary<string, int>(PlayerMatchEndData.ReportStructures[structure]));
                    }
                }
            }

            return telemetryStructures;
        }

        /// <summary>
        /// Needs TagLookup to be set; it compares the tag against the HQ tag's reference ID.
        /// </summary>
        private bool IsHQTags(Suid TagsID)
        {
            return TagsID == TagLookup.HQTagsAttr.ReferenceID;
        }

        /// <summary>
        /// True when any tier in the blueprint's TierTechAttributes refers to a tech in
        /// CompletedTechIDList; a null blueprint, or one without that element, counts as not
        /// upgraded.
        /// </summary>
        private bool IsUnitUpgraded(EntityBlueprint blueprint)
        {
            if (blueprint != null)
            {
                TierTechAttributes tierTechAttr = blueprint.GetElement<TierTechAttributes>();
                if (tierTechAttr != null)
                {
                    foreach (TierTech tierTech in tierTechAttr.Tiers)
                    {
                        if(PlayerMatchEndData.CompletedTechIDList.Contains(tierTech.Tech.ReferenceID))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Registers one card record unless a record with the same profile item ID already exists;
        /// in that case the call does nothing and the existing record's other fields are not
        /// updated.
        /// </summary>
        public void TelemetryInventoryAdd(string name, int quantity, IEnumerable<KeyValuePair<string, string>> metadata, string slotType, Suid blueprintID, string profileItemID, Suid rosterID, Suid factionID)
        {
            foreach (var item in TelemetryInventoryList)
            {
                if(item.ProfileItemID == profileItemID)
                {
                    return;
                }
            }

            // Metadata is copied into a new dictionary, and for a repeated key the first value is
            // kept.
            Dictionary<string, string> tempMetadataDic = new Dictionary<string, string>();
            foreach (var pair in metadata)
            {
                if (!tempMetadataDic.ContainsKey(pair.Key))
                {
                    tempMetadataDic.Add(pair.Key, pair.Value);
                }
            }

            var newInventoryItem = new OrcaTelemetryInventoryItem(name, quantity, tempMetadataDic, slotType, blueprintID, profileItemID, rosterID, factionID);
            TelemetryInventoryList.Add(newInventoryItem);
        }

        /// <summary>
        /// Seeds the end-of-match report for one roster. ReportWorker becomes a copy of
        /// defaultDictionary, ReportUnits is rebuilt with one entry per distinct blueprint, and
        /// ReportStructures gains entries for mapped structure tags. ReportStructures is not
        /// cleared here, so entries and counts from an earlier call remain until ClearData runs.
        /// </summary>
        public void InitPlayerEndData(PlayerLoadoutRoster loadoutRoster, Dictionary<string, int> defaultDictionary, Dictionary<string, int> defaultStructureDictionary)
        {
            PlayerMatchEndData.ReportWorker.Clear();
            PlayerMatchEndData.ReportUnits.Clear(); 
            PlayerMatchEndData.ReportWorker = new Dictionary<string, int>(defaultDictionary);
            foreach (var unit in loadoutRoster.Units)
            {
                if(unit.BlueprintItem != null)
                {
                    if (!PlayerMatchEndData.ReportUnits.ContainsKey(unit.BlueprintItem.ID))
                    {
                        // Each entry gets its own copy of the defaults so units do not share
                        // counters.
                        PlayerMatchEndData.ReportUnits.Add(unit.BlueprintItem.ID, new Dictionary<string, int>(defaultDictionary));
                    }
                }
                else
                {
                    // A roster unit without a blueprint item falls back to its inventory record's
                    // blueprint; a unit found in neither place gets no entry.
                    Suid blueprintID;
                    if(TryGetItemBlueprintID(unit.ItemID, out blueprintID))
                    {
                        if (!PlayerMatchEndData.ReportUnits.ContainsKey(blueprintID))
                        {
                            PlayerMatchEndData.ReportUnits.Add(blueprintID, new Dictionary<string, int>(defaultDictionary));
                        }
                    }
                }
            }

            if (StructuresMappingAttr != null)
            {
                foreach (var kvp in StructuresMappingAttr.TagsKvps)
                {
                    // A mapping with no special faction is added for every roster; a mapping tied
                    // to a faction is added only when that faction matches the roster's faction.
                    if (kvp.SpecialFactionAttr.ReferenceObject == null)
                    {
                        if (!PlayerMatchEndData.ReportStructures.ContainsKey(kvp.StructureTagsAttr.ReferenceID))
                        {
                            PlayerMatchEndData.ReportStructures.Add(kvp.StructureTagsAttr.ReferenceID, new Dictionary<string, int>(defaultStructureDictionary));
                        }
                    }
                    else if (loadoutRoster.Faction == kvp.SpecialFactionAttr.ReferenceID && !PlayerMatchEndData.ReportStructures.ContainsKey(kvp.StructureTagsAttr.ReferenceID))
                    {
                        PlayerMatchEndData.ReportStructures.Add(kvp.StructureTagsAttr.ReferenceID, new Dictionary<string, int>(defaultStructureDictionary));
                    }
                }
            }
        }
    }

    /// <summary>
    /// One registered card, holding its name, quantity, metadata and the IDs used to find it by
    /// profile item, roster item, blueprint or faction.
    /// </summary>
    public class OrcaTelemetryInventoryItem
    {
        public string Name;
        public int Quantity;
        public Dictionary<string, string> MetadateDic;
        public string SlotType;
        public Suid BlueprintID;
        public string ProfileItemID;
        public Suid RosterID;
        public Suid FactionID;

        public OrcaTelemetryInventoryItem(string name, int quantity, Dictionary<string, string> metadateDic, string slotType, Suid blueprintID, string profileItemID, Suid rosterID, Suid factionID)
        {
            Name = name;
            Quantity = quantity;
            MetadateDic = metadateDic;
            SlotType = slotType;
            BlueprintID = blueprintID;
            ProfileItemID = profileItemID;
            RosterID = rosterID;
            FactionID = factionID;
        }
    }

    /// <summary>
    /// Lobby-closing telemetry kept in OrcaTelemetryData.LobbyClosedData; as a struct it is copied
    /// on assignment, so ClearData only resets the instance it is called on.
    /// </summary>
    public struct TelemetryLobbyClosedData
    {
        public bool IsSuccessful { get; set; }
        public string SuccessfulMatchType { get; set; }
        public int LobbyAverageMMR1v1 { get; set; }
        public int LobbyAverageMMR2v2 { get; set; }
        public int LobbyAverageMMR3v3 { get; set; }

        public TelemetryLobbyClosedData(bool isSuccessful)
        {
            IsSuccessful = isSuccessful;
            SuccessfulMatchType = string.Empty;
            LobbyAverageMMR1v1 = 0;
            LobbyAverageMMR2v2 = 0;
            LobbyAverageMMR3v3 = 0;
        }

        public void ClearData()
        {
            IsSuccessful = false;
            SuccessfulMatchType = string.Empty;
            LobbyAverageMMR1v1 = 0;
            LobbyAverageMMR2v2 = 0;
            LobbyAverageMMR3v3 = 0;
        }
    }
    /// <summary>
    /// Copying this struct shares its dictionaries and list, because they are references, but not
    /// StructureBuiltFirst. ClearData therefore empties the shared collections for every copy,
    /// while it resets StructureBuiltFirst only on the copy it is called on.
    /// </summary>
    public struct TelemetryPlayerEndData
    {
        public Carbon.Core.Collections.Collection<GamePlayerPerformanceStat> PlayerStats;
        public Dictionary<NetworkPlayerID, Carbon.Core.Collections.Collection<GamePlayerPerformanceStat>> AllPlayersStats;
        /// <summary>
        /// Keyed by blueprint ID; each value is a counter map seeded from the defaults passed to
        /// InitPlayerEndData.
        /// </summary>
        public Dictionary<Suid, Dictionary<string, int>> ReportUnits;
        public Dictionary<string, int> ReportWorker;
        /// <summary>
        /// Keyed by structure tag ID; GetFinalReportStructures maps these keys to telemetry names.
        /// </summary>
        public Dictionary<Suid, Dictionary<string, int>> ReportStructures;
        public List<Suid> CompletedTechIDList;
        public Suid StructureBuiltFirst;

        public TelemetryPlayerEndData (Carbon.Core.Collections.Collection<GamePlayerPerformanceStat> stats, Dictionary<NetworkPlayerID, Carbon.Core.Collections.Collection<GamePlayerPerformanceStat>> allStats)
        {
            PlayerStats = stats;
            AllPlayersStats = allStats;
            ReportUnits = new Dictionary<Suid, Dictionary<string, int>>();
            ReportWorker = new Dictionary<string, int>();
            ReportStructures = new Dictionary<Suid, Dictionary<string, int>>();
            CompletedTechIDList = new List<Suid>();
            StructureBuiltFirst = Suid.Empty;
        }

        /// <summary>
        /// Adds a player's stats only for a valid ID that is not yet present; a second call for the
        /// same player is ignored, so the first stats stay.
        /// </summary>
        public void SafeAddAllPlayerStats(NetworkPlayerID key, Carbon.Core.Collections.Collection<GamePlayerPerformanceStat> value)
        {
            if (!key.Equals(NetworkPlayerID.kInvalidID) && !AllPlayersStats.ContainsKey(key))
            {
                AllPlayersStats.Add(key, new Carbon.Core.Collections.Collection<GamePlayerPerformanceStat>(value));
            }
        }

        /// <summary>
        /// Returns the stored collection for the player, or a new empty collection when the player
        /// has no entry.
        /// </summary>
        public Carbon.Core.Collections.Collection<GamePlayerPerformanceStat> GetPlayerStatsByNetworkID(NetworkPlayerID id)
        {
            Carbon.Core.Collections.Collection<GamePlayerPerformanceStat> stats = new Carbon.Core.Collections.Collection<GamePlayerPerformanceStat>();
            foreach (var allPlayerStat in AllPlayersStats.Keys)
            {
                if (allPlayerStat.Equals(id))
                {
                    stats = AllPlayersStats[allPlayerStat];
                }
            }

            return stats;
        }

        /// <summary>
        /// Returns the value of the first stat whose StatUIID equals id, or 0 when none does.
        /// </summary>
        public int GetStatsValueByID(string id, Carbon.Core.Collections.Collection<GamePlayerPerformanceStat> playerStats)
        {
            int value = 0;
            foreach (var stat in playerStats)
            {
                if (stat.StatUIID.Equals(id))
                {
                    value = stat.Value;
                    break;
                }
            }

            return value;
        }

        /// <summary>
        /// Adds up the first matching stat from each collection. For example, collections holding 5
        /// and 7 for the id give 12, and a collection without the id adds 0.
        /// </summary>
        public int GetPlayersStatsValuesByID(string id, List<Carbon.Core.Collections.Collection<GamePlayerPerformanceStat>> playerStatsList)
        {
            int value = 0;
            foreach (var stats in playerStatsList)
            {
                foreach (var stat in stats)
                {
                    if (stat.StatUIID.Equals(id))
                    {
                        value += stat.Value;
                        break;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Collects the stored collections for the given IDs in order, skipping IDs with no entry
        /// and collections already in the result.
        /// </summary>
        public List<Carbon.Core.Collections.Collection<GamePlayerPerformanceStat>> GetPlayersStatsListByIDs(List<NetworkPlayerID> IDs)
        {
            List<Carbon.Core.Collections.Collection<GamePlayerPerformanceStat>> stats = new List<Carbon.Core.Collections.Collection<GamePlayerPerformanceStat>>();
            foreach (var id in IDs)
            {
                if (AllPlayersStats.ContainsKey(id) && !stats.Contains(AllPlayersStats[id]))
                {
                    stats.Add(AllPlayersStats[id]);
                }
            }

            return stats;
        }

        /// <summary>
        /// The struct's own collections are emptied rather than replaced.
        /// </summary>
        public void ClearData()
        {
            PlayerStats.Clear();
            AllPlayersStats.Clear();
            ReportUnits.Clear();
            ReportWorker.Clear();
            CompletedTechIDList.Clear();
            ReportStructures.Clear();
            StructureBuiltFirst = Suid.Empty;
        }
    }
}
