/*
 * The base contract that each of these service interfaces extends: a ServiceAvailability value,
 * plus the RequestCompleteHandler shape, which carries a request ID and a success flag.
 */
namespace Game.Common.Services
{
    public enum ServiceAvailability
    {
        Disabled,
        Blocked,
        Maintenance,
        Unavailable,
        Available
    }

    public delegate void RequestCompleteHandler(int requestID, bool requestOK);

    public interface IServiceInterface
    {
        ServiceAvailability Availability { get; }
    }
}
