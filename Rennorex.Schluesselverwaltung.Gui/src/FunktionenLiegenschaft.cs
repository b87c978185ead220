using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Texte;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using Xceed.Wpf.Toolkit;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Klasse FunktionenLiegenschaft.
    /// </summary>
    public class FunktionenLiegenschaft
    {
        /// <summary>
        /// The last error.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="FunktionenLiegenschaft"/> class.
        /// </summary>
        public FunktionenLiegenschaft()
        {
        }

        /// <summary>
        /// Fehlermeldung.
        /// </summary>
        /// <param name="sender"><see cref="object"/> sender.</param>
        /// <param name="error"><see cref="KeyErrorEventArg"/> e.</param>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Ereignis ErrorFired.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;

        /// <summary>
        /// Edits this instance.
        /// </summary>
        internal void Edit()
        {
            // The handler is attached before the list dialog loads data, so errors raised while
            // fetching the properties reach Daten_ErrorFired and are stored in LastError.
            var daten = new BusinessDaten();
            daten.ErrorFired += Daten_ErrorFired;

            var ownTextResource = new OwnTextResource();

            // The list dialog is configured entirely by string keys; SortField and ItemTemplate
            // must match a property name and a resource template known to the dialog.
            var frmListeLiegenschaften = new FrmListeLiegenschaften
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyLiegenschaftTemplate",
                WindowTitle = ownTextResource.LokalisierterText("ListeLiegenschaftEdit"),
            };

            // The loading task is handed over, not awaited here, so the dialog decides when the
            // properties are fetched.
            frmListeLiegenschaften.SetTask(daten.GetTaskDatenAlleLiegenschaften);
            frmListeLiegenschaften.SetSelectionMode(true);
            frmListeLiegenschaften.HelpMessage = ownTextResource.LokalisierterText("FrmRelationHelpMessageStandard");
            frmListeLiegenschaften.ShowDialog();

            // Rueckgabe stays null when nothing was chosen or the dialog was closed, and then
            // nothing is edited.
            if (frmListeLiegenschaften.Rueckgabe != null)
            {
                // Die Liste in den KeyLiegenschaft-Typ umwandeln.
                var li = (IList)frmListeLiegenschaften.Rueckgabe;
                // Cast throws InvalidCastException if the selection holds anything other than
                // KeyLiegenschaft.
                var keyLiegenschaften = li.Cast<KeyLiegenschaft>();
                foreach (var keyLiegenschaft in keyLiegenschaften)
                {
                    // Cancelling one edit dialog or a failed save or audit entry stops the loop,
                    // so the remaining selected properties are not opened.
                    if (!DatensatzBearbeiten(keyLiegenschaft, false))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Loeschens this instance.
        /// </summary>
        internal void Loeschen()
        {
            // Same error wiring as in Edit, so load errors end up in LastError.
            var daten = new BusinessDaten();
            daten.ErrorFired += Daten_ErrorFired;

            var laden = new Laden();
            var ownTextResource = new OwnTextResource();

            var frmListeLiegenschaften = new FrmListeLiegenschaften
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyLiegenschaftTemplate",
                WindowTitle = ownTextResource.LokalisierterText("ListeLiegenschaftDelete"),
            };

            frmListeLiegenschaften.SetTask(daten.GetTaskDatenAlleLiegenschaften);
            frmListeLiegenschaften.SetSelectionMode(true);
            frmListeLiegenschaften.HelpMessage = ownTextResource.LokalisierterText("FrmRelationHelpMessageStandard");
            frmListeLiegenschaften.ShowDialog();

            if (frmListeLiegenschaften.Rueckgabe != null)
            {
                // Die Liste in den KeyLiegenschaft-Typ umwandeln.
                var lKey = (IList)frmListeLiegenschaften.Rueckgabe;
                var keyLiegenschaften = lKey.Cast<KeyLiegenschaft>();
                foreach (var keyLiegenschaft in keyLiegenschaften)
                {
                    // The user is asked separately for each selected property: Yes deletes it, No
                    // skips it, Cancel stops the whole run.
                    var ergebnis = MessageBox.Show(
                        string.Format(System.Globalization.CultureInfo.CurrentCulture, laden.LokalisierterText("DatensatzLoeschenFrage"), keyLiegenschaft.Bezeichnung),
                        laden.LokalisierterText("DatenLoeschenCaption"),
                        System.Windows.MessageBoxButton.YesNoCancel,
                        System.Windows.MessageBoxImage.Question);

                    if (ergebnis == System.Windows.MessageBoxResult.Yes)
                    {
                        // Datensatz löschen.
                        if (!BusinessLiegenschaft.LoescheDatensatz(keyLiegenschaft))
                        {
                            // A failed delete ends the loop so no audit entry is written for a
                            // record that still exists.
                            MessageHelper.FehlerMeldungLog();
                            break;
                        }

                        // Die Aktion Löschen wird im Auditlog protokolliert.
                        if (!BusinessLiegenschaft.ErstelleDatensatzHistorie(keyLiegenschaft, null, KeyEintragstyp.EintragstypLoeschung))
                        {
                            // The record is already deleted at this point; a failed audit entry
                            // stops further deletions but does not restore it.
                            MessageHelper.FehlerMeldungLog();
                            break;
                        }
                    }

                    // Cancel is checked after the Yes branch, and No falls through to the next
                    // property.
                    if (ergebnis == System.Windows.MessageBoxResult.Cancel)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Neus this instance.
        /// </summary>
        internal void Neu()
        {
            // The return value is ignored because a new record has no further records to continue
            // with.
            DatensatzBearbeiten(BusinessLiegenschaft.NeueLiegenschaft(), true);
        }

        /// <summary>
        /// Bearbeitet den Datensatz im Fenster.
        /// </summary>
        /// <param name="liegenschaft">Das Liegenschaft-Objekt.</param>
        /// <param name="neu">true, wenn es sich um einen neuen Datensatz handelt.</param>
        /// <returns>true, wenn alles erfolgreich war.</returns>
        private bool DatensatzBearbeiten(KeyLiegenschaft liegenschaft, bool neu)
        {
            // The original object is kept in liegenschaft, while the dialog's edited copy comes
            // back in AusgabeLiegenschaft, so the audit entry can compare before and after.
            var frmLiegenschaft = new FrmLiegenschaft(liegenschaft, neu);
            frmLiegenschaft.ShowDialog();

            // Wenn das Ergebnis leer ist, dann wurde auf Abbrechen geklickt. Dann gibt es nichts zu speichern.
            if (frmLiegenschaft.AusgabeLiegenschaft == null)
            {
                return false;
            }

            // The save must succeed before the audit entry is written; otherwise history would
            // record a change that was never stored.
            if (!BusinessLiegenschaft.SchreibeDatensatz(frmLiegenschaft.AusgabeLiegenschaft, false))
            {
                MessageHelper.FehlerMeldungLog();
                return false;
            }

            // Aktion für das Audit-Log bestimmen.
            var eintragstyp = KeyEintragstyp.EintragstypVeraenderung;
            // Any record not flagged as new is logged as a change, never as a deletion.
            if (neu)
            {
                eintragstyp = KeyEintragstyp.EintragstypNeuAnlage;
            }

            // Die Aktion wird im Auditlog protokolliert.
            if (!BusinessLiegenschaft.ErstelleDatensatzHistorie(liegenschaft, frmLiegenschaft.AusgabeLiegenschaft, eintragstyp))
            {
                MessageHelper.FehlerMeldungLog();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fired, wenn ein Fehler auftritt.
        /// </summary>
        /// <param name="sender">Das erzeugende Objekt.</param>
        /// <param name="e">Der Rückgabewert.</param>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
            // Invoke is skipped when no subscriber is attached to ErrorFired,
            // and LastError is set beforehand so it is filled either way.
            ErrorFired?.Invoke(this, e);
        }
    }
}
