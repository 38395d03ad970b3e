/*
 * Reports a UI navigation change as a pooled event whose NavigationLink list is built from the
 * array passed to GetEvent.
 */
using Carbon.Core.Events;
using System.Collections.Generic;

namespace Game.Common
{
    /// <summary>
    /// This event reports when player switch UI window.
    /// </summary>
    public class UiChangedEvent : SynchronousEvent<UiChangedEvent>
    {
        public List<string> NavigationLink { get; private set; }

        [System.Obsolete("Parameterless constructor required for singleton; not intended for use from code.")]
        public UiChangedEvent()
        {
            NavigationLink = new List<string>();
        }

        public static UiChangedEvent GetEvent(string[] navigationLink)
        {
            UiChangedEvent evt = UiChangedEvent.Reserve();
            // A new list is built from the array, so later changes to the array do not reach the
            // event.
            evt.NavigationLink = new List<string>(navigationLink);

            return evt;
        }

        protected override void OnEventReleased()
        {
            // After release the property is null rather than empty, until GetEvent fills it again.
            NavigationLink = null;
        }
    }
}
