namespace Game.Common.Services
{
    using Carbon.Core.AppFlow;
    using Carbon.Core.Collections;
    using Carbon.Core.Pipeline;
    using Carbon.Core;
    using Carbon.Attributes;
    using Carbon.Core.Events;
    using Carbon.Simulation;
    using System.Collections.Generic;

    /// <summary>
    /// A delegate type for simulation loading state changed events.
    /// Loading is a true boolean value representing whether or not the simulation is currently loading.
    /// </summary>
    /// <param name="loading">True if the simulation is loading, false otherwise.</param>
    public delegate void SimulationLoadingStateChanged(bool loading);

    /// <summary>
    /// Holds the map, slot and commander choices for the next simulation, plus loading progress for
    /// UI display.
    /// </summary>
    public interface ISimulationPrepService : IPassiveService, IServiceInterface
    {
        event SimulationLoadingStateChanged OnLoadingStateChanged;

        Suid SelectedMap { get; }
        Suid SelectedSlot { get; }
        Suid SelectedCommander { get; }
        bool IsLoading { get; }
        LevelMetadataInfo LoadingLevel { get; }
        LevelMetadataInfo ImmediateTransitionLevel { get; }

        /// <summary>
        /// Each loaded count pairs with its loading total, as set through SetLoadingPlayers and
        /// SetLoadingAssets.
        /// </summary>
        int LoadedPlayerCount { get; }
        int LoadingPlayerCount { get; }

        int LoadedAssetCount { get; }
        int LoadingAssetCount { get; }

        string LoadingMessage { get; }

        IReadOnlyDictionary<string, string> CustomLuaMetadata { get; }

        /// <summary>
        /// Checkpoint data uses the same string-pair shape that
        /// ICampaignService.GetCampaignProgressForCurrentMission returns.
        /// </summary>
        void PrepareCampaignMission(Suid mission, Dictionary<string, string> checkpointData);
        void SetSelectedMap(Suid map);
        void SetSelectedSlot(Suid slot);
        void SetSelectedCommander(Suid commander);
        void ClearConfiguration();
        void BeginLoading(LevelMetadataInfo level);
        void CompleteLoading();
        void SetLoadingMessage(string asset);
        void SetLoadingPlayers(int loadedPlayers, int totalPlayers);
        void SetLoadingAssets(int loadedAssets, int totalAssets);
    }
}
