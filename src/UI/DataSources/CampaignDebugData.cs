/*
 * Delegate that receives debug output as a single string.
 */
namespace Game.Common.UI.DataSources
{
    public delegate void CampaignDebugData(string outputData);
}
