/*
 * Provides a pooled event with no payload that requests an exit from a campaign. A pool of ten
 * instances is prepared when the type is first used. GetEvent reserves one instance, and Clone
 * reserves a fresh one because there is no state to copy.
 */
using Carbon.Core.Events;
using System;

namespace Game.Common.Events
{
	public class CampaignExitRequestEvent : ExternalEvent<CampaignExitRequestEvent>
	{
		static CampaignExitRequestEvent()
		{
			AsynchronousEvent<CampaignExitRequestEvent>.InitializePool(10);
		}

		[Obsolete("Parameterless constructor required for pooling; not intended for use from code.")]
		public CampaignExitRequestEvent()
		{

		}

		public override CampaignExitRequestEvent Clone()
		{
			return GetEvent();
		}

		public static CampaignExitRequestEvent GetEvent()
		{
			return AsynchronousEvent<CampaignExitRequestEvent>.Reserve();
		}

		protected override void OnEventReleased()
		{
		}
	}
}
