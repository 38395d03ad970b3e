/*
 * Supplies test subclasses of the game UI's data source bases, so tests can create them without
 * live services. Three of them answer real queries. The campaign source hands back the missions a
 * test adds to its public list. The gameplay source exposes one result object and one quest
 * progression collection per instance. The roster source reads faction IDs and faction rosters
 * from the attribute database given to its constructor. Every other override shown throws
 * NotSupportedException, so a code path that reaches an unprepared member stops at that call
 * instead of running on a silent default.
 */
using System;
using Carbon.Attributes;
using Carbon.Audio;
using Carbon.Audio.Unity;
using Carbon.Core.AppFlow;
using Carbon.Core.Collections;
using Carbon.Core.Entities;
using Carbon.Core.Pipeline;
using Carbon.Network;
using Carbon.Online;
using Carbon.Online.MatchMaking;
using Carbon.Online.Profile;
using Carbon.Online.Quest;
using Carbon.Online.Statistics;
using Carbon.Presentation;
using Carbon.Presentation.Data;
using Carbon.Simulation;
using Carbon.Simulation.Data;
using Carbon.UI.Unity;
using Game.Common.Constants;
using Game.Common.Services;
using Game.Common.UI;
using Game.Common.UI.DataHooks;
using Game.Common.UI.DataHooks.Quests;
using Game.Common.UI.DataSources;
using System.Collections.Generic;
using System.Linq;

namespace Game.Common.Tests
{
    // The game UI's concrete data sources, as plainly as the bases allow: what a test does not ask throws.
    /// <summary>Answers the campaign's missions from a list.</summary>
    public class TestCampaignFrontEndDataSource : UICampaignFrontEndDataSourceBase
    {
        /// <summary>
        /// Public and readonly: the field always refers to the same list, but tests may add or
        /// remove missions freely before the UI asks for them.
        /// </summary>
        public readonly List<ICampaignMission> Missions = new List<ICampaignMission>();

