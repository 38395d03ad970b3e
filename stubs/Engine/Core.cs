// Stand-in for the Carbon engine's core (Carbon.Core and its collections, numerics and entities):
// only the members that Game.Common calls, doing their work for real.
using System;
using System.Collections.Generic;
using System.IO;

namespace Carbon.Core
{
    public abstract class PathSystem
    {
    }

    /// <summary>The host's file system.</summary>
    public sealed class HostPathSystem : PathSystem
    {
        public static readonly HostPathSystem Default = new HostPathSystem();
    }

    /// <summary>The engine's virtual file system, '/' separated.</summary>
    public sealed class VfsPathSystem : PathSystem
    {
    }

    /// <summary>
    /// A path in one path system: the host's file system, or the engine's virtual one ('/' separated).
    /// </summary>
    public struct Path<TSystem> : IEquatable<Path<TSystem>> where TSystem : PathSystem
    {
        private static readonly char kSeparator = typeof(TSystem) == typeof(VfsPathSystem) ? '/' : System.IO.Path.DirectorySeparatorChar;

        public static readonly Path<TSystem> Empty = new Path<TSystem>(string.Empty);

        private readonly string mValue;

        private Path(string value)
        {
            mValue = value;
        }

        public string Value { get { return mValue ?? string.Empty; } }

        public static Path<TSystem> Raw(string value)
        {
            return new Path<TSystem>(value);
        }

        public static Path<TSystem> MakeNormal(string value)
        {
            string normal = (value ?? string.Empty).Replace('\\', kSeparator).Replace('/', kSeparator);
            if (normal.Length > 1 && normal[normal.Length - 1] == kSeparator)
            {
                normal = normal.TrimEnd(kSeparator);
            }
            return new Path<TSystem>(normal);
        }

        public static Path<VfsPathSystem> Vfs(string value)
        {
            return Path<VfsPathSystem>.MakeNormal(value);
        }

        public static Path<TOther> ConvertFromStr<TOther>(string value) where TOther : PathSystem
        {
            return Path<TOther>.MakeNormal(value);
        }

        public Path<TSystem> Combine(params string[] parts)
        {
            string combined = Value;
            foreach (string part in parts)
            {
                combined = combined.Length == 0 ? part : combined.TrimEnd(kSeparator) + kSeparator + part;
            }
            return new Path<TSystem>(combined);
        }

        /// <param name="normalize">Also normalize the separators of the result.</param>
        public Path<TSystem> Combine(string part, bool normalize)
        {
            Path<TSystem> combined = Combine(part);
            return normalize ? MakeNormal(combined.Value) : combined;
        }

        public Path<TSystem> Combine(string part1, string part2, bool normalize)
        {
            Path<TSystem> combined = Combine(part1, part2);
            return normalize ? MakeNormal(combined.Value) : combined;
        }

        public Path<TSystem> Combine(Path<VfsPathSystem> relative, bool normalize = false)
        {
            return Combine(relative.Value.Replace('/', kSeparator), normalize);
        }

        public Path<TSystem> Canonicalize()
        {
            if (Value.Length == 0)
            {
                return this;
            }
            return MakeNormal(System.IO.Path.GetFullPath(MakeNormal(Value).Value));
        }

        public void Split(out Path<TSystem> parentDir, out string name)
        {
            string value = MakeNormal(Value).Value;
            int split = value.LastIndexOf(kSeparator);
            parentDir = new Path<TSystem>(split < 0 ? string.Empty : split == 0 ? value.Substring(0, 1) : value.Substring(0, split));
            name = value.Substring(split + 1);
        }

        public bool Equals(Path<TSystem> other)
        {
            return string.Equals(Value, other.Value, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return obj is Path<TSystem> && Equals((Path<TSystem>)obj);
        }

        public override int GetHashCode()
        {
            return StringComparer.Ordinal.GetHashCode(Value);
        }

        public override string ToString()
        {
            return Value;
        }
    }

    public static class HostPathUtility
    {
        public static Path<HostPathSystem> Canonicalize(Path<HostPathSystem> path)
        {
            return path.Canonicalize();
        }

        public static Path<HostPathSystem> MakeCanonical(string path)
        {
            return Path<HostPathSystem>.MakeNormal(path).Canonicalize();
        }
    }

