/*
 * Edits a KeyZylinder in a WPF dialog whose bindings work on the object returned by
 * FrmHelper.Clone, or on a new KeyZylinder when none is passed. The constructor prepares that
 * working object and hands its ElementTags to an ElementTaggingViewModel, which backs the tags tab
 * and also receives files dropped on the file list. Save is enabled only while no element in the
 * logical tree reports a validation error. Saving clones the working object again, replaces its
 * tags with the model's result and exposes it as AusgabeZylinder. Closing through the close
 * command, or any close without Save, leaves AusgabeZylinder null, which marks that nothing was
 * saved.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Xceed.Wpf.Toolkit;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    #region Using directives

    #endregion

    /// <summary>
    /// Interaction logic for FrmZylinder.xaml
    /// </summary>
    public partial class FrmZylinder : Window
    {
        #region Public Constructors


        /// <summary>
        /// Result for the caller: set only in SaveExecuted and cleared in CloseExecuted, so it is
        /// non-null only after a save.
        /// </summary>
        private Rennorex.Schluesselverwaltung.Entitaeten.KeyZylinder myAusgabeZylinder;
        /// <summary>
        /// Working object the window's bindings edit; Standort reads and writes through it.
        /// </summary>
        private Rennorex.Schluesselverwaltung.Entitaeten.KeyZylinder myDatenZylinder;
        /// <summary>
        /// Tag list model bound to the tags tab; its CreateResultFromListe output replaces
        /// ElementTags on save.
        /// </summary>
        private Rennorex.Schluesselverwaltung.Gui.ElementTaggingViewModel tagmodel;

        /// <summary>
        /// neu is passed only to the tag model. A null zylinder starts a fresh cylinder with a
        /// barcode generated in Zylinder mode.
        /// </summary>
        public FrmZylinder(Rennorex.Schluesselverwaltung.Entitaeten.KeyZylinder zylinder, bool neu)
        {
            InitializeComponent();
            // Installs a new LanguageSupport in ResourceSingle, where the numeric validation rules
            // fetch their error texts; it has to be in place before any bound rule fails.
            ResourceSingle.SetLanguageSupport(new LanguageSupport());

            if (zylinder == null)
            {
                myDatenZylinder = new Rennorex.Schluesselverwaltung.Entitaeten.KeyZylinder();
                myDatenZylinder.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Zylinder);
            }
            else
            {
                // A missing barcode is written onto the passed object itself before cloning, so
                // the caller's instance keeps the generated code even if the dialog is cancelled.
                if (string.IsNullOrEmpty( zylinder.Barcode))
                {
                    zylinder.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Zylinder);
                }
                
                myDatenZylinder = FrmHelper.Clone(zylinder);
            }

            // Set after the working object exists, so every binding in the window attaches to it
            // rather than to the caller's instance.
            DataContext = myDatenZylinder;
            IsValid(this);
            tagmodel = new Gui.ElementTaggingViewModel( myDatenZylinder.ElementTags, neu);

            // The tags tab gets its own DataContext, so its bindings resolve against the tag model
            // instead of the inherited cylinder.
            tabTags.DataContext = tagmodel;

            FocusManager.SetFocusedElement(this, tbBezeichnung);
        }

        #endregion Public Constructors

        #region Public Properties

        public Rennorex.Schluesselverwaltung.Entitaeten.KeyZylinder AusgabeZylinder
        {
            get { return myAusgabeZylinder; }
        }

        public KeyZylinder DatenZylinder
        {
            get { return myDatenZylinder; }
            set
            {
                myDatenZylinder = value;
                NotifyPropertyChanged("Zylinder");
            }
        }

        /// <summary>
        /// Reads and writes the working object's location and raises PropertyChanged under the name
        /// "Standort".
        /// </summary>
        public Rennorex.Schluesselverwaltung.Entitaeten.KeyAdresse Standort
        {
            get { return myDatenZylinder.Standort; }
            set
            {
                myDatenZylinder.Standort = value;
                NotifyPropertyChanged("Standort");
            }
        }

        #endregion Public Properties

        #region Public Events
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Public Events

        #region Private Methods

        private void CloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Clears any result before closing, so this path always reports that nothing was saved.
        /// </summary>
        private void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            myAusgabeZylinder = null;
            Close();
        }

        /// <summary>
        /// Depth-first walk over the logical tree starting at node, returning false at the first
        /// element whose Validation.HasError is set and true only after every reachable element
        /// passed. Children that are not DependencyObjects, such as plain string content, are
        /// skipped, and elements that exist only in the visual tree are never visited.
        /// </summary>
        private bool IsValid(DependencyObject node)
        {
            if (node != null)
            {
                if (Validation.GetHasError(node))
                {
                    return false;
                }
            }
            foreach (object subnode in LogicalTreeHelper.GetChildren(node))
            {
                if (subnode is DependencyObject)
                {
                    if (IsValid((DependencyObject)subnode) == false)
                    {
                        return false;
                    }
                }
            }

            return true; // valid to the present
        }

        /// <summary>
        /// Offers a copy only when every dragged path has exactly the extension ".txt"; match
        /// records any other extension. Example: {"a.txt", "b.pdf"} sets match, so the effect is
        /// None. The comparison is case-sensitive, so "A.TXT" is refused as well.
        /// </summary>
        private void ListView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Get filenames being dragged.
                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);

                bool match = false;
                foreach (string filename in filenames)
                {
                    if (System.IO.Path.GetExtension(filename) != ".txt")
                    {
                        match = true;
                    }
                }
                if (match == false)
                {
                    // Elements are acceptable, allow Drop.
                    e.Effects = DragDropEffects.Copy;
                }
                else
                {
                    // These Elements are not acceptable.
                    e.Effects = DragDropEffects.None;
                }
                return;
            }
            // Data without the FileDrop format is always refused.
            e.Effects = DragDropEffects.None;
        }

        private void listView_Drop(object sender, DragEventArgs e)
        {
            // The drop position is hit-tested against Dateiliste; a drop that hits nothing in it
            // is ignored.
            Point pt = e.GetPosition(Dateiliste);

            HitTestResult result = VisualTreeHelper.HitTest(Dateiliste, pt);
            if (result == null)
            {
                return;
            }
            // files is null when the data does not hold a string array; the list goes to the tag
            // model unchanged.
            string[] files = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            tagmodel.ImportFileList(files);
        }

        private void NotifyPropertyChanged(String info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        private void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Runs the full tree walk on each command requery, so Save is disabled as soon as any
            // bound field shows an error.
            e.CanExecute = IsValid(this);
        }

        private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Order matters: clone first, then overwrite ElementTags with the model's list, then
            // run CheckForEmpty on that result before closing.
            myAusgabeZylinder = FrmHelper.Clone(myDatenZylinder);
            myAusgabeZylinder.ElementTags = tagmodel.CreateResultFromListe();
            myAusgabeZylinder.CheckForEmpty();
            this.Close();
        }

        #endregion Private Methods
    }
}
