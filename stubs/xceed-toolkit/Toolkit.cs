// Stand-in for the Extended WPF Toolkit (namespace Xceed.Wpf.Toolkit), written from the dialogs of
// Dialogs (quantities in FrmZugang, FrmAbgang, FrmRueckgabe, FrmAusgabeDaten, FrmDropAusgabe,
// FrmSchluessel, FrmZylinder; dates in FrmAusgabeDaten, FrmDropAusgabe, FrmModifyDaten, FrmPerson)
// and the message boxes of Gui: a decimal field on a TextBox, a date field on a DatePicker,
// and WPF's own message box.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return System.Windows.MessageBox.Show(messageText, caption, button, icon);
        }
    }

    /// <summary>A number typed as text; Value is empty while the text is no number, and never below Minimum.</summary>
    public class DecimalUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(decimal?), typeof(DecimalUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DecimalUpDown)d).ShowValue(), (d, value) => ((DecimalUpDown)d).Limit((decimal?)value)));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(decimal?), typeof(DecimalUpDown), new PropertyMetadata(null));

        public decimal? Value
        {
            get { return (decimal?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public decimal? Minimum
        {
            get { return (decimal?)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            Value = Parse();
        }

        private object Limit(decimal? value)
        {
            return value.HasValue && Minimum.HasValue && value < Minimum ? Minimum : value;
        }

        /// <summary>The text stays as typed while it reads as the value.</summary>
        private void ShowValue()
        {
            if (Parse() != Value)
            {
                Text = Value?.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
            }
        }

        private decimal? Parse()
        {
            decimal number;
            return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out number) ? number : (decimal?)null;
        }
    }

    /// <summary>A date chosen in the picker; Value keeps the time of day it had.</summary>
    public class DateTimePicker : DatePicker
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(DateTime?), typeof(DateTimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DateTimePicker)d).SelectedDate = ((DateTime?)e.NewValue)?.Date));

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        protected override void OnSelectedDateChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectedDateChanged(e);
            DateTime? date = SelectedDate;
            if (date?.Date != Value?.Date)
            {
                Value = date.HasValue && Value.HasValue ? date.Value.Date + Value.Value.TimeOfDay : date;
            }
        }
    }
}
