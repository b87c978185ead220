using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Rennorex.Schluesselverwaltung.Entitaeten;


namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Interaktionslogik für FrmInformation.xaml
    /// </summary>
    public partial class FrmInformationen : Window, INotifyPropertyChanged
    {
         public event PropertyChangedEventHandler PropertyChanged;

        #region Fields (1) 

        private ProgramDetails details;

        #endregion Fields 

        #region Constructors (1) 

        public FrmInformationen(ProgramDetails details)
        {
          this.InitializeComponent();
          // The window binds to itself, so the XAML reads Servername, UserName and LicenseVersion
          // from these properties; Details is set first, as they read through it.
          Details = details;
          this.DataContext = this;
        }

        #endregion Constructors 

        #region Properties (4) 

        /// <summary>
        /// Only "Details" is announced on change. The three derived properties read through it.
        /// </summary>
        public ProgramDetails Details 
        {
          get
          {
            return details;
          }
          set
          {
            details = value;
            NotifyPropertyChanged("Details");
          }
        }
        /// <summary>
        /// Reads through details, so this throws while it is null.
        /// </summary>
        public String Servername
        {
            get { return details.Server;}
        }
        public String UserName
        {
            get { return details.UserName; }
        }
        public string LicenseVersion 
        {
          get { return details.LicenseVersion; }
        }



        #endregion Properties 

        #region Eventhandler 

        #region Methods (3) 

        /// <summary>
        /// Ereignis Behandlung zur Prüfung ob sich das Dialog mit übernahme der Daten schließen lässt 
        /// </summary>
        void CancelCanExecute(Object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        void CancelExecuted(Object sender, ExecutedRoutedEventArgs e)
        {
            // Setting DialogResult closes the window. It only works when the window was opened
            // with ShowDialog.
            DialogResult = false;
        }

        /// <summary>
        /// OnPropertyChanged Ereignis
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
          if (PropertyChanged != null)
          {
            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
          }
        }

        #endregion Methods 

    #endregion Eventhandler
  }
}
