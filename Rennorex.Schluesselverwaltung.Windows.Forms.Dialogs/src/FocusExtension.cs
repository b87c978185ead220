/*
 * Attached bool property that moves keyboard focus to the element it is set on when its value
 * becomes true, so focus can be requested through a binding instead of code-behind.
 */
using System.Windows;
using System.Windows.Controls;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public static class FocusExtension
    {
        public static bool GetIsFocused(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsFocusedProperty);
        }

        public static void SetIsFocused(DependencyObject obj, bool value)
        {
            obj.SetValue(IsFocusedProperty, value);
        }

        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.RegisterAttached(
                "IsFocused", typeof(bool), typeof(FocusExtension),
                new UIPropertyMetadata(false, OnIsFocusedPropertyChanged));

        /// <summary>
        /// The target must be a UIElement or the cast throws. WPF calls this only when the value
        /// actually changes, so focusing again needs a false in between; false itself does nothing.
        /// </summary>
        private static void OnIsFocusedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uie = (UIElement)d;
            if ((bool)e.NewValue)
            {
                uie.Focus(); // Don't care about false values.
            }
        }
    }
}
