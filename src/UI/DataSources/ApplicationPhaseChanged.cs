/*
 * Delegate receiving the old and new ApplicationPhase; IUIFrontEndDataSource exposes it as
 * OnApplicationPhaseChanged.
 */
namespace Game.Common.UI.DataSources
{
    using Carbon.Core.AppFlow;

    public delegate void ApplicationPhaseChanged(ApplicationPhase oldPhase, ApplicationPhase newPhase);
}
