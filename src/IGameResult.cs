/*
 * Holds game result data, namely mode and sub-mode variants, level ID and per-player results; the
 * file also declares a parameterless roster-change callback type.
 */
using Carbon.Core.Collections;

namespace Game.Common
{
	public interface IGameResult
	{
		string ModeVariant { get; }
		string SubModeVariant { get; }
		string LevelID { get; }

		Collection<GamePlayerResult> Players { get; }
	}

	public delegate void RosterEntriesChanged();
}
