/*
 * Delegate with the old and new GameLifetimeStage; IUIGameplayDataSource exposes it as an event.
 */
namespace Game.Common.UI.DataSources
{
    using Game.Common.Constants;

    public delegate void GameLifetimeStageChanged(GameLifetimeStage oldStage, GameLifetimeStage newStage);
}
