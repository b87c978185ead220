using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.ComponentModel;
using Rennorex.Schluesselverwaltung.Entitaeten;
using System.Windows.Media.Effects;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Code behind for the FrmAusgabeDaten class.
    /// </summary>
    public partial class FrmAusgabeDaten : Window
    {
        /// <summary>
        /// Edited copy bound to the form, and the result handed back on save; the two are separate
        /// instances so edits never reach the result before saving.
        /// </summary>
        KeyEntleiheInformationen myAusgabeInformation;
        KeyEntleiheInformationen myDatenInformation;

        /// <summary>
        /// Gets the output information.
        /// </summary>
        public KeyEntleiheInformationen AusgabeInformation
        {
            get { return myAusgabeInformation; }
        }

        /// <summary>
        /// Gets or sets the input information.
        /// </summary>
        public KeyEntleiheInformationen DatenInformation
        {
            get
            {
                return myDatenInformation;
            }
            set
            {
                myDatenInformation = value;
                // Raises the event under the name "Information", not "DatenInformation".
                NotifyPropertyChanged("Information");
            }
        }

        /// <summary>
        /// Initializes a new instance of the FrmAusgabeDaten class.
        /// </summary>
        public FrmAusgabeDaten(KeyEntleiheInformationen entleihe)
        {
            InitializeComponent();
            ResourceSingle.SetLanguageSupport(new LanguageSupport());
            // Without an incoming loan the form starts from a fresh object with default values.
            if (entleihe == null)
            {
                myDatenInformation = new KeyEntleiheInformationen();
            }
            else
            {
                // Hand-outs carry a negative Anzahl (see SaveExecuted), so the form shows the
                // magnitude, e.g. -3 becomes 3. This is set on the clone, not the caller's object.
                myDatenInformation = FrmHelper.Clone<KeyEntleiheInformationen>(entleihe);
                myDatenInformation.Anzahl = Math.Abs(myDatenInformation.Anzahl);
            }
            // Bindings edit the clone, so the caller's object keeps its values if the dialog is
            // cancelled.
            this.DataContext = myDatenInformation;
            FocusManager.SetFocusedElement(this, duAnzahlAusleihe);
        }

        /// <summary>
        /// Called when [close can execute].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        private void CloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Called when [close executed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A null AusgabeInformation after the window closes means nothing was saved. Closing
            // with the window's own close button also leaves it null.
            myAusgabeInformation = null;
            Close();
        }
        
        /// <summary>
        /// Walks a dependency tree to get all the children and check to see if any have errors in validation bound to them.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        bool IsValid(DependencyObject node)
        {
            // Check if dependency object was passed
            if (node != null && Validation.GetHasError(node))
                return false;

            // Validate all the descendents
            foreach (object subnode in LogicalTreeHelper.GetChildren(node))
            {
                // Logical children can be plain strings or other non-DependencyObjects, which
                // carry no validation state and are skipped.
                if (subnode is DependencyObject)
                {
                    // If a child of the subnode has an error then return false.
                    if (IsValid((DependencyObject)subnode) == false) return false;
                }
            }

            // All the children of this node were valid
            return true;
        }
        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <param name="info">The info.</param>
        void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        /// <summary>
        /// Called when [save can execute].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        private void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // WPF requeries this, so the Save button stays disabled while any binding reports an
            // error, such as an Anzahl value whose setter throws.
            e.CanExecute = IsValid(this);
        }

        /// <summary>
        /// Called when [save executed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The result is a further copy, so the sign change below does not show in the bound
            // form.
            myAusgabeInformation = FrmHelper.Clone<KeyEntleiheInformationen>(myDatenInformation) as KeyEntleiheInformationen;
            // Stores the hand-out as a negative count: entering 3 yields Anzahl -3.
            myAusgabeInformation.Anzahl *= -1;
            if (myAusgabeInformation.Dauerleihe)
            {
                // A permanent loan always carries DateTime.MinValue as return date, whatever the
                // picker held.
                myAusgabeInformation.RueckgabeDatum = DateTime.MinValue;
            }
            Close();
        }

        /// <summary>
        /// Occurs when [property changed].
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
