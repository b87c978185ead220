/*
 * Edits a KeySchluessel in a WPF dialog and returns the result through AusgabeSchluessel once the
 * window has closed. The constructor makes a working copy: a new key, or a clone of the given one.
 * In either case it makes sure a barcode exists, binds the copy to the window and hands its
 * element tags to an ElementTaggingViewModel on the tags tab. Saving is enabled only while the
 * logical tree has no validation errors. It then clones the working copy, swaps in the tags from
 * the view model and closes. Cancelling leaves the output null. Dropped .txt files go to the tag
 * view model.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Gui;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public partial class FrmSchluessel : Window
    {

        public event PropertyChangedEventHandler PropertyChanged;

        private KeySchluessel myAusgabeSchluessel;
        private KeySchluessel myDatenSchluessel;
        private bool myHakenAlt;

        public FrmSchluessel(KeySchluessel schluessel, bool neu)
        {
            InitializeComponent();
            ResourceSingle.SetLanguageSupport(new LanguageSupport());

            UseHakenAlt = BusinessFunktionen.GetMatrix().HakenVerwaltungAlt;

            if (schluessel == null)
            {
                this.myDatenSchluessel = new KeySchluessel();
                this.myDatenSchluessel.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schluessel);
            }
            else
            {
                if (string.IsNullOrEmpty(schluessel.Barcode))
                {
                    // The barcode is written to the caller's object before cloning, so the
                    // caller's key gets the generated code as well.
                    schluessel.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schluessel);
                }
                this.myDatenSchluessel = FrmHelper.Clone(schluessel);
            }

            this.DataContext = this.myDatenSchluessel;

            this.IsValid(this);


            // The tag view model keeps its own list built from the working copy's tags. Edits made
            // on the tags tab reach the output only through CreateResultFromListe in SaveExecuted.
            tagmodel = new ElementTaggingViewModel(myDatenSchluessel.ElementTags, neu);
            tabTags.DataContext = tagmodel;

            FocusManager.SetFocusedElement(this, tbBezeichnung);
        }

        public KeySchluessel AusgabeSchluessel
        {
            get { return myAusgabeSchluessel; }
        }

        public KeySchluessel DatenSchluessel
        {
            get { return myDatenSchluessel; }
            set
            {
                this.myDatenSchluessel = value;
                this.NotifyPropertyChanged("Schluessel");
            }
        }
        public bool UseHakenAlt
        {
            get { return myHakenAlt; }
            set
            {
                this.myHakenAlt = value;
                this.NotifyPropertyChanged("UseHakenAlt");
            }
        }

        ElementTaggingViewModel tagmodel;

        /// <summary>
        /// Der Dialog kann jederzeit abgebrochen werden.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CloseCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Beendet den Dialog ohne die Eingaben zu übernehmen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CloseExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A null AusgabeSchluessel tells the caller that the dialog was cancelled.
            myAusgabeSchluessel = null;
            Close();
        }
        /// <summary>
        /// Prüft rekursiv, ob ein Element oder Kindelement Validierungsfehler hat.
        /// </summary>
        /// <param name="node"></param>
        /// <returns>true, wenn ok, false bei Validierungsfehlern</returns>
        private bool IsValid(DependencyObject node) // nach WPF-Forum, funktioniert mit jedem Control, was Child haben kann
        {
            // The check walks the logical tree depth-first and stops at the first element with a
            // validation error. Children that are not DependencyObjects, such as plain string
            // content, are skipped.
            if (node != null && Validation.GetHasError(node))
            {
                return false;
            }

            foreach (object subnode in LogicalTreeHelper.GetChildren(node))
            {
                if (subnode is DependencyObject && !this.IsValid((DependencyObject)subnode))
                {
                    return false;
                }
            }
            return true;
        }

        private void ListView_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // If any dropped file is not .txt, the whole drop is refused. The comparison is
                // exact, so "a.TXT" yields ".TXT" and is rejected. An empty file list leaves
                // wrongfiles false and allows Copy.
                var fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);

                var wrongfiles = false;
                foreach (var file in fileNames)
                {
                    var ext = Path.GetExtension(file);
                    if (ext != ".txt")
                    {
                        wrongfiles = true;
                    }
                }



                if (wrongfiles == false)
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




        void listView_Drop(object sender, DragEventArgs e)
        {
            // The file list is imported only if the hit test finds an element of Dateiliste under
            // the drop point.
            Point p = e.GetPosition(Dateiliste);
            HitTestResult result = VisualTreeHelper.HitTest(Dateiliste, p);
            if (result != null)
            {
                // The as-cast yields null when the drop carries no file list, and that null is
                // passed on to ImportFileList.
                var filenames = e.Data.GetData(DataFormats.FileDrop, false) as string[];

                tagmodel.ImportFileList(filenames);

            }
        }




        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Prüft, ob die Schlüsseldaten gültig sind.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SaveCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // WPF queries this again as input changes, so the save command follows the current
            // validation state.
            e.CanExecute = IsValid(this);
        }

        /// <summary>
        /// Nimmt die gültigen Eingabedaten als Ergebnis an.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SaveExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The output is a separate clone, so later changes to the bound working copy do not
            // reach the caller's result.
            myAusgabeSchluessel = FrmHelper.Clone(myDatenSchluessel);
            myAusgabeSchluessel.ElementTags = this.tagmodel.CreateResultFromListe();
            // CheckForEmpty runs after the tags are replaced, so it sees the final tag list.
            myAusgabeSchluessel.CheckForEmpty();
            Close();
        }
    }
}
