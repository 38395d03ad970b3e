/*
 * Holds a single win condition, Elimination, which is also the default value.
 */
namespace Game.Common.Constants
{
    public enum GameplayWinCondition
    {
        Elimination = 0,
    }
}
