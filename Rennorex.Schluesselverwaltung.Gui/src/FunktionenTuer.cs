/*
 * Provides the door editing actions: selecting doors in a list dialog, then editing, deleting or
 * creating them one at a time. Edit and Loeschen each build a fresh BusinessDaten, hook its errors
 * into Daten_ErrorFired, and let FrmListeTueren load all doors sorted by Bezeichnung. The
 * selection comes back in Rueckgabe and is processed door by door. Every successful write or
 * delete through BusinessTuer is followed by a history entry. Errors are shown through
 * MessageHelper and end the loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Texte;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using MessageBox = Xceed.Wpf.Toolkit.MessageBox;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Funktionsklasse zur Bearbeitung der Türen
    /// </summary>
    public class FunktionenTuer
    {
        /// <summary>
        /// letzter Fehler bei der Bearbeitung
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Eventhandler für die Fehleranzeige
        /// </summary>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Ereignis bei Fehler
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Konstruktor
        /// </summary>
        public FunktionenTuer()
        {
        }

        /// <summary>
        /// Ruft den Dialog Türen zur Bearbeitung auf
        /// </summary>
        internal void Edit()
        {
            BusinessDaten businessDaten = new BusinessDaten();

            // Subscribed before the list dialog runs its load task, so errors raised while loading
            // doors reach LastError and ErrorFired.
            businessDaten.ErrorFired += new System.EventHandler<KeyErrorEventArg>(Daten_ErrorFired);

            FrmListeTueren frm = new FrmListeTueren
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyTuerTemplate"
            };
            frm.SetTask(businessDaten.GetTaskDatenAlleTueren);
            frm.SetSelectionMode(true);
            OwnTextResource helpMessage = new OwnTextResource();
            frm.HelpMessage = helpMessage.LokalisierterText("FrmRelationHelpMessageStandard");

            frm.ShowDialog();

            if (frm.Rueckgabe != null)
            {
                // Rueckgabe must be a list of KeyTuer; Cast throws InvalidCastException on the
                // first element of another type.
                IList dataList = (IList)frm.Rueckgabe;
                IEnumerable<KeyTuer> dataEnumerable = dataList.Cast<KeyTuer>();

                foreach (KeyTuer tuer in dataEnumerable)
                {
                    // A false result means the edit dialog gave back no door or a write failed, so
                    // the remaining selected doors are not opened.
                    if (!DatensatzBearbeiten(tuer, false))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Ruft den Dialog Türen zum Löschen auf
        /// </summary>
        internal void Loeschen()
        {
            BusinessDaten businessDaten = new BusinessDaten();

            businessDaten.ErrorFired += new System.EventHandler<KeyErrorEventArg>(Daten_ErrorFired);
            // Laden supplies the localized question and caption for the delete confirmation.
            Laden laden = new Laden();

            FrmListeTueren frm = new FrmListeTueren
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyTuerTemplate"
            };
            frm.SetTask(businessDaten.GetTaskDatenAlleTueren);
            frm.SetSelectionMode(true);
            OwnTextResource helpMessage = new OwnTextResource();
            frm.HelpMessage = helpMessage.LokalisierterText("FrmRelationHelpMessageStandard");

            frm.ShowDialog();

            if (frm.Rueckgabe != null)
            {
                IList dataList = (IList)frm.Rueckgabe;
                IEnumerable<KeyTuer> dataEnumerable = dataList.Cast<KeyTuer>();

                foreach (KeyTuer tuer in dataEnumerable)
                {
                    // The door's Bezeichnung is inserted into the localized question using the
                    // current thread culture.
                    MessageBoxResult result = MessageBox.Show(
                        string.Format(
                        System.Threading.Thread.CurrentThread.CurrentCulture,
                        laden.LokalisierterText("DatensatzLoeschenFrage"),
                            tuer.Bezeichnung),
                        laden.LokalisierterText("DatenLoeschenCaption"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                    // No skips only this door, while Yes deletes it.
                    if (result == MessageBoxResult.Yes)
                    {
                        if (!BusinessTuer.LoescheDatensatz(tuer))
                        {
                            // A failed delete shows the error and abandons all remaining selected
                            // doors.
                            MessageHelper.FehlerMeldungLog();
                            break;
                        }
                    }

                    // Reached with Yes only after a successful delete, because a failure breaks
                    // out first; the history gets null as the new state.
                    if (result == MessageBoxResult.Yes && !BusinessTuer.ErstelleDatensatzHistorie(tuer, null, KeyEintragstyp.EintragstypLoeschung))
                    {
                        MessageHelper.FehlerMeldungLog();
                        break;
                    }

                    // Cancel stops the whole loop, while any result other than Yes or Cancel moves
                    // on to the next door.
                    if (result == MessageBoxResult.Cancel)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Legt einen neuen Datensatz an.
        /// </summary>
        internal void Neu()
        {
            // The return value is ignored, since there is no loop to stop when only one new door
            // is handled.
            DatensatzBearbeiten(BusinessTuer.NeueTuer(), true);
        }

        /// <summary>
        /// Bearbeitung eines Datensatzes
        /// </summary>
        private bool DatensatzBearbeiten(KeyTuer tuer, bool neu)
        {
            // neu tells the dialog whether it shows a new or an existing door.
            FrmTuer frm = new FrmTuer(tuer, neu);
            frm.ShowDialog();

            // AusgabeTuer stays null when the dialog is left without a result; this counts as a
            // stop for Edit's loop.
            if (frm.AusgabeTuer == null)
            {
                return false;
            }

            // The edited copy from the dialog is written, not the door that was passed in.
            if (!BusinessTuer.SchreibeDatensatz(frm.AusgabeTuer, false))
            {
                MessageHelper.FehlerMeldungLog();
                return false;
            }
            else
            {
                // Existing doors are logged as changes; a door from Neu is logged as a new entry
                // instead.
                KeyEintragstyp eintragstyp = KeyEintragstyp.EintragstypVeraenderung;

                if (neu)
                {
                    eintragstyp = KeyEintragstyp.EintragstypNeuAnlage;
                }

                // History gets both the state before the dialog (tuer) and after it (AusgabeTuer).
                if (!BusinessTuer.ErstelleDatensatzHistorie(tuer, frm.AusgabeTuer, eintragstyp))
                {
                    MessageHelper.FehlerMeldungLog();
                    return false;
                }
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
    }
}
