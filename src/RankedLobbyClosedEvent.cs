using Carbon.Core.Events;

namespace Game.Common
{
    /// <summary>
    /// This event encapsulates the fact that a multiplayer lobby has closed.
    /// It defines the number of players in the lobby (maximum seen), 
    /// Number of players that filled all the lobby's available invitations and
    /// The number of players in the lobby when it closed.
    /// </summary>
    public class RankedLobbyClosedEvent : SynchronousEvent<RankedLobbyClosedEvent>
    {
        public int NumInvitationsFilled { get; private set; }

        /// <summary>
        /// Number of players in the lobby at the time it closed.
        /// </summary>
        public int NumPlayersMaxInLobbyOnClose { get; private set; }

        /// <summary>
        /// Number of players in the lobby at the time when the lobby had the most
        /// players in throughout the whole lifetime of this lobby.
        /// </summary>
        public int NumPlayersMaxInLobbyEver { get; private set; }

        /// <summary>
        /// Number of players in the lobby at the time when the lobby had the most
        /// players in throughout the whole lifetime of this lobby.
        /// </summary>
        public int NumPlayersMaxInLobbyAtOnce { get; private set; }

        [System.Obsolete("Parameterless constructor required for singleton; not intended for use from code.")]
        public RankedLobbyClosedEvent()
        {
            NumInvitationsFilled = 0;
            NumPlayersMaxInLobbyOnClose = 0;
            NumPlayersMaxInLobbyEver = 0;
            NumPlayersMaxInLobbyAtOnce = 0;
        }

        /// <summary>
        /// Arguments run invitations, on-close, at-once, ever, unlike the property order; the last
        /// three are all ints, so a swapped call still compiles.
        /// </summary>
        public static RankedLobbyClosedEvent GetEvent(int numInvitationsFilled, int numPlayersMaxInLobbyOnClose, int numPlayersMaxInLobbyAtOnce, int numPlayersMaxInLobbyEver)
        {
            // Reserve supplies the instance instead of the constructor, so every property is
            // assigned below to replace earlier values.
            RankedLobbyClosedEvent evt = RankedLobbyClosedEvent.Reserve();
            evt.NumInvitationsFilled = numInvitationsFilled;
            evt.NumPlayersMaxInLobbyOnClose = numPlayersMaxInLobbyOnClose;
            evt.NumPlayersMaxInLobbyAtOnce = numPlayersMaxInLobbyAtOnce;
            evt.NumPlayersMaxInLobbyEver = numPlayersMaxInLobbyEver;
            
            return evt;
        }

        /// <summary>
        /// Zeroing on release keeps counts from one lobby out of the next reserved event.
        /// </summary>
        protected override void OnEventReleased()
        {
            NumInvitationsFilled = 0;
            NumPlayersMaxInLobbyOnClose = 0;
            NumPlayersMaxInLobbyEver = 0;
            NumPlayersMaxInLobbyAtOnce = 0;
        }
    }
}
