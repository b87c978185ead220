using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Interaction logic for FrmModifyDaten.xaml
    /// </summary>
    public partial class FrmModifyDaten : Window
    {
        public FrmModifyDaten(KeyEntleiheInformationen entleihe)
        {
            InitializeComponent();

            ResourceSingle.SetLanguageSupport(new LanguageSupport());

            //neuer Datensatz
            if (entleihe == null)
            {
                myDatenInformation = new KeyEntleiheInformationen();
            }
            else
            { 
                // The form edits a clone, so bound changes never reach the caller's object.
                myDatenInformation = FrmHelper.Clone(entleihe);
                //Überfpüfung, ob es sich um die Rückgabe eines Schlüssels handelt
                myDatenInformation.Anzahl = System.Math.Abs(myDatenInformation.Anzahl);

            }

        // All XAML bindings resolve against this working copy, not against the window.
        DataContext = myDatenInformation;

            //Fokus setzen auf Bezeichnung (zwecks ENTER-Weitergabe für Schnelleingabe)
            FocusManager.SetFocusedElement(this, dpAusgabeDatum);
        }

        /// <summary>
        /// Resultat für den Aufrufen, reset im Cancel!
        /// </summary>
        KeyEntleiheInformationen myAusgabeInformation = null;

        public KeyEntleiheInformationen AusgabeInformation
        {

            get { return myAusgabeInformation; }
        }

        /// <summary>
        /// Aktuelles Objekt
        /// </summary>
        KeyEntleiheInformationen myDatenInformation = null;

        public KeyEntleiheInformationen DatenInformation
        {
            get
            {
                return myDatenInformation;
            }
            set
            {
                myDatenInformation = value;
                NotifyPropertyChanged("Information");
            }
        }


        #region INotifyPropertyChanged Members
        // Declare the event
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion 


            #region Event Handlers

            private void CloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
            {
                e.CanExecute = true;
            }

            private void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
            {
                // Cleared so that a cancelled dialog always leaves AusgabeInformation null.
                myAusgabeInformation = null; //resetting value on no action
                this.Close();
            }


        /// <summary>
        /// Validation Check
        /// </summary>
        private bool IsValid(DependencyObject node)
        {
            // Check if dependency object was passed
            if (node != null)
            {
                // Check if dependency object is valid.
                // NOTE: Validation.GetHasError works for controls that have validation rules attached 
                if (Validation.GetHasError(node))
                {
                    // The first error found ends the walk, and no further children are checked.
                    return false;
                }
            }

            // Validate all the bindings on the children
            foreach (object subnode in LogicalTreeHelper.GetChildren(node))
            {
                // Only dependency objects can carry validation errors. Plain content in the
                // logical tree, such as strings, is skipped.
                if (subnode is DependencyObject)
                {
                    //Recursive call with validation, Ende wenn null in Rekursion!
                    if (IsValid((DependencyObject)subnode) == false) return false;
                }
            }

            // All forms are valid
            return true;
        }

        /// <summary>
        /// NotifyPropertyChanged
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(string info)
        {
            // Raise the event
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Runs on every command requery and walks the whole logical tree. Buchen stays disabled
        /// while any binding reports a validation error.
        /// </summary>
        private void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Check the validity of all the controls on the win
            e.CanExecute = IsValid(this);
        }

        /// <summary>
        /// Clones again, so the result is independent of the working copy that is still bound.
        /// </summary>
        private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            //Übernahme des Objektes, hier keine Prüfung, Prüfung wird zuhor durchgeführt.

            myAusgabeInformation = FrmHelper.Clone<KeyEntleiheInformationen>(myDatenInformation);
            // The result carries the negated count. For example, Anzahl 3 in the form becomes -3
            // in AusgabeInformation, while the working copy keeps 3.
            myAusgabeInformation.Anzahl = myAusgabeInformation.Anzahl * -1;
            // A permanent loan has no return date, so DateTime.MinValue is written in its place in
            // the result only.
            if (myAusgabeInformation.Dauerleihe)
            {
                myAusgabeInformation.RueckgabeDatum= System.DateTime.MinValue;
            }
            
            this.Close();
        }

            #endregion
        }
    }
