namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    #region NameSpaces

    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Texte;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    #endregion

    /// <summary>
    /// Interaktionslogik für FrmAbgang.xaml
    /// </summary>
    public partial class FrmAbgang : Window
    {
        #region Felder

        /// <summary>
        /// The my datenbewegung
        /// </summary>
        private KeyBewegungInformationen myDatenBewegung;

        /// <summary>
        /// The my rueckgabe information
        /// </summary>
        private KeyBewegungInformationen myRueckgabeInformation = null;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Initializes a new instance of the <see cref="FrmAbgang" /> class.
        /// </summary>
        /// <param name="entleihe">The entleihe.</param>
        public FrmAbgang(KeyBewegungInformationen entleihe)
        {
            // A null argument starts the dialog from a new, empty movement record. Otherwise the
            // controls edit the copy made by FrmHelper.Clone, not entleihe itself.
            this.InitializeComponent();

            ResourceSingle.SetLanguageSupport(new LanguageSupport());
            
            if (entleihe == null)
            {
                this.myDatenBewegung = new KeyBewegungInformationen();
            }
            else
            {
                // Vollständig klonen
                this.myDatenBewegung = FrmHelper.Clone<KeyBewegungInformationen>(entleihe);
            }

            // Assigned only after myDatenBewegung is settled, because every binding reads from
            // this object, including the validated Anzahl.
            this.DataContext = this.myDatenBewegung;
            // Gives duAnzahlAbgang the logical focus in the window's focus scope, so input starts
            // in the quantity field.
            FocusManager.SetFocusedElement(this, this.duAnzahlAbgang);
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Liefert die RueckgabeInformation
        /// </summary>
        /// <returns></returns>
        public KeyBewegungInformationen RueckgabeInformation
        {
            get
            {
                // Null after cancel, or when the window is closed without Save. After Save it
                // holds a separate copy of the edited data.
                return this.myRueckgabeInformation;
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Handles the CanExecute event of the close command.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="CanExecuteRoutedEventArgs"/> instance containing the event data.
        /// </param>
        private void CloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Handles the Executed event of the close command.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.
        /// </param>
        private void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Cleared so that a cancelled dialog always reports null to the caller.
            this.myRueckgabeInformation = null;
            this.Close();
        }

        /// <summary>
        /// Prüft rekursiv, ob der Knoten und alle seine logischen Kinder
        /// frei von Validierungsfehlern sind.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>
        ///   <c>true</c> if the specified node is valid; otherwise, <c>false</c>.
        /// </returns>
        private bool IsValid(DependencyObject node)
        {
            // Prüft auf Validierungsfehler
            if (node != null && Validation.GetHasError(node))
            {
                return false;
            }

            // Rekursive Iteration durch alle Kinder des Nodes
            foreach (object subnode in LogicalTreeHelper.GetChildren(node))
            {
                // Logical children can be plain objects such as string content. Only
                // DependencyObjects can carry validation errors, so other children are skipped.
                if (subnode is DependencyObject)
                {
                    if (this.IsValid((DependencyObject)subnode) == false)
                    {
                        return false;
                    }
                }
            }

            // Reached only when neither this node nor any logical descendant reports an error.
            // Elements that exist only in the visual tree, such as template parts, are not
            // checked.
            return true;
        }

        /// <summary>
        /// Handles the CanExecute event of the Save command.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="CanExecuteRoutedEventArgs"/> instance containing the event data.
        /// </param>
        private void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // WPF re-evaluates this on each command requery. Save stays disabled while any binding
            // reports an error, for example Anzahl through ValidatesOnDataErrors.
            e.CanExecute = this.IsValid(this);
        }

        /// <summary>
        /// Handles the Executed event of the Save command.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.
        /// </param>
        private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Cloned again so the returned object is separate from the one still bound to the
            // controls.
            this.myRueckgabeInformation = FrmHelper.Clone<KeyBewegungInformationen>(this.myDatenBewegung);
            this.Close();
        }

        #endregion
    }
}
