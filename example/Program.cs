// The engine's part, on a sample development project: it creates the shared layer's services,
// binds them (IUse<T>.Bind), sets them up (ISetUp.SetUp), runs them and tears them down.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Carbon.Attributes;
using Carbon.Core.Pipeline;
using Carbon.Core.Pipeline.Attributes;
using Carbon.Core.Services;
using Carbon.Localization.Core;
using Carbon.Online;
using Carbon.Online.UGC;
using Carbon.Simulation.Data;
using Game.Common;
using Game.Common.DebugUI;
using Game.Common.Pipeline;
using Game.Common.Pipeline.Packaging;
using UnityEngine;

namespace Game.Common.Example
{
    /// <summary>
    /// Main runs each service in turn: it binds a service to what it needs, calls SetUp, reads
    /// results and then tears it down. The levels service stays set up until just before the exit.
    /// </summary>
    public static class Program
    {
        /// <summary>The engine's database post-processors: the sample needs none.</summary>
        private sealed class EnginePostProcessors : IDatabasePostProcessorProvider
        {
            /// <summary>
            /// An empty sequence, so loading a level applies no engine post-processing step to the
            /// database.
            /// </summary>
            public IEnumerable<IDatabasePostProcessor> PostProcessors { get { return Enumerable.Empty<IDatabasePostProcessor>(); } }
        }

        public static int Main(string[] args)
        {
            var config = new OrcaDevProjectConfig();
            // The first argument is the start folder. With none, null is passed, and the error
            // below reports the current directory instead.
            if (!config.Initialize(args.Length > 0 ? args[0] : null))
            {
                Console.Error.WriteLine("No project (a folder holding game/Assets) at or above '{0}'.", args.Length > 0 ? args[0] : Directory.GetCurrentDirectory());
                // Exit code 1 means no project was found, and nothing further runs.
                return 1;
            }
            Console.WriteLine("Project: {0}", config.ProjectDir);

            // The cast throws InvalidCastException unless CommonAttributes is an
            // OrcaAttributeSourceConfig. Files that fail to read are counted in failedToLoad and
            // the run continues with what did load.
            IEditableAttributeDatabase attributes = ((OrcaAttributeSourceConfig)config.CommonAttributes).OpenEditable(out ICollection<Exception> setupErrors, out ICollection<AttributeLoadFailure> failedToLoad);
            Console.WriteLine("Attributes: {0} factions, {1} files not read", attributes.GetAll<FactionAttributes>().Count(), failedToLoad.Count);

            // The casts choose which IUse<T>.Bind is called. Both bindings come before
            // DiscoverPackages, so discovery sees the project config and the local UGC service.
            var packages = new PackageMetadataService();
            ((IUse<ICarbonProjectConfig>)packages).Bind(config);
            packages.Bind(new LocalUGCManagementService());
            packages.DiscoverPackages();
            // Levels are bound to packages only after discovery, then set up. The matching
            // TearDown happens just before Main returns.
            var levels = new LevelMetadataService();
            ((IUse<IPackageMetadataService>)levels).Bind(packages);
            ((ISetUp)levels).SetUp();
            foreach (LevelMetadataInfo level in levels.ListLevels())
            {
                Console.WriteLine("Level: {0} ({1}, modes: {2})", level.ID, level.Origin, string.Join(", ", level.GameModes.Select(mode => mode.GameModeSuid)));
            }

            // ListLevels is asked again. With no levels, FirstOrDefault gives null and the level
            // load is skipped.
            LevelMetadataInfo firstLevel = levels.ListLevels().FirstOrDefault();
            if (firstLevel != null)
            {
                LoadLevel(firstLevel.ID, attributes, packages);
            }

            // The loadout name string is set before the roster service is bound and set up, so it
            // is in place when SetUp runs.
            var localization = new LocalizationService();
            localization.SetString("loc_default_loadout_name", "Loadout {0}");
            // Both the folder-backed online service and the saved roster file live under
            // StorageDir/Cloud.
            string cloudDir = config.StorageDir.Combine("Cloud").Value;
            string savedRosters = Path.Combine(cloudDir, "rosters.json");
            // Existence is checked before the roster service's SetUp, so the message reflects the
            // state from before this run.
            Console.WriteLine("Saved rosters: {0}", File.Exists(savedRosters) ? "read back from " + savedRosters : "none yet, the defaults are made and saved");
            // The roster service is bound to attributes, cloud storage and localization, set up,
            // listed and torn down before the debug UI step.
            var rosters = new RosterService();
            ((IUse<IAttributeDatabase>)rosters).Bind(attributes);
            ((IUse<IOnlineServices>)rosters).Bind(new FolderOnlineServices(cloudDir));
            ((IUse<LocalizationService>)rosters).Bind(localization);
            ((ISetUp)rosters).SetUp();
            foreach (PlayerLoadoutRosterEntry roster in rosters.GetSavedRosters())
            {
                Console.WriteLine("Roster: {0}: {1}, commander {2}, units {3}", roster.DisplayName, roster.Loadout.Faction, roster.Loadout.Commander.ItemID,
                    string.Join(", ", roster.Loadout.Units.Select(unit => unit.ItemID)));
            }
            ((ISetUp)rosters).TearDown();

            var gui = new IMGUIService();
            var debugScreens = new DebugScreenManager();
            ((IUse<IIMGUIService>)debugScreens).Bind(gui);
            // OnGUI runs once while the debug screen manager is bound, then the same GUI instance
            // is unbound.
            gui.OnGUI();
            Console.WriteLine("Debug screens: bound to the GUI service, no screen active");
            ((IUse<IIMGUIService>)debugScreens).Unbind(gui);

            ((ISetUp)levels).TearDown();
            return 0;
        }

