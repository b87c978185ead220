/*
 * Runs the person workflows of the GUI: editing, deleting and creating people through modal
 * dialogs, then writing each change and a history entry through BusinessPerson. Edit and Loeschen
 * first show FrmListePersonen, which loads all people through a BusinessDaten task, and then work
 * through the returned selection one person at a time. Neu skips the list and starts from
 * BusinessPerson.NeuePerson(). Errors raised by BusinessDaten go through Daten_ErrorFired into the
 * static LastError and the ErrorFired event. Each workflow that processes people then publishes an
 * UpdateGUIAll message on DatenSingleton.UpdateHub.
 */
using System;
using System.Globalization;
using System.Linq;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Texte;

using TinyMessenger;

using Xceed.Wpf.Toolkit;

using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;

namespace Rennorex.Schluesselverwaltung.Gui
{
    internal class FunktionenPerson
    {
        #region Fields (1) 

        /// <summary>
        /// Static, so every instance shares it, and it keeps only the most recent error forwarded
        /// by Daten_ErrorFired; it starts with code 0 and an empty text.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, String.Empty);

        #endregion Fields 

        #region Delegates and Events (2) 

        // Events (1) 

        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        #endregion Delegates and Events 

        #region Methods (5) 

        // Internal Methods (3) 

        internal void Edit()
        {
            var busDat = new BusinessDaten();
            // Subscribing before the list is shown means errors raised while the list task loads
            // the people reach this class's LastError and ErrorFired.
            busDat.ErrorFired += Daten_ErrorFired;

            var resPersonen = new OwnTextResource();

            var persListe = new FrmListePersonen
            {
                SortField = "AnredeName",
                ItemTemplate = "KeyPersonTemplate",
                WindowTitle = resPersonen.LokalisierterText("ListePersonenEditData"),
            };

            persListe.HelpMessage = resPersonen.LokalisierterText("FrmRelationHelpMessageStandard");
            // The method itself is passed, not its result, so the list dialog decides when the
            // people are loaded.
            persListe.SetTask(busDat.GetTaskDatenAllePersonen);
            persListe.SetSelectionMode(true);

            persListe.ShowDialog();

            // Only a returned selection is processed; with no Rueckgabe nothing is written and no
            // update message is sent.
            if (persListe.Rueckgabe != null)
            {
                // Cast throws InvalidCastException as soon as an element is not a KeyPerson.
                foreach (var person in persListe.Rueckgabe.Cast<KeyPerson>())
                {
                    // DatensatzBearbeiten returns false both when the form gives no result and
                    // when saving fails, so either case skips the remaining people, while those
                    // already saved stay saved.
                    if (!DatensatzBearbeiten(person, false))
                    {
                        break;
                    }
                }

                // Sent once after the loop, also when it stopped early, because earlier people may
                // already have been changed.
                DatenSingleton.UpdateHub.Publish(new TinyUpdateMessage(DatenSingleton.UpdateSenderGUI, new TinyUpdateDefaultMessage(TinyDefaultModes.UpdateGUIAll)));
            }
        }

        internal void Loeschen()
        {
            var busDat = new BusinessDaten();
            busDat.ErrorFired += Daten_ErrorFired;

            var text = new Laden();
            var resPersonen = new OwnTextResource();

            var persListe = new FrmListePersonen
            {
                SortField = "AnredeName",
                ItemTemplate = "KeyPersonTemplate",
                WindowTitle = resPersonen.LokalisierterText("ListePersonenDeleteData"),
            };

            persListe.SetTask(busDat.GetTaskDatenAllePersonen);
            persListe.SetSelectionMode(true);

            persListe.HelpMessage = resPersonen.LokalisierterText("FrmRelationHelpMessageStandard");
            
            persListe.ShowDialog();

            if (persListe.Rueckgabe != null)
            {
                foreach (var person in persListe.Rueckgabe.Cast<KeyPerson>())
                {
                    // Asked per person: Yes deletes, No moves on to the next person, Cancel ends
                    // the loop.
                    var result = Xceed.Wpf.Toolkit.MessageBox.Show(
                                String.Format(
                                    CultureInfo.CurrentCulture,
                                    text.LokalisierterText("DatensatzLoeschenFrage"),
                                    person.AnredeName),
                                    text.LokalisierterText("DatenLoeschenCaption"),
                                    System.Windows.MessageBoxButton.YesNoCancel,
                                    System.Windows.MessageBoxImage.Question);

                    if (result == System.Windows.MessageBoxResult.Yes)
                    {
                        // A failed delete is reported and stops the loop; people deleted before it
                        // stay deleted.
                        if (!BusinessPerson.LoescheDatensatz(person))
                        {
                            MessageHelper.FehlerMeldungLog();
                            break;
                        }
                    }

                    // The result is checked again so a history entry of type Loeschung, with null
                    // as the new state, is written only for people whose delete just succeeded.
                    if (result == System.Windows.MessageBoxResult.Yes && !BusinessPerson.ErstelleDatensatzHistorie(person, null, KeyEintragstyp.EintragstypLoeschung))
                    {
                        MessageHelper.FehlerMeldungLog();
                        break;
                    }

                    // Cancel only stops the people that follow.
                    if (result == System.Windows.MessageBoxResult.Cancel)
                    {
                        break;
                    }
                }

                DatenSingleton.UpdateHub.Publish(new TinyUpdateMessage(DatenSingleton.UpdateSenderGUI, new TinyUpdateDefaultMessage(TinyDefaultModes.UpdateGUIAll)));
            }
        }

        internal void Neu()
        {
            // The boolean result is not used, so the update message below goes out whether or not
            // the new person was saved.
            DatensatzBearbeiten(BusinessPerson.NeuePerson(), true);
            DatenSingleton.UpdateHub.Publish(new TinyUpdateMessage(DatenSingleton.UpdateSenderGUI, new TinyUpdateDefaultMessage(TinyDefaultModes.UpdateGUIAll)));
        }

        // Private Methods (2) 

        private Boolean DatensatzBearbeiten(KeyPerson person, Boolean neu)
        {
            var edPerson = new FrmPerson(person, neu);
            edPerson.ShowDialog();

            // A null AusgabePerson means the form produced no result, so nothing is written and
            // false is returned.
            if (edPerson.AusgabePerson == null)
            {
                return false;
            }

            // The record is written before the history entry, so a failed write leaves no history
            // behind.
            if (!BusinessPerson.SchreibeDatensatz(edPerson.AusgabePerson, false))
            {
                MessageHelper.FehlerMeldungLog();
                return false;
            }

            var editArt = KeyEintragstyp.EintragstypVeraenderung;
            if (neu)
            {
                editArt = KeyEintragstyp.EintragstypNeuAnlage;
            }

            // The history gets the person as passed in and the form's AusgabePerson; for a new
            // person the first is the blank record from NeuePerson and the type is NeuAnlage.
            if (!BusinessPerson.ErstelleDatensatzHistorie(person, edPerson.AusgabePerson, editArt))
            {
                MessageHelper.FehlerMeldungLog();
                return false;
            }

            return true;
        }

        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
            // ErrorFired starts with an empty delegate, so raising it never meets a null event,
            // even with no subscribers.
            ErrorFired(this, e);
        }


        #endregion Methods 
    }
}
