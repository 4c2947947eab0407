/*
 * Copies values between objects of different types by matching public member names through
 * reflection. Member maps are cached per type in two concurrent dictionaries, one for readable
 * source members and one for writable destination members, so each type is reflected only once.
 * MapObject drives the copy and calls TryConvert for each value. TryConvert calls back into
 * MapObject for list items and nested objects, which is how whole object graphs get copied.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace WelbeVel.Base
{
    /// <summary>
    /// 按成员名称在两个类型之间复制数据。公开属性和字段都参与；同名成员类型不同时做数值转换，
    /// 列表逐项映射，其它类对象递归映射；无法转换的成员保持目标的缺省值。
    /// </summary>
    public static class Mapper
    {
        /// <summary>
        /// Readable and writable members are kept in separate caches because a read-only property
        /// belongs in the reader map but not in the writer map.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Dictionary<string, MemberInfo>> readers = new ConcurrentDictionary<Type, Dictionary<string, MemberInfo>>();
        private static readonly ConcurrentDictionary<Type, Dictionary<string, MemberInfo>> writers = new ConcurrentDictionary<Type, Dictionary<string, MemberInfo>>();

        public static TDest Map<TSource, TDest>(this TSource source)
        {
            if (source == null)
                return default(TDest);
            return (TDest)MapObject(source, typeof(TDest));
        }

        public static List<TDest> Map<TSource, TDest>(this List<TSource> source)
        {
            if (source == null)
                return null;
            // Null items become the default of TDest, so list positions are preserved.
            return source.Select(item => item == null ? default(TDest) : (TDest)MapObject(item, typeof(TDest))).ToList();
        }

        private static object MapObject(object source, Type destType)
        {
            if (source == null)
                return null;
            // Value types, strings and list sources are first tried as a direct conversion, for
            // example an int into a long. Only if that fails does it build a new instance and copy
            // members.
            if ((!destType.IsClass || destType == typeof(string) || source is IList) && TryConvert(source, destType, out object converted))
                return converted;
            // The destination type needs a parameterless constructor. If Activator throws at the
            // top level, the exception reaches the caller, but inside TryConvert it is caught and
            // the member keeps its default.
            object dest = Activator.CreateInstance(destType);
            var sourceMembers = readers.GetOrAdd(source.GetType(), t => GetMembers(t, true));
            var destMembers = writers.GetOrAdd(destType, t => GetMembers(t, false));
            // Walks the destination members, so extra source members are ignored. Names match
            // case-sensitively, and unmatched destination members keep what the constructor set.
            foreach (var pair in destMembers)
            {
                if (!sourceMembers.TryGetValue(pair.Key, out MemberInfo sourceMember))
                    continue;
                object value = GetValue(sourceMember, source);
                // A null source value is skipped rather than written, so a default set in the
                // destination constructor survives.
                if (value == null)
                    continue;
                // A failed conversion leaves that member unchanged without any error.
                if (TryConvert(value, MemberType(pair.Value), out object destValue))
                    SetValue(pair.Value, dest, destValue);
            }
            return dest;
        }

        private static bool TryConvert(object value, Type destType, out object result)
        {
            result = null;
            Type valueType = value.GetType();
            // Assignable values are used as they are. So a reference-type member, such as an array
            // or a same-typed nested object, ends up shared by source and destination rather than
            // copied.
            if (destType.IsAssignableFrom(valueType))
            {
                result = value;
                return true;
            }
            // Nullable targets convert to their underlying type, so "5" mapped into an int? gives
            // 5.
            Type target = Nullable.GetUnderlyingType(destType) ?? destType;
            try
            {
                if (target.IsEnum)
                {
                    if (value is string text)
                    {
                        // Enum names match case-insensitively. An unknown name throws inside the
                        // try, and the conversion reports failure.
                        result = Enum.Parse(target, text, true);
                        return true;
                    }
                    if (value is IConvertible)
                    {
                        // The number is converted to the enum's underlying type first, so a long 2
                        // works for an int-based enum. Undefined numbers are accepted as they are.
                        result = Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
                        return true;
                    }
                    return false;
                }
                if (target == typeof(string))
                {
                    result = Convert.ToString(value, CultureInfo.InvariantCulture);
                    return true;
                }
                if (target.IsPrimitive || target == typeof(decimal))
                {
                    // DateTime implements IConvertible but has no numeric conversion, so it is
                    // refused up front instead of throwing.
                    if (!(value is IConvertible) || value is DateTime)
                        return false;
                    object number = value is Enum ? Convert.ChangeType(value, Enum.GetUnderlyingType(valueType), CultureInfo.InvariantCulture) : value;
                    // Non-string values reach char through UInt16, so 65.0 becomes 'A', where a
                    // direct Convert.ToChar on a double would throw.
                    result = target == typeof(char) && !(number is string)
                        ? (object)Convert.ToChar(Convert.ToUInt16(number, CultureInfo.InvariantCulture))
                        : Convert.ChangeType(number, target, CultureInfo.InvariantCulture);
                    return true;
                }
                if (target == typeof(DateTime))
                {
                    // Only strings become DateTime, parsed with the invariant culture. A numeric
                    // timestamp, for example, is refused.
                    if (!(value is string))
                        return false;
                    result = Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                    return true;
                }
                // Only generic list targets such as List<T> qualify here. An array target is not
                // generic, has no parameterless constructor, and so falls through to false.
                if (value is IList list && typeof(IList).IsAssignableFrom(target) && target.IsGenericType)
                {
                    Type itemType = target.GetGenericArguments()[0];
                    IList destList = (IList)Activator.CreateInstance(target);
                    foreach (var item in list)
                        destList.Add(item == null ? null : MapObject(item, itemType));
                    result = destList;
                    return true;
                }
                // Any other class-to-class pair with a parameterless constructor recurses into
                // MapObject. String sources are excluded, so text never becomes an empty object.
                if (target.IsClass && valueType.IsClass && !(value is string) && target.GetConstructor(Type.EmptyTypes) != null)
                {
                    result = MapObject(value, target);
                    return true;
                }
            }
            catch (Exception)
            {
                // Any exception, including one from nested mapping, counts as failure. Only that
                // one member is skipped, and the other members are still copied.
                return false;
            }
            return false;
        }

        private static Dictionary<string, MemberInfo> GetMembers(Type type, bool forRead)
        {
            var members = new Dictionary<string, MemberInfo>();
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Readonly fields can be read but not written, so they appear only in the reader
                // map.
                if (forRead || !field.IsInitOnly)
                    members[field.Name] = field;
            }
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers need arguments, so they are skipped.
                if (property.GetIndexParameters().Length > 0)
                    continue;
                // The parameterless GetGetMethod and GetSetMethod return only public accessors. So
                // a property with a private setter is read from sources but never written.
                if (forRead ? property.CanRead && property.GetGetMethod() != null : property.CanWrite && property.GetSetMethod() != null)
                    members[property.Name] = property;
            }
            return members;
        }

        private static Type MemberType(MemberInfo member)
        {
            return member is PropertyInfo property ? property.PropertyType : ((FieldInfo)member).FieldType;
        }

        private static object GetValue(MemberInfo member, object target)
        {
            return member is PropertyInfo property ? property.GetValue(target, null) : ((FieldInfo)member).GetValue(target);
        }

        private static void SetValue(MemberInfo member, object target, object value)
        {
            if (member is PropertyInfo property)
                property.SetValue(target, value, null);
            else
                ((FieldInfo)member).SetValue(target, value);
        }
    }
}
