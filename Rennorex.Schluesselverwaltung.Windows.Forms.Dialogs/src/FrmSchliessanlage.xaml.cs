/*
 * Edits a KeySchliessanlage in a dialog. When none is passed, the constructor creates a new one
 * with a generated barcode; otherwise it fills in a missing barcode and works on FrmHelper.Clone
 * of it, binding that as DataContext. The tags tab binds instead to an ElementTaggingViewModel
 * built from the record's ElementTags, and files dropped on Dateiliste are handed to that view
 * model. Hersteller and Standort pass through to the working object and raise PropertyChanged.
 * Save, enabled only while the logical tree has no validation errors, builds AusgabeSchliessanlage
 * from a clone plus the view model's tags; Close leaves it null for the caller.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Gui;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Interaktionslogik für FrmSchliessanlage.xaml
    /// </summary>
    public partial class FrmSchliessanlage : Window
    {
        #region Membervariablen
        /// <summary>
        /// Null until Save runs; Close resets it, and nothing else assigns it.
        /// </summary>
        KeySchliessanlage myAusgabeSchliessanlage;
        KeySchliessanlage myDatenSchliessanlage;

        /// <summary>
        /// Save takes ElementTags for the output from here rather than from the working object.
        /// </summary>
        private ElementTaggingViewModel tagmodel;
        #endregion
        #region Konstruktoren

        public FrmSchliessanlage(KeySchliessanlage schliessanlage, bool neu)
        {
            this.InitializeComponent();            ResourceSingle.SetLanguageSupport(new LanguageSupport());
            
            if (schliessanlage == null)
            {
                myDatenSchliessanlage = new KeySchliessanlage();
                myDatenSchliessanlage.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schliessanlage);
            }
            else
            {
                if (string.IsNullOrEmpty(schliessanlage.Barcode))
                {
                    // This writes the generated barcode into the caller's own object before
                    // cloning, so the caller sees it even when the dialog is cancelled.
                    schliessanlage.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schliessanlage);
                }
                myDatenSchliessanlage = FrmHelper.Clone(schliessanlage);
            }

            this.DataContext = myDatenSchliessanlage;
            IsValid(this);
            // tabTags gets its own DataContext so its bindings resolve against the tag view model
            // instead of the record; neu is passed on unchanged.
            tagmodel = new ElementTaggingViewModel(myDatenSchliessanlage.ElementTags, neu);            this.tabTags.DataContext = tagmodel;
            FocusManager.SetFocusedElement(this, tbBezeichnung);
        }
        #endregion

        #region Eigenschaften
        public KeySchliessanlage AusgabeSchliessanlage
        {
            get { return myAusgabeSchliessanlage; }
        }


        public KeySchliessanlage DatenSchliessanlage
        {
            get {return myDatenSchliessanlage; }
            set 
            {
                myDatenSchliessanlage = value;                NotifyPropertyChanged("Schliessanlage");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /* Hersteller */
        public KeyAdresse Hersteller
        {
            get { return myDatenSchliessanlage.Hersteller; }
            set 
            {
                // Writes straight into the working object, so the change reaches the output clone
                // at Save.
                myDatenSchliessanlage.Hersteller = value;
                NotifyPropertyChanged("Hersteller");
            }
        }
        /* Standort */
        public KeyAdresse Standort
        {
            get { return myDatenSchliessanlage.Standort; }
            set
            {
                // Same pass-through as Hersteller.
                myDatenSchliessanlage.Standort = value;
                NotifyPropertyChanged("Standort");
            }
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
            myAusgabeSchliessanlage = null;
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

        /* Drag an Drop */
        private void ListView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                bool validfiles = false;
                foreach (string file in files)
                {
                    // validfiles turns true for any file that is not .txt. For example,
                    // {"a.txt","b.pdf"} gives None, while {"a.txt"} or an empty array gives Copy.
                    // The comparison is case-sensitive, so "A.TXT" counts as not .txt.
                    if (Path.GetExtension(file) != ".txt") { validfiles = true; }
                }

                if (validfiles == false)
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
            // add draged files to the list             
            Point pt = e.GetPosition(Dateiliste);
            // A null hit means the drop point lies over no rendered part of Dateiliste, and the
            // drop is ignored.
            HitTestResult hit = VisualTreeHelper.HitTest(Dateiliste, pt);
            if (hit == null) return;

            // The as-cast yields null when the data holds no file list, and that value is passed
            // on unchanged.
            string[] files = e.Data.GetData(DataFormats.FileDrop, false) as string[];
            tagmodel.ImportFileList(files);
        }
        /* Save */
        private void NotifyPropertyChanged(String info)
        {
            // The event is null while nobody has subscribed, hence the check.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Same tree walk as above, requeried by WPF, so Save stays disabled while any field
            // has a validation error.
            e.CanExecute = IsValid(this);
        }

        private void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Order matters: the tags are replaced after cloning, and CheckForEmpty runs last on
            // the finished output, just before Close returns control to the caller.
            myAusgabeSchliessanlage = FrmHelper.Clone(myDatenSchliessanlage);            myAusgabeSchliessanlage.ElementTags = tagmodel.CreateResultFromListe();
            myAusgabeSchliessanlage.CheckForEmpty();
            Close();
        }

        #endregion

        #region Funktionen
        #endregion
    }

}
