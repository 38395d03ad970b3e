/*
 * A read-only collectable entry: an archetype Suid with an int level and count.
 */
namespace Game.Common.UI.DataHooks
{
    using Carbon.Attributes;

    public interface ICollectable
    {
        Suid Archetype { get; }
        int Level { get; }
        int Count { get; }
    }
}
