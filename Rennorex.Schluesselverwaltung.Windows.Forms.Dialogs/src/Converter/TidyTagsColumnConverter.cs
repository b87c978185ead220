using System;
using System.Globalization;
using System.Windows.Data;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Converter
{
    /// <summary>
    /// One-way converter for the Tags column: the stored tag string "Tuer;Keller;" is shown as
    /// "Tuer, Keller".
    /// </summary>
    public class TidyTagsColumnConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Join(", ", (value as string ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
