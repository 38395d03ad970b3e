/*
 * Keeps the player's five saved roster loadouts in online storage and builds default loadouts from
 * faction attribute data. The attribute database, online services and localization service must be
 * bound before SetUp, which requests the roster file asynchronously. When that request finishes,
 * PrepareRosters reads stored entries, pads the list to five, raises OnRosterEntriesChanged and
 * uploads the result. Entries are stored one JSON object per line.
 */
using Carbon.Attributes;
using Carbon.Core;
using Carbon.Core.Collections;
using Carbon.Core.Services;
using Carbon.Localization.Core;
using Carbon.Network;
using Carbon.Online;
using Carbon.Online.Storage;
using Carbon.Simulation;
using Carbon.Simulation.Data;
using Game.Common.UI;
using LitJson;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Game.Common.UI.DataHooks;

namespace Game.Common
{
    public sealed class RosterService : ISetUp, IUse<IAttributeDatabase>, IUse<IOnlineServices>, IUse<LocalizationService>
    {
        /// <summary>
        /// Raised after PrepareRosters has built the list, whether or not stored data was found.
        /// </summary>
        public event RosterEntriesChanged OnRosterEntriesChanged;

        private const int kMaxRosters = 5;
        private const string kRostersFilename = "rosters.json";

        /// <summary>
        /// Filled from the attribute database on Bind and cleared on Unbind. Default loadouts pick
        /// a faction from it by index.
        /// </summary>
        private readonly Collection<FactionAttributes> mFactionAttributes = new Collection<FactionAttributes>(3);
        /// <summary>
        /// Null until the storage read completes. Until then GetSavedRosters returns null and
        /// SaveRoster cannot be used.
        /// </summary>
        private RosterList mRosterList;
        private IAttributeDatabase mAttributeDatabase;
        private IOnlineServices mOnlineServices;
        private bool mLoadedRostersFromStorage;
        private DefaultLoadoutDisplayNameAttributes mDefaultLoadoutDisplayNameAttributes;

        private LocalizationService mLocalizationService;

        void ISetUp.SetUp()
        {
            ImportRosters();
        }

        void ISetUp.TearDown()
        {
            // Skips the upload when the read never finished and no list was built.
            if (mRosterList != null)
            {
                ExportRosters();
            }
        }

        public PlayerLoadoutRoster GetDefaultPlayerLoadoutRoster(Suid gameModeID)
        {
            return GameUIBase.Instance.RosterDataSource.GetDefaultRosterForGameMode(gameModeID);
        }

        public PlayerLoadoutRoster GetDefaultPlayerLoadoutRoster()
        {
            // Before rosters load, or if the list is empty, this builds a loadout from the first
            // bound faction with item index 0. That requires at least one faction.
            if(mRosterList == null || mRosterList.Rosters.Count == 0)
            {
                return GetDefaultLoadout(mFactionAttributes[0], string.Empty, 0).Loadout;
            }
            return mRosterList.Rosters[0].Loadout;
        }

        public PlayerLoadoutRosterEntry GetDefaultLoadout(FactionAttributes faction, string displayName, int index)
        {
            // The unit array has seven entries, and units category slot i fills Units[i].
            var loadout = new PlayerLoadoutRoster { Faction = faction.ID, Units = new PlayerLoadoutRosterItem[7] };

            RosterCollectionAttributes rosterCollection = faction.Roster;
            foreach (var category in rosterCollection.AvailableRoster)
            {
                if (category.CategoryID == RosterCollectionAttributes.kCommanderCategoryID)
                {
                    loadout.Commander = GetPlayerLoadoutRosterItem(category.RosterSlots[0], index);
                }
                else if (category.CategoryID == RosterCollectionAttributes.kUnitsCategoryID)
                {
                    for (var i = 0; i < category.RosterSlots.Count; ++i)
                    {
                        loadout.Units[i] = GetPlayerLoadoutRosterItem(category.RosterSlots[i], index);
                    }
                }
            }
            return new PlayerLoadoutRosterEntry(loadout, displayName);
        }

        private PlayerLoadoutRosterItem GetPlayerLoadoutRosterItem(RosterSlotAttributes rosterSlot, int desiredIndex)
        {
            // Clamps to the last item: a desired index of 3 with two items uses index 1. A slot
            // needs at least one item, or the index becomes -1.
            var index = Math.Min(desiredIndex, rosterSlot.Items.Length - 1);
            
            RosterItemAttributes targetRosterItem = rosterSlot.Items[index];
            // If no item has an available flag, the clamped item is returned anyway.
            if(!FeatureFlagAttributes.CheckAvailable(targetRosterItem.FeatureFlag))
            {
                // fall back to the first available roster item so the default loadout stays deterministic
                for (var i = 0; i < rosterSlot.Items.Length; ++i)
                {
                    RosterItemAttributes potentialItem = rosterSlot.Items[i];
                    if(FeatureFlagAttributes.CheckAvailable(potentialItem.FeatureFlag))
                    {
                        targetRosterItem = potentialItem;
                        break;
                    }
                }
            }

            return new PlayerLoadoutRosterItem(targetRosterItem);
        }

        public Collection<PlayerLoadoutRosterEntry> GetSavedRosters() { return mRosterList?.Rosters; }

        public bool HasLoadedSavedRosters() { return mLoadedRostersFromStorage; }

