/*
 * Builds a standalone config whose game root is the parent of the Unity data folder, with
 * packages, attributes, two built-in game modes and all writable output placed under that root.
 * GamePackagesDir is set first because MakeStandaloneGameModeConfig reads it to locate each mode's
 * attribute files.
 */
using Carbon;
using Carbon.Core;
using Carbon.Core.Pipeline;
using System.Collections.Generic;

namespace Game.Common.Config
{
	public class OrcaStandaloneInternalRuntimeDataConfig : OrcaRuntimeDataConfig
    {
        public OrcaStandaloneInternalRuntimeDataConfig(Path<HostPathSystem> unityDataDir)
			: base(unityDataDir, unityDataDir.Combine(".."))
		{
			GamePackagesDir = GameRootDir.Combine("Packages").Canonicalize();

            var attributesDataDir = CustomDataDir.Combine("Attributes");

			CommonAttributes = new AttributeRuntimeDataConfig()
			{
				ArchivePath = CustomDataDir.Combine("Attributes.zip"),
				SourcePath = CustomDataDir.Combine("Attributes")
            };

            // The capacity of 5 is only an initial size; the table holds two entries, keyed by the
            // same ID each config stores.
            BuiltInGameModes = new Dictionary<string, OrcaRuntimeGameModeConfig>(5)
			{
				{ "PvP", MakeStandaloneGameModeConfig("PvP") },
				{ "Campaign", MakeStandaloneGameModeConfig("Campaign") }
			};

			// Output sits directly under the game root, for example <root>/Logs and
			// <root>/Replays; the external subclass reassigns these paths afterwards.
			PersistenceDir = GameRootDir;
            LogsDir = PersistenceDir.Combine("Logs").Canonicalize();
			ReplaysDir = PersistenceDir.Combine("Replays").Canonicalize();
			StorageDir = PersistenceDir.Combine("Storage").Canonicalize();
			CampaignSavesDir = PersistenceDir.Combine("Campaign").Canonicalize();
		}

        /// <summary>
        /// For "PvP" this gives an archive at &lt;packages&gt;/PvP/Attributes.zip and a source
        /// folder at &lt;packages&gt;/PvP/Attributes.
        /// </summary>
        private OrcaRuntimeGameModeConfig MakeStandaloneGameModeConfig(string id)
        {
            return new OrcaRuntimeGameModeConfig()
            {
                ID = id,
                Attributes = new AttributeRuntimeDataConfig()
                {
                    ArchivePath = GamePackagesDir.Combine(id, "Attributes.zip"),
                    SourcePath = GamePackagesDir.Combine(id, "Attributes")
                }
            };
        }
    }
}
