/*
 * Minimal identity for a group: a string ID and a display name.
 */
namespace Game.Common.UI.DataHooks
{
    public interface IGroup
    {
        string ID { get; }
        string Name { get; }
    }
}
