/*
 * Delegate that answers yes or no for a roster item identified by Suid.
 */
namespace Game.Common.UI.DataHooks
{
    using Carbon.Attributes;

    public delegate bool GetRosterItemAvailable(Suid rosterItemID);
}
