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
    /// Code behind for the FrmDropAusgabe class.
    /// </summary>
    public partial class FrmDropAusgabe : Window
    {
        KeyEntleiheInformationenExtended myAusgabeInformation;
        /// <summary>
        /// Edited copy bound to the form, and the result handed back on save; the two are separate
        /// instances.
        /// </summary>
        KeyEntleiheInformationenExtended myDatenInformation;

        /// <summary>
        /// Gets the output information.
        /// </summary>
        public KeyEntleiheInformationenExtended AusgabeInformation
        {
            get { return myAusgabeInformation; }
        }

        /// <summary>
        /// Gets or sets the input information.
        /// </summary>
        public KeyEntleiheInformationenExtended DatenInformation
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
        /// Initializes a new instance of the FrmDropAusgabe class.
        /// </summary>
        public FrmDropAusgabe(KeyEntleiheInformationenExtended entleihe)
        {
            InitializeComponent();
            
            if (entleihe == null)
            {
                myDatenInformation = new KeyEntleiheInformationenExtended();
            }
            else
            {
                // Hand-outs carry a negative Anzahl (see SaveExecuted), so the form shows the
                // magnitude, e.g. -2 becomes 2. This is set on the clone after cloning.
                myDatenInformation = FrmHelper.Clone<KeyEntleiheInformationenExtended>(entleihe);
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
            // A null AusgabeInformation after the window closes means nothing was saved, also when
            // closed by the window's close button.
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
                // Logical children can be strings or other non-DependencyObjects without
                // validation state; they are skipped.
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
            // WPF requeries this, keeping Save disabled while any bound control reports a
            // validation error.
            e.CanExecute = IsValid(this);
        }

        /// <summary>
        /// Called when [save executed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The result is a further copy, so negating it leaves the form's values untouched.
            myAusgabeInformation = FrmHelper.Clone<KeyEntleiheInformationenExtended>(myDatenInformation) as KeyEntleiheInformationenExtended;
            // Stores the hand-out as a negative count: entering 2 yields Anzahl -2.
            myAusgabeInformation.Anzahl *= -1;
            if (myAusgabeInformation.Dauerleihe)
            {
                // A permanent loan always carries DateTime.MinValue as return date.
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
