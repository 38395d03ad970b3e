/*
 * Describes the current game's mode, sub-mode and mode arguments, its player count, player names
 * and local index, and the win condition; SetupGameMode sets the mode, sub-mode and arguments.
 */
using Carbon.Core;
using Game.Common.Constants;

namespace Game.Common.Services
{
	public interface IGameDetailsService : IPassiveService
	{
        Name ModeVariant { get; }
        Name ModeSubVariant { get; }
        object[] ModeArgs { get; }

		int NumPlayers { get; }
        int LocalPlayerIndex { get; }
        string[] PlayerNames { get; }

		GameplayWinCondition WinCondition { get; }

		void SetupGameMode(Name modeVariant, Name modeSubVariant, object[] modeArgs);
	}
}
