// Stand-in for the Carbon engine's attribute system (Carbon.Attributes): IDs, attribute objects,
// references between them, and the attribute database. An attribute object is one JSON object in one
// *.json file, naming its type ("Type") and holding its "ID"; a reference holds the ID of the object it names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using Carbon.Core.Services;
using LitJson;

namespace Carbon.Attributes
{
    /// <summary>A stable unique ID; ToString writes what Parse reads back.</summary>
    [System.Text.Json.Serialization.JsonConverter(typeof(SuidJsonConverter))]
    public struct Suid : IEquatable<Suid>
    {
        public static readonly Suid Empty = new Suid();

        private readonly string mValue;

        private Suid(string value)
        {
            mValue = value;
        }

        public static Suid Parse(string value)
        {
            return string.IsNullOrEmpty(value) ? Empty : new Suid(value);
        }

        public bool Equals(Suid other)
        {
            return string.Equals(mValue ?? string.Empty, other.mValue ?? string.Empty, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return obj is Suid && Equals((Suid)obj);
        }

        public override int GetHashCode()
        {
            return StringComparer.Ordinal.GetHashCode(mValue ?? string.Empty);
        }

        public static bool operator ==(Suid lhs, Suid rhs) { return lhs.Equals(rhs); }
        public static bool operator !=(Suid lhs, Suid rhs) { return !lhs.Equals(rhs); }

        public override string ToString()
        {
            return mValue ?? string.Empty;
        }
    }

    internal sealed class SuidJsonConverter : JsonConverter<Suid>
    {
        public override Suid Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            return Suid.Parse(reader.GetString());
        }

