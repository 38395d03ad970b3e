// Replacement for LitJson, which the NuGet registry here does not serve: the members the game calls,
// mapping public fields and properties to and from JSON with System.Text.Json underneath.
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace LitJson
{
    public class JsonException : Exception
    {
        public JsonException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>Leaves a field or property out of the JSON.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class JsonIgnore : Attribute
    {
    }

    public class JsonReader
    {
        public JsonReader(TextReader reader)
        {
            Reader = reader;
        }

        internal TextReader Reader { get; }

        /// <summary>Keys that match no member are skipped; otherwise they fail the read.</summary>
        public bool IgnoreExtraKeys { get; set; }
    }

    public class JsonWriter
    {
        public JsonWriter(TextWriter writer)
        {
            Writer = writer;
        }

        internal TextWriter Writer { get; }

        /// <summary>Kept for the callers; the mapping here always writes the declared members.</summary>
        public bool TypeHint { get; set; }

        public bool PrettyPrint { get; set; }
    }

    public static class JsonMapper
    {
        private static readonly JsonSerializerOptions sOptions = MakeOptions(JsonUnmappedMemberHandling.Disallow, false);
        private static readonly JsonSerializerOptions sLenientOptions = MakeOptions(JsonUnmappedMemberHandling.Skip, false);
        private static readonly JsonSerializerOptions sPrettyOptions = MakeOptions(JsonUnmappedMemberHandling.Disallow, true);

        public static object ToObject(Type type, JsonReader reader)
        {
            return Read(reader.Reader.ReadToEnd(), type, reader.IgnoreExtraKeys ? sLenientOptions : sOptions);
        }

        public static T ToObject<T>(string json)
        {
            return (T)Read(json, typeof(T), sOptions);
        }

        public static string ToJson(object obj)
        {
            // A null obj throws NullReferenceException here from GetType, unlike LitJson, which
            // writes the JSON literal null.
            return JsonSerializer.Serialize(obj, obj.GetType(), sOptions);
        }

        public static void ToJson(object obj, JsonWriter writer)
        {
            // As above, a null obj throws here rather than writing null.
            writer.Writer.Write(JsonSerializer.Serialize(obj, obj.GetType(), writer.PrettyPrint ? sPrettyOptions : sOptions));
        }

        private static object Read(string json, Type type, JsonSerializerOptions options)
        {
            try
            {
                return JsonSerializer.Deserialize(json, type, options);
            }
            catch (Exception e) when (e is System.Text.Json.JsonException || e is NotSupportedException || e is InvalidOperationException)
            {
                throw new JsonException("Unable to read " + type.Name + " from JSON: " + e.Message, e);
            }
        }

        private static JsonSerializerOptions MakeOptions(JsonUnmappedMemberHandling unmapped, bool indented)
        {
            var resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(typeInfo =>
            {
                for (int i = typeInfo.Properties.Count - 1; i >= 0; --i)
                {
                    var provider = typeInfo.Properties[i].AttributeProvider;
                    if (provider != null && provider.IsDefined(typeof(JsonIgnore), true))
                    {
                        typeInfo.Properties.RemoveAt(i);
                    }
                }
            });

            return new JsonSerializerOptions
            {
                IncludeFields = true,
                WriteIndented = indented,
                UnmappedMemberHandling = unmapped,
                TypeInfoResolver = resolver
            };
        }
    }
}
