/*
 * Carries the outcome of a processed game result to synchronous listeners: the result, the local
 * player's network ID, quest progress updates and three flags about how the local player took
 * part. GetEvent takes an instance from the base Reserve and fills it. OnEventReleased resets it
 * when the base releases it, so listeners must read the values before release.
 */
using Carbon.Core.Collections;
using Carbon.Core.Events;
using Carbon.Online.Quest;

namespace Game.Common
{
    public class GameResultProcessedEvent : SynchronousEvent<GameResultProcessedEvent>
    {
        public IGameResult Result { get; private set; }
        public string LocalPlayerNetworkID { get; private set; }
        public Collection<QuestProgressUpdate> QuestProgress { get; private set; } = new Collection<QuestProgressUpdate>();
        public bool IsForcedQuit { get; private set; }
        public bool IsObserver { get; private set; }
        public bool IsSurrenderTeam { get; private set; }

        [System.Obsolete("Parameterless constructor required for singleton; not intended for use from code.")]
        public GameResultProcessedEvent() : base() { }

        public static GameResultProcessedEvent GetEvent(IGameResult result, string localPlayerNetworkID, Collection<QuestProgressUpdate> questProgression, bool isForcedQuit, bool isObserver, bool isSurrenderTeam)
        {
            var evt = Reserve();
            evt.Result = result;
            evt.LocalPlayerNetworkID = localPlayerNetworkID;
            // Items are added into the event's own collection, which OnEventReleased empties; the
            // caller's collection object itself is not kept.
            evt.QuestProgress.AddRange(questProgression);
            evt.IsForcedQuit = isForcedQuit;
            evt.IsObserver = isObserver;
            evt.IsSurrenderTeam = isSurrenderTeam;
            return evt;
        }

        protected override void OnEventReleased()
        {
            Result = null;
            LocalPlayerNetworkID = string.Empty;
            IsForcedQuit = false;
            IsObserver = false;
            IsSurrenderTeam = false;
            QuestProgress.Clear();
        }
    }
}
