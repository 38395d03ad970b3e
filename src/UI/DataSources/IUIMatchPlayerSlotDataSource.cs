/*
 * Declares the contract a UI uses to read and change the player slots of a match, along with
 * delegate types for match events. Slot reads fill a collection the caller supplies and return a
 * bool. Edits such as adding an AI, resetting a loadout, swapping slot or team, and changing team
 * are addressed by integer slot ID. The interface itself raises one event, which carries the
 * changed slot's data.
 */
namespace Game.Common.UI.DataSources
{
    using Carbon.Core.Collections;
    using Carbon.Network;
    using Carbon.Simulation.Data;
    using Game.Common.UI.DataHooks;

    public delegate void MatchPlayerSlotChangedHandler( MatchPlayerSlotData slot );
    public delegate void MatchCountdownTimeChangedHandler( long endTime );
    public delegate void MatchDataHandler();
    public delegate void MatchFailedHandler();
    public delegate void MatchJoinedHandler();
    public delegate void MatchLeftHandler();
    public delegate void MatchPlayerDataHandler( NetworkPlayerID playerID );
    public delegate void MatchPlayerJoinedHandler( NetworkPlayerID playerID );
    public delegate void MatchPlayerLeftHandler( NetworkPlayerID playerID );

    public interface IUIMatchPlayerSlotDataSource : IUIDataSource
    {
        event MatchPlayerSlotChangedHandler OnMatchPlayerSlotChanged;
        /// <summary>
        /// The caller supplies and owns the output collection; the method writes into it and
        /// returns a bool status.
        /// </summary>
        bool GetMatchPlayerSlots( IMatch match, Collection< MatchPlayerSlotData > outMatchPlayerSlots );
        /// <summary>
        /// Takes the match and the player explicitly, whereas IsLocalPlayerReady takes no
        /// arguments.
        /// </summary>
        bool SetPlayerReady( IMatch match, NetworkPlayerID playerID, bool isReady );
        bool IsLocalPlayerReady();
        /// <summary>
        /// AI placement pairs a difficulty level and a loadout roster with the target slot ID.
        /// </summary>
        void AddAIToPlayerSlot(int slotID, int difficulty, PlayerLoadoutRoster loadout);
        void ResetPlayerLoadout(int slotID);
        void SwapLocalPlayerTeam();
        void SwapLocalPlayerSlot( int slotID );
        bool UsingFlexibleTeams();
        int NumberPossibleTeams();
        void ChangeTeam( int slotID, int teamID );
    }
}
