/*
 * Holds automatch lobby state shared between players: each member's loadout slot, ready flag and
 * metadata, the lobby, host and local player IDs, and the selected search mode. Initialize takes a
 * lobby beacon and a player service. The join, leave and update callbacks keep each player's data
 * current, and OnDestroy ends its use.
 */
using Carbon.Attributes;
using Carbon.Core.Pipeline;
using Carbon.Network;
using Carbon.Online.MatchMaking;
using Carbon.Simulation.Data;
using Game.Common.Services;

namespace Game.Common.Legacy
{
    public interface ISharedAutomatchData
    {
        PlayerLoadoutCollection PlayerLoadoutCollection { get; }
        ulong LobbyID { get; }
        NetworkPlayerID HostPlayerID { get; }
        string SearchMode { get; set; }

        bool IsSearchModeSelected( string searchMode );
        string GetLobbyMetaData( string key, string defaultValue );
        NetworkPlayerID LocalPlayerID { get; }
        void SetLocalPlayerPlayerLoadoutSlot( PlayerLoadoutSlot playerLoadoutSlot );
        void SetLocalPlayerReady( bool IsReady );
        PlayerLoadoutSlot GetPlayerLoadoutSlot( NetworkPlayerID memberID );
        bool IsPlayerReady( NetworkPlayerID memberID );
        /// <summary>
        /// Note the argument order here: defaultValue comes before key, which is the reverse of
        /// GetLobbyMetaData.
        /// </summary>
        string GetPlayerMetaData( NetworkPlayerID memberID, string defaultValue, string key );
        void SetPlayerReady( NetworkPlayerID memberID, bool IsReady );
        bool IsLocalPlayerHost();
        bool IsAllPlayerReady();
        bool IsInPrepareLobby( NetworkPlayerID PlayerID );
        void Initialize( ILobbyBeacon beacon, IPlayerService playerService );
        void UpdatePlayerInfo( NetworkPlayerID memberID );
        void OnLocalPlayerJoin( NetworkPlayerID memberID );
        void OnTeamPlayerLeft( NetworkPlayerID memberID );
        void OnDestroy();
    }
}
