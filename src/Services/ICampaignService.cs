/*
 * Tracks campaign progress: the selected, current and following mission, completed-mission counts,
 * checkpoint progress for each mission by difficulty, which act transition videos were seen, and
 * achievements. Three events report selection changes, completion changes and save-status changes.
 * The file also declares callback types for automatch start, lobby changes and player-info
 * changes.
 */
using Carbon.Attributes;
using Carbon.Core;
using Carbon.Core.Collections;
using Carbon.Simulation.Data;
using Carbon.Simulation.SaveLoad;
using Game.Common.Constants;

namespace Game.Common.Services
{
	public interface ICampaignService : IPassiveService
	{
		Path<HostPathSystem> CheckpointDataFolderPath { get; }
		Suid FollowingMission { get; }
		Suid CurrentMission { get; }
		bool SelectMission( Suid mission );
		int MissionsCompleted { get; }

		void UpdateMissionsComplete( int missionsCompleted );
		/// <summary>
		/// Difficulty arrives here as an int, while UpdateCampaignAchievements takes the Difficulty
		/// enum and the progress methods take a string, so a caller has to convert between the
		/// three forms.
		/// </summary>
		void UpdateLifetimeMaxCampaignCompleted(int lifetimeMaxCampaignCompleted, int difficulty); 
		int GetMissionCompleteRewardIndex( Suid mission );

		void SetCampaignProgressForCurrentMission( CampaignProgressSaveData checkpointData, Suid missionID );
		bool CampaignMissionHasProgress(Suid missionMapId, string difficulty);


		System.Collections.Generic.Dictionary<string, string> GetCampaignProgressForCurrentMission();
		void ResetMissionProgress( Suid map );
		void UpdateSaveStatus( string difficulty );
		//Campaign cinematic
		Collection<bool> GetTransitionVideoRead( int maxActNum );
		void SetTransitionVideoRead( int actRead );

        void UpdateCampaignAchievements( int missionIndex, Difficulty difficulty );

		//events
		event SelectedMissionChanged OnSelectedMissionChanged;
		event CompletedMissionsUpdated OnCompletedMissionsUpdated;
		event MissionSaveStatusChanged OnMissionsSaveStatusUpdated;
		
	}

	public delegate void CompletedMissionsUpdated();
	public delegate void AutomatchStartHandler(string modeFilter, Carbon.Online.MatchMaking.MatchType automatchType);
	public delegate void AutomacthLobbyChangedHandler();
	public delegate void AutomacthPlayerInfoChangedHandler(int slotIndex, bool isForce);
}
