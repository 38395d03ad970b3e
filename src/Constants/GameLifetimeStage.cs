/*
 * Lists stages in a game's lifetime; zero is Invalid, so a default value reads as unset.
 */
namespace Game.Common.Constants
{
    public enum GameLifetimeStage
    {
        Invalid = 0,

        Pending = 1,
        Ready,
        Running,
        Complete,
        Error,
    }
}
