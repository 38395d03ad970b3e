/*
 * Runs work as numbered requests: PrepareRequest issues an ID, which is later cancelled or
 * finalized, and OnRequestComplete reports completion. InvalidRequestID is the value that marks no
 * request.
 */
using Carbon.Core;

namespace Game.Common.Services
{
    public interface IActiveService : IServiceInterface
    {
        int InvalidRequestID { get; }

        int PrepareRequest();
        void CancelRequest(int requestID);
        void FinalizeRequest(int requestID);

        event RequestCompleteHandler OnRequestComplete;
    }
}
