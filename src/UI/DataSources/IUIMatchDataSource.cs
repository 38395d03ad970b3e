/*
 * Match lobby data source for the UI. A match can be created or joined by game mode and map, from
 * a search mode, from a listed IMatchInfo, from an ILobbySession, or from an invite's
 * ILobbyBeacon. Most later calls then take an IMatch, such as the one GetMatch returns, as their
 * target. Nine events report joins, leaves, failures, player and data changes, countdown time and
 * surrender votes. Level queries fill collections the caller owns and can be narrowed by human
 * player count or game mode.
 */
namespace Game.Common.UI.DataSources
{
    using DataHooks;
    using Carbon.Core;
    using Carbon.Core.Collections;
    using Carbon.Core.Pipeline;
    using Carbon.Attributes;
    using Carbon.Network;
    using Carbon.Online.MatchMaking;
    using Carbon.Simulation.Data;
    using System.Collections.Generic;
    using Constants;


    public interface IUIMatchDataSource : IUIDataSource
    {
        event MatchJoinedHandler OnMatchJoined;
        event MatchLeftHandler OnMatchLeft;
        event MatchFailedHandler OnMatchFailed;
        event MatchPlayerJoinedHandler OnMatchPlayerJoined;
        event MatchPlayerLeftHandler OnMatchPlayerLeft;
        event MatchDataHandler OnMatchDataChanged;
        event MatchPlayerDataHandler OnMatchPlayerDataChanged;
        event MatchCountdownTimeChangedHandler OnMatchCountdownTimeChanged;
        event SessionSurrenderStartEndHandler OnMatchSurrenderVoteStateChanged;

        void CreateJoinMatch(string gameModeID, Suid selecetedMapID);
        /// <summary>
        /// Returns a string, whereas CreateJoinMatch returns nothing.
        /// </summary>
        string CreateMatchFromSearchMode(MatchType matchType, string searchModeID);
        void JoinMatch(IMatchInfo match);
        void JoinMatch(ILobbySession lobby);
        void LeaveMatch(IMatch match);
        void InvitePlayer();

        IMatch GetMatch();
        /// <summary>
        /// Reports success as a bool and fills the caller's key-value tuple collection with the
        /// match's options.
        /// </summary>
        bool GetMatchOptions(IMatch match, Collection<KeyValueTuple<string, string>> outMatchOptions);
        void Kick(IMatch match, NetworkPlayerID playerID);
        void SetHost(IMatch match, NetworkPlayerID playerID);

        LevelMetadataInfo GetMap(IMatch match);
        void SetMap(IMatch match, LevelMetadataInfo level);

        Difficulty GetDifficulty(IMatch match);
        void SetDifficulty(IMatch match, Difficulty difficulty);

        GameModeDefinitionAttribute GetGameMode(IMatch match);

        void GetLevels(Collection<LevelMetadataInfo> outLevels);
        /// <summary>
        /// Takes a human player count that GetLevels does not, so the levels returned can depend on
        /// it.
        /// </summary>
        void GetAvailableLevels(int humanPlayerCount, Collection<LevelMetadataInfo> outLevels);
        LevelMetadataInfo GetLevel(string gameMode, Suid mapId);
        void GetGameModeLevels(Suid gameModeId, Collection<LevelMetadataInfo> outLevels);

        bool HasMultipleTeams();
        bool IsLocalPlayerFullyJoined(IMatch match);
        bool IsConfigModeActive(IMatch match);
        bool IsLocalPlayerHost();
        bool IsAutoMatchMode();
        bool IsObserverPlayer();
        bool IsCampaignMode();
        bool IsReplayMode();
        bool IsBattleRoyaleMode();
        string GetCommanderEnergyBarHint();
        void PopulateGameModes(Collection<GameModeDefinitionAttribute> gameModes);
        /// <summary>
        /// Returns all mode configs as a string dictionary, whereas SetLobbyConfigOption writes one
        /// key at a time.
        /// </summary>
        Dictionary<string, string> GetGameModeConfigs(IMatch match);
        void SetLobbyConfigOption(IMatch match, string gameKey, string value);
        string GetLobbyTeamDisplayType(GameModeDefinitionAttribute gameMode);
        bool GetUsesRosterDeficiencies(GameModeDefinitionAttribute gameMode);
        bool GetChatSenderIsOnLocalTeam(string senderID);
        bool GetLocalHasHumanTeammates();
        int GetHighestMMRByName(string name);
        /// <summary>
        /// SelectedMatchMode and IsMatchModeSelected work as a set-and-test pair on the same string
        /// mode ID.
        /// </summary>
        void SelectedMatchMode(string modeId);
        bool IsMatchModeSelected(string modeId);

        void JoinInvitedMatch(ILobbyBeacon lobbyDetails);

        bool GetRandomLevel(IMatch match);
        /// <summary>
        /// Takes a SurrenderState; GetSurrenderPlayers maps each NetworkPlayerID to its
        /// SurrenderState, and OnMatchSurrenderVoteStateChanged reports changes in the vote state.
        /// </summary>
        void SurrenderVote(SurrenderState surrenderState);
        Dictionary<NetworkPlayerID, SurrenderState> GetSurrenderPlayers();
    }
}
