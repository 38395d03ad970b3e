/*
 * Loads a level package and resolves its lazy layer references on a worker task, then finishes on
 * the synchronization context that called StartLoad. The background step fills in the level and
 * its database and counts loads down. A success continuation runs the database post-processors and
 * hands the result to the completion callback, while a fault continuation only logs. Both
 * continuations zero the pending count and set the completed flag, and together these make
 * IsFinished true. TotalLoads and PendingLoads expose scaled counts for progress display.
 */
using System;
using System.Threading.Tasks;
using Carbon.Attributes;
using Carbon.Core;
using Carbon.Simulation.Data;
using Game.Common.Pipeline.Packaging;

namespace Game.Common.Pipeline
{
    public class AsyncLevelDataLoader
    {
        private readonly Suid mLevelId;
        private readonly IAttributeDatabase mBaseAttributeDatabase;
        private readonly IDatabasePostProcessorProvider mDatabasePostProcessorProvider;
        private readonly IPackageMetadataService mPackageMetadataService;
        private readonly Action<LevelPackageLoadResult> mLoadsCompleteCallback;

        private IAttributeDatabase mLevelAttributeDatabase;
        private LevelAttributes mLevelAttributes;
        private Reference[] mLazyReferences;

        // Just to ensure the percentage wont reach 100% even though the level isnt ready
        private const int kLoadTimeMultiplier = 20;
        
        /// <summary>
        /// Counts before scaling are one for the package plus one per lazy reference. For example,
        /// ten references give 11 in total, reported as a TotalLoads of 220.
        /// </summary>
        private int mTotalLoads;
        private int mPendingLoads;

        private bool mCallbackCompleted;

        public int TotalLoads { get { return mTotalLoads * kLoadTimeMultiplier; } }
        public int PendingLoads { get { return mPendingLoads * kLoadTimeMultiplier; } }
        /// <summary>
        /// False before StartLoad and while loading. Pending reaches zero at the end of the worker
        /// task, before a continuation runs, so the completed flag is also required.
        /// </summary>
        public bool IsFinished { get { return mPendingLoads == 0 && mCallbackCompleted; } }

        public AsyncLevelDataLoader(Suid levelId, IAttributeDatabase baseAttributeDatabase, IDatabasePostProcessorProvider databasePostProcessorProvider, IPackageMetadataService packageMetadataService, Action<LevelPackageLoadResult> loadsCompleteCallback)
        {
            mLevelId = levelId;
            mBaseAttributeDatabase = baseAttributeDatabase;
            mDatabasePostProcessorProvider = databasePostProcessorProvider;
            mPackageMetadataService = packageMetadataService;
            mLoadsCompleteCallback = loadsCompleteCallback;
        }

        public void StartLoad()
        {
            var loadTask = Task.Factory.StartNew(LoadLevelPackage);
            // FromCurrentSynchronizationContext captures the calling thread's context, so
            // StartLoad must run where one exists (it throws InvalidOperationException otherwise),
            // and both continuations run back on that thread.
            loadTask.ContinueWith(OnLoadSucceeded, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
            loadTask.ContinueWith(OnLoadFailed, System.Threading.CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private LevelPackageLoadResult LoadLevelPackage()
        {
            mTotalLoads = 1;
            mPendingLoads = 1;
            mCallbackCompleted = false;
            // Lazy resolution is off and no post-processor provider is passed, so references are
            // resolved one at a time below and post-processing waits for OnLoadSucceeded.
            var levelResult = LevelPackageHelpers.LoadLevelFromPackage(mLevelId, false, mBaseAttributeDatabase, null, mPackageMetadataService);
            mLevelAttributes = levelResult.Level;
            mLevelAttributeDatabase = levelResult.LevelDb;
            mPendingLoads -= 1;

            mLazyReferences = ListLazyReferences();
            mTotalLoads += mLazyReferences.Length;
            mPendingLoads += mLazyReferences.Length;
            
            foreach (var lazyRef in mLazyReferences)
            {
                // A failing reference is logged and skipped so one bad layer does not fault the
                // whole task, and the pending count still drops.
                try
                {
                    AttributeDatabaseUtility.ResolveLazyReference(mLevelAttributeDatabase, lazyRef);

                }
                catch (Exception e)
                {
                    Log.Exception(Log.Channel.Levels, e);
                }

                mPendingLoads -= 1;
            }

            return levelResult;
        }

        private void OnLoadSucceeded(Task<LevelPackageLoadResult> loadTask)
        {
            // Post-processing runs here on the context thread, before the callback receives the
            // database.
            AttributeDatabaseUtility.DoDatabasePostProcessors(loadTask.Result.LevelDb, mDatabasePostProcessorProvider.PostProcessors);

            mLoadsCompleteCallback(loadTask.Result);
            mPendingLoads = 0;
            mCallbackCompleted = true;
        }

        private void OnLoadFailed(Task<LevelPackageLoadResult> loadTask)
        {
            // The completion callback is not invoked on failure. Exception is an
            // AggregateException, so its inner exception carries the cause.
            Log.Exception(Log.Channel.Levels, "[VS] Failed loading level package for level #{0}. Exception:\n{1}", mLevelId, loadTask.Exception?.InnerException);
            mPendingLoads = 0;
            mCallbackCompleted = true;
        }

        Reference[] ListLazyReferences()
        {
            return new Reference[]
            {
                mLevelAttributes.AudioLayerRef,
                mLevelAttributes.DecalLayerRef,
                mLevelAttributes.HideTerrainLayerRef,
                mLevelAttributes.PathfindingLayerRef,
                mLevelAttributes.SplatLayerRef,
                mLevelAttributes.UnbuildableLayerRef,
                mLevelAttributes.PlacedEntitiesLayer,
                mLevelAttributes.SplineLayerRef,
                mLevelAttributes.SetDecorationRef,
                mLevelAttributes.TerrainLayerRef
            };
        }
    }
}
