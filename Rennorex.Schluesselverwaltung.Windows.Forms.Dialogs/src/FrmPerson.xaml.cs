/*
 * Edits a KeyPerson in a dialog and hands the result back through AusgabePerson. The constructor
 * builds or copies a working person, binds the form to it and gives its ElementTags to an
 * ElementTaggingViewModel for the tags tab. Save is enabled only while no element in the logical
 * tree has a validation error. Saving builds AusgabePerson from the working copy plus the tag
 * model's list. Closing through the close command sets it to null, so after the dialog closes the
 * caller reads AusgabePerson to tell a save from a cancel. Files dropped on the file list go to
 * the tag model, but only when every dropped file ends in ".txt".
 */
namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    using System.ComponentModel;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Gui;
    using Xceed.Wpf.Toolkit;
    using TextBox = System.Windows.Controls.TextBox;

    public partial class FrmPerson : Window
    {
        /// <summary>
        /// Stays null until SaveExecuted sets it, and CloseExecuted clears it again.
        /// </summary>
        private KeyPerson myAusgabePerson;

        /// <summary>
        /// Die Daten, welche bearbeitet werden sollen.
        /// </summary>
        private KeyPerson myDatenPerson;

        /// <summary>
        ///  View Model für die Tags.
        /// </summary>
        private ElementTaggingViewModel tagmodel;

        /// <summary>
        /// Initializes a new instance of the <see cref="FrmPerson" /> class.
        /// /// </summary>
        /// <param name="person">Die KeyPerson.</param>
        /// <param name="neu">die Flag ob ist feu.</param>
        public FrmPerson(KeyPerson person, bool neu)
        {
            this.InitializeComponent();
            LanguageSupport support = new LanguageSupport();
            ResourceSingle.SetLanguageSupport(support);
            // A missing person becomes a new KeyPerson with a freshly generated person barcode.
            if (person == null)
            {
                this.myDatenPerson = new KeyPerson();
                this.myDatenPerson.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Person);
            }
            else
            {
                // The barcode is written to the caller's object before the copy is made, so that
                // object keeps the new barcode even when the dialog is cancelled.
                if (string.IsNullOrEmpty(person.Barcode))
                {
                    person.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Person);
                }

                this.myDatenPerson = FrmHelper.Clone(person);
            }

            // Bindings edit the working copy, not the object that was passed in.
            this.DataContext = this.myDatenPerson;

            this.IsValid(this);
            FocusManager.SetFocusedElement(this, this.tbAnrede);

            // The neu flag goes to the tag model unchanged. Tag edits reach the result only
            // through CreateResultFromListe in SaveExecuted.
            this.tagmodel = new ElementTaggingViewModel(this.myDatenPerson.ElementTags, neu);
            this.tabTags.DataContext = this.tagmodel;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets die Adresse .
        /// </summary>
        public KeyAdresse Adresse
        {
            get
            {
                return this.myDatenPerson.Adresse;
            }

            set
            {
                this.myDatenPerson.Adresse = value;
                this.NotifyPropertyChanged("Adresse");
            }
        }

        /// <summary>
        /// Gets ausgabe Person.
        /// </summary>
        public KeyPerson AusgabePerson
        {
            get
            {
                return this.myAusgabePerson;

            }
        }

        /// <summary>
        /// Gets or sets Die Person Die Bearbeitet wird.
        /// </summary>
        public KeyPerson DatenPerson
        {
            get
            {
                return this.myDatenPerson;
            }

            set
            {
                this.myDatenPerson = value;
                this.NotifyPropertyChanged("Person");
            }
        }

        private void CloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.myAusgabePerson = null;
            this.Close();
        }

        /// <summary>
        /// Perform validation on the specified dependency object.
        /// </summary>
        /// <param name="node">The node to check.</param>.
        /// <returns>rückgabe.</returns>
        private bool IsValid(DependencyObject node)
        {
            // Check if dependency object was passed
            if (node != null)
            {
                // The check is depth first and stops at the first node whose bindings report a
                // validation error.
                if (Validation.GetHasError(node))
                {
                    return false;
                }
            }

            // Only the logical tree is walked, so elements that exist only in the visual tree,
            // such as template parts, are not checked.
            foreach (object subnode in LogicalTreeHelper.GetChildren(node))
            {
                if (subnode is DependencyObject)
                {
                    // If the subnode is a valid DependencyObject node, check it out. If it's not a node, move on
                    if (this.IsValid((DependencyObject)subnode) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private void ListView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                bool otherext = false;

                // Example: {"a.txt", "b.pdf"} sets otherext and gives None. An empty array leaves
                // it false and gives Copy. The comparison is case-sensitive, so ".TXT" is
                // rejected.
                foreach (string filename in filenames)
                {
                    if (System.IO.Path.GetExtension(filename) != ".txt")
                    {
                        otherext = true;
                    }
                }

                if (!otherext)
                {
                    e.Effects = DragDropEffects.Copy;
                }
                else
                {
                    e.Effects = DragDropEffects.None;
                }

                e.Handled = true;
                return;


            }

            // Non-file data gets no effect and is left unhandled.
            e.Effects = DragDropEffects.None;
        }

        private void listView_Drop(object sender, DragEventArgs e)
        {
            Point pnt = e.GetPosition(this.Dateiliste);
            // A drop point that hits nothing inside Dateiliste is ignored.
            if (System.Windows.Media.VisualTreeHelper.HitTest(this.Dateiliste, pnt) == null)
                return;

    

            // The "as" cast yields null when the data is not a string array, and that null is
            // passed on to ImportFileList.
            string[] filenames = e.Data.GetData(System.Windows.DataFormats.FileDrop, false) as string[];
            this.tagmodel.ImportFileList(filenames);
        }

        private void NotifyPropertyChanged(string info)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        private void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The whole tree is walked again each time WPF re-queries the command.
            e.CanExecute = this.IsValid(this);
        }

        private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The result is a separate object whose tags are replaced by the tag model's list.
            // CheckForEmpty runs on it before the window closes.
            this.myAusgabePerson = FrmHelper.Clone(this.myDatenPerson);
            this.myAusgabePerson.ElementTags = this.tagmodel.CreateResultFromListe();
            this.myAusgabePerson.CheckForEmpty();
            this.Close();

        }
    }


}
