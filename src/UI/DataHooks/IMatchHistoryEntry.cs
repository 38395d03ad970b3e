/*
 * One match-history row. DateTime is a string rather than a DateTime value, and GameResult holds
 * the result itself.
 */
namespace Game.Common.UI.DataHooks
{
    public interface IMatchHistoryEntry
    {
        string ID { get; }
        string DisplayName { get; }
        string DateTime { get; }
        string LevelID { get; }
        int LocalRank { get; }
        IGameResult GameResult { get; }
    }
}
