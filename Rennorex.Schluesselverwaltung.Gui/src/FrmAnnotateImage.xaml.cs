/*
 * Code-behind for a window whose title is a bindable property: setting FensterTitel stores the
 * value and raises PropertyChanged so that bound controls update, the constructor creates its text
 * loader before building the controls defined in XAML, and a button handler closes the window.
 */
using System.ComponentModel;
using System.Windows;
using Syncfusion.UI.Xaml.ImageEditor;
using TinyMessenger;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public partial class FrmAnnotateImage : INotifyPropertyChanged
    {
        private const string MenuIconPath = @"pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/";
        
	    private string myTitel;
        public string FensterTitel
        {
            get => myTitel;
            set
            {
                myTitel = value;
                // Using nameof keeps the raised name equal to the property name that bindings look
                // up.
                NotifyPropertyChanged(nameof(FensterTitel));
            }
        }

        private void NotifyPropertyChanged(string info)
        {
            // The null-conditional call skips raising the event when no listener is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private bool EditMode
        {
            get;
            set;
        }
        
        /// <summary>
        /// Starts as Rect.Empty, which stands for no area set.
        /// </summary>
        private Rect editableAreaConst = Rect.Empty;
        private readonly Texte.Laden laden;
        private readonly TinyMessengerHub myUpdateHub;

        public FrmAnnotateImage()
        {
            laden = new Texte.Laden();
            InitializeComponent();
        }


        /// <summary>
        /// Only the Refreshed mode has a case, and it performs no action; messages with other modes
        /// match no case.
        /// </summary>
        private void OnDeliveryAction(TinyUpdateMessage tinyUpdateMessage)
        {
            switch (tinyUpdateMessage.Content.Mode)
            {
                case TinyUpdateMode.Refreshed:
                    break;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
