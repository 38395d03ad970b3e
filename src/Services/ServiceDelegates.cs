/*
 * Declares callback types for service availability changes, gathering changes, and friend invites
 * carrying a lobby ID and a friend ID.
 */
namespace Game.Common.Services
{
	public delegate void AvailabilityChangedHandler(ServiceAvailability previous, ServiceAvailability current);
	public delegate void GatheringChangedHandler();
	public delegate void ReceiveFriendInviteHandler(System.UInt64 lobbyID, System.UInt64 friendID);
}
