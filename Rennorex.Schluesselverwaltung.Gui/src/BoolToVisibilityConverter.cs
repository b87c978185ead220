using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Bool to Visibility Converter Class
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public sealed class BoolToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BoolToVisibilityConverter"/> class.
        /// </summary>
        public BoolToVisibilityConverter()
        {
            this.TrueValue = Visibility.Visible;
            this.FalseValue = Visibility.Collapsed;
        }

        /// <summary>
        /// Gets or sets the True value.
        /// </summary>
        /// <value>The True value.</value>
        public Visibility TrueValue { get; set; }

        /// <summary>
        /// Gets or sets the False value.
        /// </summary>
        /// <value>The False value.</value>
        public Visibility FalseValue { get; set; }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a bool, including null, gives null, so the binding falls back
            // to its fallback value.
            if (!(value is bool)) return null;
            return (bool)value ? this.TrueValue : this.FalseValue;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // If TrueValue and FalseValue are the same, true wins. Any value matching neither
            // gives null.
            if (Equals(value, this.TrueValue)) return true;
            if (Equals(value, this.FalseValue)) return false;
            return null;
        }

    }
}
