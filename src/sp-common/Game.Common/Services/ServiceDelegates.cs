namespace Game.Common.Services
{
	public delegate void AvailabilityChangedHandler(ServiceAvailability previous, ServiceAvailability current);
	public delegate void GatheringChangedHandler();
}
