/*
 * Describes one chat message: the channel it came from, sender and recipient IDs and names, its
 * text and a numeric timestamp.
 */
namespace Game.Common
{
	public enum ChatMessageSource
	{
        System,
		Lobby,
		LobbyAnnouncement,
		GameGlobal,
		GameTeam
	}

	public interface IChatMessage
	{
		ChatMessageSource Source { get; }
		string SenderID { get; }
		string SenderName { get; }
		string RecipientID { get; }
		string RecipientName { get; }
		string Message { get; }
		long Timestamp { get; }
	}
}
