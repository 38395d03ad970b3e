/*
 * Delegate that maps a roster item Suid to an int level value.
 */
namespace Game.Common.UI.DataHooks
{
    using Carbon.Attributes;

    public delegate int GetRosterItemLevel(Suid rosterItemID);
}
