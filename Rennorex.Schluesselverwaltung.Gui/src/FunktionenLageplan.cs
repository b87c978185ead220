/*
 * Runs the user workflows for site plans: choosing plans from a list dialog to open them in the
 * main drawing window, editing, deleting or creating them, and starting a new drawing. Each
 * list-based workflow creates a BusinessDaten loader, forwards its errors to this class's
 * ErrorFired event, sets up FrmListeLageplan with a loading task and help text, shows it modally
 * and then works through the selection it returns. Editing and creating share DatensatzBearbeiten,
 * which saves the record and then writes a history entry. Deleting also writes a history entry.
 * Loader errors are kept in the static LastError before they are raised again.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Linq;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Texte;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Logik für Funktionen rund um die Lageplan-Funktionalität
    /// </summary>
    public class FunktionenLageplan
    {
        /// <summary>
        /// Zeigt einen gewählten Lageplan
        /// </summary>
        public void Anzeigen()
        {
            BusinessDaten daten = new BusinessDaten();

            // Loader errors go through Daten_ErrorFired, so ErrorFired subscribers also see
            // failures raised while the list dialog fetches its data.
            daten.ErrorFired += new EventHandler<KeyErrorEventArg>(Daten_ErrorFired);

            OwnTextResource ownText = new OwnTextResource();

            FrmListeLageplan frmListeLageplan = new FrmListeLageplan
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyLageplanTemplate",
                WindowTitle = ownText.LokalisierterText("ListeLageplanAnzeigen"),
            };

            // The dialog gets the loading method rather than loaded data. This call passes false
            // to SetSelectionMode, where Edit and Loeschen pass true.
            frmListeLageplan.SetTask(daten.GetTaskDatenAlleLageplaene);
            frmListeLageplan.SetSelectionMode(false);
            frmListeLageplan.HelpMessage = ownText.LokalisierterText("FrmRelationHelpMessageLageplanAnzeigen");

            frmListeLageplan.ShowDialog();

            // A null Rueckgabe means the dialog returned no selection, so nothing is loaded or
            // published.
            if (frmListeLageplan.Rueckgabe != null)
            {
                var lLageplan = frmListeLageplan.Rueckgabe.Cast<KeyLageplan>();

                foreach (KeyLageplan lageplan in lLageplan)
                {
                    // Lageplan im Editor im Dokumentenfenster laden
                    DatenSingleton.HauptFensterZeichnung.LadeLageplan(lageplan);
                    // An update message is published on the hub after each loaded plan, so a
                    // selection of three plans sends three messages.
                    DatenSingleton.UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.DEFAULT_MESSAGE)));
                }
            }
        }

        /// <summary>
        /// Zeigt einen Lageplan anhand einer ID an
        /// </summary>
        /// <param name="id">ID des Lagepläne</param>
        internal void Anzeigen(string id)
        {
            // If the id matches no record, the result is null and the method returns quietly,
            // without touching the drawing window or publishing.
            KeyLageplan lageplan = BusinessLageplan.LadeDatensatz(id);

            if (lageplan == null)
            {
                return;
            }

            // Lageplan im Editor im Dokumentenfenster laden
            DatenSingleton.HauptFensterZeichnung.LadeLageplan(lageplan);
            // Publishes the same message as the list-based Anzeigen, so subscribers react the same
            // way however the plan was opened.
            DatenSingleton.UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.DEFAULT_MESSAGE)));
        }

        /// <summary>
        /// Bearbeitet einem Lageplan anhand eines Dialogs
        /// </summary>
        internal void Edit()
        {
            BusinessDaten daten = new BusinessDaten();

            daten.ErrorFired += new EventHandler<KeyErrorEventArg>(Daten_ErrorFired);

            OwnTextResource ownText = new OwnTextResource();

            FrmListeLageplan frmListeLageplan = new FrmListeLageplan
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyLageplanTemplate",
                WindowTitle = ownText.LokalisierterText("ListeLageplanEdit")
            };

            frmListeLageplan.SetTask(daten.GetTaskDatenAlleLageplaene);
            frmListeLageplan.SetSelectionMode(true);
            frmListeLageplan.HelpMessage = ownText.LokalisierterText("FrmRelationHelpMessageStandard");

            frmListeLageplan.ShowDialog();

            if (frmListeLageplan.Rueckgabe != null)
            {
                var lLageplan = frmListeLageplan.Rueckgabe.Cast<KeyLageplan>();

                foreach (KeyLageplan lageplan in lLageplan)
                {

                    // Each selected plan opens its own edit dialog in turn. The first one that is
                    // closed without a result or fails to save ends the loop, so the remaining
                    // selected plans are not offered.
                    if (!DatensatzBearbeiten(lageplan, false))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Löscht einen Lageplan
        /// </summary>
        internal void Loeschen()
        {
            BusinessDaten daten = new BusinessDaten();

            daten.ErrorFired += new EventHandler<KeyErrorEventArg>(Daten_ErrorFired);

            Laden resource = new Laden();
            OwnTextResource ownText = new OwnTextResource();

            FrmListeLageplan frmListeLageplan = new FrmListeLageplan
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyLageplanTemplate",
                WindowTitle = ownText.LokalisierterText("ListeLageplanDelete")
            };

            frmListeLageplan.SetTask(daten.GetTaskDatenAlleLageplaene);
            frmListeLageplan.SetSelectionMode(true);
            frmListeLageplan.HelpMessage = ownText.LokalisierterText("FrmRelationHelpMessageStandard");

            frmListeLageplan.ShowDialog();

            if (frmListeLageplan.Rueckgabe != null)
            {
                var lLageplan = frmListeLageplan.Rueckgabe.Cast<KeyLageplan>();

                foreach (KeyLageplan lageplan in lLageplan)
                {
                    // Asks about each plan separately, with its Bezeichnung formatted into the
                    // localized question. Yes, No and Cancel lead to different paths below.
                    MessageBoxResult ergebnis = Xceed.Wpf.Toolkit.MessageBox.Show
                    (string.Format(CultureInfo.CurrentCulture, resource.LokalisierterText("DatensatzLoeschenFrage"), lageplan.Bezeichnung),
                        resource.LokalisierterText("DatenLoeschenCaption"),
                        MessageBoxButton.YesNoCancel,
                        MessageBoxImage.Question);
                    // Yes deletes the plan and then records the deletion. No skips to the next
                    // plan.
                    if (ergebnis == MessageBoxResult.Yes)
                    {
                        // If the delete fails, an error is shown and the remaining selected plans
                        // are not processed.
                        if (!BusinessLageplan.LoescheDatensatz(lageplan))
                        {
                            MessageHelper.FehlerMeldungLog();
                            break;
                        }

                        // History is written only after a successful delete, with null as the new
                        // state. If this step fails, the record stays deleted without a history
                        // entry and the loop ends.
                        if (!BusinessLageplan.ErstelleDatensatzHistorie(lageplan, null, KeyEintragstyp.EintragstypLoeschung))
                        {
                            MessageHelper.FehlerMeldungLog();
                            break;
                        }
                    }

                    // Cancel ends the whole loop, so later selected plans stay untouched.
                    if (ergebnis == MessageBoxResult.Cancel)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Bearbeitet einem neuen Lageplan anhand eines Dialogs
        /// </summary>
        internal void Neu()
        {
            // A fresh plan from NeuerLageplan goes through the same dialog with neu set to true,
            // so its history entry is typed as a new record. The success result is not used here.
            DatensatzBearbeiten(BusinessLageplan.NeuerLageplan(), true);
        }

        /// <summary>
        /// Startet die Zeichnung eines neue Lageplans
        /// </summary>
        internal void Zeichnen()
        {
            FrmLageplanZeichnung frmZeichnung = new FrmLageplanZeichnung();

            // The dialog result is discarded, so the update below is published however the drawing
            // dialog was closed.
            _ = frmZeichnung.ShowDialog();

            // Publishes MODULPLANUNGSWAHL mode, not the DEFAULT_MESSAGE used after loading a plan.
            DatenSingleton.UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.MODULPLANUNGSWAHL)));
        }

        #region Privat

        /// <summary>
        /// Datensatz über Dialog bearbeiten und anschließend auf der DB aktualisieren
        /// </summary>
        /// <param name="lageplan">Zu bearbeitender Lageplan</param>
        /// <param name="neu">Bool ob neu</param>
        /// <returns>True wenn erfolgreich</returns>
        private bool DatensatzBearbeiten(KeyLageplan lageplan, bool neu)
        {
            FrmLageplan frmLageplan = new FrmLageplan(lageplan, neu);

            _ = frmLageplan.ShowDialog();

            // A null AusgabeLageplan means the dialog produced no result. Returning false makes
            // Edit stop its loop.
            if (frmLageplan.AusgabeLageplan == null)
            {
                return false;
            }

            // The dialog's output object is what gets saved, not the lageplan passed in.
            if (!BusinessLageplan.SchreibeDatensatz(frmLageplan.AusgabeLageplan, false))
            {
                MessageHelper.FehlerMeldungLog();
                return false;
            }

            // The entry type depends on the caller. Neu passes true, which gives
            // EintragstypNeuAnlage. Edit passes false, which gives EintragstypVeraenderung.
            KeyEintragstyp eintragstyp = KeyEintragstyp.EintragstypVeraenderung;

            if (neu)
            {
                eintragstyp = KeyEintragstyp.EintragstypNeuAnlage;
            }

            // The history receives both the original lageplan and the dialog's output. If this
            // step fails after a successful save, the method still reports false.
            if (!BusinessLageplan.ErstelleDatensatzHistorie(lageplan, frmLageplan.AusgabeLageplan, eintragstyp))
            {
                MessageHelper.FehlerMeldungLog();
                return false;
            }

            return true;
        }

        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // LastError is static, so it holds the most recent error from any instance of this
            // class.
            LastError = e;
            // ErrorFired is invoked without a null check, as it starts with an empty handler.
            ErrorFired(this, e);
        }

        #endregion

        #region Ereignisse

        /// <summary>
        /// Event-Handler für Fehlermeldungen
        /// </summary>
        /// <param name="sender">Quelle des Aufrufs</param>
        /// <param name="error">Fehlermeldung</param>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Event-Handler für Fehlermeldungen
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        #endregion

        /// <summary>
        /// Letzte Fehlermeldung
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);
    }
}
