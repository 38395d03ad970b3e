/*
 * One leaderboard row. Rank, MMR and the win figures are strings, while IconIndex and
 * IsLocalPlayer stay typed.
 */
namespace Game.Common.UI.DataHooks
{
    public interface ILeaderBoardEntry
    {
        string Name { get; }
        string Rank { get; }
        string MMR { get; }
        string Wins { get; }
        string Loses { get; }
        string WinStreaks { get; }

        string ID { get; }
        int IconIndex { get; }
        bool IsLocalPlayer { get; }
    }
}
