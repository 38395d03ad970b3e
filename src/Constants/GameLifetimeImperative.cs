/*
 * Lists commands that drive a game's lifetime; Start is zero, which is also the default value.
 */
namespace Game.Common.Constants
{
    public enum GameLifetimeImperative
    {
        Start = 0,
        Stop,
        Finalize,
        Pause,
        Unpause,
    }
}
