/*
 * Combines several bound values into one boolean for WPF multi-bindings: the result is true as
 * soon as any value is a boolean true.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public class BooleanOrConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
            {
                return false;
            }

            foreach (var value in values)
            {
                // Values that are not bool, such as unset binding values, count as false, and an
                // empty array yields false.
                if (value is bool b && b)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only one-way bindings are supported, because converting back throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