        /// <summary>
        /// Loads one level synchronously by pumping the posted work on the calling thread until the
        /// loader reports it is finished.
        /// </summary>
        private static void LoadLevel(Suid levelId, IAttributeDatabase attributes, IPackageMetadataService packages)
        {
            var mainThread = new UnitySynchronizationContext();
            // Installing the context routes work posted through SynchronizationContext on this
            // thread into its queue. The context remains installed after LoadLevel returns.
            SynchronizationContext.SetSynchronizationContext(mainThread);

            // Stays null unless the loader's callback assigns a result; null is reported as a
            // failure below.
            LevelPackageLoadResult loaded = null;
            var loader = new AsyncLevelDataLoader(levelId, attributes, new EnginePostProcessors(), packages, result => loaded = result);
            loader.StartLoad();
            while (!loader.IsFinished)
            {
                // ExecuteTasks drains everything queued so far. When nothing was queued, the 10 ms
                // sleep keeps the loop from spinning at full speed.
                if (!mainThread.ExecuteTasks())
                {
                    Thread.Sleep(10);
                }
            }

            if (loaded == null)
            {
                Console.WriteLine("Loaded level: {0} failed", levelId);
                return;
            }
            // Ten layer references are counted as resolved only when both the reference and its
            // ReferenceObject are non-null; for example, seven such give "7 of 10".
            Reference[] layers = { loaded.Level.AudioLayerRef, loaded.Level.DecalLayerRef, loaded.Level.HideTerrainLayerRef, loaded.Level.PathfindingLayerRef, loaded.Level.SplatLayerRef,
                loaded.Level.UnbuildableLayerRef, loaded.Level.PlacedEntitiesLayer, loaded.Level.SplineLayerRef, loaded.Level.SetDecorationRef, loaded.Level.TerrainLayerRef };
            // A null LevelBinaryChunk prints 0 bytes. Progress is TotalLoads minus PendingLoads,
            // so 12 total with 0 pending prints 12/12.
            Console.WriteLine("Loaded level: {0}, {1} of {2} layers resolved, binary {3} ({4} bytes), progress {5}/{6}", loaded.Level.ID,
                layers.Count(layer => layer != null && layer.ReferenceObject != null), layers.Length, loaded.Level.LevelBinaryPath, loaded.Level.LevelBinaryChunk?.Length ?? 0,
                loader.TotalLoads - loader.PendingLoads, loader.TotalLoads);
        }
    }
}
