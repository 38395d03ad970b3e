using Game.Common.UI;
using Game.Common.UI.DataSources;
using Xunit;

namespace Game.Common.Tests
{
    /// <summary>The game's UI, as it hands its data sources in.</summary>
    public class TestGameUI : GameUIBase
    {
        /// <summary>
        /// Both sources default to null. A test hands in only the sources it uses, and the rest
        /// stay unset.
        /// </summary>
        public TestGameUI(IUIRosterDataSource rosterDataSource = null, IUICampaignFrontEndDataSource campaignFrontEndDataSource = null)
        {
            RosterDataSource = rosterDataSource;
            CampaignFrontEndDataSource = campaignFrontEndDataSource;
        }
    }

    /// <summary>Tests that set up a game UI, which is one for the whole game, run one at a time.</summary>
    [CollectionDefinition("GameUI")]
    public class GameUICollection
    {
    }
}
