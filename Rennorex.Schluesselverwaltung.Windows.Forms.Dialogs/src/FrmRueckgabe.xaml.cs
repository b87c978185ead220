/*
 * Shows a return dialog over a working KeyBewegungInformationen, which the constructor takes from
 * FrmHelper.Clone of the passed entry or creates empty when none is given, and binds as
 * DataContext. The Save command is enabled only while no control in the logical tree reports a
 * validation error. Executing Save stores FrmHelper.Clone of the working object in
 * RueckgabeInformation and closes the window. Close clears that property, so the caller reads it
 * after the window has closed and gets null when the dialog was cancelled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Interaktionslogik für FrmRueckgabe.xaml
    /// </summary>
    public partial class FrmRueckgabe : Window
    {
        #region Membervariablen
        /// <summary>
        /// Working object the bound controls edit; RueckgabeInformation receives a clone of it, and
        /// only on Save.
        /// </summary>
        KeyBewegungInformationen myDatenInformation;
        KeyBewegungInformationen myRueckgabeInformation;
        #endregion

        #region KonstruktorenDestruktoren
        public FrmRueckgabe(KeyBewegungInformationen entleihe)
        {
            // InitializeComponent must run first, since it creates duRueckgabe, which the focus
            // call below relies on.
            this.InitializeComponent();            ResourceSingle.SetLanguageSupport(new LanguageSupport());
            
            if (entleihe == null)
            {
                myDatenInformation = new KeyBewegungInformationen();
            }
            else
            {
                myDatenInformation = FrmHelper.Clone(entleihe);
            }

            this.DataContext = myDatenInformation;
            FocusManager.SetFocusedElement(this, duRueckgabe);
        }
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Stays null unless Save ran, because only SaveExecuted assigns a value.
        /// </summary>
        public KeyBewegungInformationen RueckgabeInformation
        {
            get { return myRueckgabeInformation; }
        }


        #endregion

        #region Thread

        #endregion

        #region Worker

        #endregion

        #region Events
        /* Close */
        private void CloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            myRueckgabeInformation = null;
            Close();
        }

        /* Save */
        private bool IsValid(DependencyObject node)
        {
            // Check if dependency object was passed
            if ((object)node != null)
            {
                // Check if dependency object is valid.
                // NOTE: Validation.GetHasError works for controls that have validation rules attached
                if (Validation.GetHasError(node))
                {
                    return false;
                }
            }

            // Validate all the bindings on the children
            foreach (object subnode in LogicalTreeHelper.GetChildren(node))
            {
                // Depth-first walk. For example, a TextBox with a failing rule inside a Grid makes
                // the Grid's call return false, which in turn ends the loop at the Window.
                if (subnode is DependencyObject)
                {
                    // If a child node fails validation, this node must = fail as well
                    if (IsValid((DependencyObject)subnode) == false)
                    {
                        return false;
                    }
                }
            }

            // All controls are valid
            return true;
        }

        private void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // WPF requeries this, so Save turns off as soon as any bound control gets a validation
            // error.
            e.CanExecute = IsValid(this);
        }

        private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            myRueckgabeInformation = FrmHelper.Clone(myDatenInformation);            Close();
        }

        #endregion

        #region Funktionen
        #endregion

    }

}
