/*
 * Provides a pooled event with no payload that asks to invite a friend. The static constructor
 * sizes its pool at ten. GetEvent reserves an instance, Clone reserves a new one since there is no
 * state to copy, and release has nothing to reset.
 */
using Carbon.Core.Events;
using Carbon.Core.Services;
using System;

namespace Game.Common.Events
{
	public class InviteFriendRequestEvent : ExternalEvent<InviteFriendRequestEvent>
	{
		static InviteFriendRequestEvent()
		{
			AsynchronousEvent<InviteFriendRequestEvent>.InitializePool(10);
		}

		[Obsolete("Parameterless constructor required for pooling; not intended for use from code.")]
		public InviteFriendRequestEvent()
		{

		}

		public override InviteFriendRequestEvent Clone()
		{
			return GetEvent();
		}

        public static InviteFriendRequestEvent GetEvent()
        {
            return AsynchronousEvent<InviteFriendRequestEvent>.Reserve();
        }

        protected override void OnEventReleased()
        {
        }
	}
}
