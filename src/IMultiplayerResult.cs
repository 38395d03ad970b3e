/*
 * Extends a game result with the profile rank change that goes with it.
 */
using Carbon.Attributes;
using Carbon.Online.Profile;

namespace Game.Common
{
	public interface IMultiplayerResult : IGameResult
	{
		PlayerProfileRankChange RankChange { get; }
	}
}
