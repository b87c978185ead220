/*
 * Converts values for display in one direction only. DateTime.MinValue becomes a localized text
 * looked up by resource key, and any other DateTime becomes its short date string. Every other
 * value, null included, becomes a dash.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Rennorex.Schluesselverwaltung.BusinessLayer;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public class DateConverter : IValueConverter
    {
        private OwnTextResource laden;

        public DateConverter()
        {
          laden = new OwnTextResource();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
          if (value is DateTime)
          {
            DateTime datum = (DateTime)value;
            // MinValue acts as a marker for the special text and is never shown as a date.
            if (datum == DateTime.MinValue)
            {
              return laden.LokalisierterText("DateConverterContinousLoan");
            }
            else
            {
              // ToShortDateString formats with the current thread culture; the culture argument is
              // not used.
              return datum.ToShortDateString();
            }
          }
          else
          {
            return string.Format("{0}", "-");
          }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
          // Display only: a two-way binding that writes back gets NotSupportedException.
          throw new NotSupportedException();
        }
    }
}
