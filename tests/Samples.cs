/*
 * Builds test values for any type through reflection. Sample maps each simple type to a value
 * derived from n. For arrays, generic lists and other classes or structs it recurses, so nested
 * members get a value from the same n. Interfaces get a DispatchProxy whose calls return null.
 * Same compares results, item by item for sequences.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Carbon.Attributes;
using Carbon.Core.Numerics.Q64;
using Carbon.Network;

namespace Game.Common.Tests
{
    /// <summary>Values for reflection-driven tests: Sample(type, n) differs from the type's default and from Sample(type, m) for n != m.</summary>
    public static class Samples
    {
        public class InterfaceProxy : DispatchProxy
        {
            /// <summary>
            /// Every member call on an interface sample lands here and yields null.
            /// </summary>
            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                return null;
            }
        }

        public static object Sample(Type type, int n)
        {
            // Odd n gives true, even n false.
            if (type == typeof(bool)) return n % 2 == 1;
            if (type == typeof(int)) return n;
            if (type == typeof(long)) return (long)n;
            if (type == typeof(ulong)) return (ulong)n;
            if (type == typeof(uint)) return (uint)n;
            // Adding 0.5 keeps the float off whole numbers, so n = 2 gives 2.5.
            if (type == typeof(float)) return n + 0.5f;
            if (type == typeof(string)) return "text" + n;
            if (type == typeof(Suid)) return Suid.Parse("id" + n);
            if (type == typeof(NetworkPlayerID)) return new NetworkPlayerID((ulong)n);
            if (type == typeof(StreamableAssetDescriptor)) return new StreamableAssetDescriptor("asset" + n);
            if (type == typeof(Real)) return (Real)n;
            // Enum.ToObject accepts n even when no named member has that value.
            if (type.IsEnum) return Enum.ToObject(type, n);
            if (type.IsInterface) return DispatchProxy.Create(type, typeof(InterfaceProxy));
            if (type.IsArray)
            {
                // A one-element array holding the sample of the element type.
                Array array = Array.CreateInstance(type.GetElementType(), 1);
                array.SetValue(Sample(type.GetElementType(), n), 0);
                return array;
            }
            // Generic list types are created empty and given one sample of their first type
            // argument.
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(type);
                list.Add(Sample(type.GetGenericArguments()[0], n));
                return list;
            }

            // any other class or struct: a new one whose first member is a sample
            object value = Activator.CreateInstance(type, true);
            // Only writable fields, and writable properties without index parameters, can take a
            // sample.
            FieldInfo field = type.GetFields(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(f => !f.IsInitOnly);
            PropertyInfo property = type.GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p => p.CanWrite && p.GetIndexParameters().Length == 0);
            // A writable property wins over a field, and only one member is set.
            if (property != null)
            {
                property.SetValue(value, Sample(property.PropertyType, n));
            }
            else if (field != null)
            {
                field.SetValue(value, Sample(field.FieldType, n));
            }
            return value;
        }

        /// <summary>Equal values, comparing sequences item by item.</summary>
        public static bool Same(object expected, object actual)
        {
            // Strings are IEnumerable too but are compared whole; other sequences use
            // SequenceEqual, which compares each pair of items with Equals.
            if (expected is IEnumerable expectedItems && !(expected is string) && actual is IEnumerable actualItems)
            {
                return expectedItems.Cast<object>().SequenceEqual(actualItems.Cast<object>());
            }
            // Static Equals, so two nulls count as equal.
            return Equals(expected, actual);
        }
    }
}
