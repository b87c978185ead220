using System.Windows;
using System.Windows.Controls;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Gui;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Media;
using System.IO;
using System;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Code behind for the FrmLageplan class.
    /// </summary>
    public partial class FrmLageplan : Window
    {
        #region Felder
        KeyLageplan myAusgabeLageplan;
        KeyLageplan myDatenLageplan;
        /// <summary>
        /// Holds the tag list shown in the Tags tab; SaveExecuted reads the final tags from it.
        /// </summary>
        ElementTaggingViewModel tagmodel;
        #endregion Felder

        #region Properties

        /// <summary>
        /// Gets the output lageplan.
        /// </summary>
        /// <value>The output lageplan.</value>
        public KeyLageplan AusgabeLageplan
        {
            get { return myAusgabeLageplan; }
        }

        /// <summary>
        /// Gets or sets the input lageplan.
        /// </summary>
        /// <value>The input lageplan.</value>
        public KeyLageplan DatenLageplan
        {
            get
            {
                return myDatenLageplan;
            }
            set
            {
                myDatenLageplan = value;
                // Raises the event under the name "Lageplan", not "DatenLageplan".
                NotifyPropertyChanged("Lageplan");
            }
        }
        #endregion Properties

        #region Konstruktoren
        /// <summary>
        /// Initializes a new instance of the FrmLageplan class.
        /// </summary>
        public FrmLageplan(KeyLageplan lageplan, bool neu)
        {

            InitializeComponent();
            ResourceSingle.SetLanguageSupport(new LanguageSupport());
            
            if (lageplan == null)
            {
                myDatenLageplan = new KeyLageplan();
                // A new plan gets a freshly generated Lageplan barcode.
                myDatenLageplan.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Lageplan);
            }
            else
            {
                // An existing plan without a barcode gets one, written to the caller's object
                // before cloning.
                if (string.IsNullOrEmpty(lageplan.Barcode))
                {
                    lageplan.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Lageplan);
                }
                myDatenLageplan = FrmHelper.Clone<KeyLageplan>(lageplan);
            }
            // Bindings edit the clone, so cancelling leaves the caller's plan as the clone was
            // taken from it.
            this.DataContext = myDatenLageplan;
            IsValid(this);
            // The tag model starts from the clone's tags; neu is passed on unchanged.
            tagmodel = new ElementTaggingViewModel(myDatenLageplan.ElementTags, neu);
            // Gives the Tags tab its own DataContext, so bindings inside it resolve against the
            // tag model, not the plan.
            tabTags.DataContext = tagmodel;
            FocusManager.SetFocusedElement(this, tbBezeichnung);
        }
        #endregion Konstruktoren

        #region Ereignisse

        void ListView_DragOver(object sender, DragEventArgs e)
        {
            // Only file drops are considered; any other data is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] sourcefileList = (string[])e.Data.GetData(DataFormats.FileDrop);
                bool falseDrop = false;
                foreach (string item in sourcefileList)
                {
                    // The comparison is case-sensitive, so "a.TXT" counts as a wrong file just
                    // like "a.pdf".
                    if (Path.GetExtension(item) != ".txt")
                    {
                        falseDrop = true;
                    }
                }
                if (!falseDrop)
                {
                    e.Effects = DragDropEffects.Copy;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void listView_Drop(object sender, DragEventArgs e)
        {
            // The drop is handled only when the point lands on something inside Dateiliste.
            Point p = e.GetPosition(Dateiliste);
            HitTestResult result = VisualTreeHelper.HitTest(Dateiliste, p);
            if (result == null)
                return;
            // Without file-drop data this yields null instead of throwing.
            string[] sourcefileList = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            tagmodel.ImportFileList(sourcefileList);
        }

        /// <summary>
        /// Occurs when [property changed].
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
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
            // A null AusgabeLageplan after the window closes means nothing was saved.
            myAusgabeLageplan = null;
            Close();
        }

        /// <summary>
        /// Walks a dependency tree to get all the children and check to see if any have errors in validation bound to them.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        private bool IsValid(DependencyObject node)
        {
            //Check if dependency object was passed
            if (node != null && Validation.GetHasError(node))
                return false;

            // Validate all the descendents
            foreach (object subnode in LogicalTreeHelper.GetChildren(node))
            {
                // Non-DependencyObject children, such as strings, carry no validation state and
                // are skipped.
                if (subnode is DependencyObject)
                {
                    //If a child of the subnode has an error then return false.
                    if (IsValid((DependencyObject)subnode) == false) return false;
                }
            }
            //All the children of this node were valid
            return true;
        }
        /// <summary>
        /// Notifies the property changed.
        /// </summary>
        /// <param name="info">The info.</param>
        private void NotifyPropertyChanged(String info)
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
            // Same result as assigning IsValid(this) directly: Save is enabled only while no bound
            // control has an error.
            e.CanExecute = true;
            e.CanExecute &= IsValid(this);
        }

        /// <summary>
        /// Called when [save executed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The result is a separate copy of the edited plan.
            myAusgabeLageplan = FrmHelper.Clone<KeyLageplan>(myDatenLageplan) as KeyLageplan;
            // Tags come from the tag list, replacing those cloned with the plan.
            myAusgabeLageplan.ElementTags = tagmodel.CreateResultFromListe();
            // Runs after the tags are replaced, so it sees the final tag set.
            myAusgabeLageplan.CheckForEmpty();
            Close();
        }
        #endregion Ereignisse
    }
}
