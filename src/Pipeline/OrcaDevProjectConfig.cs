/*
 * Finds the project root and derives the project's paths from it: source, the Unity project with
 * its Assets and Data folders, persistence folders, data files, level folders and attribute
 * sources. Mode attribute sources are chained by parent, with Campaign over PvP over Core. Only
 * the Common and Campaign sources are registered in the Attributes map. File operations go through
 * PerforceFileOps.
 */
using System.Collections.Generic;
using System.IO;
using Game.Common.Config;
using Carbon.Core;
using Carbon.Core.Pipeline;

namespace Game.Common.Pipeline
{
    public class OrcaDevProjectConfig : CarbonProjectConfigBase
    {
        /// <summary>
        /// Besides naming the campaign attribute source, kModeCampaignID is also used as the folder
        /// name for campaign saves.
        /// </summary>
        public const string kCommonAttributesID = "Common";
        public const string kModeCoreID = "Core";
        public const string kModePvpID = "PvP";
        public const string kModeCampaignID = "Campaign";

        PerforceFileOps mFileOps;

        public Path<HostPathSystem> DataDir { get; protected set; }
        public Path<HostPathSystem> PersistenceDir { get; protected set; }
        public Path<HostPathSystem> LogsDir { get; protected set; }
        public Path<HostPathSystem> ReplaysDir { get; protected set; }
        public Path<HostPathSystem> CampaignSavesDir { get; protected set; }
        public Path<HostPathSystem> StorageDir { get; protected set; }

        public OrcaAttributeSourceConfig ModeCoreAttributes { get; private set; }
        public OrcaAttributeSourceConfig ModePvpAttributes { get; private set; }
        public OrcaAttributeSourceConfig ModeCampaignAttributes { get; private set; }

        public OrcaRuntimeDataConfig RuntimeData{ get; private set; }

        public override bool Initialize(string searchStartDir = null, string fallbackDir = null)
        {
            // If no project directory is found, returns false before any path is set.
            if (!base.CanonicalFindProjectDir(searchStartDir, fallbackDir))
            {
                return false;
            }

            // Layout example with root R: R/source, R/game, R/game/Assets and R/game/Data.
            SourceDir = HostPathUtility.Canonicalize(ProjectDir.Combine("source", true));
            UnityProjectDir = HostPathUtility.Canonicalize(ProjectDir.Combine("game", true));
            UnityProjectAssetsDir = HostPathUtility.Canonicalize(UnityProjectDir.Combine("Assets", true));
            DataDir = HostPathUtility.Canonicalize(UnityProjectDir.Combine("Data", true));
            // Persistence is the Unity project folder itself, so logs go to R/game/Logs and
            // campaign saves to R/game/Campaign.
            PersistenceDir = UnityProjectDir;
            LogsDir = HostPathUtility.Canonicalize(PersistenceDir.Combine("Logs", true));
            ReplaysDir = HostPathUtility.Canonicalize(PersistenceDir.Combine("Replays", true));
            CampaignSavesDir = HostPathUtility.Canonicalize(PersistenceDir.Combine(kModeCampaignID, true));
            StorageDir = HostPathUtility.Canonicalize(PersistenceDir.Combine("Storage", true));

            AssetBundleManifestPath = DataDir.Combine("bundles_manifest.json", true);
            AssetBoneLookupFilePath = DataDir.Combine("BoneAttributes.json", true);
            // The relative path is written in VFS form and converted to host form before it is
            // joined onto DataDir.
            AudioProjectFilePath = DataDir.Combine(Path<HostPathSystem>.ConvertFromStr<VfsPathSystem>("Audio/WwiseProjectData.xml"), true);
            AudioTagFilePath = DataDir.Combine(Path<HostPathSystem>.ConvertFromStr<VfsPathSystem>("Audio/OrcaAudioTags.csv"), true);

            BundledLevelsDir = HostPathUtility.Canonicalize(UnityProjectDir.Combine("Data", "Maps", true));
            // Staging levels go to R/game/Persistence/Maps, a folder separate from PersistenceDir.
            StagingLevelsDir = HostPathUtility.Canonicalize(UnityProjectDir.Combine("Persistence", "Maps", true));


            CommonAttributes = new OrcaAttributeSourceConfig(kCommonAttributesID, this, HostPathUtility.Canonicalize(DataDir.Combine("Attributes", true)), null);

            ModeCoreAttributes = new OrcaAttributeSourceConfig(kModeCoreID, this, HostPathUtility.Canonicalize(DataDir.Combine("Modes", kModeCoreID, "Attributes")), null);

            // Each mode points to the previous one as its parent: Campaign to PvP and PvP to Core.
            // Core and Common have no parent.
            ModePvpAttributes = new OrcaAttributeSourceConfig(kModePvpID, this, HostPathUtility.Canonicalize(DataDir.Combine("Modes", kModePvpID, "Attributes")), ModeCoreAttributes);
            ModeCampaignAttributes = new OrcaAttributeSourceConfig(kModeCampaignID, this, HostPathUtility.Canonicalize(DataDir.Combine("Modes", kModeCampaignID, "Attributes")), ModePvpAttributes);

           // Only Common and Campaign are registered here. Core and PvP are reached through
           // Campaign's Parent chain.
           Attributes = new Dictionary<string, IAttributeSourceConfig>
            {
                {CommonAttributes.ID, CommonAttributes },
                {ModeCampaignAttributes.ID, ModeCampaignAttributes }
            };

            RuntimeData = new OrcaDevRuntimeDataConfig(this);

            return true;
        }

        public static Path<HostPathSystem> GetProjectRootFromAssetsDir(Path<HostPathSystem> assetsDir)
        {
            // Goes two levels up from Assets, so R/game/Assets gives R, which reverses the layout
            // above.
            return HostPathUtility.Canonicalize(assetsDir.Combine(Path<HostPathSystem>.Vfs("../.."), true));
        }

        protected override IFileOps CreateFileOps()
        {
            return new PerforceFileOps(this);
        }

    }

}
