/*
 * Carries a player's lifetime and recent statistics at the start of a new session: campaign
 * progress, ranked versus games started, completed and won, the current win streak, wins in the
 * last thirty games and the avatar used. GetEvent fills a reserved instance. The constructor and
 * OnEventReleased set every number to 0 and the avatar to an empty string.
 */
using Carbon.Core.Events;

namespace Game.Common
{
    public class NewSessionStartEvent : SynchronousEvent<NewSessionStartEvent>
    {
        public int LifetimeMaxCampaignCompleted { get; private set; }
        public int RankedVersusLifetimeStarted { get; private set; }
        public int RankedVersusLifetimeCompleted { get; private set; }
        public int RankedVersusLifetimeWon { get; private set; }
        /// <summary>
        /// All counters are stored exactly as passed, with no range checks, so negative values or a
        /// streak larger than the win count pass through unchanged.
        /// </summary>
        public int RankedVersusCurrentWinStreak { get; private set; }
        public int RankedVersusRecentWinsLastThirtyGames { get; private set; }
        public string PlayerAvatarUsed { get; private set; }

        [System.Obsolete("Parameterless constructor required for singleton; not intended for use from code.")]
        public NewSessionStartEvent() : base() 
        {
            LifetimeMaxCampaignCompleted = 0;
            RankedVersusLifetimeStarted = 0;
            RankedVersusLifetimeCompleted = 0;
            RankedVersusLifetimeWon = 0;
            RankedVersusCurrentWinStreak = 0;
            RankedVersusRecentWinsLastThirtyGames = 0;
            PlayerAvatarUsed = string.Empty;
        }

        public static NewSessionStartEvent GetEvent
        (int lifetimeMaxCampaignCompleted, 
        int rankedVersusLifetimeStarted, int rankedVersusLifetimeCompleted, int rankedVersusLifetimeWon,
        int rankedVersusCurrentWinStreak, int rankedVersusRecentWinsLastThirtyGames,
         string playerAvatarUsed)
        {
            var evt = Reserve();
            // Values arrive in parameter order and map one to one onto properties; swapping two
            // int arguments compiles without complaint because all six share a type.
            evt.LifetimeMaxCampaignCompleted = lifetimeMaxCampaignCompleted;
            evt.RankedVersusLifetimeStarted = rankedVersusLifetimeStarted;
            evt.RankedVersusLifetimeCompleted = rankedVersusLifetimeCompleted;
            evt.RankedVersusLifetimeWon = rankedVersusLifetimeWon;
            evt.RankedVersusCurrentWinStreak = rankedVersusCurrentWinStreak;
            evt.RankedVersusRecentWinsLastThirtyGames = rankedVersusRecentWinsLastThirtyGames;
            evt.PlayerAvatarUsed = playerAvatarUsed;
            return evt;
        }

        protected override void OnEventReleased()
        {
            LifetimeMaxCampaignCompleted = 0;
            RankedVersusLifetimeStarted = 0;
            RankedVersusLifetimeCompleted = 0;
            RankedVersusLifetimeWon = 0;
            RankedVersusCurrentWinStreak = 0;
            RankedVersusRecentWinsLastThirtyGames = 0;
            PlayerAvatarUsed = string.Empty;
        }
    }
}
