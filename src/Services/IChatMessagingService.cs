/*
 * Sends and receives chat messages, with separate events for sent and received messages, each
 * passing the message to its handlers.
 */
using Carbon.Core;
using Carbon.Core.Services;

namespace Game.Common.Services
{
	public interface IChatMessagingService : IPassiveService
	{
		event ChatMessageEvent OnMessageSend;
		event ChatMessageEvent OnMessageReceived;

		void Send(IChatMessage message);
		void Receive(IChatMessage message);
	}

	public delegate void ChatMessageEvent(IChatMessage newMessage);
}
