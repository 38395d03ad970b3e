/*
 * Groups the game details service and the game outcome service behind one interface.
 */
using Game.Common.Services;

namespace Game.Common
{
	public interface IGameServiceFacade
	{
		IGameDetailsService GameDetailsService { get; }
		IGameOutcomeService GameOutcomeService { get; }
	}
}
