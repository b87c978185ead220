using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Gui;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public partial class FrmSchluesselgruppe : Window
    {

        public event PropertyChangedEventHandler PropertyChanged;

        private KeySchluesselgruppe myAusgabeSchluesselgruppe;
        private KeySchluesselgruppe myDatenSchluesselgruppe;

        public FrmSchluesselgruppe(KeySchluesselgruppe schluesselgruppe)
        {
            InitializeComponent();
            ResourceSingle.SetLanguageSupport(new LanguageSupport());
            // Passing null opens the dialog for a new, empty group.
            if (schluesselgruppe == null)
            {
                this.myDatenSchluesselgruppe = new KeySchluesselgruppe();
            }
            else
            {
                // The bindings edit the object returned by FrmHelper.Clone, not the argument.
                this.myDatenSchluesselgruppe = FrmHelper.Clone(schluesselgruppe);
            }
            this.DataContext = this.myDatenSchluesselgruppe;
            this.IsValid(this);
            FocusManager.SetFocusedElement(this, tbBezeichnung);
        }

        public KeySchluesselgruppe AusgabeSchluesselgruppe
        {
            get { return myAusgabeSchluesselgruppe; }
        }

        public KeySchluesselgruppe DatenSchluesselgruppe
        {
            get { return myDatenSchluesselgruppe; }
            set
            {
                this.myDatenSchluesselgruppe = value;
                this.NotifyPropertyChanged("Schluesselgruppe");
            }
        }

        /// <summary>
        /// Der Dialog kann jederzeit abgebrochen werden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Beendet den Dialog ohne die Eingaben zu übernehmen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A null result tells the caller the dialog was cancelled. The result is also null
            // when the window is closed any other way, because only SaveExecuted sets it.
            myAusgabeSchluesselgruppe = null;
            Close();
        }

        /// <summary>
        /// Prüft rekursiv, ob ein Element oder Kindelement Validierungsfehler hat.
        /// </summary>
        /// <param name="node"></param>
        /// <returns>true, wenn ok, false bei Validierungsfehlern</returns>
        private bool IsValid(DependencyObject node) // nach WPF-Forum, funktioniert mit jedem Control, was Child haben kann
        {
            if (node != null && Validation.GetHasError(node))
            {
                return false;
            }

            foreach (object subnode in LogicalTreeHelper.GetChildren(node))
            {
                // Logical children can be plain content such as strings. Those are skipped, and
                // the walk stops at the first error found.
                if (subnode is DependencyObject && !this.IsValid((DependencyObject)subnode))
                {
                    return false;
                }
            }
            return true;
        }

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Prüft, ob die Schlüsselgruppendaten gültig sind.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Save is enabled only while no element in the logical tree reports a validation
            // error.
            e.CanExecute = IsValid(this);
        }

        /// <summary>
        /// Nimmt die gültigen Schlüsselgruppendaten als Ergebnis an.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The result is cloned again from the edited data and then checked with CheckForEmpty.
            myAusgabeSchluesselgruppe = FrmHelper.Clone(myDatenSchluesselgruppe);
            myAusgabeSchluesselgruppe.CheckForEmpty();
            Close();
        }
    }
}