    public struct Name
    {
        private readonly string mValue;

        public Name(string value)
        {
            mValue = value;
        }

        public override string ToString()
        {
            return mValue;
        }
    }

    public static class Checksum
    {
        public static int Combine(params int[] hashes)
        {
            var hash = new HashCode();
            foreach (int value in hashes)
            {
                hash.Add(value);
            }
            return hash.ToHashCode();
        }
    }

    /// <summary>
    /// The engine's log: here every message goes to standard error.
    /// </summary>
    public static class Log
    {
        public enum Channel
        {
            Game,
            Levels,
            Pipeline,
            VFS
        }

        public static void Error(Channel channel, string format, params object[] args)
        {
            Write("Error", channel, string.Format(format, args));
        }

        public static void Exception(Channel channel, Exception exception)
        {
            Write("Exception", channel, exception.ToString());
        }

        public static void Exception(Channel channel, string format, params object[] args)
        {
            Write("Exception", channel, string.Format(format, args));
        }

        private static void Write(string kind, Channel channel, string message)
        {
            Console.Error.WriteLine("[{0}][{1}] {2}", kind, channel, message);
        }
    }

    public class VfsPackInfo
    {
    }

    public struct OperationResult
    {
    }

    public static class ReflectionTypeHelpers
    {
        public static class GetType<T>
        {
            public static readonly string kName = typeof(T).Name;
        }
    }
}

namespace Carbon.Core.Collections
{
    public class Collection<T> : List<T>
    {
        public Collection()
        {
        }

        public Collection(int capacity)
            : base(capacity)
        {
        }

        public Collection(IEnumerable<T> items)
            : base(items)
        {
        }
    }

    public class BBIHashSet<T> : HashSet<T>
    {
    }

    public struct KeyValueTuple<TKey, TValue> : IEquatable<KeyValueTuple<TKey, TValue>>
    {
        public TKey Key;
        public TValue Value;

        public KeyValueTuple(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public bool Equals(KeyValueTuple<TKey, TValue> other)
        {
            return EqualityComparer<TKey>.Default.Equals(Key, other.Key) && EqualityComparer<TValue>.Default.Equals(Value, other.Value);
        }

        public override bool Equals(object obj)
        {
            return obj is KeyValueTuple<TKey, TValue> && Equals((KeyValueTuple<TKey, TValue>)obj);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Key, Value);
        }
    }
}

namespace Carbon.Core.Collections.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>The one element of the sequence; throws when it holds none or more than one.</summary>
        public static T Single<T>(this IEnumerable<T> items)
        {
            using (IEnumerator<T> e = items.GetEnumerator())
            {
                if (!e.MoveNext())
                {
                    throw new InvalidOperationException("The sequence is empty.");
                }
                T result = e.Current;
                if (e.MoveNext())
                {
                    throw new InvalidOperationException("The sequence holds more than one element.");
                }
                return result;
            }
        }
    }
}

namespace Carbon.Core.Numerics.Q64
{
    /// <summary>
    /// A 32.32 fixed-point number.
    /// </summary>
    public struct Real : IEquatable<Real>
    {
        private const long kOne = 1L << 32;

        private readonly long mRaw;

        private Real(long raw)
        {
            mRaw = raw;
        }

        public static implicit operator Real(int value)
        {
            return new Real(value * kOne);
        }

        public static implicit operator Real(double value)
        {
            return new Real((long)Math.Round(value * kOne));
        }

        /// <summary>The integer part, truncated toward zero.</summary>
        public static int IntValue(Real value)
        {
            return (int)(value.mRaw / kOne);
        }

        public bool Equals(Real other)
        {
            return mRaw == other.mRaw;
        }

        public override bool Equals(object obj)
        {
            return obj is Real && Equals((Real)obj);
        }

        public override int GetHashCode()
        {
            return mRaw.GetHashCode();
        }
    }
}

namespace Carbon.Core.Entities
{
    /// <summary>A handle to an entity of the world TWorld.</summary>
    public struct Entity<TWorld>
    {
    }
}

namespace Carbon.Presentation
{
    /// <summary>The presentation world.</summary>
    public sealed class Pres
    {
    }
}
