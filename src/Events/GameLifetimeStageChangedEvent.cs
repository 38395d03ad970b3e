/*
 * Provides a pooled event that reports a move from one GameLifetimeStage to another. GetEvent
 * reserves an instance from a ten-slot pool and fills in both stages, and Clone reserves a second
 * instance with the same pair. On release both stages return to Invalid, so a pooled instance read
 * before it is refilled shows an unset transition.
 */
using Carbon.Core.Events;
using Game.Common.Constants;
using System;

namespace Game.Common.Events
{
	public class GameLifetimeStageChangedEvent : ExternalEvent<GameLifetimeStageChangedEvent>
	{
        public GameLifetimeStage OldStage { get; private set; }
        public GameLifetimeStage NewStage { get; private set; }

        static GameLifetimeStageChangedEvent()
		{
			AsynchronousEvent<GameLifetimeStageChangedEvent>.InitializePool(10);
		}

		[Obsolete("Parameterless constructor required for pooling; not intended for use from code.")]
		public GameLifetimeStageChangedEvent()
		{

		}

        public override GameLifetimeStageChangedEvent Clone()
        {
            return GetEvent(this.OldStage, this.NewStage);
        }

        public static GameLifetimeStageChangedEvent GetEvent(GameLifetimeStage oldStage, GameLifetimeStage newStage)
		{
			var ev = AsynchronousEvent<GameLifetimeStageChangedEvent>.Reserve();

            ev.OldStage = oldStage;
            ev.NewStage = newStage;

            return ev;
		}

		protected override void OnEventReleased()
		{
            OldStage = GameLifetimeStage.Invalid;
            NewStage = GameLifetimeStage.Invalid;
		}
	}
}
