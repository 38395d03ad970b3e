/*
 * Base for the chat data source: derived classes send messages and supply localized labels, and
 * call the protected Notify methods to pass incoming messages and channel clears to the UI.
 */
using Carbon.Simulation.Data;

namespace Game.Common.UI
{
    public abstract class UIChatDataSourceBase : UIDataSourceBase, Game.Common.UI.DataSources.IUIChatDataSource
    {
        /// <summary>
        /// Both events start with an empty delegate that outside code cannot unsubscribe, so the
        /// Notify methods below can invoke them without a null check even when no listener is
        /// attached.
        /// </summary>
        public event Game.Common.UI.DataSources.ReceiveNewChatMessage OnReceiveNewChatMessage = delegate {  };
        public event Game.Common.UI.DataSources.ClearChatChannel OnClearChatChannel = delegate { };

        protected void NotifyReceiveNewChatMessage(IChatMessage newMessage)
        {
            OnReceiveNewChatMessage(newMessage);
        }

        protected void NotifyClearChatChannel(ChatMessageSource channel)
        {
            OnClearChatChannel(channel);
        }
        public abstract void SendMessage(IChatMessage message);
        public abstract void ClearChatChannel();
        public abstract void SendAbilityStateChatMessage(AbilityAttributes ability, float cooldownRemaining, bool disabled);
        public abstract string GetLocalizedClosedString();
        public abstract string GetLocalizedOpenString();
        public abstract string GetLocalizedLocalPlayerString();
        public abstract string GetLocalizedHostilePlayerString();
        public abstract string GetLocalizedAlliedPlayerString();
    }
}
