/*
 * An IGroup with a game mode string and two yes-or-no checks, one on bots and one on team layout.
 */
namespace Game.Common.UI.DataHooks
{
    public interface IMatch : IGroup
    {
        string GameMode { get; }
        bool AllowsBots();
        bool HasSufficientTeamLayout();
    }
}
