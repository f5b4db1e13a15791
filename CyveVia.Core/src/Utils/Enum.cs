/*
 * Maps enum values to display names and back. EnumUtil.GetEnumName reads the one NameAttribute on
 * a value's field. With none, it returns the member name, unless the enum is marked EnforceName
 * with ThrowException. Enum<T>.FromName reverses this by scanning every value and returning the
 * first whose resolved name equals the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CyveVia.Core.Utils
{
    public class Enum<T> where T : struct, IConvertible
    {
        public static IEnumerable<T> GetValues() => Enum.GetValues(typeof(T)).Cast<T>();

        public static T? FromName(string name)
        {
            // A null name returns null before the enum check, so a non-enum T only throws for
            // non-null names.
            if (null == name)
                return null;

            var type = typeof(T);
            if (!type.IsEnum)
                throw new ApplicationException("Value parameter must be an enum.");

            // Each value is unboxed as int, so this loop expects an enum whose underlying type is
            // int.
            foreach (int value in Enum.GetValues(type))
            {
                var en = (Enum)Enum.ToObject(type, value);

                string n = null;
                // A value whose name lookup throws counts as nameless and is skipped, so the
                // search carries on.
                try { n = EnumUtil.GetName(en); } catch (ApplicationException) { }

                // The match is ordinal and case-sensitive, so "active" does not match a member
                // named "Active".
                if (name.Equals(n))
                    return (T)(dynamic)en;
            }

            return null;
        }
    }
    public static class EnumUtil
    {
        public static IEnumerable<T> GetValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }

        public static TAttribute GetAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            var type = value.GetType();
            var name = Enum.GetName(type, value);
            // Returns null when the member does not carry TAttribute.
            return type.GetField(name).GetCustomAttribute<TAttribute>();
        }

        public static string GetName(this Enum value) => GetEnumName(value);
        public static string GetName<T>(object value) => GetEnumName(value);
        public static string GetEnumName(object value)
        {
            if (value == null)
                return null;

            var type = value.GetType();

            if (!type.IsEnum)
                throw new ApplicationException("Value parameter must be an enum.");

            var attrs = type.GetField(value.ToString()).GetCustomAttributes(typeof(NameAttribute), false);
            if (attrs == null || attrs.Length == 0)
            {
                var fb = type.GetCustomAttributes(typeof(EnforceNameAttribute), false);
                // With no EnforceNameAttribute on the enum, the member name is returned.
                if (fb != null && fb.Length == 1)
                {
                    var e = fb[0] as EnforceNameAttribute;
                    if (e.EnforcementType == EnforceNameAttribute.EnforcementNameEnum.ThrowException)
                        throw new ApplicationException("No NameAttribute exist in enforced enum of type " + type.Name + ", value " + value.ToString());
                    else
                        return Enum.GetName(type, value);
                }
                else
                    return Enum.GetName(type, value);
            }
            else if (attrs.Length > 1)
                throw new ApplicationException("Only 1 name attributes allowed on enum of type " + type.Name + ", value " + value.ToString());

            // NameAttribute.ToString returns its Name, so a member marked [Name("In progress")]
            // resolves to "In progress".
            return attrs[0].ToString();
        }
    }
}