        public override void Write(Utf8JsonWriter writer, Suid value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.ToString());
        }
    }

    public struct StreamableAssetDescriptor : IEquatable<StreamableAssetDescriptor>
    {
        public static readonly StreamableAssetDescriptor kNoAsset = new StreamableAssetDescriptor();

        public string AssetName;

        public StreamableAssetDescriptor(string assetName)
        {
            AssetName = assetName;
        }

        public bool IsValid()
        {
            return !string.IsNullOrEmpty(AssetName);
        }

        public bool Equals(StreamableAssetDescriptor other)
        {
            return AssetName == other.AssetName;
        }

        public override bool Equals(object obj)
        {
            return obj is StreamableAssetDescriptor && Equals((StreamableAssetDescriptor)obj);
        }

        public override int GetHashCode()
        {
            return AssetName == null ? 0 : AssetName.GetHashCode();
        }
    }

    /// <summary>An attribute object.</summary>
    public class ObjectBase
    {
        public Suid ID { get; set; }
    }

    /// <summary>
    /// A reference to an attribute object. Typed references (Reference&lt;T&gt;) are resolved when the
    /// database loads; a plain Reference is lazy, resolved when asked (AttributeDatabaseUtility).
    /// </summary>
    [System.Text.Json.Serialization.JsonConverter(typeof(ReferenceJsonConverterFactory))]
    public class Reference
    {
        public Suid ReferenceID { get; set; }
        public ObjectBase ReferenceObject { get; set; }
    }

    [System.Text.Json.Serialization.JsonConverter(typeof(ReferenceJsonConverterFactory))]
    public class Reference<T> : Reference where T : ObjectBase
    {
        public static implicit operator T(Reference<T> reference)
        {
            return reference == null ? null : reference.ReferenceObject as T;
        }
    }

    internal sealed class ReferenceJsonConverterFactory : JsonConverterFactory
    {
        public override bool CanConvert(Type typeToConvert)
        {
            return typeof(Reference).IsAssignableFrom(typeToConvert);
        }

        public override System.Text.Json.Serialization.JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
        {
            return (System.Text.Json.Serialization.JsonConverter)Activator.CreateInstance(typeof(ReferenceJsonConverter<>).MakeGenericType(typeToConvert));
        }
    }

    internal sealed class ReferenceJsonConverter<TReference> : JsonConverter<TReference> where TReference : Reference, new()
    {
        public override TReference Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            return new TReference { ReferenceID = Suid.Parse(reader.GetString()) };
        }

        public override void Write(Utf8JsonWriter writer, TReference value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.ReferenceID.ToString());
        }
    }

    public interface IAttributeDatabase
    {
        T GetObject<T>(Suid id) where T : ObjectBase;

        /// <param name="includeBase">Also list the objects of the database this one is layered over.</param>
        IEnumerable<T> GetAll<T>(bool includeBase = true) where T : ObjectBase;
    }

    public interface IDatabasePostProcessor
    {
        void PostProcess(IAttributeDatabase database);
    }

    public interface IDatabasePostProcessorProvider
    {
        IEnumerable<IDatabasePostProcessor> PostProcessors { get; }
    }

    /// <summary>An attribute file that could not be read.</summary>
    public class AttributeLoadFailure
    {
        public string File { get; }

        public AttributeLoadFailure(string file)
        {
            File = file;
        }
    }

    /// <summary>Reads attribute objects, and the level binary beside them, from one place.</summary>
    public abstract class AttributeObjectLoaderBase
    {
        private const string kPackageInfoFileName = "package.json";
        private const string kBinaryExtension = ".bin";

        private readonly Dictionary<string, Type> mTypes = new Dictionary<string, Type>();

        public byte[] BinaryObject
        {
            get
            {
                string binaryFile = FindBinaryFile();
                return binaryFile == null ? null : ReadFile(binaryFile);
            }
        }

        public string GetBinaryFilePath()
        {
            string binaryFile = FindBinaryFile();
            return binaryFile == null ? null : MakeFilePath(binaryFile);
        }

        private string FindBinaryFile()
        {
            return ListFiles().FirstOrDefault(file => file.EndsWith(kBinaryExtension, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Makes every attribute type of the loaded assemblies known by its name.</summary>
        public IEnumerable<Exception> AddTypesFromAllLoadedAssemblies()
        {
            var errors = new List<Exception>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    errors.Add(e);
                    types = e.Types.Where(type => type != null).ToArray();
                }

                foreach (Type type in types)
                {
                    if (typeof(ObjectBase).IsAssignableFrom(type) && !type.IsAbstract && !type.IsGenericTypeDefinition)
                    {
                        mTypes[type.Name] = type;
                    }
                }
            }
            return errors;
        }

        /// <summary>Reads each attribute file; one that cannot be read is added to failures.</summary>
        public IEnumerable<ObjectBase> LoadObjects(ICollection<AttributeLoadFailure> failures)
        {
            var objects = new List<ObjectBase>();
            foreach (string file in ListFiles())
            {
                if (!file.EndsWith(".json", StringComparison.OrdinalIgnoreCase) || Path.GetFileName(file) == kPackageInfoFileName)
                {
                    continue;
                }

                try
                {
                    string json = System.Text.Encoding.UTF8.GetString(ReadFile(file));
                    string typeName;
                    using (JsonDocument document = JsonDocument.Parse(json))
                    {
                        typeName = document.RootElement.GetProperty("Type").GetString();
                    }

                    if (!mTypes.TryGetValue(typeName, out Type type))
                    {
                        throw new InvalidDataException("Unknown attribute type '" + typeName + "'.");
                    }

                    var reader = new JsonReader(new StringReader(json)) { IgnoreExtraKeys = true };
                    objects.Add((ObjectBase)JsonMapper.ToObject(type, reader));
                }
                catch (Exception e) when (e is System.Text.Json.JsonException || e is LitJson.JsonException || e is KeyNotFoundException || e is InvalidOperationException || e is InvalidDataException || e is IOException)
                {
                    failures.Add(new AttributeLoadFailure(MakeFilePath(file)));
                }
            }
            return objects;
        }

        /// <summary>The files, in order, by their names relative to the loader's root.</summary>
        protected abstract IEnumerable<string> ListFiles();
        protected abstract byte[] ReadFile(string file);
        protected abstract string MakeFilePath(string file);
    }

    /// <summary>Reads the files under a folder.</summary>
    public class SourceAttributeObjectLoader : AttributeObjectLoaderBase
    {
        private readonly string mFolder;

        public SourceAttributeObjectLoader(string folder)
        {
            mFolder = folder;
        }

        protected override IEnumerable<string> ListFiles()
        {
            if (!Directory.Exists(mFolder))
            {
                return Enumerable.Empty<string>();
            }
            return Directory.EnumerateFiles(mFolder, "*", SearchOption.AllDirectories)
                .Select(file => Path.GetRelativePath(mFolder, file))
                .OrderBy(file => file, StringComparer.Ordinal);
        }

        protected override byte[] ReadFile(string file)
        {
            return File.ReadAllBytes(MakeFilePath(file));
        }

        protected override string MakeFilePath(string file)
        {
            return Path.Combine(mFolder, file);
        }
    }

    /// <summary>Reads the entries of a zip file.</summary>
    public class ArchiveAttributeObjectLoader : AttributeObjectLoaderBase
    {
        private readonly string mArchiveFile;

        public ArchiveAttributeObjectLoader(string archiveFile)
        {
            mArchiveFile = archiveFile;
        }

        protected override IEnumerable<string> ListFiles()
        {
            using (ZipArchive archive = ZipFile.OpenRead(mArchiveFile))
            {
                return archive.Entries.Where(entry => entry.Name.Length > 0).Select(entry => entry.FullName).OrderBy(name => name, StringComparer.Ordinal).ToList();
            }
        }

        protected override byte[] ReadFile(string file)
        {
            using (ZipArchive archive = ZipFile.OpenRead(mArchiveFile))
            using (Stream entry = archive.GetEntry(file).Open())
            using (var bytes = new MemoryStream())
            {
                entry.CopyTo(bytes);
                return bytes.ToArray();
            }
        }

        protected override string MakeFilePath(string file)
        {
            return Path.Combine(mArchiveFile, file);
        }
    }

    /// <summary>
    /// Attribute objects loaded over a base database: an object is looked up here first, then in the base.
    /// </summary>
    public class DeltaAttributeDatabase : IAttributeDatabase, IUse<IDatabasePostProcessorProvider>
    {
        private readonly Dictionary<Suid, ObjectBase> mObjects = new Dictionary<Suid, ObjectBase>();
        private IAttributeDatabase mBase;
        private AttributeObjectLoaderBase mLoader;


        public void SetupAutoLoad(IAttributeDatabase baseDatabase, AttributeObjectLoaderBase loader)
        {
            mBase = baseDatabase;
            mLoader = loader;
        }

        /// <summary>Loads the loader's objects and resolves their typed references.</summary>
        public ICollection<AttributeLoadFailure> Load()
        {
            var failures = new List<AttributeLoadFailure>();
            foreach (ObjectBase obj in mLoader.LoadObjects(failures))
            {
                mObjects[obj.ID] = obj;
            }

            foreach (ObjectBase obj in mObjects.Values)
            {
                foreach (Reference reference in AttributeDatabaseUtility.ListReferences(obj))
                {
                    if (reference.GetType() != typeof(Reference))
                    {
                        ObjectBase target = GetObject<ObjectBase>(reference.ReferenceID);
                        Type targetType = reference.GetType().GetGenericArguments()[0];
                        reference.ReferenceObject = targetType.IsInstanceOfType(target) ? target : null;
                    }
                }
            }
            return failures;
        }

        public void As<TSelf, TInterface>(Action<TInterface> action) where TSelf : DeltaAttributeDatabase
        {
            action((TInterface)(object)(TSelf)this);
        }

        public T GetObject<T>(Suid id) where T : ObjectBase
        {
            if (mObjects.TryGetValue(id, out ObjectBase obj))
            {
                return obj as T;
            }
            return mBase == null ? null : mBase.GetObject<T>(id);
        }

        public IEnumerable<T> GetAll<T>(bool includeBase = true) where T : ObjectBase
        {
            IEnumerable<T> own = mObjects.Values.OfType<T>();
            if (!includeBase || mBase == null)
            {
                return own;
            }
            return own.Concat(mBase.GetAll<T>().Where(obj => !mObjects.ContainsKey(obj.ID)));
        }

        // This database runs no post-processor by itself: its callers run them (AttributeDatabaseUtility).
        void IUse<IDatabasePostProcessorProvider>.Bind(IDatabasePostProcessorProvider service)
        {
        }

        void IUse<IDatabasePostProcessorProvider>.Unbind(IDatabasePostProcessorProvider service)
        {
        }
    }

    public static class AttributeDatabaseUtility
    {
        /// <summary>Sets the reference's object from the database; throws when no object has its ID.</summary>
        public static void ResolveLazyReference(IAttributeDatabase database, Reference reference)
        {
            ObjectBase target = database.GetObject<ObjectBase>(reference.ReferenceID);
            if (target == null)
            {
                throw new KeyNotFoundException("No attribute object has the ID '" + reference.ReferenceID + "'.");
            }
            reference.ReferenceObject = target;
        }

        /// <summary>Resolves each unresolved reference of the object, adding its ID to lazyReferences.</summary>
        public static void ResolveLazyReferencesForObject(IAttributeDatabase database, ObjectBase obj, List<Suid> lazyReferences)
        {
            foreach (Reference reference in ListReferences(obj))
            {
                if (reference.ReferenceObject == null)
                {
                    lazyReferences.Add(reference.ReferenceID);
                    ResolveLazyReference(database, reference);
                }
            }
        }

        public static void DoDatabasePostProcessors(IAttributeDatabase database, IEnumerable<IDatabasePostProcessor> postProcessors)
        {
            foreach (IDatabasePostProcessor postProcessor in postProcessors)
            {
                postProcessor.PostProcess(database);
            }
        }

        /// <summary>The references held by an attribute object, in its members and in the values nested in them.</summary>
        internal static IEnumerable<Reference> ListReferences(object value)
        {
            var references = new List<Reference>();
            CollectReferences(value, true, references, new HashSet<object>(ReferenceEqualityComparer.Instance));
            return references;
        }

        private static void CollectReferences(object value, bool root, List<Reference> references, HashSet<object> visited)
        {
            // another attribute object nested in this one holds references of its own
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || (value is ObjectBase && !root) || !visited.Add(value))
            {
                return;
            }

            if (value is Reference reference)
            {
                references.Add(reference);
                return;
            }

            if (value is IEnumerable items)
            {
                foreach (object item in items)
                {
                    CollectReferences(item, false, references, visited);
                }
                return;
            }

            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                CollectReferences(field.GetValue(value), false, references, visited);
            }
            foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length == 0 && property.CanRead)
                {
                    CollectReferences(property.GetValue(value), false, references, visited);
                }
            }
        }
    }
}
