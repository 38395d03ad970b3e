/*
 * Provides a pooled event that carries one GameLifetimeImperative. GetEvent reserves an instance
 * from a ten-slot pool and stores the imperative, and Clone reserves a second instance with the
 * same value. Release resets the value to Start, so a recycled instance holds no stale command.
 */
using Carbon.Core.Events;
using Game.Common.Constants;
using System;

namespace Game.Common.Events
{
	public class GameLifetimeImperativeEvent : ExternalEvent<GameLifetimeImperativeEvent>
	{
        public GameLifetimeImperative Imperative { get; private set; }

        static GameLifetimeImperativeEvent()
		{
			AsynchronousEvent<GameLifetimeImperativeEvent>.InitializePool(10);
		}

		[Obsolete("Parameterless constructor required for pooling; not intended for use from code.")]
		public GameLifetimeImperativeEvent()
		{

		}

        public override GameLifetimeImperativeEvent Clone()
        {
            return GetEvent(this.Imperative);
        }

        public static GameLifetimeImperativeEvent GetEvent(GameLifetimeImperative imperative)
		{
            var ev = AsynchronousEvent<GameLifetimeImperativeEvent>.Reserve();

            ev.Imperative = imperative;

			return ev;
		}

		protected override void OnEventReleased()
		{
            Imperative = GameLifetimeImperative.Start;
		}
	}
}
