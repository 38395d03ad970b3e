/*
 * Totals for one faction: owned and unlocked counts, keyed by the faction's Suid.
 */
namespace Game.Common.UI.DataHooks
{
    using Carbon.Attributes;

    public interface IFactionCollection
    {
        Suid Faction { get; }
        int NumOwned { get; }
        int NumUnlocked { get; }
    }
}
