/*
 * A Contains overload that takes a StringComparison; a null source gives false, not an exception.
 */
using System;

namespace CyveVia.Core.Extensions
{
    public static class StringExtensions
    {
        public static bool Contains(this string source, string toCheck, StringComparison comparison)
        {
            return source?.IndexOf(toCheck, comparison) >= 0;
        }
    }
}
