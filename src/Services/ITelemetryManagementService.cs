/*
 * A passive service for telemetry management. It holds a settable OrcaTelemetryData, sets string
 * properties and posts EventBase events. Each of its two Update methods has an event with a
 * matching signature; for example, UpdateSoftCurrencyLifetimeSourceTotal(id, value) matches the
 * OnUpdateSoftCurrencyLifetimeSourceTotal handler.
 */
namespace Game.Common.Services
{
	using Carbon.Core;
	using Carbon.Core.Events;

	public delegate void OnUpdateMMR();
	public delegate void UpdateSoftCurrencyLifetimeSourceTotal(string id, int value);

	public interface ITelemetryManagementService : IPassiveService, IServiceInterface
	{
		event OnUpdateMMR OnUpdateTelemetryMMR;

		event UpdateSoftCurrencyLifetimeSourceTotal OnUpdateSoftCurrencyLifetimeSourceTotal;
		
		OrcaTelemetryData TelemetryData { get; set; }

		bool SetCommonProperty(string propertyKey, string propertyValue);
		void PostEvent(EventBase evt);

		bool IsForceQuitGame();

		void UpdateTelemetryMMR();
		
		void UpdateSoftCurrencyLifetimeSourceTotal(string id, int value);
	}
}
