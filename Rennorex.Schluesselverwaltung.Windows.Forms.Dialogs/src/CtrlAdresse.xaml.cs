/*
 * Holds a helper that gives a non-empty text box a Cornsilk background, plus the code-behind of an
 * address user control, which only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public static class WpfHelper
    {
        public static void SetTextBoxBackgroundWithText(object sender)
        {
            // Senders that are not TextBoxes are ignored, and a box that becomes empty goes back
            // to the system window brush.
            if (sender is TextBox textbox)
            {
                textbox.Background = textbox.Text.Length > 0 ?
                    Brushes.Cornsilk :
                    SystemColors.WindowBrush;
            }
        }
    }

    /// <summary>
    /// Interaction logic for CtrlAdresse.xaml
    /// </summary>
    public partial class CtrlAdresse : UserControl
    {
        public CtrlAdresse()
        {
            this.InitializeComponent();
        }
    }
}
