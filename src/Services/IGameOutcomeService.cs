/*
 * Exposes game results and an event that passes the new results when they change.
 */
namespace Game.Common.Services
{
	public interface IGameOutcomeService : IPassiveService
	{
		IGameResult GameResults { get; }
		event GameResultsChanged OnGameResultsChanged;
	}

	public delegate void GameResultsChanged(IGameResult results);
}
