/*
 * Carries the result of starting a matchmaking search as a pooled synchronous event. GetEvent
 * takes an instance from Reserve and fills all four properties. OnEventReleased sets them back to
 * false, zero and empty strings, so a reused instance never carries values from an earlier search.
 */
using Carbon.Core.Events;

namespace Game.Common
{

    public class ReportMatchmakingStartEvent : SynchronousEvent<ReportMatchmakingStartEvent>
    {
        public bool IsSuccessful { get; private set; }

        public int NumPlayersMatchmaking { get; private set; }

        public string SearchMode { get; private set; }
        public string GameModeID { get; private set; }

        [System.Obsolete("Parameterless constructor required for singleton; not intended for use from code.")]
        public ReportMatchmakingStartEvent()
        {
            IsSuccessful = false;
            NumPlayersMatchmaking = 0;
            SearchMode = string.Empty;
            GameModeID = string.Empty;
        }

        public static ReportMatchmakingStartEvent GetEvent(bool isSuccessful, int numPlayersMatchmaking, string searchMode, string gameModeID)
        {
            ReportMatchmakingStartEvent evt = ReportMatchmakingStartEvent.Reserve();
            evt.IsSuccessful = isSuccessful;
            evt.NumPlayersMatchmaking = numPlayersMatchmaking;
            evt.SearchMode = searchMode;
            evt.GameModeID = gameModeID;

            return evt;
        }

        /// <summary>
        /// Resets the properties to the same defaults the constructor sets.
        /// </summary>
        protected override void OnEventReleased()
        {
            IsSuccessful = false;
            NumPlayersMatchmaking = 0;
            SearchMode = string.Empty;
            GameModeID = string.Empty;
        }
    }
}
