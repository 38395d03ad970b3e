/*
 * A reward reference identified only by a string ID.
 */
namespace Game.Common.UI.DataHooks
{
    public interface IReward
    {
        string ID { get; }
    }
}
