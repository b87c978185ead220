using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Texte;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Klasse für die Zylinderfunktionen.
    /// </summary>
    internal class FunktionenZylinder : INotifyPropertyChanged
    {
        #region Eigene Datentypen und Delegaten

        /// <summary>
        /// Die Letzte Fehlerinforamtion.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Schlüsseldefinition für das Fehlerevent.
        /// </summary>
        /// <param name="sender">Objekt, das dieses Event ausgelöst hat.</param>
        /// <param name="error">Eventargument.</param>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        #endregion

        #region Datenfelder

        /// <summary>
        /// Delegat für das Fehlerevent.
        /// </summary>
        public event EventHandler <KeyErrorEventArg> ErrorFired;

        /// <summary>
        /// Die Geschäftsfunktionen für die Zuordnungen.
        /// </summary>
        private BusinessFunktionen funktionen;

        /// <summary>
        /// Die lokalisierten Texte.
        /// </summary>
        private OwnTextResource laden;

        /// <summary>
        /// Der Zugriff auf die Geschäftsdaten.
        /// </summary>
        private BusinessDaten myBusinessData;

        /// <summary>
        /// Benennt, ob die Zuordnung zu einer Tür erlaubt ist.
        /// </summary>
        private bool myCanAssignToDoor;

        /// <summary>
        /// Benennt, ob die Zuordnung zu einer Schließanlage erlaubt ist.
        /// </summary>
        private bool myCanAssignToMasterKeySystem;

        #endregion

        #region Konstruktoren und Destruktoren

        /// <summary>
        /// Initialisierung der Klasse.
        /// </summary>
        public FunktionenZylinder()
        {
            this.myBusinessData = new BusinessDaten();
            // Errors raised by the data access are recorded and passed on through ErrorFired.
            this.myBusinessData.ErrorFired += this.Daten_ErrorFired;
            this.laden = new OwnTextResource();
            this.myCanAssignToMasterKeySystem = true;
            this.myCanAssignToDoor = true;
            this.funktionen = new BusinessFunktionen();
        }

        /// <summary>
        /// Ereignis für geänderte Eigenschaften.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Methoden

        /// <summary>
        /// Bekommt den Wert, der benennt, ob die Zuordnung der Tür für den Schlüssel erlaubt ist.
        /// </summary>
        internal bool CanAssignToDoor
        {
            get
            {
                return this.myCanAssignToDoor;
            }

            set
            {
                // PropertyChanged is raised on every set, even if the value is unchanged. The name
                // passed must match the property name for bindings to update.
                this.myCanAssignToDoor = value;
                this.NotifyPropertyChanged("CanAssignToDoor");
            }
        }

        /// <summary>
        /// Bekommt den Wert, der benennt, ob die Zuordnung der Schließanlage für den Schlüssel erlaubt ist.
        /// </summary>
        internal bool CanAssignToMasterKeySystem
        {
            get
            {
                return this.myCanAssignToMasterKeySystem;
            }

            set
            {
                this.myCanAssignToMasterKeySystem = value;
                this.NotifyPropertyChanged("CanAssignToMasterKeySystem");
            }
        }

        /// <summary>
        /// Methode für den einfachen Aufruf.
        /// </summary>
        internal void Edit()
        {
            var lRelation = new FrmListeZylinder { SortField = "Bezeichnung", ItemTemplate = "KeyZylinderTemplate" };
            lRelation.SetTask(this.myBusinessData.GetTaskDatenAlleZylinder);
            lRelation.SetSelectionMode(true);
            lRelation.HelpMessage = this.laden.LokalisierterText("FrmRelationHelpMessageStandard");

            lRelation.ShowDialog();

            if (lRelation.Rueckgabe != null)
            {
                // Rueckgabe must be an IList. Cast is lazy, so an item that is not a KeyZylinder
                // only fails when the loop reaches it.
                var lListe = (System.Collections.IList)lRelation.Rueckgabe;
                var lZylinder = lListe.Cast<KeyZylinder>();

                // ReSharper disable PossibleMultipleEnumeration
                foreach (var lZyl in lZylinder)
                {
                    // The loop stops at the first cylinder whose dialog is closed without a result
                    // or whose save fails. The remaining selected cylinders are not shown.
                    if (!this.DatensatzBearbeiten(lZyl, false))
                    {
                        break;
                    }
                }

                // ReSharper restore PossibleMultipleEnumeration
            }
        }

        /// <summary>
        /// Methode für den einfachen Aufruf.
        /// </summary>
        internal void Loeschen()
        {
            var lLaden = new Laden();
            var lRelation = new FrmListeZylinder { SortField = "Bezeichnung", ItemTemplate = "KeyZylinderTemplate" };
            lRelation.SetTask(this.myBusinessData.GetTaskDatenAlleZylinder);
            lRelation.SetSelectionMode(true);
            lRelation.HelpMessage = this.laden.LokalisierterText("FrmRelationHelpMessageStandard");

            lRelation.ShowDialog();

            if (lRelation.Rueckgabe != null)
            {
                var lListe = (System.Collections.IList)lRelation.Rueckgabe;
                var lZylinder = lListe.Cast<KeyZylinder>();

                // ReSharper disable PossibleMultipleEnumeration
                foreach (var lZyl in lZylinder)
                {
                    // Yes deletes this cylinder, No skips only this one, and Cancel ends the loop
                    // for all remaining selected cylinders.
                    var lAntwort = Xceed.Wpf.Toolkit.MessageBox.Show(string.Format(CultureInfo.CurrentCulture, lLaden.LokalisierterText("DatensatzLoeschenFrage"), lZyl.Bezeichnung), lLaden.LokalisierterText("DatenLoeschenCaption"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                    if (lAntwort == MessageBoxResult.Yes)
                    {
                        // The record is deleted before its history entry is written. If deleting
                        // fails, no history is written and the loop stops.
                        if (BusinessZylinder.LoescheDatensatz(lZyl) == false)
                        {
                            MessageHelper.FehlerMeldungLog();
                            break;
                        }

                        // A deletion has no new state, so null is passed as the second record. If
                        // this fails, the cylinder is already deleted and the loop stops.
                        if (BusinessZylinder.ErstelleDatensatzHistorie(lZyl, null, KeyEintragstyp.EintragstypLoeschung) == false)
                        {
                            MessageHelper.FehlerMeldungLog();
                            break;
                        }
                    }

                    if (lAntwort == MessageBoxResult.Cancel)
                    {
                        break;
                    }
                }

                // ReSharper restore PossibleMultipleEnumeration
            }
        }

        /// <summary>
        /// Methode für den einfachen Aufruf.
        /// </summary>
        internal void Neu()
        {
            // A new cylinder opens in the edit dialog with neu set, so it is saved with history
            // type New.
            this.DatensatzBearbeiten(BusinessZylinder.NeueZylinder(), true);
        }

        /// <summary>
        /// Methode für den einfachen Aufruf.
        /// </summary>
        internal void SchliessanlageZuordnen()
        {
            var lRelationMaster = new FrmListeSchliessanlagen { SortField = "Bezeichnung", ItemTemplate = "KeySchliessanlageTemplate" };
            lRelationMaster.SetTask(this.myBusinessData.GetTaskDatenAlleSchliessanlagen);
            // The list is in single-selection mode, so only the first returned entry is used
            // below.
            lRelationMaster.SetSelectionMode(false);
            lRelationMaster.HelpMessage = this.laden.LokalisierterText("FrmRelationHelpMessageZylinderSchliessanlageZuordnung");

            lRelationMaster.ShowDialog();
            if (lRelationMaster.Rueckgabe == null)
            {
                return;
            }

            var lListe = (System.Collections.IList)lRelationMaster.Rueckgabe;
            var lMaster = lListe.Cast<KeySchliessanlage>();
            var lMasterAssign = lMaster.FirstOrDefault();

            var lRelation = new FrmListeZylinderChecked { SortField = "Bezeichnung", ItemTemplate = "KeyZylinderCheckedTemplate" };
            // The cylinder list is loaded with its assignment state for the chosen locking system.
            // The whole checked list is then handed to the assignment.
            lRelation.SetTask(this.myBusinessData.GetTaskDatenAlleZuordnungenZylinderEinerSchliessanlage(lMasterAssign));
            lRelation.HelpMessage = string.Format(CultureInfo.CurrentCulture, this.laden.LokalisierterText("FrmRelationHelpAssignZylinderToMasterKeySystem"), lMasterAssign.Bezeichnung);

            lRelation.ShowDialog();

            if (lRelation.Rueckgabe == null)
            {
                return;
            }

            var lListe2 = (System.Collections.IList)lRelation.Rueckgabe;
            var lZylinder = lListe2.Cast<KeyZylinderChecked>();

            // Assignment is disabled before the background task starts, so a bound control cannot
            // start a second assignment while one is running. Every path below sets it back to
            // true.
            this.CanAssignToMasterKeySystem = false;

            var lTask = this.funktionen.ListeZylinderEinerSchliessanlageZuordnen(lZylinder, lMasterAssign);
            if (lTask != null)
            {
                // The continuation runs on the synchronization context captured here, so
                // PropertyChanged is raised on the UI thread. This method must therefore be called
                // from the UI thread.
                lTask.ContinueWith(t => this.ResetCanAssignToMasterKeySystem(t.Exception == null && !t.IsCanceled && t.Result), TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
            {
                // A null task means no assignment was started, so the flag is restored at once or
                // the control would stay disabled.
                this.CanAssignToMasterKeySystem = true;
            }
        }

        /// <summary>
        /// Methode für den einfachen Aufruf.
        /// </summary>
        internal void TuerZuordnen()
        {
            var lRelationDoor = new FrmListeTueren { SortField = "Bezeichnung", ItemTemplate = "KeyTuerTemplate" };
            lRelationDoor.SetTask(this.myBusinessData.GetTaskDatenAlleTueren);
            // The list is in single-selection mode, so only the first returned entry is used
            // below.
            lRelationDoor.SetSelectionMode(false);
            lRelationDoor.HelpMessage = this.laden.LokalisierterText("FrmRelationHelpMessageZylinderTuerZuordnung");

            lRelationDoor.ShowDialog();
            if (lRelationDoor.Rueckgabe == null)
            {
                return;
            }

            var lListe = (System.Collections.IList)lRelationDoor.Rueckgabe;
            var lTueren = lListe.Cast<KeyTuer>();
            var lDoorAssign = lTueren.FirstOrDefault();

            var lRelation = new FrmListeZylinderChecked { SortField = "Bezeichnung", ItemTemplate = "KeyZylinderCheckedTemplate" };
            lRelation.SetTask(this.myBusinessData.GetTaskDatenAlleZuordnungenZylinderEinerTuer(lDoorAssign));
            lRelation.HelpMessage = string.Format(CultureInfo.CurrentCulture, this.laden.LokalisierterText("FrmRelationHelpAssignZylinderToDoor"), lDoorAssign.Bezeichnung);

            lRelation.ShowDialog();

            if (lRelation.Rueckgabe == null)
            {
                return;
            }

            var lListe2 = (System.Collections.IList)lRelation.Rueckgabe;
            var lZylinder = lListe2.Cast<KeyZylinderChecked>();

            // Assignment is disabled before the background task starts, so a bound control cannot
            // start a second door assignment while one is running. Every path below sets it back
            // to true.
            this.CanAssignToDoor = false;

            var lTask = this.funktionen.ListeZylinderEinerTuerZuordnen(lZylinder, lDoorAssign);
            if (lTask != null)
            {
                // The continuation runs on the UI synchronization context, so the flag reset and
                // any error message happen on the UI thread.
                lTask.ContinueWith(t => this.ResetCanAssignToDoor(t.Exception == null && !t.IsCanceled && t.Result), TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
            {
                // A null task means no assignment was started, so the flag is restored at once or
                // the control would stay disabled.
                this.CanAssignToDoor = true;
            }
        }

        /// <summary>
        /// Bearbeitet einen Zylinder im Dialog, speichert ihn und schreibt die Historie.
        /// </summary>
        /// <param name="zylinder">Der zu bearbeitende Zylinder.</param>
        /// <param name="neu">Benennt, ob der Zylinder neu angelegt wird.</param>
        /// <returns>True, wenn der Datensatz gespeichert wurde.</returns>
        private bool DatensatzBearbeiten(KeyZylinder zylinder, bool neu)
        {
            var lFrmZylinder = new FrmZylinder(zylinder, neu);
            lFrmZylinder.ShowDialog();

            // No output means the dialog was closed without confirming. Nothing is saved, and
            // false is returned, which also ends the loop in Edit.
            if (lFrmZylinder.AusgabeZylinder == null)
            {
                return false;
            }

            // The history entry is written only after the save succeeded, so a failed save leaves
            // no history record.
            if (BusinessZylinder.SchreibeDatensatz(lFrmZylinder.AusgabeZylinder, false) == false)
            {
                MessageHelper.FehlerMeldungLog();
                return false;
            }

            var lHistorie = KeyEintragstyp.EintragstypVeraenderung;
            if (neu)
            {
                lHistorie = KeyEintragstyp.EintragstypNeuAnlage;
            }

            // The history receives the object passed to the dialog and the dialog's output. The
            // type is New for new cylinders and Save otherwise.
            if (BusinessZylinder.ErstelleDatensatzHistorie(zylinder, lFrmZylinder.AusgabeZylinder, lHistorie) == false)
            {
                MessageHelper.FehlerMeldungLog();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Löst das <see cref="PropertyChangedEventHandler"/> Ereignis aus.
        /// Hiermit werden die XAML Controls auf Datenänderungen hingewiesen.
        /// </summary>
        /// <param name="info">Der Name der gegenständlichen Property (Eigenschaft).</param>
        private void NotifyPropertyChanged(string info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Erlaubt die Zuordnung zu einer Tür wieder und meldet einen Fehler.
        /// </summary>
        /// <param name="result">Das Ergebnis der Zuordnung.</param>
        private void ResetCanAssignToDoor(bool result)
        {
            // The flag is restored before the result is checked, so a failed assignment also
            // re-enables the control.
            this.CanAssignToDoor = true;
            if (!result)
            {
                MessageHelper.FehlerMeldungLog();
            }
        }

        /// <summary>
        /// Erlaubt die Zuordnung zu einer Schließanlage wieder und meldet einen Fehler.
        /// </summary>
        /// <param name="result">Das Ergebnis der Zuordnung.</param>
        private void ResetCanAssignToMasterKeySystem(bool result)
        {
            // The flag is restored before the result is checked, so a failed assignment also
            // re-enables the control.
            this.CanAssignToMasterKeySystem = true;
            if (!result)
            {
                MessageHelper.FehlerMeldungLog();
            }
        }

        /// <summary>
        /// Wenn ein Fehler ausgelöst wird, sollen die Daten des letzten Fehlers gespeichert werden.
        /// </summary>
        /// <param name="sender">Absender dieser Nachricht.</param>
        /// <param name="e">Beinhaltet die Fehlerdaten.</param>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // LastError is static, so it holds the latest error from any instance, not only from
            // this one. The event is forwarded with this object as sender.
            LastError = e;
            this.ErrorFired?.Invoke(this, e);
        }

        #endregion
    }
}
