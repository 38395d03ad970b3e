/*
 * Declares a passive service contract that extends the service interface contract and adds no
 * members of its own.
 */
namespace Game.Common.Services
{
    public interface IPassiveService : IServiceInterface
    {
    }
}
