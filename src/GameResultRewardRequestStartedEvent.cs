/*
 * Announces that a reward request has started for a game result, carrying the result and the
 * attribute ID of the rewarded item; GetEvent fills an instance from Reserve and OnEventReleased
 * clears both.
 */
using Carbon.Core.Events;

namespace Game.Common
{
    public class GameResultRewardRequestStartedEvent : SynchronousEvent<GameResultRewardRequestStartedEvent>
    {
        public IGameResult GameResult { get; private set; }
        public string RewardAttributeID { get; private set; }

        [System.Obsolete("Parameterless constructor required for singleton; not intended for use from code.")]
        public GameResultRewardRequestStartedEvent() : base() 
        {
            // An instance that has not yet been filled reads the same empty string a released one
            // does.
            RewardAttributeID = string.Empty;
        }

        public static GameResultRewardRequestStartedEvent GetEvent(IGameResult result, string rewardedItemAttributeID)
        {
            var evt = Reserve();
            evt.GameResult = result;
            evt.RewardAttributeID = rewardedItemAttributeID;
            return evt;
        }

        protected override void OnEventReleased()
        {
            GameResult = null;
            RewardAttributeID = string.Empty;
        }
    }
}
