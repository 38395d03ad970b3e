/*
 * Describes one stored match record: name, date as text, level, replay location, build, local
 * rank, ranked flag and the game result.
 */
using System;

namespace Game.Common.Online
{
    public interface IMatchHistoryStore
    {
        string Name { get; }
        string DateTime { get; }
        string LevelID { get; }
        string ReplayLocation { get; }
        string BuildName { get; }
        int LocalRank { get; }
        bool IsRanked { get; }
        IGameResult Result { get; }
    }
}