        /// <summary>
        /// Copies the missions into the caller's collection in list order; nothing here clears that
        /// collection first, so entries already in it are kept.
        /// </summary>
        public override void GetAllMissions(Collection<ICampaignMission> missions) { missions.AddRange(Missions); }
        /// <summary>
        /// Act progress, mission start and exit all throw, so a campaign test can list missions but
        /// cannot launch or leave one.
        /// </summary>
        public override int GetMaxActProgress(bool getMaxAct) { throw new NotSupportedException(); }
        public override void SetMissionStartData(ICampaignMission mission, bool useSave) { throw new NotSupportedException(); }
        public override void ExitCampaign() { throw new NotSupportedException(); }
        public override bool GetMissionHasSave(ICampaignMission mission, string difficulty) { throw new NotSupportedException(); }
        /// <summary>
        /// Reward lookups by mission index throw for any index.
        /// </summary>
        public override GameResultRewardAttributes GetMissionRewardAttributes(int missionIndex) { throw new NotSupportedException(); }
        /// <summary>
        /// The transition video read-state getter and setter throw, as do the background and
        /// transition video descriptors below, for any act number.
        /// </summary>
        public override Collection<bool> GetTransitionVideoRead() { throw new NotSupportedException(); }
        public override void SetTransitionVideoRead(int actRead) { throw new NotSupportedException(); }
        public override bool TransitionVideoEnable() { throw new NotSupportedException(); }
        public override StreamableAssetDescriptor GetBackgroundVideo(int actNum) { throw new NotSupportedException(); }
        public override StreamableAssetDescriptor GetTransitionVideo(int actNum) { throw new NotSupportedException(); }
        /// <summary>
        /// Both the getter and the setter throw, so even reading the current difficulty fails, not
        /// just assigning one.
        /// </summary>
        public override Difficulty Difficulty { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override string GetDifficultyString(Difficulty difficulty) { throw new NotSupportedException(); }
        /// <summary>
        /// Checkpoint updates throw, like the difficulty string lookup above.
        /// </summary>
        public override void UpdateTheCheckpointData(Difficulty difficulty) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Every chat member throws. The source can be constructed and handed to the UI, but sending a
    /// message, clearing the channel or asking for any localized label stops there.
    /// </summary>
    public class TestChatDataSource : UIChatDataSourceBase
    {
        public override void SendMessage(IChatMessage message) { throw new NotSupportedException(); }
        public override void ClearChatChannel() { throw new NotSupportedException(); }
        /// <summary>
        /// The cooldown and disabled flag are taken but never used, because the call throws first.
        /// </summary>
        public override void SendAbilityStateChatMessage(AbilityAttributes ability, float cooldownRemaining, bool disabled) { throw new NotSupportedException(); }
        /// <summary>
        /// The five localized label getters each throw rather than return placeholder text, so UI
        /// that shows chat labels must not be reached in a test using this source.
        /// </summary>
        public override string GetLocalizedClosedString() { throw new NotSupportedException(); }
        public override string GetLocalizedOpenString() { throw new NotSupportedException(); }
        public override string GetLocalizedLocalPlayerString() { throw new NotSupportedException(); }
        public override string GetLocalizedHostilePlayerString() { throw new NotSupportedException(); }
        public override string GetLocalizedAlliedPlayerString() { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Listing collectables or factions, filtering and upgrading all throw; no collectable data is
    /// kept.
    /// </summary>
    public class TestCollectionDataSource : UICollectionDataSourceBase
    {
        public override void Upgrade(ICollectable gameCollectionItem) { throw new NotSupportedException(); }
        /// <summary>
        /// The caller's collection is left as it was, because the call throws before filling it.
        /// </summary>
        public override void GetCollectables(Collection<ICollectable> collectables) { throw new NotSupportedException(); }
        public override void GetCollectableFactions(Collection<IFactionCollection> factions) { throw new NotSupportedException(); }
        public override void SetFilter(Suid faction, string searchText) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Even the availability flags and GameModeID throw on read, so UI that only checks whether
    /// coop or multiplayer is available stops there too.
    /// </summary>
    public class TestFrontEndDataSource : UIFrontEndDataSourceBase
    {
        public override bool IsCoopAvailable { get { throw new NotSupportedException(); } }
        public override bool IsModBrowserAvailable { get { throw new NotSupportedException(); } }
        public override bool IsMultiplayerAvailable { get { throw new NotSupportedException(); } }
        public override bool CanChangeMode { get { throw new NotSupportedException(); } }
        public override string GameModeID { get { throw new NotSupportedException(); } }
        /// <summary>
        /// Default values for bots, commanders, objectives and difficulty are not supplied; each
        /// getter below throws.
        /// </summary>
        public override GameModeDefinitionAttribute GetCurrentGameModeAttribute() { throw new NotSupportedException(); }
        public override bool GetAllowBotsDefaultValue() { throw new NotSupportedException(); }
        public override bool GetShowFriendlyCommandersDefaultValue() { throw new NotSupportedException(); }
        public override bool GetShowEnemyCommandersDefaultValue() { throw new NotSupportedException(); }
        public override bool GetShowObjectivesDefaultValue() { throw new NotSupportedException(); }
        public override Difficulty GetDifficultyDefaultValue() { throw new NotSupportedException(); }
        /// <summary>
        /// Application layer queries and every mode switch below throw, so no test can move the
        /// front end between campaign, replay, mod, multiplayer and gameplay modes through this
        /// source.
        /// </summary>
        public override IApplicationLayer GetApplicationLayerForPhase(ApplicationPhase phase) { throw new NotSupportedException(); }
        public override bool IsTopApplicationLayer(IApplicationLayer layer) { throw new NotSupportedException(); }
        public override void EnterCampaignMode() { throw new NotSupportedException(); }
        /// <summary>
        /// isLoadReplayFromLocalFile defaults to false as an optional parameter, but the method
        /// throws whatever is passed.
        /// </summary>
        public override void EnterReplayMode(string replayFileName, bool isLoadReplayFromLocalFile = false) { throw new NotSupportedException(); }
        public override void DownloadReplay(string replayFileName) { throw new NotSupportedException(); }
        public override void EnterModMode() { throw new NotSupportedException(); }
        public override void EnterMultiplayerMode(string multiplayerModeID, string searchPlaylist) { throw new NotSupportedException(); }
        public override void EnterGameplayMode() { throw new NotSupportedException(); }
        public override void ExitMode() { throw new NotSupportedException(); }
        /// <summary>
        /// Front-end resets throw for any reset reason, as does the phase query.
        /// </summary>
        public override void ResetFE(ApplicationFEResetReason resetReason) { throw new NotSupportedException(); }
        public override ApplicationPhase GetCurrentApplicationPhase() { throw new NotSupportedException(); }
    }

    /// <summary>Posts a result and its quest progression.</summary>
    public class TestGameplayDataSource : UIGameplayDataSourceBase
    {
        /// <summary>
        /// One GameResult per source instance, created with the source; Result returns this same
        /// object on every read, so changes a test makes through Result are what later readers see.
        /// </summary>
        private readonly IGameResult mResult = new GameResult();
        /// <summary>
        /// Starts empty; QuestProgression returns this instance, so updates a test adds through the
        /// property stay for the source's lifetime.
        /// </summary>
        private readonly Collection<QuestProgressUpdate> mQuestProgression = new Collection<QuestProgressUpdate>();

        /// <summary>
        /// The win condition throws on read and on its protected set, so base-class code that
        /// assigns it also stops.
        /// </summary>
        public override GameplayWinCondition WinCondition { get { throw new NotSupportedException(); } protected set { throw new NotSupportedException(); } }
        public override GameplayOutcome Outcome { get { throw new NotSupportedException(); } }
        /// <summary>
        /// GameAttributes behaves the same way for both accessors.
        /// </summary>
        public override GameAttributes GameAttributes { get { throw new NotSupportedException(); } protected set { throw new NotSupportedException(); } }
        public override IGameResult Result { get { return mResult; } }
        public override Collection<QuestProgressUpdate> QuestProgression { get { return mQuestProgression; } }
        /// <summary>
        /// The config lookup and the display span both throw on read.
        /// </summary>
        public override GameModeConfigLookupAttribute GameModeConfigLookupAttributes { get { throw new NotSupportedException(); } }
        public override int GraphicsDiaplayExpectSpan { get { throw new NotSupportedException(); } }
        /// <summary>
        /// Loading status throws before any out parameter is assigned, so callers get no partial
        /// values.
        /// </summary>
        public override bool GetGameLoadingStatus(out LevelMetadataInfo level, out float playerLoading, out float assetLoading, out string message) { throw new NotSupportedException(); }
        /// <summary>
        /// Outcome computation throws, even though Result holds a result it could be computed from.
        /// </summary>
        public override GameplayOutcome GetGameplayOutcome(IGameResult result, string playerNetworkID) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Opening a slot, closing one and adding a bot all throw for any slot ID or difficulty.
    /// </summary>
    public class TestGroupPlayerSlotDataSource : UIGroupPlayerSlotDataSourceBase
    {
        public override void Open(int slotID) { throw new NotSupportedException(); }
        public override void Close(int slotID) { throw new NotSupportedException(); }
        public override void AddBot(int slotID, int difficulty) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Listing slots, readiness, AI placement, loadout reset and every team or slot swap throw; the
    /// loadout passed for an AI is never looked at.
    /// </summary>
    public class TestMatchPlayerSlotDataSource : UIMatchPlayerSlotDataSourceBase
    {
        public override bool GetMatchPlayerSlots(IMatch match, Collection<MatchPlayerSlotData> outMatchPlayerSlots) { throw new NotSupportedException(); }
        public override bool SetPlayerReady(IMatch match, NetworkPlayerID playerID, bool isReady) { throw new NotSupportedException(); }
        public override bool IsLocalPlayerReady() { throw new NotSupportedException(); }
        public override void AddAIToPlayerSlot(int slotID, int difficulty, PlayerLoadoutRoster loadout) { throw new NotSupportedException(); }
        public override void ResetPlayerLoadout(int slotID) { throw new NotSupportedException(); }
        public override void SwapLocalPlayerTeam() { throw new NotSupportedException(); }
        public override void SwapLocalPlayerSlot(int desiredSlotID) { throw new NotSupportedException(); }
        /// <summary>
        /// Flexible team queries and team counts throw, so team-selection UI cannot be driven
        /// through this source.
        /// </summary>
        public override bool UsingFlexibleTeams() { throw new NotSupportedException(); }
        public override int NumberPossibleTeams() { throw new NotSupportedException(); }
        public override void ChangeTeam(int slotID, int desiredTeamID) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Objectives, ability highlights, banners and hints all throw; the scratchpad collections
    /// passed in are never filled.
    /// </summary>
    public class TestMissionDataSource : UIMissionDataSourceBase
    {
        public override void GetObjectivesForCommander(Entity<Pres> commander, Collection<IMissionObjective> objectives) { throw new NotSupportedException(); }
        public override bool CheckAbilityHighlighted(Entity<Pres> owner, Suid ability) { throw new NotSupportedException(); }
        public override void GetUIBanners(Entity<Pres> owner, Collection<IUIBanner> bannerScratchpad) { throw new NotSupportedException(); }
        public override void GetUIHints(Entity<Pres> owner, Collection<IUIBanner> hintScratchpad) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Leaderboard requests and reads throw, so no leaderboard entries are ever produced.
    /// </summary>
    public class TestPlayerLeaderboardDataSource : UIPlayerLeaderboardDataSourceBase
    {
        public override void RequestPlayerLeaderboard(string leaderboardId, int startPosition, int entryCount, bool friendsOnly) { throw new NotSupportedException(); }
        public override void RequestPlayerLeaderboardAround(string userId, string leaderboardId, int entryCount, bool friendsOnly) { throw new NotSupportedException(); }
        public override bool GetPlayerLeaderboard(string leaderboardId, Collection<ILeaderBoardEntry> leaderboardDatas, LeaderboardType dataType) { throw new NotSupportedException(); }
        /// <summary>
        /// The two GetLeaderboardID overloads differ in their second parameter, match type or match
        /// faction; both throw.
        /// </summary>
        public override string GetLeaderboardID(RankMatchRegion matchRegion, RankMatchType matchType) { throw new NotSupportedException(); }
        public override string GetLeaderboardID(RankMatchRegion matchRegion, RankMatchFaction matchFaction) { throw new NotSupportedException(); }
        public override void ActivateGameOverlayToUser(string page, string ID) { throw new NotSupportedException(); }
        /// <summary>
        /// Server time is not queried from Steam; the call throws.
        /// </summary>
        public override uint GetSteamServerTime() { throw new NotSupportedException(); }
    }

    /// <summary>Answers the factions and faction rosters from the attribute database.</summary>
    public class TestRosterDataSource : UIRosterDataSourceBase
    {
        /// <summary>
        /// Null when the source is built with no argument; only the two faction members below read
        /// it.
        /// </summary>
        private readonly IAttributeDatabase mDatabase;

        /// <summary>
        /// The database is optional, so tests that never touch factions or rosters can skip
        /// building one; the two faction members below need it set.
        /// </summary>
        public TestRosterDataSource(IAttributeDatabase database = null)
        {
            mDatabase = database;
        }

        /// <summary>
        /// Everything about the player's own rosters, slot rosters, unit stats and capabilities
        /// throws; only the faction lookups further down answer.
        /// </summary>
        public override bool LoadedRosters { get { throw new NotSupportedException(); } }
        public override void UpdateRosterName(string textInput) { throw new NotSupportedException(); }
        public override void NotifyRosterChanged(MatchPlayerSlotData slot) { throw new NotSupportedException(); }
        public override UIRoster GetUIRoster(MatchPlayerSlotData slot, Suid gameModeID) { throw new NotSupportedException(); }
        public override void RemoveUIRoster(MatchPlayerSlotData slot) { throw new NotSupportedException(); }
        public override PlayerLoadoutRoster GetRoster(MatchPlayerSlotData slot, Suid gameModeID) { throw new NotSupportedException(); }
        public override UIRoster GetLocalRoster(Suid gameModeID) { throw new NotSupportedException(); }
        public override void GetUnitStats(UnitUpgradeStatType stat, Suid rosterItemAttributeID, out float currentValue, out ObjectBase infoView) { throw new NotSupportedException(); }
        public override EntityCapabilityAttributes GetEntityCapabilityAttributes(Suid attributeID) { throw new NotSupportedException(); }
        public override bool GetEntityCapability(EntityCapability capability, EntityCapabilityAttributes capabilityAttributes, out ObjectBase infoView) { throw new NotSupportedException(); }
        /// <summary>
        /// The fully qualified name selects RosterEntry from Game.Common.UI.DataSources among the
        /// many imported namespaces.
        /// </summary>
        public override void GetRosterEntries(Collection<Game.Common.UI.DataSources.RosterEntry> rosterEntries) { throw new NotSupportedException(); }
        public override void ClearRoster() { throw new NotSupportedException(); }
        /// <summary>
        /// Deficiency population throws and never writes to the data provider.
        /// </summary>
        public override void PopulateRosterDeficiencies(Collection<PlayerLoadoutRoster> rosters, IUIDataProvider<UIRosterDeficiency> dataProvider) { throw new NotSupportedException(); }
        /// <summary>
        /// Ignores gameModeID and yields the ID of each FactionAttributes record in the database;
        /// Select is deferred, so the database is read when the result is enumerated, not when this
        /// method returns.
        /// </summary>
        public override IEnumerable<Suid> GetFactionAttributeIDs(Suid gameModeID) { return mDatabase.GetAll<FactionAttributes>().Select(faction => faction.ID); }
        /// <summary>
        /// Ignores gameModeID, fetches the faction record by ID and constructs a new Roster from
        /// its Roster value on each call, so two calls never return the same Roster object.
        /// </summary>
        public override Roster GetRosterForFaction(Suid faction, Suid gameModeID) { return new Roster(mDatabase.GetObject<FactionAttributes>(faction).Roster); }
        /// <summary>
        /// Saving, reverting and change checks throw, as do the selection and default-roster
        /// queries below.
        /// </summary>
        public override void SaveCurrentRoster() { throw new NotSupportedException(); }
        public override void RevertCurrentRoster() { throw new NotSupportedException(); }
        public override bool HasSavedRosterChanged(UIRoster roster) { throw new NotSupportedException(); }
        public override bool SelectRoster(int index) { throw new NotSupportedException(); }
        public override void UpdateRoster(MatchPlayerSlotData slot) { throw new NotSupportedException(); }
        public override PlayerLoadoutRoster GetDefaultRosterForGameMode(Suid gameModeID) { throw new NotSupportedException(); }
        public override int GetSelectedRosterEntryIndex() { throw new NotSupportedException(); }
        /// <summary>
        /// The roster-name flags throw too, matching UpdateRosterName above.
        /// </summary>
        public override bool IsUpdatedRosterName() { throw new NotSupportedException(); }
        public override void SetUpdatedRosterName() { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Creating, joining, leaving and inviting throw, as does every query about the current match.
    /// </summary>
    public class TestMatchDataSource : UIMatchDataSourceBase
    {
        public override void CreateJoinMatch(string gameModeID, Suid selecetedMapID) { throw new NotSupportedException(); }
        public override string CreateMatchFromSearchMode(MatchType matchType, string searchModeID) { throw new NotSupportedException(); }
        /// <summary>
        /// Both JoinMatch overloads, by match info or by lobby session, throw, and so does joining
        /// from an invite.
        /// </summary>
        public override void JoinMatch(IMatchInfo match) { throw new NotSupportedException(); }
        public override void JoinMatch(ILobbySession lobby) { throw new NotSupportedException(); }
        public override void JoinInvitedMatch(ILobbyBeacon lobbyDetail) { throw new NotSupportedException(); }
        public override void LeaveMatch(IMatch match) { throw new NotSupportedException(); }
        public override void InvitePlayer() { throw new NotSupportedException(); }
        public override IMatch GetMatch() { throw new NotSupportedException(); }
        /// <summary>
        /// Option, level and map queries throw before touching their out collections.
        /// </summary>
        public override bool GetMatchOptions(IMatch match, Collection<KeyValueTuple<string, string>> outMatchOptions) { throw new NotSupportedException(); }
        public override void GetLevels(Collection<LevelMetadataInfo> outLevels) { throw new NotSupportedException(); }
        public override void GetAvailableLevels(int humanPlayerCount, Collection<LevelMetadataInfo> outLevels) { throw new NotSupportedException(); }
        /// <summary>
        /// Kicking a player and changing the host throw for any player ID.
        /// </summary>
        public override void Kick(IMatch match, NetworkPlayerID playerID) { throw new NotSupportedException(); }
        public override void SetHost(IMatch match, NetworkPlayerID playerID) { throw new NotSupportedException(); }
        /// <summary>
        /// String, Boolean and Int32 here are the same types as string, bool and int.
        /// </summary>
        public override LevelMetadataInfo GetLevel(String gameMode, Suid mapId) { throw new NotSupportedException(); }
        public override void GetGameModeLevels(Suid gameModeId, Collection<LevelMetadataInfo> outLevels) { throw new NotSupportedException(); }
        public override LevelMetadataInfo GetMap(IMatch match) { throw new NotSupportedException(); }
        public override void SetMap(IMatch match, LevelMetadataInfo level) { throw new NotSupportedException(); }
        public override Difficulty GetDifficulty(IMatch match) { throw new NotSupportedException(); }
        public override void SetDifficulty(IMatch match, Difficulty difficulty) { throw new NotSupportedException(); }
        public override GameModeDefinitionAttribute GetGameMode(IMatch match) { throw new NotSupportedException(); }
        /// <summary>
        /// Team, host, auto-match and observer checks throw rather than answer false.
        /// </summary>
        public override bool HasMultipleTeams() { throw new NotSupportedException(); }
        public override bool IsLocalPlayerFullyJoined(IMatch match) { throw new NotSupportedException(); }
        public override bool IsConfigModeActive(IMatch match) { throw new NotSupportedException(); }
        public override bool IsLocalPlayerHost() { throw new NotSupportedException(); }
        public override bool IsAutoMatchMode() { throw new NotSupportedException(); }
        public override bool IsObserverPlayer() { throw new NotSupportedException(); }
        /// <summary>
        /// Game mode listing, mode configs, lobby options and team display lookups throw.
        /// </summary>
        public override void PopulateGameModes(Collection<GameModeDefinitionAttribute> gameModes) { throw new NotSupportedException(); }
        public override Dictionary<String, String> GetGameModeConfigs(IMatch match) { throw new NotSupportedException(); }
        public override void SetLobbyConfigOption(IMatch match, String gameKey, String value) { throw new NotSupportedException(); }
        public override String GetLobbyTeamDisplayType(GameModeDefinitionAttribute value) { throw new NotSupportedException(); }
        public override Boolean GetUsesRosterDeficiencies(GameModeDefinitionAttribute value) { throw new NotSupportedException(); }
        public override Boolean GetChatSenderIsOnLocalTeam(string senderID) { throw new NotSupportedException(); }
        public override Boolean GetLocalHasHumanTeammates() { throw new NotSupportedException(); }
        /// <summary>
        /// MMR lookup by name throws rather than return 0.
        /// </summary>
        public override Int32 GetHighestMMRByName(string name) { throw new NotSupportedException(); }
        public override void SelectedMatchMode(string modeId) { throw new NotSupportedException(); }
        public override bool IsMatchModeSelected(string modeId) { throw new NotSupportedException(); }
        /// <summary>
        /// The campaign, replay and battle royale mode checks throw, so UI branching on them must
        /// not run under this source.
        /// </summary>
        public override Boolean IsCampaignMode() { throw new NotSupportedException(); }
        public override Boolean IsReplayMode() { throw new NotSupportedException(); }
        public override Boolean IsBattleRoyaleMode() { throw new NotSupportedException(); }
        public override string GetCommanderEnergyBarHint() { throw new NotSupportedException(); }
        /// <summary>
        /// Surrender voting and its player map throw; no vote state is kept.
        /// </summary>
        public override void SurrenderVote(SurrenderState surrenderState) { throw new NotSupportedException(); }
        public override Dictionary<NetworkPlayerID, SurrenderState> GetSurrenderPlayers() { throw new NotSupportedException(); }
        /// <summary>
        /// GetRandomLevel throws as well, for any match.
        /// </summary>
        public override bool GetRandomLevel(IMatch match) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// List refresh, automatch and the prepare lobby all throw; no match list is kept.
    /// </summary>
    public class TestMatchSearchDataSource : UIMatchSearchDataSourceBase
    {
        public override void RefreshMatchList(string playlist) { throw new NotSupportedException(); }
        public override void Automatch(string playlist, MatchType automatchType) { throw new NotSupportedException(); }
        /// <summary>
        /// The caller's match list is never filled.
        /// </summary>
        public override void GetMatchList(Collection<IMatchInfo> matches) { throw new NotSupportedException(); }
        public override string EnterAutomatchLobby() { throw new NotSupportedException(); }
        public override void ClearMatchList() { throw new NotSupportedException(); }
        public override void CancelMatchListRefresh() { throw new NotSupportedException(); }
        public override void CancelSearch() { throw new NotSupportedException(); }
        /// <summary>
        /// Prepare-lobby access, member counts and event registration throw, including
        /// UnRegisterPrepareLobbyEvent, so teardown code that unregisters also stops there.
        /// </summary>
        public override IAutomatchLobby GetAutomatchPrepareLobby() { throw new NotSupportedException(); }
        public override void SelectedMatchMode(string searchMode) { throw new NotSupportedException(); }
        public override bool IsSearchModeSelected(string searchMode) { throw new NotSupportedException(); }
        public override void LeaveAutomatchPrepareLobby() { throw new NotSupportedException(); }
        public override void InviteFriend() { throw new NotSupportedException(); }
        public override void ExitSearch() { throw new NotSupportedException(); }
        public override int GetPrepareLobbyMembersNum() { throw new NotSupportedException(); }
        public override void RegisterPrepareLobbyEvent() { throw new NotSupportedException(); }
        public override void UnRegisterPrepareLobbyEvent() { throw new NotSupportedException(); }
        /// <summary>
        /// Lobby detail requests throw for any lobby ID.
        /// </summary>
        public override bool GetLobbyDetails(string lobbyID) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// The local profile itself throws on read, so any UI reading LocalPlayerProfile stops here.
    /// </summary>
    public class TestPlayerProfileDataSource : UIPlayerProfileDataSourceBase
    {
        public override IUIPlayerProfile LocalPlayerProfile { get { throw new NotSupportedException(); } }
        /// <summary>
        /// Match history requests, reads and clearing all throw.
        /// </summary>
        public override void GetMatchHistory(Collection<IMatchHistoryEntry> entries) { throw new NotSupportedException(); }
        public override void RequestMatchHistory(int amountRequested) { throw new NotSupportedException(); }
        public override void ClearMatchHistoryRequest() { throw new NotSupportedException(); }
        public override string GetLocalPlayerNetworkID() { throw new NotSupportedException(); }
        /// <summary>
        /// Level and XP math is not provided; both calculations throw for any XP value.
        /// </summary>
        public override int CalculateLevelFromXp(int exp) { throw new NotSupportedException(); }
        public override int CalculateNextLevelRequiredXp(int exp) { throw new NotSupportedException(); }
        /// <summary>
        /// Rank lookups and the 1v1, 2v2 and 3v3 MMR getters throw rather than return 0.
        /// </summary>
        public override ProfileRankAttributes GetProfileRank(int mmr) { throw new NotSupportedException(); }
        public override int GetAmountOfRankChange(int oldMmr, int newMmr) { throw new NotSupportedException(); }
        public override int GetLocalPlayerMMR() { throw new NotSupportedException(); }
        public override int Get1V1MMR() { throw new NotSupportedException(); }
        public override int Get2V2MMR() { throw new NotSupportedException(); }
        public override int Get3V3MMR() { throw new NotSupportedException(); }
        /// <summary>
        /// Win, loss and gameplay statistics throw, as do the icon view and custom replay members
        /// below.
        /// </summary>
        public override IStatistic GetGamesWonStat() { throw new NotSupportedException(); }
        public override IStatistic GetGamesLostStat() { throw new NotSupportedException(); }
        public override void GetGameplayStats(Collection<IStatistic> statisticsScratchpad) { throw new NotSupportedException(); }
        public override ObjectBase GetPlayerIconInfoView(int index) { throw new NotSupportedException(); }
        /// <summary>
        /// Loading a custom replay throws instead of returning a LoadReplayFileState.
        /// </summary>
        public override LoadReplayFileState LoadCustomReplay(string replyFilePath) { throw new NotSupportedException(); }
        public override void FocusLoadCurrentCustomReplay() { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Checking for pending rewards and fetching them both throw for any game result, so the
    /// post-game rewards flow cannot run on this source.
    /// </summary>
    public class TestRewardsDataSource : UIRewardsDataSourceBase
    {
        public override bool GetRewardsPending(IGameResult gameResult) { throw new NotSupportedException(); }
        public override Collection<IQuestReward> GetRewards(IGameResult gameResult) { throw new NotSupportedException(); }
    }
}
