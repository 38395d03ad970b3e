/*
 * Delegate carrying a Difficulty value; IUICampaignFrontEndDataSource exposes it as
 * OnDifficultyChanged.
 */
namespace Game.Common.UI.DataSources
{
    using Game.Common.Constants;

    public delegate void CampaignDifficultyChanged(Difficulty difficulty);
}
