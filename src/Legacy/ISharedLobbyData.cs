/*
 * Holds lobby state shared during match setup: map selection, slot and team assignment, per-player
 * loadouts, ready flags, MMR, APM and ping, surrender voting, game-mode configuration values and
 * automatch search modes. Players are looked up by slot index, by slot ID or by NetworkPlayerID,
 * and team queries return lists of player IDs.
 */
using Carbon.Attributes;
using Carbon.Core.Pipeline;
using Carbon.Network;
using Carbon.Simulation.Data;
using System.Collections.Generic;

namespace Game.Common.Legacy
{
    public interface ISharedLobbyData
    {
        Suid SelectedMapID { get; set; }
        bool ShouldEvaluateMapChange { get; set; }
        int MaximumSlotsCount { get; set; }
        bool LocalPlayerExclusiveLobby { get; set; }
        string HostPlayerName { get; set; }

        /// <summary>
        /// Turns a slot position into the slot ID that GetPlayerLoadoutSlot and the other slot-ID
        /// members take.
        /// </summary>
        int GetPlayerLoadoutSlotID( int index );
        PlayerLoadoutSlot GetPlayerLoadoutSlot( int slotID );
        bool IsConfigModeActive { get; }
        void InitialiseConfig( LobbyConfig config );
        LobbyConfig LobbyConfig { get; }
        Dictionary<string,string> GameModeConfigs { get; }
        void SetConfigValue( string configID, string configValue );
        bool TryGetConfigValue( string configID, out string configValue );
        string GUIDMatch { get; set; }
        List<string> AutomatchSearchModeIds { get; }
        void ResetPlayersSurrenderVote( int surrenderTeamID );
        /// <summary>
        /// Returns the allies of the given player and also reports that player's team through
        /// teamID.
        /// </summary>
        List<NetworkPlayerID> GetAlliesByPlayerID( NetworkPlayerID myPlayerID, out int teamID );
        List<NetworkPlayerID> GetAlliesByTeamID( int teamID );
        SurrenderState GetSurrenderTeamState( int teamID );
        /// <summary>
        /// Takes the losing team's ID and returns a winning player; isMoreThanTwoTeams is set
        /// alongside the result.
        /// </summary>
        NetworkPlayerID GetWinningPlayerID( int losingTeamID, out bool isMoreThanTwoTeams );
        NetworkPlayerID GetLosingPlayerID( int losingTeamID );
        List<NetworkPlayerID> GetEnemiesByTeamID( int teamID );
        void ResetLeftPlayerSurrender( NetworkPlayerID playerID );
        PlayerLoadoutRoster LocalPlayerRoster { get; set; }
        bool LocalPlayerReady { get; set; }
        bool PerformingCountdown { get; set; }
        bool IsLocalPlayerFullyJoined { get; }
        int LocalPlayerDesiredLoadoutSlot { get; set; }
        PlayerLoadoutSlot GetLocalPlayerLoadoutSlot();
        void SetPlayerSelectedTeam( int slotID ,int teamID, NetworkPlayerID hostId );
        void SetLocalPlayerTeam( StartLocationInfo[] startLocations, int teamIndex );
        string LocalPlayerMetagameSerializedData { get; set; }
        int LocalPlayerHighestMMR { get; set; }
        int GetPlayerHighestMMRByName( string name );
        int LocalPlayerAPM { get; set; }
        int VariancePing { get; set; }
        Dictionary<NetworkPlayerID, SurrenderState> GetAlliesSurrenderState();
        /// <summary>
        /// Places an AI player in slotID with its roster and faction pack; randomFaction marks
        /// whether the faction was drawn at random.
        /// </summary>
        void AddAIPlayer( int slotID, PlayerLoadoutRoster aiPlayerLoadoutRoster, DLCPackID factionPackID, bool randomFaction );
        void ResetPlayerLoadout( int slotID );
        void SetAILoadoutRoster( int slotID, PlayerLoadoutRoster loadoutRoster );
        /// <summary>
        /// This overload of ResetPlayerLoadout works by network player ID, while the one above
        /// works by slot ID.
        /// </summary>
        void ResetPlayerLoadout( NetworkPlayerID playerID );
        bool IsNetworkPlayerValid( NetworkPlayerID playerID );
        string GetNetworkPlayerScreenName( NetworkPlayerID playerID );
        PlayerLoadoutRoster GetNetworkPlayerRoster( NetworkPlayerID playerID );
        bool GetNetworkPlayerIsReady( NetworkPlayerID playerID );
        PlayerLoadoutSlot GetNetworkPlayerLoadoutSlot( NetworkPlayerID playerId );
        string GetNetworkPlayerMetagameSerializedData( NetworkPlayerID playerId );
        void SetAutomatchSearchMode( string modeId );
        /// <summary>
        /// Returns a bool for one mode ID rather than the mode itself, alongside
        /// SetAutomatchSearchMode and the AutomatchSearchModeIds list.
        /// </summary>
        bool GetAutomatchSearchMode( string modeId );
        void UpdateAPMInfo( NetworkPlayerID networkPlayerID, int newAPM );
        void UpdatePlayerSurrenderState( NetworkPlayerID networkPlayerID, SurrenderState surrender );
        int GetPlayerTeamID( NetworkPlayerID networkPlayerID );
    }
}
