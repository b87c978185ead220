using System.Windows;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Code behind for the FrmBarCode class.
    /// </summary>
    public partial class FrmBarCode : Window
    {

        /// <summary>
        /// Initializes a new instance of the FrmBarCode class.
        /// </summary>
        public FrmBarCode()
        {
            // The window has only an empty layout grid defined in XAML.
            InitializeComponent();
        }
    }
}
