/*
 * Gives two gameplay outcomes: Victory is zero and Defeat is one.
 */
namespace Game.Common.Constants
{
	public enum GameplayOutcome
	{
        Victory = 0,
        Defeat,
	}
}
