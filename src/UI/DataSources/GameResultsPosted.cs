/*
 * Delegate that pairs a game result with its quest progress updates, the same two types
 * IUIGameplayDataSource exposes as properties.
 */
namespace Game.Common.UI.DataSources
{
    using Carbon.Core.Collections;
    using Carbon.Online.Quest;

    public delegate void GameResultsPosted(IGameResult result, Collection<QuestProgressUpdate> questProgress);
}
