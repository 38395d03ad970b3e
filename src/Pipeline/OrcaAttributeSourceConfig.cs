/*
 * Describes one attribute source folder: its ID, its owning project, an optional parent config and
 * two zip archive paths derived from the folder. OpenEditable builds an editable database from
 * this config, registers types from all loaded assemblies and loads objects. It returns the errors
 * from both steps through out parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Carbon.Attributes;
using Carbon.Core;
using Carbon.Core.Pipeline;
using Carbon.Core.Pipeline.Attributes;

namespace Game.Common.Pipeline
{
    public class OrcaAttributeSourceConfig : IAttributeSourceConfig
    {
        public string ID { get; private set; }
        public ICarbonProjectConfig Project { get; private set; }
        public IReadOnlyDictionary<string, IAttributeSourceConfig> Children { get; private set; }
        public IAttributeSourceConfig Parent { get; private set; }

        public Path<HostPathSystem> SourcePath { get; private set; }
        public Path<HostPathSystem> UnityEditorArchivePath { get; private set; }
        public Path<HostPathSystem> UnityEditorArchiveLocalPath { get; private set; }

        public AttributeRuntimeDataConfig TargetConfig { get; }

        public OrcaAttributeSourceConfig(string id, ICarbonProjectConfig project, Path<HostPathSystem> sourcePath, OrcaAttributeSourceConfig parentConfig)
        {
            ID = id;
            Project = project;
            // Starts empty, and nothing in this class adds children.
            Children = new Dictionary<string, IAttributeSourceConfig>();
            SourcePath = sourcePath;
            Parent = parentConfig;
            
            Path<HostPathSystem> parentDir;
            string archiveName;

            // Splits the folder into its parent directory and final name. For a source path ending
            // in Modes/PvP/Attributes, the archives become Modes/PvP/Attributes.zip and
            // Modes/PvP/AttributesLocal.zip.
            SourcePath.Split(out parentDir, out archiveName);

            UnityEditorArchivePath = parentDir.Combine(archiveName + ".zip", true);
            UnityEditorArchiveLocalPath = parentDir.Combine(archiveName + "Local.zip", true);
        }

        public IEditableAttributeDatabase OpenEditable(out ICollection<Exception> setupErrors, out ICollection<AttributeLoadFailure> failedToLoad)
        {
            setupErrors = null;
            failedToLoad = null;
            var db = new EditableAttributeDatabase(this);
            // ToArray materializes the setup errors, so they are collected before objects load.
            setupErrors = db.AddTypesFromAllLoadedAssemblies().ToArray();
            failedToLoad = db.LoadObjects();
            return db;
        }
    }
}
