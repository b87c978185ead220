/*
 * Edits a KeyLiegenschaft in a dialog window and keeps the edits apart from the caller's object.
 * The constructor clones the input, or creates a new one with a generated barcode. It binds the
 * form to that working copy and hands the copy's element tags to an ElementTaggingViewModel for
 * the tags tab. Saving clones the working copy again into AusgabeLiegenschaft, replaces its tags
 * with the view model's result and calls CheckForEmpty, while the close command leaves
 * AusgabeLiegenschaft null. The save command stays disabled while any control in the logical tree
 * reports a validation error.
 */
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Rennorex.Schluesselverwaltung.Gui;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.BusinessLayer;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Interaction logic for FrmLiegenschaft.xaml
    /// </summary>
    public partial class FrmLiegenschaft : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Tag editor model built from the working copy's ElementTags; the saved tags come from
        /// this model, not from the copy.
        /// </summary>
        private ElementTaggingViewModel tagmodel;

        /// <summary>
        /// Result the caller reads after the dialog closes; it stays null unless the save command
        /// ran.
        /// </summary>
        private KeyLiegenschaft myAusgabeLiegenschaft;

        private KeyLiegenschaft myDatenLiegenschaft;

        public FrmLiegenschaft(KeyLiegenschaft liegenschaft, bool neu)
        {
            this.InitializeComponent();
            // Registers the language support that ResourceSingle hands to the validation rules for
            // their localized messages.
            ResourceSingle.SetLanguageSupport(new LanguageSupport());

            if (liegenschaft == null)
            {
                this.myDatenLiegenschaft = new KeyLiegenschaft();
                this.myDatenLiegenschaft.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Liegenschaft);
            }
            else
            {
                // A missing barcode is written into the caller's own object before cloning, so the
                // caller keeps the generated barcode even if the dialog is cancelled.
                if (string.IsNullOrEmpty(liegenschaft.Barcode))
                {
                    liegenschaft.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Liegenschaft);
                }
                // Edits go to this clone, so cancelling leaves the caller's other data untouched.
                this.myDatenLiegenschaft = FrmHelper.Clone(liegenschaft);
            }

            this.DataContext = this.myDatenLiegenschaft;

            this.tagmodel = new ElementTaggingViewModel(this.myDatenLiegenschaft.ElementTags, neu);
            this.tabTags.DataContext = this.tagmodel;

            FocusManager.SetFocusedElement(this, this.tbBezeichnung);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public KeyAdresse Adresse
        {
            get => this.myDatenLiegenschaft.Adresse;
            set
            {
                this.myDatenLiegenschaft.Adresse = value;
                this.NotifyPropertyChanged("Adresse");
            }
        }

        public KeyLiegenschaft AusgabeLiegenschaft => this.myAusgabeLiegenschaft;

        public KeyLiegenschaft DatenLiegenschaft
        {
            get => this.myDatenLiegenschaft;
            set
            {
                this.myDatenLiegenschaft = value;
                this.NotifyPropertyChanged("Liegenschaft");
            }
        }

        /// <summary>
        /// Closing is allowed at any time.
        /// </summary>
        private void CloseCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;

        private void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.myAusgabeLiegenschaft = null;
            this.Close();
        }

        // the core bit of code, that checks each node recursively for a change in the Validation.Errors property
        private bool IsValid(DependencyObject node)
        {
            // Check if dependency object was passed
            if (node != null)
            {
                // Check if dependency object is valid.
                // NOTE: Validation.GetHasError works for controls that have validation rules attached 
                // Disable "Save" button if there are any controls that have errors
                if (Validation.GetHasError(node))
                {
                    return false;
                }

                // Only DependencyObject children are visited, and the walk stops at the first node
                // with an error, so the result is true only when no node in the tree has one.
                foreach (var subnode in LogicalTreeHelper.GetChildren(node))
                {
                    if (subnode is DependencyObject)
                    {
                        //Recursive loop.
                        if (!IsValid((DependencyObject)subnode))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        private void ListView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])(e.Data.GetData(DataFormats.FileDrop));

                bool wrongTypes = false;
                foreach (var file in files)
                {
                    // The comparison is exact and case-sensitive, so a file named "notes.TXT" or
                    // one without an extension causes the whole drop to be refused.
                    if (Path.GetExtension(file) != ".txt")
                    {
                        wrongTypes = true;
                    }
                }
                if (!wrongTypes)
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
            var point = e.GetPosition(this.Dateiliste);

            // A drop that hits nothing inside Dateiliste is ignored; otherwise the dropped paths
            // go to the tag model for import.
            var result = VisualTreeHelper.HitTest(this.Dateiliste, point);

            if (result == null)
            {
                return;
            };
            var item = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            this.tagmodel.ImportFileList(item);
        }

        private void NotifyPropertyChanged(string info) => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));

        /// <summary>
        /// WPF re-queries this as input changes, so the save button follows the validation state of
        /// the whole window.
        /// </summary>
        private void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = this.IsValid(this);

        private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Cloning again keeps the result separate from the working copy bound to the form; the
            // tags are then taken from the tag model instead of the copy's ElementTags.
            this.myAusgabeLiegenschaft = FrmHelper.Clone(this.myDatenLiegenschaft);

            this.myAusgabeLiegenschaft.ElementTags = this.tagmodel.CreateResultFromListe();

            this.myAusgabeLiegenschaft.CheckForEmpty();

            this.Close();
        }
    }
}
