/*
 * Delegate carrying a loading flag; it is the shape of
 * IUIGameplayDataSource.OnGameLoadingStateChanged.
 */
namespace Game.Common.UI.DataSources
{
	public delegate void GameLoadingStateChanged(bool isLoading);
}
