/*
 * Bundles a gathering's lobby session, its legacy lobby and its game session.
 */
using Carbon.Network;
using Carbon.Online.MatchMaking;
using Game.Common.Legacy;

namespace Game.Common.Online
{
    public interface IGathering
    {
        ILobbySession Lobby { get; }
        ILobby LegacyLobby { get; }
        ISession GameSession { get; }
    }
}
