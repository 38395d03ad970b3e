/*
 * Declares player reporting. A report ties together a player ID, reason text, a description and a
 * Replay, and the Action<string> callback receives a string back. The reason is passed as a
 * string, even though the ReportReason enum is declared beside it.
 */
namespace Game.Common.Services
{
	using System;
	using Carbon.Network;
	using Carbon.Simulation;

	public enum ReportReason
	{
		Spam,
		AbusiveChat,
		InappropriateName,
		Cheating,
		Griefing
	}

	public delegate void ReportSubmit();

	public interface IReportService : IServiceInterface
	{
		event ReportSubmit OnReportSubmited;
		void RequestReportReplay(NetworkPlayerID reportedPlayerID, string reportReason, string description, Replay replay, Action<string> callback);
	}
}