        /// <summary>
        /// Needs the list loaded and an existing index, 0 to 4 after padding. It stores the result
        /// of PlayerLoadoutRosterEntry.CreateFrom and then uploads the whole list.
        /// </summary>
        public void SaveRoster(PlayerLoadoutRosterEntry playerRoster, int index)
        {
            mRosterList.Rosters[index] = PlayerLoadoutRosterEntry.CreateFrom(playerRoster);
            ExportRosters();
        }

        private void ImportRosters()
        {
            var request = mOnlineServices.Storage.GetStorageObject(string.Empty, kRostersFilename);
            // The read completes asynchronously, and OnRosterReadStateChanged carries on from
            // there.
            request.StateChanged += OnRosterReadStateChanged;
            request.Execute();
        }

        private void ExportRosters()
        {
            IRequest request;

            using (var memoryStream = new MemoryStream())
            {
                using (var streamWriter = new StreamWriter(memoryStream, Encoding.UTF8))
                {
                    WriteRosters(streamWriter);

                    // Flushing moves the buffered text into the memory stream, and rewinding to 0
                    // lets the upload read from the start. Without both steps the uploaded object
                    // would be empty.
                    streamWriter.Flush();
                    memoryStream.Position = 0;

                    request = mOnlineServices.Storage.UploadStorageObject(string.Empty, kRostersFilename, memoryStream);
                }
            }

            request?.Execute();
        }

        private void OnRosterReadStateChanged(IRequest request, RequestStatus state)
        {
            var getStorageRequest = request as IRequest<IStorageObject>;

            // Other states are ignored. A failure goes through the same path as success, so a
            // missing or empty storage object leads to five defaults. Unsubscribing makes the
            // handler run once per request.
            if (state == RequestStatus.Success || state == RequestStatus.Failure)
            {
                PrepareRosters(getStorageRequest.Result, NetworkPlayerID.kInvalidID);
                request.StateChanged -= OnRosterReadStateChanged;
            }
        }

        private void PrepareRosters(IStorageObject storage, NetworkPlayerID ownerID)
        {
            mRosterList = new RosterList();

            // storage could be NULL if this is the first time the user has logged in
            if (storage != null && storage.Data != null && storage.Data.Length > storage.Data.Position)
            {
                using (StreamReader reader = new StreamReader(storage.Data, Encoding.UTF8))
                {
                    ReadRosters(reader, ownerID);
                }
            }

            // initialize any missing entries to default
            for (int i = mRosterList.Rosters.Count; i < kMaxRosters; i++)
            {
                // With three stored entries, defaults fill indices 3 and 4. A list that already
                // holds five or more entries is left as it is.
                var roster = GetDefaultLoadout(i);
                mRosterList.Add(roster);
            }

            mLoadedRostersFromStorage = true;

            // dispatch event if there are any listeners
            OnRosterEntriesChanged?.Invoke();

            // Uploads right away so storage holds the padded list, including defaults made on a
            // first login.
            ExportRosters();
        }

        private PlayerLoadoutRosterEntry GetDefaultLoadout(int index)
        {
            // The faction cycles by index: with three factions, index 4 uses faction 1. The index
            // is the single format argument of the localized name, and item index 0 picks each
            // slot's first usable item.
            var faction = mFactionAttributes[index % mFactionAttributes.Count];
            var displayName = string.Format(mLocalizationService.Localize(mDefaultLoadoutDisplayNameAttributes.DisplayName), index.ToString());

            return GetDefaultLoadout(faction, displayName, 0);
        }

        private void ReadRosters(TextReader reader, NetworkPlayerID ownerID)
        {
            try
            {
                String jsonString;
                // Reading stops at the end of the stream or at the first empty line.
                while (!String.IsNullOrEmpty(jsonString = reader.ReadLine()))
                {
                    var roster = JsonMapper.ToObject<PlayerLoadoutRosterEntry>(jsonString);
                    
                    mRosterList.Add(roster);
                }
            }
            catch (Exception e) when (e is IOException || e is JsonException)
            {
            }
        }

        private void WriteRosters(TextWriter textWriter)
        {
            try
            {
                foreach (var roster in mRosterList.Rosters)
                {
                    textWriter.WriteLine(JsonMapper.ToJson(roster));
                }

            }
            catch (IOException e)
            {
                Log.Exception(Log.Channel.Game, e);
            }
        }

        void IUse<IAttributeDatabase>.Bind(IAttributeDatabase service)
        {
            mAttributeDatabase = service;
            mFactionAttributes.AddRange(mAttributeDatabase.GetAll<FactionAttributes>());
            // Single throws unless exactly one DefaultLoadoutDisplayNameAttributes exists.
            mDefaultLoadoutDisplayNameAttributes = mAttributeDatabase.GetAll<DefaultLoadoutDisplayNameAttributes>().Single();
        }

        void IUse<IAttributeDatabase>.Unbind(IAttributeDatabase service)
        {
            mAttributeDatabase = null;
            mFactionAttributes.Clear();
        }

        void IUse<IOnlineServices>.Bind(IOnlineServices service)
        {
            mOnlineServices = service;
        }

        void IUse<IOnlineServices>.Unbind(IOnlineServices service)
        {
            mOnlineServices = null;
        }

        void IUse<LocalizationService>.Bind(LocalizationService service)
        {
            mLocalizationService = service;
        }

        void IUse<LocalizationService>.Unbind(LocalizationService service)
        {
            mLocalizationService = null;
        }
    }
}
