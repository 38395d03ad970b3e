/*
 * Describes one named integer statistic for a player, with its attribute and UI identifiers.
 */
namespace Game.Common
{
	public interface IGamePlayerPerformanceStat
	{
		string StatAttributeID { get; }
		string StatUIID { get; }
		int Value { get; }
		string StatName { get; }
	}
}
