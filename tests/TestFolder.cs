/*
 * Creates a uniquely named folder under the system temp directory for each test. Its helpers write
 * text files, a development project layout and Package.zip archives into it, and open the
 * project's Common attributes the way the game does. Every path comes from Combine, so everything
 * lands inside the folder and Dispose removes it all in one recursive delete.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Carbon.Attributes;
using Carbon.Core.Pipeline;
using Game.Common.Pipeline;
using LitJson;

namespace Game.Common.Tests
{
    /// <summary>A temporary folder, deleted when disposed, with helpers to lay out a project in it.</summary>
    public sealed class TestFolder : IDisposable
    {
        public TestFolder()
        {
            // The Guid in "N" format is 32 hex digits without hyphens, so test instances running
            // at the same time get separate folders.
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-common-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public string Path { get; }

        public string Combine(params string[] parts)
        {
            return System.IO.Path.Combine(Path, System.IO.Path.Combine(parts));
        }

        public string WriteFile(string relativePath, string text)
        {
            string file = Combine(relativePath);
            // Parent folders are created first, so a path like
            // "game/Data/Attributes/Object000.json" works in an empty folder; an existing file is
            // overwritten.
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>A development project: game/Assets, found by OrcaDevProjectConfig.</summary>
        public OrcaDevProjectConfig MakeDevProject()
        {
            // Initialize is given the folder root and is expected to find game/Assets there; if it
            // reports false, the test stops with an exception.
            Directory.CreateDirectory(Combine("game", "Assets"));
            var config = new OrcaDevProjectConfig();
            if (!config.Initialize(Path))
            {
                throw new InvalidOperationException("The test project was not found.");
            }
            return config;
        }

        /// <summary>The development project's Common attributes, one object (JSON text) a file, opened as the game opens them.</summary>
        public IAttributeDatabase OpenAttributes(params string[] objects)
        {
            for (int i = 0; i < objects.Length; ++i)
            {
                // D3 pads the index to three digits, so object 7 becomes Object007.json and the
                // names sort in argument order for up to 1000 objects.
                WriteFile("game/Data/Attributes/Object" + i.ToString("D3") + ".json", objects[i]);
            }
            return OpenCommonAttributes(MakeDevProject());
        }

        public static IAttributeDatabase OpenCommonAttributes(OrcaDevProjectConfig config)
        {
            // The setup errors and load failures that OpenEditable reports are not examined here.
            return ((OrcaAttributeSourceConfig)config.CommonAttributes).OpenEditable(out ICollection<Exception> setupErrors, out ICollection<AttributeLoadFailure> failedToLoad);
        }

        public static string PackageJson(PackageMetadataInfoV1 package)
        {
            return JsonMapper.ToJson(package);
        }

        /// <summary>A Package.zip in packageDir holding the given files (name, text pairs).</summary>
        public static void WriteZip(string packageDir, params string[] namesAndTexts)
        {
            Directory.CreateDirectory(packageDir);
            using (ZipArchive zip = ZipFile.Open(System.IO.Path.Combine(packageDir, "Package.zip"), ZipArchiveMode.Create))
            {
                // Arguments alternate name and text: ("a.json", "{}", "b.json", "[]") makes two
                // entries. The count must be even, since i + 1 is read for each name.
                for (int i = 0; i < namesAndTexts.Length; i += 2)
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(namesAndTexts[i]).Open()))
                    {
                        writer.Write(namesAndTexts[i + 1]);
                    }
                }
            }
        }

        public void Dispose()
        {
            foreach (string file in Directory.EnumerateFiles(Path, "*", SearchOption.AllDirectories))
            {
                // Clearing attributes first keeps a read-only file from making the recursive
                // Directory.Delete fail.
                File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(Path, true);
        }
    }
}
