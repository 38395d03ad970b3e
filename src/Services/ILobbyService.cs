/*
 * Declares the lobby and automatch calls that an active service exposes. Most calls come in two
 * steps: a Request method takes a caller-chosen int requestID and returns a bool, and the caller
 * later reads the outcome back by the same ID through GetRequestLobbyListResult,
 * GetRequestLobbyResult, GetJoinResult or GetLobbyDetailsResult. RequestCreateJoinLobby and
 * RequestJoinLobby take only that ID, so the lobby settings they use come from ConfigureCreate or
 * ConfigureJoin, and ClearConfiguration resets them.
 */
namespace Game.Common.Services
{
    using Carbon.Attributes;
    using Carbon.Core.Collections;
    using Carbon.Network;
    using Carbon.Online.MatchMaking;
    using System.Collections.Generic;

    public interface ILobbyService : IActiveService, IServiceInterface
    {
        IAutomatchLobby AutomatchPrepareLobby { get; set; }

        event AutomacthPlayerInfoChangedHandler OnAutomacthPlayerInfoChanged;
        event AutomacthLobbyChangedHandler OnAutomacthLobbyChanged;
        event AutomatchStartHandler OnAutomatchStartHandler;
        event AutomacthLobbyChangedHandler OnPlayerLeaveLobby;
        
        void NotifyAutomatchPlayerInfo(int slotIndex, bool isForce);
        void NotifyAutomatchStart(string modeFilter, MatchType automatchType);
        void NotifyPlayerLeaveLobby();
        void NotifyLocalPlayerLeaveLobby();
        void NotifyPlayerJoinLobby(NetworkPlayerID playerID);

        void SetBuildID(int buildID);
        void ConfigureCreate(MatchType matchType, string playlistId, int maxSlots, Suid SelectedMapID, bool isAdvertised, bool isOpen, bool allowSpectators);
        void ConfigureJoin(ILobbyBeacon beacon);
        void ClearConfiguration();

        /// <summary>
        /// The returned beacon has the type that RequestAutomatch takes as its automatchConfig
        /// argument.
        /// </summary>
        ILobbyBeacon GenerateAutomatchConfig(string playlistId, MatchType matchType);
        
        void SetAutomatchedLobby(ILobbySession lobbySession);

        bool RequestLobbyList(int requestID, string playlistId, IEnumerable<LobbyFilter> lobbyFilters, int pageOffset, int pageSize);
        bool RequestCreateJoinLobby(int requestID);
        bool RequestJoinLobby(int requestID);
        bool LeaveLobby( ILobbySession session );
        bool RequestLobby(int requestID, string playlistId, IEnumerable<LobbyFilter> lobbyFilters);
        bool RequestAutomatch(int requestID, ILobbyBeacon automatchConfig);
        bool RequestJoinAutomatch(int requestID, ulong lobbyID);
        void InvitePlayer(string lobbyID);
        bool RequestLobbyDetails(int requestID, string lobbyID);

        /// <summary>
        /// Fills a collection the caller supplies instead of returning one, so the caller owns the
        /// list and can reuse it.
        /// </summary>
        void GetRequestLobbyListResult(int requestID, Collection<ILobbyBeacon> outLobbyList);
        ILobbySession GetRequestLobbyResult(int requestID);

        /// <summary>
        /// Hands the session back through an out parameter, keyed by the requestID that was passed
        /// to the join request.
        /// </summary>
        void GetJoinResult(int requestID, out ILobbySession session);
        ILobbyBeacon GetLobbyDetailsResult(int requestID);
    }
}
