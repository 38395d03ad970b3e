/*
 * Lists three difficulty levels, ordered from Easy (0) to Hard (2).
 */
namespace Game.Common.Constants
{
	public enum Difficulty
	{
		Easy,
		Normal,
		Hard,
	}
}
