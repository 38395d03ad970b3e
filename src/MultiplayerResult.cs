/*
 * A multiplayer game result that adds earned experience and a matchmaking rank change to the base
 * result.
 */
using Carbon.Core.Collections;
using Carbon.Online.Profile;
using System.Collections.Generic;

namespace Game.Common
{
    public class MultiplayerResult : GameResult, IMultiplayerResult
    {
        public int OldExperience { get; set; }
        public int NewExperience { get; set; }
        public int AwardedExperience { get; set; }
        public PlayerProfileRankChange RankChange { get; set; }

        public MultiplayerResult()
        {
        }

        public MultiplayerResult(string modeVariant, string subModeVariant, string levelID, IEnumerable<GamePlayerResult> players)
            : base(modeVariant, subModeVariant, levelID, players)
        {
        }

        /// <summary>
        /// Derives NewExperience as the sum of the two inputs. For example, 1200 old plus 300
        /// awarded gives 1500.
        /// </summary>
        public void SetExperienceEarned(int oldExp, int awardedExp)
        {
            OldExperience = oldExp;
            AwardedExperience = awardedExp;
            NewExperience = oldExp + awardedExp;
        }

        public void SetRankChange(int oldMMR, int newMMR)
        {
            // Replaces any earlier rank change with a new one built from the old and new MMR.
            RankChange = new PlayerProfileRankChange(oldMMR, newMMR);
        }
    }
}
