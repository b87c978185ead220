/*
 * About dialog: the constructor binds the window to itself and picks the product image from the
 * KeyMainVorgaben mode flags. A clicked hyperlink is handed to Process.Start, and the cancel
 * command closes the dialog with a false result.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.VisualBasic.ApplicationServices;
using Rennorex.Schluesselverwaltung.Entitaeten;
using System.Diagnostics;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public partial class FrmAbout : Window
    {
        #region Method
 
        public FrmAbout()
        {
            // The instance is not stored; it is constructed before InitializeComponent loads the
            // XAML.
            new OwnTextResource();

            InitializeComponent();

            this.DataContext = this;

            Microsoft.VisualBasic.ApplicationServices.ApplicationBase assemblyInfo = new Microsoft.VisualBasic.ApplicationServices.ApplicationBase();

            // The flags are checked in this order and the first true one wins, so a mode that sets
            // several flags gets the earlier image. Group and object-group mode share
            // versiontbd.png, and if no flag is true, AboutImage keeps whatever the XAML sets.
            if (KeyMainVorgaben.IsGruppenkeyManagement)
            {
                System.Windows.Media.Imaging.BitmapImage myOpenIconSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(@"/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/versiontbd.png", System.UriKind.Relative));
                this.AboutImage.Source = myOpenIconSource;
                return;
            }

            if (KeyMainVorgaben.IsObjektkeyManagement)
            {
                System.Windows.Media.Imaging.BitmapImage myOpenIconSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(@"/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/versionobj.png", System.UriKind.Relative));
                this.AboutImage.Source = myOpenIconSource;
                return;
            }

            if (KeyMainVorgaben.IsKeyManagement)
            {
                System.Windows.Media.Imaging.BitmapImage myOpenIconSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(@"/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/versionkey.png", System.UriKind.Relative));
                this.AboutImage.Source = myOpenIconSource;
                return;
            }

            if (KeyMainVorgaben.IsObjektGruppenkeyManagement)
            {
                System.Windows.Media.Imaging.BitmapImage myOpenIconSource = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(@"/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/versiontbd.png", System.UriKind.Relative));
                this.AboutImage.Source = myOpenIconSource;
                return;
            }
        }
        
        #endregion

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // The full absolute URI is passed to Process.Start, and Handled stops the
            // RequestNavigate event from routing further.
            ProcessStartInfo sInfo = new ProcessStartInfo(e.Uri.AbsoluteUri);
            Process.Start(sInfo);
            e.Handled = true;
        }

        private void CancelCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Cancel is always available, so its binding is never disabled.
            e.CanExecute = true;
        }

        private void CancelExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Setting DialogResult closes the window and makes ShowDialog return false; it throws
            // if the window was opened with Show instead of ShowDialog.
            DialogResult = false;
        }

    }
}
