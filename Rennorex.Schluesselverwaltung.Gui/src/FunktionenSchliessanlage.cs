/*
 * Runs the locking-system workflows of the GUI: editing master data, deleting systems, creating a
 * new one, and editing the key plan that links keys to cylinders. Edit, Loeschen and EditKeyPlan
 * show FrmListeSchliessanlagen, loaded through a BusinessDaten task, and then handle the returned
 * systems one at a time. Neu starts from BusinessSchliessanlage.NeueSchliessanlage(). Master data
 * is saved through BusinessSchliessanlage with a history entry, while the key plan is read and
 * replaced directly through the Datenbank classes. BusinessDaten errors go through
 * Daten_ErrorFired into the static LastError and the ErrorFired event.
 */
using System;
using System.Globalization;
using System.Linq;
using Rennorex.Schluesselverwaltung.Abfragen;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Xceed.Wpf.Toolkit;

using Rennorex.Schluesselverwaltung.Texte;

using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.BusinessLayer;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public class FunktionenSchliessanlage
    {
        #region Fields (1) 

        /// <summary>
        /// Static and shared by all instances; it holds only the latest forwarded error and starts
        /// with code 0 and an empty text.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, String.Empty);

        #endregion Fields 

        #region Constructors (1) 

        public FunktionenSchliessanlage()
        {
        }

        #endregion Constructors 

        #region Delegates and Events (2) 

        // Events (1) 

        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        #endregion Delegates and Events 

        #region Methods (7) 

        // Internal Methods (4) 

        internal void EditKeyPlan()
        {
            var busDat = new BusinessDaten();
            // Hooked up before the list loads, so errors from loading the systems reach LastError
            // and ErrorFired.
            busDat.ErrorFired += Daten_ErrorFired;

            var anlListe = new FrmListeSchliessanlagen
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeySchliessanlageTemplate",
            };

            var dlg = anlListe;
            dlg.SetTask(busDat.GetTaskDatenAlleSchliessanlagen);
            dlg.SetSelectionMode(true);

            var resLocal = new OwnTextResource();
            // The key plan workflow uses its own help text here instead of the standard one that
            // Edit and Loeschen show.
            dlg.HelpMessage = resLocal.LokalisierterText("FrmRelationHelpMessageEditKeyPlan");

            dlg.ShowDialog();

            if (dlg.Rueckgabe != null)
            {
                // There is no break here: PrepareKeyPlanData returns nothing, so a failed or
                // cancelled plan for one system does not stop the next, and each selected system
                // gets its own plan dialog in list order.
                foreach (KeySchliessanlage anlage in dlg.Rueckgabe.Cast<KeySchliessanlage>())
                {
                    PrepareKeyPlanData(anlage);
                }
            }
        }

        /// <summary>
        /// Reads the keys, cylinders and assignments of one locking system, one database query
        /// each, shows them in FrmSchliessplan and, on OK, replaces the system's plan with the
        /// checked cells.
        /// </summary>
        private static void PrepareKeyPlanData(KeySchliessanlage anlage)
        {
            KeySchluesselCollection listeSchluessel = DatenbankKeySchluessel.AlleSchluesselEinerSchliessanlage(anlage);
            KeyZylinderCollection listeZ = DatenbankKeyZylinder.AlleZylinderEinerSchliessanlage(anlage);
            KeyZuordnungCollection listeZO = DatenbankKeySchliessanlage.ZuordnungenEinerSchliessanlage(anlage);
            // If any of the three queries returns null, the method stops before the dialog opens,
            // so a plan is never edited with only part of its data.
            if (listeSchluessel == null || listeZ == null || listeZO == null)
            {
                MessageHelper.FehlerMeldungLog();
                return;
            }

            var resLocal = new OwnTextResource();
            // The title joins the localised caption and the system name; for a system called "Haus
            // A" it reads the caption followed by " - Haus A".
            var dlg = new FrmSchliessplan(
                resLocal.LokalisierterText("HauptFensterRibbonButtonSchliessPlanBearbeiten") + " - " + anlage.Bezeichnung,
                listeSchluessel, listeZ, listeZO);
            dlg.ShowDialog();

            // A null Ergebnis means Abbrechen, so nothing is written.
            if (dlg.Ergebnis == null)
            {
                return;
            }

            var zuordnungen = new BusinessZuordnungen();
            var plan = new KeyZuordnungCollection();
            // Each Ergebnis entry is one checked cell whose Key and Value are turned into a
            // KeyZuordnung; three checked cells give a plan of three entries, and a non-null but
            // empty Ergebnis gives an empty plan, which still clears the old assignments.
            foreach (var zelle in dlg.Ergebnis)
            {
                KeyZuordnung eintrag = zuordnungen.SchluesselZylinderZuordnen(zelle.Key, zelle.Value);
                // Superior is set to the system's Id so every new assignment is linked to this
                // locking system.
                eintrag.Superior = anlage.Id;
                plan.Add(eintrag);
            }

            // The data layer returns true once a write is issued; a database failure shows in LastError.
            if (!DatenbankKeyZuordnung.LoescheKeyZuordnungenEinerSchliessanlage(anlage) || DatenbankKeyZuordnung.LastError.FehlerCode != 0
                || !DatenbankKeyZuordnung.SchreibeZuordnungenListe(plan) || DatenbankKeyZuordnung.LastError.FehlerCode != 0)
            {
                // Because || short-circuits, a failed delete means the new plan is never written,
                // while a failed write after a successful delete leaves the old assignments
                // removed.
                MessageHelper.FehlerMeldungLog();
            }
        }

        internal void Edit()
        {
            var busDat = new BusinessDaten();
            busDat.ErrorFired += Daten_ErrorFired;

            var anlListe = new FrmListeSchliessanlagen
                               {
                                   SortField = "Bezeichnung",
                                   ItemTemplate = "KeySchliessanlageTemplate",
                               };

            var dlg = anlListe;
            dlg.SetTask(busDat.GetTaskDatenAlleSchliessanlagen);
            dlg.SetSelectionMode(true);

            var resLocal = new OwnTextResource();
            dlg.HelpMessage = resLocal.LokalisierterText("FrmRelationHelpMessageStandard");

            dlg.ShowDialog();

            if (dlg.Rueckgabe != null)
            {
                foreach (KeySchliessanlage anlage in dlg.Rueckgabe.Cast<KeySchliessanlage>())
                {
                    // Stops at the first system whose form gave no result or whose save failed;
                    // systems handled before stay saved.
                    if (!DatensatzBearbeiten(anlage, false))
                    {
                        break;
                    }
                }
            }
        }

        internal void Loeschen()
        {
            var busDat = new BusinessDaten();
            busDat.ErrorFired += Daten_ErrorFired;

            var text = new Laden();

            var anlListe = new FrmListeSchliessanlagen
                               {
                                   SortField = "Bezeichnung",
                                   ItemTemplate = "KeySchliessanlageTemplate",
                               };

            var dlg = anlListe;
            dlg.SetTask(busDat.GetTaskDatenAlleSchliessanlagen);
            dlg.SetSelectionMode(true);
            
            var resLocal = new OwnTextResource();
            dlg.HelpMessage = resLocal.LokalisierterText("FrmRelationHelpMessageStandard");

            dlg.ShowDialog();

            if (dlg.Rueckgabe != null)
            {
                foreach (KeySchliessanlage anlage in dlg.Rueckgabe.Cast<KeySchliessanlage>())
                {
                    // Asked per system: Yes deletes, No moves on to the next system, Cancel ends
                    // the loop.
                    var result = Xceed.Wpf.Toolkit.MessageBox.Show(
                                    String.Format(
                                        CultureInfo.CurrentCulture,
                                        text.LokalisierterText("DatensatzLoeschenFrage"),
                                        anlage.Bezeichnung),
                                    text.LokalisierterText("DatenLoeschenCaption"),
                                    System.Windows.MessageBoxButton.YesNoCancel,
                                    System.Windows.MessageBoxImage.Question);

                    if (result == System.Windows.MessageBoxResult.Yes)
                    {
                        // A failed delete is reported and stops the loop; systems deleted before
                        // it stay deleted, and only the delete itself is issued here.
                        if (!BusinessSchliessanlage.LoescheDatensatz(anlage))
                        {
                            MessageHelper.FehlerMeldungLog();
                            break;
                        }
                    }

                    if (result == System.Windows.MessageBoxResult.Cancel)
                    {
                        break;
                    }
                }
            }
        }

        internal void Neu()
        {
            // The result is not used; if the form gives no result, nothing is written.
            DatensatzBearbeiten(BusinessSchliessanlage.NeueSchliessanlage(), true);
        }

        // Private Methods (2) 

        private Boolean DatensatzBearbeiten(KeySchliessanlage anlage, Boolean neu)
        {
            var edAnlage = new FrmSchliessanlage(anlage, neu);
            edAnlage.ShowDialog();

            // A null AusgabeSchliessanlage means the form gave no result; returning false makes
            // Edit stop at this system.
            if (edAnlage.AusgabeSchliessanlage == null)
            {
                return false;
            }

            // The record is written before the history entry, so a failed write leaves no history
            // behind.
            if (!BusinessSchliessanlage.SchreibeDatensatz(edAnlage.AusgabeSchliessanlage, false))
            {
                MessageHelper.FehlerMeldungLog();
                return false;
            }

            var editArt = KeyEintragstyp.EintragstypVeraenderung;
            if (neu)
            {
                editArt = KeyEintragstyp.EintragstypNeuAnlage;
            }

            // The history compares the system passed in with the form's output, typed NeuAnlage
            // for a new system and Veraenderung otherwise.
            if (!BusinessSchliessanlage.ErstelleDatensatzHistorie(anlage, edAnlage.AusgabeSchliessanlage, editArt))
            {
                MessageHelper.FehlerMeldungLog();
                return false;
            }

            return true;
        }

        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
            // The empty-delegate initialiser of ErrorFired means raising it never meets a null
            // event.
            ErrorFired(this, e);
        }


        #endregion Methods 
    }
}
