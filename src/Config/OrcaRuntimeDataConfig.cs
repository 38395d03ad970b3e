/*
 * Holds the host filesystem locations that a game instance reads data from and writes output to,
 * along with the common attribute configuration and the built-in game mode table. The constructor
 * canonicalizes the two root directories it is given and derives the data, audio, localization and
 * script folders from the game root. Every other path, CommonAttributes and BuiltInGameModes are
 * left for derived constructors to assign. CheckDirVaild creates the missing output folders, so it
 * has to run after a derived constructor has set all four of them.
 */
using Carbon;
using Carbon.Attributes;
using Carbon.Core;
using Carbon.Core.Pipeline;
using System.Collections.Generic;
using System.IO;

namespace Game.Common.Config
{
	public abstract class OrcaRuntimeDataConfig
	{
        public Path<HostPathSystem> UnityDataDir { get; protected set; }
        public Path<HostPathSystem> GameRootDir { get; protected set; }
        public Path<HostPathSystem> CustomDataDir { get; protected set; }

        public AttributeRuntimeDataConfig CommonAttributes { get; protected set; }

        public Path<HostPathSystem> AudioDir { get; protected set; }
        public Path<HostPathSystem> LocDbDir { get; protected set; }
        public Path<HostPathSystem> ScriptsDir { get; protected set; }

        public Path<HostPathSystem> GamePackagesDir { get; protected set; }
        public Path<HostPathSystem> ModPackagesDir { get; protected set; }

        public Path<HostPathSystem> LogsDir { get; protected set; }
		public Path<HostPathSystem> PersistenceDir { get; protected set; }
		public Path<HostPathSystem> ReplaysDir { get; protected set; }
        public Path<HostPathSystem> CampaignSavesDir { get; protected set; }
        public Path<HostPathSystem> StorageDir { get; protected set; }

        public IReadOnlyDictionary<string, OrcaRuntimeGameModeConfig> BuiltInGameModes { get; protected set; }

        public OrcaRuntimeDataConfig(Path<HostPathSystem> unityDataDir, Path<HostPathSystem> gameRootDir)
        {
            // The value is discarded; the line only touches HostPathSystem.Default before the
            // paths below are canonicalized.
            var _ = HostPathSystem.Default;

            UnityDataDir = unityDataDir.Canonicalize();
            GameRootDir = gameRootDir.Canonicalize();

            // These folders are combined from the already canonicalized GameRootDir and are not
            // canonicalized again. For example, a root of /game gives /game/Data, then
            // /game/Data/Audio, /game/Data/LocDB and /game/Data/Scripts.
            CustomDataDir = GameRootDir.Combine("Data");
            AudioDir = CustomDataDir.Combine("Audio");
            LocDbDir = CustomDataDir.Combine("LocDB");
            ScriptsDir = CustomDataDir.Combine("Scripts");
		}
        /// <summary>
        /// Creates the logs, replays, campaign-save and storage folders when they are absent and
        /// leaves existing ones untouched. Directory.CreateDirectory also builds any missing parent
        /// folders, so PersistenceDir does not need to exist beforehand.
        /// </summary>
        public void CheckDirVaild()
		{
			if (!Directory.Exists(LogsDir.Canonicalize().Value))
			{
                Directory.CreateDirectory(LogsDir.Canonicalize().Value);
			}
			if (!Directory.Exists(ReplaysDir.Canonicalize().Value))
			{
				Directory.CreateDirectory(ReplaysDir.Canonicalize().Value);
			}
			if (!Directory.Exists(CampaignSavesDir.Canonicalize().Value))
			{
				Directory.CreateDirectory(CampaignSavesDir.Canonicalize().Value);
			}
            if (!Directory.Exists(StorageDir.Canonicalize().Value))
            {
                Directory.CreateDirectory(StorageDir.Canonicalize().Value);
            }
        }
    }
}
