/*
 * Locates the installed game from the running assembly and lays out the project paths a standalone
 * build needs. Initialize walks up from the assembly's location to the first folder holding the
 * game executable and makes that folder the project directory. From there it derives the Data
 * folder paths for the asset bundle manifest, bone lookup, audio data, bundled and staged maps and
 * the common attributes archive. The common attributes source becomes the only entry in
 * Attributes. File operations are served by a NullFileOps instance.
 */
using System.Collections.Generic;
using System.Reflection;
using Carbon.Attributes;
using Carbon.Core;
using Carbon.Core.Pipeline;

namespace Game.Common.Pipeline
{
    public class OrcaStandaloneProjectConfig : CarbonProjectConfigBase
    {
        public override bool Initialize(string searchStartDir = null, string fallbackDir = null)
        {
            string assemblyDir = Assembly.GetExecutingAssembly().Location;
            string gameExecutablePath = FindParentFolderContainingFile(assemblyDir, kGameExecutableFile);
            // With no such folder, no path is assigned, the error is logged and the caller gets
            // false.
            if (gameExecutablePath == null)
            {
                Log.Error(Log.Channel.Pipeline, "Unable to locate game executable '{0}' in any parent folder of '{1}'", kGameExecutableFile, assemblyDir);
                return false;
            }

            ProjectDir = HostPathUtility.MakeCanonical(gameExecutablePath);
            Path<HostPathSystem> dataDir = HostPathUtility.Canonicalize(ProjectDir.Combine("Data"));

            AssetBundleManifestPath = dataDir.Combine("bundles_manifest.json");
            AssetBoneLookupFilePath = dataDir.Combine("BoneAttributes.json");
            // The audio paths are written in VFS form with forward slashes and converted to host
            // form before being joined to the data folder.
            AudioProjectFilePath = dataDir.Combine(Path<HostPathSystem>.ConvertFromStr<VfsPathSystem>("Audio/WwiseProjectData.xml"));
            AudioTagFilePath = dataDir.Combine(Path<HostPathSystem>.ConvertFromStr<VfsPathSystem>("Audio/OrcaAudioTags.csv"));
            BundledLevelsDir = HostPathUtility.Canonicalize(ProjectDir.Combine("Data", "Maps"));
            StagingLevelsDir = HostPathUtility.Canonicalize(ProjectDir.Combine("Storage", "Maps"));

            CommonAttributes = new OrcaAttributeSourceConfig(kCommonAttributesID, this, HostPathUtility.Canonicalize(dataDir.Combine("Attributes.zip")), null);
            Attributes = new Dictionary<string, IAttributeSourceConfig> { { CommonAttributes.ID, CommonAttributes } };

            return true;
        }

        protected override IFileOps CreateFileOps()
        {
            return new NullFileOps();
        }

        private const string kCommonAttributesID = "Common";

        private const string kGameExecutableFile = "Crossfire_Legion.exe";
    }
}
