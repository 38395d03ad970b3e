/*
 * Extends a game result with whether a next mission exists and whether it is unlocked.
 */
using Carbon.Attributes;

namespace Game.Common
{
	public interface ICampaignResult : IGameResult
	{
		bool NextMissionUnlocked { get; }
		bool HasNextMission { get; }
    }
}
