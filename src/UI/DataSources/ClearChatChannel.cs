/*
 * Delegate that names a ChatMessageSource; it is the shape of
 * IUIChatDataSource.OnClearChatChannel.
 */
namespace Game.Common.UI.DataSources
{
    public delegate void ClearChatChannel(ChatMessageSource source);
}
