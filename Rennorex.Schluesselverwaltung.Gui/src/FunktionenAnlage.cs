/*
 * Runs the user workflows for Anlage records: assigning Anlagen to a Liegenschaft, and editing,
 * deleting and creating Anlagen. Each workflow opens a list dialog loaded by a BusinessDaten task,
 * casts the dialog's Rueckgabe list to the entity type and passes the chosen items to
 * BusinessAnlage or BusinessFunktionen. Every write or deletion is followed by a history entry,
 * and a failure in either step shows the logged error message and ends the loop over the remaining
 * selections. CanAssignToRealEstate is cleared while an asynchronous assignment runs and set again
 * by a continuation, raising PropertyChanged each time. BusinessDaten errors are stored in the
 * static LastError and raised again through ErrorFired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using Xceed.Wpf.Toolkit;

namespace Rennorex.Schluesselverwaltung.Gui
{
    internal class FunktionenAnlage : INotifyPropertyChanged
    {
        #region Felder

        /// <summary>
        /// Backing field for CanAssignToRealEstate; the constructor sets it to true, so assignment
        /// is available until a run starts.
        /// </summary>
        private bool myCanAssignToRealEstate;

        #endregion Felder

        #region Events

        /// <summary>
        /// The empty delegate lets ErrorFired be invoked without a null check, even when nothing
        /// has subscribed.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };
        /// <summary>
        /// Static, so it holds the most recent error from any instance of this class; it starts
        /// with code 0 and an empty message.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        #endregion Events

        #region Delegates

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        #endregion Delegates

        #region Konstruktoren

        internal FunktionenAnlage()
        {
            myCanAssignToRealEstate = true;
        }
        #endregion Konstruktoren

        #region Ereignisse

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion Ereignisse

        #region Eigenschaften

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value does not
        /// change.
        /// </summary>
        internal bool CanAssignToRealEstate
        {
            get
            {
                return myCanAssignToRealEstate;
            }
            set
            {
                myCanAssignToRealEstate = value;
                NotifyPropertyChanged(nameof(CanAssignToRealEstate));
            }
        }

        #endregion Eigenschaften

        #region Methoden

        /// <summary>
        /// Two dialogs in sequence: first a Liegenschaft is picked, then the Anlagen are checked
        /// for it. Leaving either dialog without a result (Rueckgabe null) ends the method with no
        /// change.
        /// </summary>
        internal void AnlagenZuordnen()
        {
            BusinessDaten daten = new();
            daten.ErrorFired += Daten_ErrorFired;
            BusinessFunktionen funktionen = new();
            //Auswahl Liegenschaft
            OwnTextResource lokalisierterText = new();
            FrmListeLiegenschaften frmListe = new();
            var ItemSource = "Bezeichnung";
            var DataTemplateName = "KeyLiegenschaftTemplate";
            var frmTitle = lokalisierterText.LokalisierterText("ListeLiegenschaftAnlagenZuordnen");
            var frmHelpMessage = lokalisierterText.LokalisierterText("FrmRelationHelpMessageLiegenschaftZuordnung");
            frmListe.SortField = ItemSource;
            frmListe.ItemTemplate = DataTemplateName;
            frmListe.WindowTitle = frmTitle;
            frmListe.SetTask(daten.GetTaskDatenAlleLiegenschaften);
            // The Liegenschaft list is opened with selection mode false, and only the first
            // returned item is used below.
            frmListe.SetSelectionMode(false);
            frmListe.HelpMessage = frmHelpMessage;
            _ = frmListe.ShowDialog();
            if (frmListe.Rueckgabe != null)
            {
                IList listLiegenschaften = (IList)frmListe.Rueckgabe;
                var enumerableLiegenschaften = listLiegenschaften.Cast<KeyLiegenschaft>();
                var liegenschaft = enumerableLiegenschaften.FirstOrDefault();

                //Auswahl Anlagen
                ItemSource = "Bezeichnung";
                DataTemplateName = "KeyAnlageCheckedTemplate";
                FrmListeAnlageChecked frmListeChecked = new();
                frmListeChecked.SortField = ItemSource;
                frmListeChecked.ItemTemplate = DataTemplateName;
                // The second dialog is loaded with the assignment entries of the chosen
                // Liegenschaft and shows them with the checked-item template.
                frmListeChecked.SetTask(daten.GetTaskDatenAlleZuordnungenAnlagenEinerLiegenschaft(liegenschaft));
                frmListeChecked.HelpMessage = string.Format(CultureInfo.CurrentCulture, lokalisierterText.LokalisierterText("FrmRelationHelpAssignToRealEstate"), liegenschaft.Bezeichnung);
                _ = frmListeChecked.ShowDialog();
                if (frmListeChecked.Rueckgabe != null)
                {
                    IList listAnlagen = (IList)frmListeChecked.Rueckgabe;
                    var enumerableAnlagen = listAnlagen.Cast<KeyAnlageChecked>();
                    // Cleared before the call, so bindings see assignment as unavailable until the
                    // continuation or the null branch below sets it back.
                    CanAssignToRealEstate = false;
                    var task = funktionen.ListeAnlagenEinerLiegenschaftZuordnen(enumerableAnlagen, liegenschaft);
                    if (task != null)
                    {
                        // Runs on the captured UI context so that setting CanAssignToRealEstate
                        // raises PropertyChanged on the UI thread. A faulted or cancelled task
                        // counts as a failed result, so the flag is restored in every case.
                        _ = task.ContinueWith(t => ResetCanAssignToRealEstate(t.Exception == null && !t.IsCanceled && t.Result), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    else
                    {
                        // With no task there is nothing to wait for, so the flag is restored at
                        // once and no error message is shown.
                        CanAssignToRealEstate = true;
                    }
                }
            }
        }

        /// <summary>
        /// The dialog allows multiple selection, and the records are edited one after another. The
        /// loop stops at the first record whose edit dialog is closed without output or whose write
        /// or history entry fails.
        /// </summary>
        internal void Edit()
        {
            BusinessDaten daten = new();
            daten.ErrorFired += Daten_ErrorFired;
            OwnTextResource lokalisierterText = new();
            FrmListeAnlagen frmDialog = new();
            var rt = daten.GetTaskDatenAlleAnlagendaten;
            var ItemSource = "Bezeichnung";
            var DataTemplateName = "KeyAnlageTemplate";
            var frmTitle = lokalisierterText.LokalisierterText("ListeAnlagenEditData");
            var frmHelpMessage = lokalisierterText.LokalisierterText("FrmRelationHelpMessageStandard");
            frmDialog.SortField = ItemSource;
            frmDialog.ItemTemplate = DataTemplateName;
            frmDialog.WindowTitle = frmTitle;
            frmDialog.SetTask(rt);
            frmDialog.SetSelectionMode(true);
            frmDialog.HelpMessage = frmHelpMessage;
            _ = frmDialog.ShowDialog();
            if (frmDialog.Rueckgabe != null)
            {
                IList list = (IList)frmDialog.Rueckgabe;
                var enumerable = list.Cast<KeyAnlage>();
                foreach (KeyAnlage auswahl in enumerable)
                {
                    if (!DatensatzBearbeiten(auswahl, false))
                    {
                        break;
                    }
                }
            }
        }

        internal void Loeschen()
        {
            BusinessDaten daten = new();
            daten.ErrorFired += Daten_ErrorFired;
            // Two text sources are used: Texte.Laden supplies the confirmation question and
            // caption, and OwnTextResource supplies the list dialog's title and help text.
            Texte.Laden lokalisierterText = new();
            OwnTextResource ownText = new();
            FrmListeAnlagen frmDialog = new();
            var taskListe = daten.GetTaskDatenAlleAnlagendaten;
            var ItemSource = "Bezeichnung";
            var DataTemplateName = "KeyAnlageTemplate";
            var frmTitle = ownText.LokalisierterText("ListeAnlagenDeleteData");
            var frmHelpMessage = ownText.LokalisierterText("FrmRelationHelpMessageStandard");
            frmDialog.SortField = ItemSource;
            frmDialog.ItemTemplate = DataTemplateName;
            frmDialog.WindowTitle = frmTitle;
            frmDialog.SetTask(taskListe);
            frmDialog.SetSelectionMode(true);
            frmDialog.HelpMessage = frmHelpMessage;
            _ = frmDialog.ShowDialog();
            if (frmDialog.Rueckgabe != null)
            {
                IList list = (IList)frmDialog.Rueckgabe;
                var enumerable = list.Cast<KeyAnlage>();
                foreach (KeyAnlage auswahl in enumerable)
                {
                    // Each selected Anlage is confirmed on its own, with the question formatted
                    // around its Bezeichnung.
                    var result = MessageBox.Show(string.Format(CultureInfo.CurrentCulture, lokalisierterText.LokalisierterText("DatensatzLoeschenFrage"), auswahl.Bezeichnung), lokalisierterText.LokalisierterText("DatenLoeschenCaption"), System.Windows.MessageBoxButton.YesNoCancel, System.Windows.MessageBoxImage.Question);
                    if (result == System.Windows.MessageBoxResult.Yes)
                    {
                        // The record is deleted first and then the deletion is recorded in the
                        // history, with null as the new state. If either step fails, the remaining
                        // selections are skipped.
                        if (!BusinessAnlage.LoescheDatensatz(auswahl))
                        {
                            _ = MessageHelper.FehlerMeldungLog();
                            break;
                        }
                        if (!BusinessAnlage.ErstelleDatensatzHistorie(auswahl, null, KeyEintragstyp.EintragstypLoeschung))
                        {
                            _ = MessageHelper.FehlerMeldungLog();
                            break;
                        }
                    }
                    // No only skips this record, while Cancel also ends the loop for all the
                    // records still waiting.
                    if (result == System.Windows.MessageBoxResult.Cancel)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the edit dialog on a record created by BusinessAnlage.NeueAnlage in new mode; the
        /// success flag is not needed here.
        /// </summary>
        internal void Neu()
        {
            _ = DatensatzBearbeiten(BusinessAnlage.NeueAnlage(), true);
        }
        /// <summary>
        /// Returns true only when the dialog produced an AusgabeAnlage and both the write and the
        /// history entry succeeded. It also returns false when the dialog is closed without output,
        /// which is what stops the loop in Edit.
        /// </summary>
        private bool DatensatzBearbeiten(KeyAnlage anlage, bool neu)
        {                   
            FrmAnlage frmDialog = new(anlage, neu);
            _ = frmDialog.ShowDialog();
            if (frmDialog.AusgabeAnlage != null)
            {
                if (!BusinessAnlage.SchreibeDatensatz(frmDialog.AusgabeAnlage, false))
                {
                    _ = MessageHelper.FehlerMeldungLog();
                    return false;
                }
                var eintragstyp = KeyEintragstyp.EintragstypVeraenderung;
                if (neu)
                {
                    eintragstyp = KeyEintragstyp.EintragstypNeuAnlage;
                }
                // The history entry receives both the record passed in and the dialog's output,
                // typed as a new entry when neu is set and as a change otherwise.
                if (!BusinessAnlage.ErstelleDatensatzHistorie(anlage, frmDialog.AusgabeAnlage, eintragstyp))
                {
                    _ = MessageHelper.FehlerMeldungLog();
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// CallerMemberName fills info with the calling member's name when no argument is given;
        /// the property setter passes its name explicitly.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string info = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }
        /// <summary>
        /// The flag is restored before the result is checked, so a failed assignment still frees
        /// the command and then shows the logged error message.
        /// </summary>
        private void ResetCanAssignToRealEstate(bool result)
        {
            CanAssignToRealEstate = true;
            if (!result)
            {
                _ = MessageHelper.FehlerMeldungLog();
            }
        }
        /// <summary>
        /// Each workflow subscribes this handler to its own BusinessDaten instance, so errors
        /// raised while loading dialog data arrive here.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
            // ErrorFired starts with an empty handler, so a BusinessDaten error raised with no
            // subscriber on this instance is kept in LastError only.
            ErrorFired(this, e);
        }
        #endregion Methoden
    }
}
