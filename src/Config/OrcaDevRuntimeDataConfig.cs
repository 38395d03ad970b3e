/*
 * Builds the runtime data configuration for development runs from an OrcaDevProjectConfig. The
 * constructor passes the Unity asset and project directories to the base and derives the
 * attributes directory. It turns the project's attribute sources into runtime attribute configs
 * through the two static helpers and registers the PvP and campaign modes as built-in game modes.
 * It then copies the persistence, log, replay, storage and campaign save directories across
 * unchanged.
 */
using System.Collections.Generic;

using Carbon.Core;
using Carbon.Core.Pipeline;

using Game.Common.Pipeline;


namespace Game.Common.Config
{
	public class OrcaDevRuntimeDataConfig : OrcaRuntimeDataConfig
	{
		public Path<HostPathSystem> BaseAttributesDir { get; protected set; }

		internal OrcaDevRuntimeDataConfig(OrcaDevProjectConfig projectConfig)
			: base(projectConfig.UnityProjectAssetsDir, projectConfig.UnityProjectDir)
		{
			// BaseAttributesDir is combined from CustomDataDir, so it depends on the value the
			// base constructor leaves there.
			BaseAttributesDir = CustomDataDir.Combine("Attributes");

			// Carbon attributes
			CommonAttributes = MakeAttributeConfig((OrcaAttributeSourceConfig)projectConfig.CommonAttributes);
			GamePackagesDir = Path<HostPathSystem>.Empty;

			// The capacity of 5 is only an initial size: two modes are added, each keyed by the
			// same ID its config carries.
			var builtInModesFromCK = new Dictionary<string, OrcaRuntimeGameModeConfig>(5)
			{
				{ OrcaDevProjectConfig.kModePvpID, MakeUnityEditorGameModeConfig(OrcaDevProjectConfig.kModePvpID, projectConfig.ModePvpAttributes) },
				{ OrcaDevProjectConfig.kModeCampaignID, MakeUnityEditorGameModeConfig(OrcaDevProjectConfig.kModeCampaignID, projectConfig.ModeCampaignAttributes) },
			};

			BuiltInGameModes = builtInModesFromCK;

			PersistenceDir = projectConfig.PersistenceDir;
			LogsDir = projectConfig.LogsDir;
			ReplaysDir = projectConfig.ReplaysDir;
			StorageDir = projectConfig.StorageDir;
			CampaignSavesDir = projectConfig.CampaignSavesDir;
		}

		private static OrcaRuntimeGameModeConfig MakeUnityEditorGameModeConfig(string id, OrcaAttributeSourceConfig attributes)
		{
			return new OrcaRuntimeGameModeConfig
			{
				ID = id,
				Attributes = MakeAttributeConfig(attributes)
			};
		}

		/// <summary>
		/// Copies the source path plus the Unity-editor archive path and local archive path into a
		/// new runtime config.
		/// </summary>
		private static AttributeRuntimeDataConfig MakeAttributeConfig(OrcaAttributeSourceConfig attributes)
		{
			return new AttributeRuntimeDataConfig
			{
				SourcePath = attributes.SourcePath,
				ArchivePath = attributes.UnityEditorArchivePath,
				ArchiveLocalPath = attributes.UnityEditorArchiveLocalPath
			};
		}
	}
}
