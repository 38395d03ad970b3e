/*
 * Provides a pooled event with no payload that asks to leave the lobby. Its pool holds ten
 * instances, and GetEvent and Clone both reserve a fresh one. Release leaves nothing to reset
 * because the event carries no state.
 */
using Carbon.Core.Events;
using System;

namespace Game.Common.Events
{
	public class LobbyLeaveRequestEvent : ExternalEvent<LobbyLeaveRequestEvent>
	{
        static LobbyLeaveRequestEvent()
		{
			AsynchronousEvent<LobbyLeaveRequestEvent>.InitializePool(10);
		}

		[Obsolete("Parameterless constructor required for pooling; not intended for use from code.")]
		public LobbyLeaveRequestEvent()
		{

		}

		public override LobbyLeaveRequestEvent Clone()
		{
			return GetEvent();
		}

        public static LobbyLeaveRequestEvent GetEvent()
        {
            return AsynchronousEvent<LobbyLeaveRequestEvent>.Reserve();
        }

        protected override void OnEventReleased()
        {
        }
	}
}
