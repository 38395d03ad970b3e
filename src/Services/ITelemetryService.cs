/*
 * Declares a telemetry connection with Init, Start and Shutdown calls, where Start takes game and
 * build ID strings. TrySetStat and TrySubmitEvent take string keys with string data, and the event
 * data is given as JSON text.
 */
namespace Game.Common.Services
{
	using Carbon.Core;
	using Carbon.Core.Events;

	public interface ITelemetryService : IPassiveService, IServiceInterface
	{
		string OrcaGameId
		{
			get;
		}

		string ValueSteam
		{
			get;
		}

		string ValueEpic
		{
			get;
		}

		bool Init();
		bool Start(string GameID, string BuildID);
		void Shutdown();
		
		bool TrySetStat(string stateKey, string stateData);
		bool TrySubmitEvent(string eventKey, string eventDataByJson);

		void SetPlatformID(string id);
		string GetPlatformID();

		bool IsConnected { get; }
		string PlatformName { get; }
	}
}
