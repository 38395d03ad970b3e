/*
 * The base result for a finished game: mode, sub-mode, level ID and each player's result. The
 * campaign and multiplayer results extend it.
 */
using Carbon.Core.Collections;

namespace Game.Common
{
    public class GameResult : IGameResult
    {
        public string ModeVariant { get; set; }
        public string SubModeVariant { get; set; }
        public string LevelID { get; set; }
        /// <summary>
        /// The private setter lets callers change the list's contents but not swap the list itself.
        /// </summary>
        public Collection<GamePlayerResult> Players { get; private set; }

        public GameResult()
        {
            Players = new Collection<GamePlayerResult>();
        }

        public GameResult(string modeVariant, string subModeVariant, string levelID, System.Collections.Generic.IEnumerable<GamePlayerResult> players)
        {
            ModeVariant = modeVariant;
            SubModeVariant = subModeVariant;
            LevelID = levelID;
            // Builds a new Collection from the enumerable instead of keeping the caller's
            // sequence.
            Players = new Collection<GamePlayerResult>(players);
        }
    }
}
