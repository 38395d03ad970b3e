using Carbon.Core.Events;

namespace Game.Common
{
    /// <summary>
    /// A fancy message sent to give a simulation notification that
    /// the user has quit mid-Match, and thusly the simulation should
    /// also quit or it is now in a bad state.
    /// </summary>
    public class MissionEndEvent : SynchronousEvent<MissionEndEvent>
    {
        [System.Obsolete("Parameterless constructor required for singleton; not intended for use from code.")]
        public MissionEndEvent() : base() { }

        /// <summary>
        /// Carries no data, so the reserved instance is returned as is.
        /// </summary>
        public static MissionEndEvent GetEvent()
        {
            return Reserve();
        }

        /// <summary>
        /// Nothing to reset because the event has no fields.
        /// </summary>
        protected override void OnEventReleased()
        {

        }
    }
}
