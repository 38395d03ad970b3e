/*
 * Carries one player's unranked match result: the match GUID, a win flag, actions per minute and
 * faction Suid, with the same fields and reset values as the ranked player end event. GetEvent
 * fills a reserved instance and OnEventReleased restores the constructor's defaults.
 */
using Carbon.Attributes;
using Carbon.Core.Events;

namespace Game.Common
{
    /// <summary>
    /// Forwarded event from the <see cref="GameSimulationCommon"/> when
    /// the Unranked portion of a progression level mission exits
    /// </summary>
    public class PlayerUnrankedMatchEndEvent : SynchronousEvent<PlayerUnrankedMatchEndEvent>
    {
        public string GUIDMatch { get; private set; }
        public bool IsPlayerWin { get; private set; }
        /// <summary>
        /// Stored as passed; a zero or negative value is kept as is.
        /// </summary>
        public int ActionsPerMinutePlayer { get; private set; }
        public Suid FactionID { get; private set; }

        [System.Obsolete("Parameterless constructor required for singleton; not intended for use from code.")]
        public PlayerUnrankedMatchEndEvent() : base() 
        {
            GUIDMatch = string.Empty;
            IsPlayerWin = false;
            ActionsPerMinutePlayer = 0;
            FactionID = Suid.Empty;
        }

        public static PlayerUnrankedMatchEndEvent GetEvent
        (string matchGUID, bool isPlayerWin, int actionsPerMinutePlayer, Suid factionID)
        {
            var evt = Reserve();
            // Every property is assigned here, so no value from an earlier use of the instance
            // carries over into this one.
            evt.GUIDMatch = matchGUID;
            evt.IsPlayerWin = isPlayerWin;
            evt.ActionsPerMinutePlayer = actionsPerMinutePlayer;
            evt.FactionID = factionID;
            return evt;
        }

        protected override void OnEventReleased()
        {
            GUIDMatch = string.Empty;
            IsPlayerWin = false;
            ActionsPerMinutePlayer = 0;
            FactionID = Suid.Empty;
        }
    }
}
