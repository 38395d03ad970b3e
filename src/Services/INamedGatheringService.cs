/*
 * A passive service that exposes two IGathering values, Match and GameSession, as read-only
 * properties, plus three change events that share the GatheringChangedHandler signature.
 */
namespace Game.Common.Services
{
    using Game.Common.Online;

    public interface INamedGatheringService : IPassiveService, IServiceInterface
    {
        IGathering Match { get; }
        IGathering GameSession { get; }
        event GatheringChangedHandler OnMatchChanged;
        event GatheringChangedHandler OnAutoMatchChanged;
        event GatheringChangedHandler OnGameSessionChanged;
    }
}
