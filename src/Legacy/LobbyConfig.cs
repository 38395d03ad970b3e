/*
 * Pairs a lobby ID with the Suid of the stat used for ranking; EmptyLobbyConfig gives a zero ID
 * and Suid.Empty.
 */
using Carbon.Attributes;

namespace Game.Common.Legacy
{
	public struct LobbyConfig
	{
		public LobbyConfig(ulong associatedLobbyID, Suid rankingStat)
		{
			AssociatedLobbyID = associatedLobbyID;
			RankingStat = rankingStat;
		}

		public static LobbyConfig EmptyLobbyConfig()
		{
			return new LobbyConfig(0ul, Suid.Empty);
		}

		public ulong AssociatedLobbyID;

		public Suid RankingStat;
	}
}
