/*
 * Casts a service to TService using as, yielding null when the service is not one.
 */
namespace Game.Common.Services
{
    public static class ServiceExtensions
    {
        public static TService CastAs<TService>(this IServiceInterface service)
            where TService : class
        {
            return service as TService;
        }

    }

}
