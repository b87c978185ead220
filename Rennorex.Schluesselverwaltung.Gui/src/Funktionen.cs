/*
 * Provides the UI-side actions for key groups, key cabinets, miscellaneous menu items and
 * statistics. The group and cabinet classes share one pattern. They open a list window fed by a
 * BusinessDaten task and read the selection from Rueckgabe. Each selected record is then either
 * edited in a detail dialog or confirmed and deleted. Writes go through the static business
 * classes, and failures show the logged error message. Errors raised by BusinessDaten are
 * forwarded through each class's ErrorFired event and kept in a static LastError. Editing a
 * cabinet's hooks first makes sure the cabinet has hooks, generating them from a chosen definition
 * if needed. The statistics class runs count tasks and disables its CanSum flags while they run.
 * Back on the caller's context, it localizes the results, stores them as pie data and publishes an
 * update message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Resources;
using System.Xml.Serialization;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Texte;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using TinyMessenger;
using Xceed.Wpf.Toolkit;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public class FunktionenSchluesselgruppe
    {
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Static, so every instance writes to the same field; Daten_ErrorFired replaces it with
        /// each forwarded error.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        public FunktionenSchluesselgruppe()
        {
        }

        /// <summary>
        /// Starts with an empty handler, so Daten_ErrorFired can raise it without a null check even
        /// when nobody subscribed.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        internal void Edit()
        {
            var daten = new BusinessDaten();
            // A fresh BusinessDaten per call; subscribing before its task is handed to the window
            // lets errors raised by this instance reach ErrorFired.
            daten.ErrorFired += Daten_ErrorFired;

            var fenster = new FrmListeSchluesselgruppen
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeySchluesselgruppeTemplate"
            };
            fenster.SetTask(daten.GetTaskDatenAlleSchluesselgruppen);
            fenster.SetSelectionMode(true);
            var text = new OwnTextResource();
            fenster.HelpMessage = text.LokalisierterText("FrmRelationHelpMessageStandard");
            fenster.ShowDialog();

            // Rueckgabe stays null when the window returns nothing; otherwise it is treated as an
            // IList, and Cast throws while enumerating if an item is not a KeySchluesselgruppe.
            if (fenster.Rueckgabe != null)
            {
                var list = (IList) fenster.Rueckgabe;
                var collection = list.Cast<KeySchluesselgruppe>();

                // Groups are edited one after another; a cancelled dialog or a failed write
                // returns false and stops the loop, so later selected groups are not shown.
                foreach (var schluesselgruppe in collection)
                    if (!DatensatzBearbeiten(schluesselgruppe, false))
                        break;
            }
        }

        internal void Loeschen()
        {
            var daten = new BusinessDaten();
            daten.ErrorFired += Daten_ErrorFired;


            // Laden supplies the confirmation texts below, while OwnTextResource supplies the help
            // text of the list window.
            var laden = new Laden();
            var fenster = new FrmListeSchluesselgruppen
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeySchluesselgruppeTemplate"
            };
            fenster.SetTask(daten.GetTaskDatenAlleSchluesselgruppen);
            fenster.SetSelectionMode(true);
            var text = new OwnTextResource();
            fenster.HelpMessage = text.LokalisierterText("FrmRelationHelpMessageStandard");
            fenster.ShowDialog();

            if (fenster.Rueckgabe != null)
            {
                var list = (IList) fenster.Rueckgabe;
                var collection = list.Cast<KeySchluesselgruppe>();

                foreach (var schluesselgruppe in collection)
                {
                    // The localized question is a format string whose placeholder receives the
                    // group's Bezeichnung, so a group named Lager is named in the question shown
                    // with Yes, No and Cancel.
                    var messageBoxResult = MessageBox.Show(
                        string.Format(CultureInfo.CurrentCulture,
                            laden.LokalisierterText("DatensatzLoeschenFrage"), schluesselgruppe.Bezeichnung),
                        laden.LokalisierterText("DatenLoeschenCaption"), MessageBoxButton.YesNoCancel,
                        MessageBoxImage.Question);
                    if (messageBoxResult == MessageBoxResult.Yes)
                    {
                        // Deletion runs first; if it fails, the error message is shown and the
                        // loop stops before any history entry is written.
                        if (!BusinessSchluesselgruppe.LoescheDatensatz(schluesselgruppe))
                        {
                            MessageHelper.FehlerMeldungLog();
                            break;
                        }
                    }

                    // A history entry of type Loeschung, with null as the new state, is written
                    // only after a successful delete; a No answer skips both steps and moves on to
                    // the next group.
                    if (messageBoxResult == MessageBoxResult.Yes && !BusinessSchluesselgruppe.ErstelleDatensatzHistorie(schluesselgruppe, null,
                        KeyEintragstyp.EintragstypLoeschung))
                    {
                        MessageHelper.FehlerMeldungLog();
                        break;
                    }

                    // Cancel ends the loop, so the remaining groups are never asked about.
                    if (messageBoxResult == MessageBoxResult.Cancel)
                        break;
                }
            }
        }

        internal void Neu()
        {
            // The new group is passed with neu set to true; the boolean result is not needed here.
            DatensatzBearbeiten(BusinessSchluesselgruppe.NeueSchluesselgruppe(), true);
        }


        // Datensatz aktualisieren
        private bool DatensatzBearbeiten(KeySchluesselgruppe schluesselgruppe, bool neu)
        {


            // AusgabeSchluesselgruppe is null when the dialog produced no result, which returns
            // false and stops Edit's loop.
            var fenster = new FrmSchluesselgruppe(schluesselgruppe);
            fenster.ShowDialog();
            if (fenster.AusgabeSchluesselgruppe == null)
            {
                return false;
            }

            // Only the dialog's output object is written; a failed write shows the logged error
            // message and also returns false.
            if (!BusinessSchluesselgruppe.SchreibeDatensatz(fenster.AusgabeSchluesselgruppe, false))
            {
                MessageHelper.FehlerMeldungLog();
                return false;
            }

            return true;
        }

        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // Stores the error in the static LastError first, then re-raises it with this instance
            // as sender, so subscribers see the Funktionen object rather than the BusinessDaten.
            LastError = e;
            ErrorFired(this, e);
        }
    }

    internal class FunktionenSchluesselkasten
    {
        private OwnTextResource laden;
        /// <summary>
        /// Created once in the constructor and used by the definition picker; Edit and Loeschen
        /// create their own BusinessDaten per call instead.
        /// </summary>
        private BusinessDaten myBusinessData;

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        internal FunktionenSchluesselkasten()
        {
            myBusinessData = new BusinessDaten();
            myBusinessData.ErrorFired += Daten_ErrorFired;
            laden = new OwnTextResource();
        }

        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };


        /// <summary>
        /// Lets the user pick a cabinet definition from a list and returns it, or null when the
        /// window returns nothing.
        /// </summary>
        internal SchluesselkastenDaten SchluesselkastenDatenAuswaehlen()
        {
            SchluesselkastenDaten rueckgabe = null;
            var fenster = new FrmListeSchluesselkastenDaten
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeySchluesselkastenDefinitionTemplate"
            };
            var frm = fenster;

            frm.SetTask(myBusinessData.GetTaskDatenSchluesselkastenDefinitionen());
            frm.SetSelectionMode(false);
            frm.HelpMessage = laden.LokalisierterText("FrmRelationKastenDefinieren");
            frm.ShowDialog();
            if (frm.Rueckgabe != null)
            {
                var list = (IList) frm.Rueckgabe;
                var collection = list.Cast<SchluesselkastenDaten>();

                // The loop leaves rueckgabe at the last item, so selecting definitions A and B
                // gives B; with an empty list it stays null.
                foreach (var k in collection) rueckgabe = k;
                return rueckgabe;
            }

            return null;
        }

        /// <summary>
        /// Returns a status code: 1 when the cabinet already has hooks, 2 when hooks exist after
        /// generating an empty cabinet, and 0 when the user declines, picks no definition, or
        /// generation leaves the cabinet without hooks.
        /// </summary>
        internal int CheckForEmptySchluesselkasten(KeySchluesselkasten schluesselkasten)
        {
            var haken = BusinessSchluesselkasten.ListeHakenEinesSchluesselkastens(schluesselkasten.Id);
            // A null hook list is treated like an empty one and leads to the generation question.
            if (haken != null)
                if (haken.Count > 0)
                    return 1;

            var msg = new MsgBoxService();
            var result = msg.AskForConfirmationYesNoResource("KASTENANLEGEN");
            if (!result)
            {
                msg = new MsgBoxService();
                msg.ShowKeinNeuerSchluesselkastenMoeglich();
                return 0;
            }

            var kastendef = SchluesselkastenDatenAuswaehlen();
            if (kastendef == null)
            {
                msg = new MsgBoxService();
                msg.ShowKeinNeuerSchluesselkastenMoeglich();
                return 0;
            }


            // The window is built only to run GenerateEmptyCabinet with the chosen definition and
            // is not shown here.
            var generator = new SchluesselkastenWindow(schluesselkasten, false, "Unwichtig");
            generator.GenerateEmptyCabinet(kastendef);

            // The hook list is read again after generation, and only a non-empty list counts as
            // success.
            haken = BusinessSchluesselkasten.ListeHakenEinesSchluesselkastens(schluesselkasten.Id);
            if (haken != null)
                if (haken.Count > 0)
                    return 2;
            return 0;
        }

        internal void Edit()
        {
            var daten = new BusinessDaten();
            daten.ErrorFired += Daten_ErrorFired;

            var fenster = new FrmListeSchluesselkasten
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeySchluesselkastenTemplate"
            };
            var frm = fenster;

            frm.SetTask(daten.GetTaskDatenAlleSchluesselkasten);
            frm.SetSelectionMode(true);
            var text = new OwnTextResource();
            frm.HelpMessage = text.LokalisierterText("FrmRelationHelpMessageStandard");
            frm.ShowDialog();

            if (frm.Rueckgabe != null)
            {
                var list = (IList) frm.Rueckgabe;
                var collection = list.Cast<KeySchluesselkasten>();

                // As for groups, a cancelled or failed edit stops the loop.
                foreach (var schluesselkasten in collection)
                    if (!DatensatzBearbeiten(schluesselkasten, false))
                        break;
            }
        }

        internal void Loeschen()
        {
            var daten = new BusinessDaten();
            daten.ErrorFired += Daten_ErrorFired;

            var laden = new Laden();
            var fenster = new FrmListeSchluesselkasten
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeySchluesselkastenTemplate"
            };
            var frm = fenster;

            frm.SetTask(daten.GetTaskDatenAlleSchluesselkasten);
            frm.SetSelectionMode(true);
            var text = new OwnTextResource();
            frm.HelpMessage = text.LokalisierterText("FrmRelationHelpMessageStandard");
            frm.ShowDialog();

            if (frm.Rueckgabe != null)
            {
                var list = (IList) frm.Rueckgabe;
                var collection = list.Cast<KeySchluesselkasten>();

                // Each selected cabinet is confirmed on its own. Yes deletes it and writes its
                // history, and Cancel ends the loop.
                foreach (var schluesselkasten in collection)
                {
                    var messageBoxResult = MessageBox.Show(
                        string.Format(CultureInfo.CurrentCulture,
                            laden.LokalisierterText("DatensatzLoeschenFrage"), schluesselkasten.Bezeichnung),
                        laden.LokalisierterText("DatenLoeschenCaption"), MessageBoxButton.YesNoCancel,
                        MessageBoxImage.Question);
                    if (messageBoxResult == MessageBoxResult.Yes)
                    {
                        // A failed delete stops before the history step, while a failed history
                        // entry stops after the record is already deleted.
                        if (!BusinessSchluesselkasten.LoescheDatensatz(schluesselkasten))
                        {
                            MessageHelper.FehlerMeldungLog();
                            break;
                        }
                    }

                    if (messageBoxResult == MessageBoxResult.Yes && !BusinessSchluesselkasten.ErstelleDatensatzHistorie(schluesselkasten, null,
                        KeyEintragstyp.EintragstypLoeschung))
                    {
                        MessageHelper.FehlerMeldungLog();
                        break;
                    }

                    if (messageBoxResult == MessageBoxResult.Cancel)
                        break;
                }
            }
        }

        internal void Neu()
        {
            // neuer Datensatz
            DatensatzBearbeiten(BusinessSchluesselkasten.NeueSchluesselkasten(), true);
        }

        // Datensatz aktualisieren
        private bool DatensatzBearbeiten(KeySchluesselkasten schluesselkasten, bool neu)
        {
            // Unlike the group dialog, this one also receives neu.
            var fenster = new FrmSchluesselkasten(schluesselkasten, neu);
            fenster.ShowDialog();
            if (fenster.AusgabeSchluesselkasten == null)
            {
                return false;
            }

            if (!BusinessSchluesselkasten.SchreibeDatensatz(fenster.AusgabeSchluesselkasten, false))
            {
                MessageHelper.FehlerMeldungLog();
                return false;
            }

            // The history type follows neu: Neu passes true and records NeuAnlage, Edit passes
            // false and records Veraenderung; the entry receives the object passed in and the
            // dialog output.
            var evt = KeyEintragstyp.EintragstypVeraenderung;
            if (neu)
                evt = KeyEintragstyp.EintragstypNeuAnlage;
            if (!BusinessSchluesselkasten.ErstelleDatensatzHistorie(schluesselkasten, fenster.AusgabeSchluesselkasten,
                evt))
            {
                MessageHelper.FehlerMeldungLog();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Picks a cabinet, makes sure it has hooks, then opens the SchluesselkastenWindow modally
        /// for it; a null pick ends here.
        /// </summary>
        internal void SchluesselkastenHakenBearbeiten()
        {
            var funktionen = new FunktionenSchluessel();
            var schluesselkasten = funktionen.SchluesselkastenAuswaehlen();
            if (schluesselkasten == null)
                return;

            var pruefung = new FunktionenSchluesselkasten();
            // A separate instance runs the check; results 1 and 2 both mean hooks exist, so only 0
            // stops here.
            var ergebnis = pruefung.CheckForEmptySchluesselkasten(schluesselkasten);
            if (ergebnis == 0)
                return;

            var fenster = new SchluesselkastenWindow(schluesselkasten, true, schluesselkasten.Bezeichnung);
            fenster.ShowDialog();
        }

        /// <summary>
        /// Same forwarding as in FunktionenSchluesselgruppe, but into this class's own static
        /// LastError.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
            ErrorFired(this, e);
        }
    }

    public class FunktionenSonstige : INotifyPropertyChanged
    {
        public FunktionenSonstige()
        {
        }

        public static void OpenFaqUrl()
        {
            System.Diagnostics.Process.Start("https://faq.example");
        }

        // Migrate
        public static void Migrate()
        {
            var text = new OwnTextResource();
            var text2 = new OwnTextResource();
            var openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = text2.LokalisierterText("FunktionenBelegeGetMigFilter"),
                Title = text2.LokalisierterText("FunktionenBelegeGetMigTitle"),
                DefaultExt = ".mig", // Default file extension
                CheckFileExists = false, // the export writes a new file
                FileName = "5500.mig"
            };

            // Show ImrtFile dialog box
            var result = openFileDialog.ShowDialog();
            // ShowDialog returns bool?, so a null or false result leaves the migration unstarted;
            // only an explicit true continues.
            if (result == true)
            {
                var functions = new BusinessFunktionen();
                // The chosen path is handed on even if no file exists there yet, since
                // CheckFileExists is off; a false result shows the logged error message.
                var success = functions.StartMigration(openFileDialog.FileName);
                if (!success)
                {
                    MessageHelper.FehlerMeldungLog();
                }
            }
        }


        public static void OpenInfoWindow()
        {
            // Passes BusinessFunktionen.Details to the info window and blocks until it closes.
            var fenster = new FrmInformationen(BusinessFunktionen.Details);
            fenster.ShowDialog();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            // The null-conditional call skips raising when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }
    }

    internal class FunktionenStatistik : INotifyPropertyChanged
    {
        private OwnTextResource meineResourcen;
        private bool myCanSumAllDatasets;
        private bool myCanSumCylinder;
        private bool myCanSumKeys;
        /// <summary>
        /// ReplaceText and the Reset methods have a parameter of the same name, which hides this
        /// field inside them.
        /// </summary>
        private BusinessStatistik statistik;

        internal FunktionenStatistik()
        {
            meineResourcen = new OwnTextResource();
            statistik = new BusinessStatistik();
            // All flags start true, so every count can be started right away.
            myCanSumAllDatasets = true;
            myCanSumCylinder = true;
            myCanSumKeys = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each setter raises PropertyChanged on every assignment, even when the value does not
        /// change, so bound controls refresh.
        /// </summary>
        internal bool CanSumAllDatasets
        {
            get => myCanSumAllDatasets;
            set
            {
                myCanSumAllDatasets = value;
                NotifyPropertyChanged("CanSumAllDatasets");
            }
        }

        internal bool CanSumCylinder
        {
            get => myCanSumCylinder;
            set
            {
                myCanSumCylinder = value;
                NotifyPropertyChanged("CanSumCylinder");
            }
        }

        internal bool CanSumKeys
        {
            get => myCanSumKeys;
            set
            {
                myCanSumKeys = value;
                NotifyPropertyChanged("CanSumKeys");
            }
        }

        internal void CountAllCylinder()
        {
            // The flag goes false before the task is fetched, disabling further starts; it returns
            // to true at once when no task is available, or later in the continuation.
            CanSumCylinder = false;
            var task = statistik.GetTaskDatenCountCylinder;
            // FromCurrentSynchronizationContext needs a current synchronization context, such as
            // the UI thread's, or it throws; the continuation then runs there and may touch bound
            // properties and DatenSingleton.
            if (task != null)
                task.ContinueWith(t => ResetCanSumCylinder(t.Result),
                    TaskScheduler.FromCurrentSynchronizationContext());
            else
                CanSumCylinder = true;
        }

        /// <summary>
        /// start is passed through as notify, so only CountAllDatasets(true) publishes an update
        /// message after storing the pie data.
        /// </summary>
        internal void CountAllDatasets(bool start)
        {
            CanSumAllDatasets = false;
            var task = statistik.GetTaskDatenCountAllDataSets;
            if (task != null)
                task.ContinueWith(t => ResetCanSumAllDatasets(t.Result, start),
                    TaskScheduler.FromCurrentSynchronizationContext());
            else
                CanSumAllDatasets = true;
        }

        internal void CountAllKeys()
        {
            CanSumKeys = false;
            var task = statistik.GetTaskDatenCountKeys;
            if (task != null)
                task.ContinueWith(t => ResetCanSumKeys(t.Result),
                    TaskScheduler.FromCurrentSynchronizationContext());
            else
                CanSumKeys = true;
        }

        private void NotifyPropertyChanged(string info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Builds a new KeyStatistik with the title and every bar label run through the resource
        /// lookup, keeping the values; an entry with key K and value 7 becomes the localized text
        /// for K with 7, and the input object is not changed.
        /// </summary>
        private KeyStatistik ReplaceText(KeyStatistik statistik)
        {
            var neu = new KeyStatistik
            {
                Titel = meineResourcen.LokalisierterText(statistik.Titel)
            };

            foreach (var element in statistik.BargraphDaten)
                neu.AddDaten(meineResourcen.LokalisierterText(element.Key), element.Value);

            return neu;
        }

        private void ResetCanSumAllDatasets(StatistikTask statistik, bool notify)
        {
            // The flag is reset before the result check, so the count can be started again even
            // after a failure.
            CanSumAllDatasets = true;
            if (!statistik.Result)
            {
                MessageHelper.FehlerMeldungLog();
            }
            else
            {
                // The localized statistic replaces the pie data in DatenSingleton; the message
                // built from 1 and esNeu is sent on UpdateHub only when notify is true.
                DatenSingleton.SetPieDaten(ReplaceText(statistik.OwnStatistik));
                if (notify)
                    DatenSingleton.UpdateHub.Publish(new TinyUpdateMessage(1,
                        new TinyUpdateDefaultMessage(TinyUpdateMode.esNeu)));
            }
        }

        private void ResetCanSumCylinder(StatistikTask statistik)
        {
            CanSumCylinder = true;
            if (!statistik.Result)
            {
                MessageHelper.FehlerMeldungLog();
            }
            else
            {
                // Unlike the all-datasets case, the cylinder result always publishes the update
                // after storing the pie data.
                DatenSingleton.SetPieDaten(ReplaceText(statistik.OwnStatistik));
                DatenSingleton.UpdateHub.Publish(new TinyUpdateMessage(1,
                    new TinyUpdateDefaultMessage(TinyUpdateMode.esNeu)));
            }
        }

        private void ResetCanSumKeys(StatistikTask statistik)
        {
            CanSumKeys = true;
            if (!statistik.Result)
            {
                MessageHelper.FehlerMeldungLog();
            }
            else
            {
                // As for cylinders, the localized pie data is stored and the update is always
                // published.
                DatenSingleton.SetPieDaten(ReplaceText(statistik.OwnStatistik));
                DatenSingleton.UpdateHub.Publish(new TinyUpdateMessage(1,
                    new TinyUpdateDefaultMessage(TinyUpdateMode.esNeu)));
            }
        }
    }
}
