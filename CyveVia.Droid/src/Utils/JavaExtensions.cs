/*
 * Lets any .NET value travel through APIs that take a Java.Lang.Object. ToJavaObject wraps the
 * value in a JavaHolder, and ToNetObject unwraps it and disposes the holder. A null reference maps
 * to null in both directions.
 */
using System;
using Java.Lang;

namespace CyveVia.Droid.Utils
{
    /// <summary>
    /// This handles c# to java object extensions
    /// </summary>
    public class JavaHolder : Java.Lang.Object
    {
        /// <summary>
        /// The wrapped .NET value, held as a plain object reference.
        /// </summary>
        public readonly object Instance;

        public JavaHolder(object instance)
        {
            Instance = instance;
        }
    }

    /// <summary>
    /// This handles c# to java object extensions
    /// </summary>
    public static class JavaExtensions
    {
        public static Java.Lang.Object ToJavaObject<TObject>(this TObject value)
        {
            // Only null references become null. Value types are always wrapped, so 0 or false
            // still yields a holder.
            if(Equals(value,default(TObject)) && !typeof(TObject).IsValueType)
            {
                return null;
            }

            return new JavaHolder(value);
        }

        public static TObject ToNetObject<TObject>(this Java.Lang.Object value)
        {
            if (value == null)
            {
                return default(TObject);
            }

            if (!(value is JavaHolder))
            {
                // Any Java object that was not produced by ToJavaObject is rejected instead of
                // being cast.
                throw new InvalidOperationException("Unable to convert to .NET object. Only Java.Lang.Object created with .ToJavaObject() can be converted.");
            }

            try
            {
                // An invalid cast throws InvalidCastException. The finally block still disposes
                // the holder, whether or not the cast succeeded.
                return (TObject) ((JavaHolder) value).Instance;
            }
            finally
            {
                value.Dispose();
            }
        }
    }
}
