/*
 * Initialise takes a ranking stat, the local player's MMR pair and the team MMRs; CalculateMMR
 * then turns a final rank into an MMR, and Reset is called between uses.
 */
using Carbon.Attributes;
using System.Collections.Generic;

namespace Game.Common.Online
{
	public interface IMMRCalculator
	{
		Suid RankingStat { get; }
		void Initialise( Suid rankingStat, KeyValuePair<int, int> localPlayerMMR, Dictionary<int, int> teamMMRs );
		int CalculateMMR( int finalRank );
		void Reset();
	}
}
