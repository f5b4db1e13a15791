/*
 * Converts between decimal and currency text for MvvmCross bindings. Both directions use
 * ViewConstants.CultureInfo and ignore the culture argument.
 */
using System;
using System.Globalization;
using CyveVia.Core.Constants;
using MvvmCross.Converters;

namespace TalbeTo.Core.Converters
{
    public class CurrencyConverter : MvxValueConverter<decimal, string>
    {
        protected override string Convert(decimal value, Type targetType, object parameter, CultureInfo culture)
        {
            // The "C" format takes its symbol, separators and decimal count from
            // ViewConstants.CultureInfo, not from the binding.
            return string.Format(ViewConstants.CultureInfo, "{0:C}", value);
        }

        /// <summary>
        /// Parses in ViewConstants.CultureInfo, matching Convert. Text that is not a
        /// valid amount throws.
        /// </summary>
        protected override decimal ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal result = Decimal.Parse(value, NumberStyles.Currency, ViewConstants.CultureInfo);
            return result;
        }
    }
}
