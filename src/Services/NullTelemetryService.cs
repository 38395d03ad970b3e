/*
 * Implements telemetry with no effect while reporting success. Init, Start and every Try method
 * return true, it reports itself available and connected, and stats and events are discarded.
 */
namespace Game.Common.Services
{
    public class NullTelemetryService : ITelemetryService
    {
        /// <summary>
        /// Fixed identifier strings, returned regardless of platform or configuration.
        /// </summary>
        public string OrcaGameId { get { return "Orca"; } }
        public string ValueSteam { get { return "Windows-Steam"; } }
        public string ValueEpic { get { return "Windows-Epic"; } }

        public bool Init()
        {
            return true;
        }

        public bool Start(string GameID, string BuildID)
        {
            return true;
        }

        public void Shutdown()
        {
        }

        public bool TrySetStat(string stateKey, string stateValue)
        {
            return true;
        }

        public bool TrySubmitEvent(string eventKey, string eventDataByJson)
        {
            return true;
        }

        public void SetPlatformID(string id)
        {
        }

        /// <summary>
        /// Always returns "Null"; whatever SetPlatformID receives is dropped.
        /// </summary>
        public string GetPlatformID()
        {
            return "Null";
        }

        ServiceAvailability IServiceInterface.Availability
        {
            get { return ServiceAvailability.Available; }
        }

        public bool IsConnected
        {
            get { return true; }
        }

        public string PlatformName { get { return "Null"; } }
    }
}
