/*
 * An IGroupInfo extended with a game mode ID and a level Suid.
 */
namespace Game.Common.UI.DataHooks
{
    using Carbon.Attributes;

    public interface IMatchInfo : IGroupInfo
    {
        string GameModeID { get; }
        Suid GameLevel { get; }
    }
}
