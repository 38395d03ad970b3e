// Stand-in for the Carbon engine's content pipeline (Carbon.Core.Pipeline): the project configuration
// base, file operations, level package metadata, and the editable attribute database.
using System;
using System.Collections.Generic;
using System.IO;
using Carbon.Attributes;

namespace Carbon.Core.Pipeline
{
    public interface IFileOps
    {
        /// <summary>Makes the file ready to be written.</summary>
        void OpenFileForEdit(Path<HostPathSystem> file);
    }

    public class NullFileOps : IFileOps
    {
        public void OpenFileForEdit(Path<HostPathSystem> file)
        {
        }
    }

    /// <summary>
    /// Perforce cannot be had here: checking a file out is done as its effect on disk,
    /// an existing file is made writable.
    /// </summary>
    public class PerforceFileOps : IFileOps
    {
        public PerforceFileOps(ICarbonProjectConfig project)
        {
        }

        public void OpenFileForEdit(Path<HostPathSystem> file)
        {
            if (File.Exists(file.Value))
            {
                File.SetAttributes(file.Value, File.GetAttributes(file.Value) & ~FileAttributes.ReadOnly);
            }
        }
    }

    public interface IAttributeSourceConfig
    {
        string ID { get; }
        Path<HostPathSystem> SourcePath { get; }
    }

    public class AttributeRuntimeDataConfig
    {
        public Path<HostPathSystem> SourcePath { get; set; }
        public Path<HostPathSystem> ArchivePath { get; set; }
        public Path<HostPathSystem> ArchiveLocalPath { get; set; }
    }

    public interface ICarbonProjectConfig
    {
        Path<HostPathSystem> BundledLevelsDir { get; }
        Path<HostPathSystem> StagingLevelsDir { get; }
    }

    /// <summary>Where a project's folders and files are; a game's config fills it in Initialize.</summary>
    public abstract class CarbonProjectConfigBase : ICarbonProjectConfig
    {
        private const string kProjectMarkerDir = "game/Assets";

        private IFileOps mFileOps;

        public Path<HostPathSystem> ProjectDir { get; protected set; }
        public Path<HostPathSystem> SourceDir { get; protected set; }
        public Path<HostPathSystem> UnityProjectDir { get; protected set; }
        public Path<HostPathSystem> UnityProjectAssetsDir { get; protected set; }
        public Path<HostPathSystem> AssetBundleManifestPath { get; protected set; }
        public Path<HostPathSystem> AssetBoneLookupFilePath { get; protected set; }
        public Path<HostPathSystem> AudioProjectFilePath { get; protected set; }
        public Path<HostPathSystem> AudioTagFilePath { get; protected set; }
        public Path<HostPathSystem> BundledLevelsDir { get; protected set; }
        public Path<HostPathSystem> StagingLevelsDir { get; protected set; }

        public IAttributeSourceConfig CommonAttributes { get; protected set; }
        public IReadOnlyDictionary<string, IAttributeSourceConfig> Attributes { get; protected set; }

        public IFileOps FileOps { get { return mFileOps ?? (mFileOps = CreateFileOps()); } }

        public abstract bool Initialize(string searchStartDir = null, string fallbackDir = null);

        protected abstract IFileOps CreateFileOps();

        /// <summary>
        /// Sets ProjectDir to the first folder holding game/Assets, from searchStartDir (the current folder
        /// when null) upwards, else to fallbackDir when it exists; false when neither is found.
        /// </summary>
        protected bool CanonicalFindProjectDir(string searchStartDir, string fallbackDir)
        {
            for (var dir = new DirectoryInfo(searchStartDir ?? Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
            {
                if (Directory.Exists(Path.Combine(dir.FullName, kProjectMarkerDir)))
                {
                    ProjectDir = HostPathUtility.MakeCanonical(dir.FullName);
                    return true;
                }
            }

            if (fallbackDir != null && Directory.Exists(fallbackDir))
            {
                ProjectDir = HostPathUtility.MakeCanonical(fallbackDir);
                return true;
            }
            return false;
        }

        /// <summary>The first of startPath's parent folders that holds fileName, or null.</summary>
        protected static string FindParentFolderContainingFile(string startPath, string fileName)
        {
            for (DirectoryInfo dir = Directory.GetParent(startPath); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, fileName)))
                {
                    return dir.FullName;
                }
            }
            return null;
        }
    }

    public enum ContentOrigin
    {
        Bundle,
        Staging,
        UGC
    }

    public class LevelGameModeInfo
    {
        public Suid GameModeSuid;
        public int SortOrder;
    }

    public class LevelGameModeSearchInfo
    {
        public Suid GameModeSearchSuid;
        public int SortOrder;
    }

    /// <summary>A level as its package's package.json describes it.</summary>
    public class LevelMetadataInfo
    {
        public Suid ID;
        public bool IsTemplate;
        public List<LevelGameModeInfo> GameModes = new List<LevelGameModeInfo>();
        public List<LevelGameModeSearchInfo> GameModeSearches;
        public ContentOrigin Origin;
        public string AuthorName;
    }

    /// <summary>The contents of a level package's package.json.</summary>
    public class PackageMetadataInfoV1
    {
        public ContentOrigin Origin;
        public List<LevelMetadataInfo> Levels = new List<LevelMetadataInfo>();
    }

    public interface ILevelMetadataService
    {
    }
}

namespace Carbon.Core.Pipeline.Attributes
{
    public interface IEditableAttributeDatabase : IAttributeDatabase
    {
    }

    /// <summary>The attribute objects under an attribute source's folder, loaded for editing.</summary>
    public class EditableAttributeDatabase : DeltaAttributeDatabase, IEditableAttributeDatabase
    {
        private readonly AttributeObjectLoaderBase mLoader;

        public EditableAttributeDatabase(IAttributeSourceConfig source)
        {
            mLoader = new SourceAttributeObjectLoader(source.SourcePath.Value);
            SetupAutoLoad(null, mLoader);
        }

        public IEnumerable<Exception> AddTypesFromAllLoadedAssemblies()
        {
            return mLoader.AddTypesFromAllLoadedAssemblies();
        }

        public ICollection<AttributeLoadFailure> LoadObjects()
        {
            return Load();
        }
    }
}
