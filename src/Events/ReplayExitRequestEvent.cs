/*
 * Provides a pooled event with no payload that requests an exit from a replay. The pool is sized
 * at ten on first use. GetEvent reserves an instance, and Clone reserves another rather than
 * copying.
 */
using Carbon.Core.Events;
using System;

namespace Game.Common.Events
{
	public class ReplayExitRequestEvent : ExternalEvent<ReplayExitRequestEvent>
	{
		static ReplayExitRequestEvent()
		{
			AsynchronousEvent<ReplayExitRequestEvent>.InitializePool(10);
		}

		[Obsolete("Parameterless constructor required for pooling; not intended for use from code.")]
		public ReplayExitRequestEvent()
		{

		}

		public static ReplayExitRequestEvent GetEvent()
		{
			return AsynchronousEvent<ReplayExitRequestEvent>.Reserve();
		}

		public override ReplayExitRequestEvent Clone()
		{
			return GetEvent();
		}

		protected override void OnEventReleased()
		{
		}
	}
}
