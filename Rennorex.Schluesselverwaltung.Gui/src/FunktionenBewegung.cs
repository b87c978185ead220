using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using TinyMessenger;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Bewegungen von Schlüsseln und Zylindern: Ausgabe, Rückgabe, Umbuchung, Rückgabedatum,
    /// Zugang, Abgang, Sperren und Freigeben. Each movement lets the user pick the records in a list
    /// window, shows the movement dialog and books it through the business layer. Cancelling a
    /// dialog ends the run without an error; a failed booking ends it with the log message.
    /// </summary>
    internal class FunktionenBewegung
    {
        #region Eigene Datentypen und Delegaten

        /// <summary>
        /// Die letzte Fehlerinformation, static and shared by all instances.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        #endregion

        #region Datenfelder

        /// <summary>
        /// Die Buchungen (Ausgabe, Rückgabe, Umbuchung, Zugang, Abgang).
        /// </summary>
        private BusinessFunktionen funktionen;

        /// <summary>
        /// Die lokalisierten Texte der Dialoge.
        /// </summary>
        private OwnTextResource laden;

        /// <summary>
        /// Der Zugriff auf die Listen der Auswahlfenster.
        /// </summary>
        private BusinessDaten myBusinessData;

        private bool myCanLockKey;

        private bool myCanUnlockKey;

        private bool myCanLockCylinder;

        private bool myCanUnlockCylinder;

        #endregion

        #region Konstruktoren

        public FunktionenBewegung()
        {
            // Locking and unlocking start enabled. Each flag is cleared only while its background
            // task runs.
            this.myCanLockKey = true;
            this.myCanUnlockKey = true;
            this.myCanLockCylinder = true;
            this.myCanUnlockCylinder = true;
            this.myBusinessData = new BusinessDaten();
            this.myBusinessData.ErrorFired += this.Daten_ErrorFired;
            this.funktionen = new BusinessFunktionen();
            this.funktionen.ErrorFired += this.Daten_ErrorFired;
            this.laden = new OwnTextResource();
        }

        #endregion

        #region Events

        /// <summary>
        /// Errors of the data access; nobody has to subscribe.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// False while a key lock runs.
        /// </summary>
        public bool CanLockKey
        {
            get { return this.myCanLockKey; }
            private set { this.myCanLockKey = value; }
        }

        /// <summary>
        /// False while a key unlock runs.
        /// </summary>
        public bool CanUnlockKey
        {
            get { return this.myCanUnlockKey; }
            private set { this.myCanUnlockKey = value; }
        }

        /// <summary>
        /// False while a cylinder lock runs.
        /// </summary>
        public bool CanLockCylinder
        {
            get { return this.myCanLockCylinder; }
            private set { this.myCanLockCylinder = value; }
        }

        /// <summary>
        /// False while a cylinder unlock runs.
        /// </summary>
        public bool CanUnlockCylinder
        {
            get { return this.myCanUnlockCylinder; }
            private set { this.myCanUnlockCylinder = value; }
        }

        #endregion

        #region Ausgabe

        /// <summary>
        /// Gibt Schlüssel an eine Person aus. A null person or key is picked in a list window
        /// first. Returns false only when a booking failed; the caller shows the log message.
        /// </summary>
        public bool SchluesselAusgeben(KeyPerson person, KeySchluessel schluessel)
        {
            List<KeySchluessel> liste;
            if (schluessel == null)
            {
                liste = this.Auswaehlen<KeySchluessel>(
                    new FrmListeSchluessel { SortField = "Bezeichnung", ItemTemplate = "KeySchluesselTemplate" },
                    this.myBusinessData.GetTaskDatenAlleAusleihbarenSchluessel,
                    true,
                    "FrmRelationHelpMessageSchluesselLeihe",
                    null);
                if (liste == null || liste.Count == 0)
                {
                    return true;
                }
            }
            else
            {
                liste = new List<KeySchluessel> { schluessel };
            }

            if (person == null)
            {
                person = this.PersonAuswaehlen(
                    this.myBusinessData.GetTaskDatenAlleAktivePersonen,
                    "FrmRelationHelpMessageSchluesselLeihePerson",
                    "ListePersonenHandOutKey");
                if (person == null)
                {
                    return true;
                }
            }

            return this.SchluesselListeAusgeben(person, liste);
        }

        /// <summary>
        /// Gibt Zylinder an eine Person aus, like SchluesselAusgeben.
        /// </summary>
        public bool ZylinderAusgeben(KeyPerson person, KeyZylinder zylinder)
        {
            List<KeyZylinder> liste;
            if (zylinder == null)
            {
                liste = this.Auswaehlen<KeyZylinder>(
                    new FrmListeZylinder { SortField = "Bezeichnung", ItemTemplate = "KeyZylinderTemplate" },
                    this.myBusinessData.GetTaskDatenAlleAusleihbarenZylinder,
                    true,
                    "FrmRelationHelpMessageZylinderLeihe",
                    null);
                if (liste == null || liste.Count == 0)
                {
                    return true;
                }
            }
            else
            {
                liste = new List<KeyZylinder> { zylinder };
            }

            if (person == null)
            {
                person = this.PersonAuswaehlen(
                    this.myBusinessData.GetTaskDatenAlleAktivePersonen,
                    "FrmRelationHelpMessageZylinderLeihePerson",
                    "ListePersonenAusleihenZylinder");
                if (person == null)
                {
                    return true;
                }
            }

            var informationen = this.funktionen.KonvertToKeyEntleiheInformationen(liste);
            if (informationen == null)
            {
                return false;
            }

            var gebucht = false;
            var ergebnis = true;
            foreach (var information in informationen)
            {
                information.Person = person;
                var frm = new FrmAusgabeDaten(information);
                frm.ShowDialog();
                if (frm.AusgabeInformation == null)
                {
                    break;
                }

                if (!this.funktionen.ZylinderAnMitarbeiter(frm.AusgabeInformation, person))
                {
                    ergebnis = false;
                    break;
                }

                gebucht = true;
            }

            if (gebucht)
            {
                Aktualisieren(TinyUpdateMode.UpdateTerminliste);
            }

            return ergebnis;
        }

        /// <summary>
        /// Ausgabe nach Drag and Drop eines Schlüssels auf eine Person (or of a person on a key).
        /// </summary>
        public void ShowDropInfo(KeyPerson person, KeySchluessel schluessel)
        {
            if (person == null || schluessel == null)
            {
                return;
            }

            // The conversion sets the defaults of a loan (stock, dates from the loan period).
            var informationen = this.funktionen.KonvertToKeyEntleiheInformationen(new List<KeySchluessel> { schluessel });
            var basis = informationen?.FirstOrDefault();
            if (basis == null)
            {
                MessageHelper.FehlerMeldungLog();
                return;
            }

            // The drop dialog shows the person through the inherited Person.
            var information = new KeyEntleiheInformationenExtended
            {
                Anzahl = basis.Anzahl,
                AusleihDatum = basis.AusleihDatum,
                RueckgabeDatum = basis.RueckgabeDatum,
                Dauerleihe = basis.Dauerleihe,
                Verfuegbar = basis.Verfuegbar,
                Schluessel = basis.Schluessel,
                Person = person,
                Entleiher = person
            };

            var frm = new FrmDropAusgabe(information);
            frm.ShowDialog();
            if (frm.AusgabeInformation == null)
            {
                return;
            }

            if (!this.funktionen.SchluesselAnMitarbeiter(frm.AusgabeInformation, person))
            {
                MessageHelper.FehlerMeldungLog();
                return;
            }

            Aktualisieren(TinyUpdateMode.UpdateSchluesselliste);
            Aktualisieren(TinyUpdateMode.UpdateTerminliste);
        }

        /// <summary>
        /// Ausgabe aus einem Schlüsselkasten: cabinet, then its keys, then the person.
        /// </summary>
        public void SchluesselAusSchluesselkastenAusgeben()
        {
            var kaesten = this.Auswaehlen<KeySchluesselkasten>(
                new FrmListeSchluesselkasten { SortField = "Bezeichnung", ItemTemplate = "KeySchluesselkastenTemplate" },
                this.myBusinessData.GetTaskDatenAlleSchluesselkasten,
                false,
                "FrmRelationHelpMessageSchluesselSchluesselkasten",
                null);
            var kasten = kaesten?.FirstOrDefault();
            if (kasten == null)
            {
                return;
            }

            // The keys of a cabinet come as KeySchluesselPlus wrappers.
            var schluesselPlus = this.Auswaehlen<KeySchluesselPlus>(
                new FrmListeSchluessel { SortField = "Bezeichnung", ItemTemplate = "KeySchluesselTemplate" },
                this.myBusinessData.GetTaskDatenAlleSchluesselEinesSchluesselkastens(kasten),
                true,
                "FrmRelationHelpMessageSchluesselLeihe",
                null);
            if (schluesselPlus == null || schluesselPlus.Count == 0)
            {
                return;
            }

            var person = this.PersonAuswaehlen(
                this.myBusinessData.GetTaskDatenAlleAktivePersonen,
                "FrmRelationHelpMessageSchluesselLeihePerson",
                "ListePersonenHandOutKey");
            if (person == null)
            {
                return;
            }

            if (!this.SchluesselListeAusgeben(person, schluesselPlus.Select(s => s.Schluessel).ToList()))
            {
                MessageHelper.FehlerMeldungLog();
            }
        }

        #endregion

        #region Rückgabe

        /// <summary>
        /// Rückgabe der Entleihe, für die ein Termin der Terminliste steht. False when the loan
        /// cannot be read or the booking failed.
        /// </summary>
        public bool RueckgabeAusTerminliste(KeyEntleiheTermin termin)
        {
            if (termin == null)
            {
                return false;
            }

            bool? ergebnis;
            if (termin.AusleihTyp == (int)AusleihTyp.Schluessel)
            {
                var entleihe = DatenbankKeySchluesselEntleihe.ConvertSchluesselFromTermin(termin);
                if (entleihe == null)
                {
                    return false;
                }

                ergebnis = this.SchluesselEntleiheZuruecknehmen(entleihe);
            }
            else if (termin.AusleihTyp == (int)AusleihTyp.Zylinder)
            {
                var entleihe = DatenbankKeyZylinderEntleihe.ConvertZylinderFromTermin(termin);
                if (entleihe == null)
                {
                    return false;
                }

                ergebnis = this.ZylinderEntleiheZuruecknehmen(entleihe);
            }
            else
            {
                return false;
            }

            // null: the dialog was cancelled, which is no failure.
            return ergebnis != false;
        }

        /// <summary>
        /// Rückgabe ausgewählter Schlüsselentleihen.
        /// </summary>
        public void RueckgabeSchluessel()
        {
            var liste = this.Auswaehlen<KeySchluesselEntleihe>(
                new FrmListeSchluesselEntleihe { SortField = "Bezeichnung", ItemTemplate = "KeySchluesselEntleiheTemplate" },
                this.myBusinessData.GetTaskDatenAlleEntliehenenSchluessel,
                true,
                "FrmRelationHelpMessageRueckgabeSchluessel",
                null);
            FuerJedeEntleihe(liste, e => this.SchluesselEntleiheZuruecknehmen(e));
        }

        /// <summary>
        /// Rückgabe ausgewählter Zylinderentleihen.
        /// </summary>
        public void RueckgabeZylinder()
        {
            var liste = this.Auswaehlen<KeyZylinderEntleihe>(
                new FrmListeZylinderEntleihe { SortField = "Bezeichnung", ItemTemplate = "KeyZylinderEntleiheTemplate" },
                this.myBusinessData.GetTaskDatenEntleiheDatenAlleEntliehenenZylinder,
                true,
                "FrmRelationHelpMessageRueckgabeZylinder",
                null);
            FuerJedeEntleihe(liste, e => this.ZylinderEntleiheZuruecknehmen(e));
        }

        /// <summary>
        /// Alle Schlüssel der ausgewählten Personen zurücknehmen.
        /// </summary>
        public void RueckgabeAlleSchluessel()
        {
            var personen = this.Auswaehlen<KeyPerson>(
                new FrmListePersonen { SortField = "AnredeName", ItemTemplate = "KeyPersonTemplate" },
                this.myBusinessData.GetTaskDatenAllePersonenMitEntliehenenSchluessel,
                true,
                "FrmRelationHelpMessageSchluesselRueckgabeAlle",
                null);
            if (personen == null || personen.Count == 0)
            {
                return;
            }

            if (!MessageHelper.Frage(this.laden.LokalisierterText("FrageAlleSchluesselRueckgabe")))
            {
                return;
            }

            foreach (var person in personen)
            {
                if (!this.funktionen.AlleSchluesselVonMitarbeiter(person))
                {
                    MessageHelper.FehlerMeldungLog();
                    break;
                }
            }

            // Also after a failure, the persons before it are booked.
            Aktualisieren(TinyUpdateMode.UpdateSchluesselliste);
            Aktualisieren(TinyUpdateMode.UpdateTerminliste);
        }

        /// <summary>
        /// Alle Zylinder der ausgewählten Personen zurücknehmen.
        /// </summary>
        public void RueckgabeAlleZylinder()
        {
            var personen = this.Auswaehlen<KeyPerson>(
                new FrmListePersonen { SortField = "AnredeName", ItemTemplate = "KeyPersonTemplate" },
                this.myBusinessData.GetTaskDatenAllePersonenMitEntliehenenZylindern,
                true,
                "FrmRelationHelpMessageRueckgabeAlleZylinder",
                null);
            if (personen == null || personen.Count == 0)
            {
                return;
            }

            if (!MessageHelper.Frage(this.laden.LokalisierterText("FrageAlleZylinderRueckgabe")))
            {
                return;
            }

            foreach (var person in personen)
            {
                if (!this.funktionen.AlleZylinderVonMitarbeiter(person))
                {
                    MessageHelper.FehlerMeldungLog();
                    break;
                }
            }

            Aktualisieren(TinyUpdateMode.UpdateTerminliste);
        }

        #endregion

        #region Umbuchung

        /// <summary>
        /// Bucht alle Schlüsselentleihen einer Person auf eine andere Person um.
        /// </summary>
        public void UmbuchungSchluessel()
        {
            var von = this.PersonAuswaehlen(
                this.myBusinessData.GetTaskDatenAllePersonenMitEntliehenenSchluessel,
                "FrmRelationHelpMessageSchluesselUmbuchungVon",
                "ListePersonenUmbuchenSchluessel");
            if (von == null)
            {
                return;
            }

            var an = this.PersonAuswaehlen(
                this.myBusinessData.GetTaskDatenAlleAktivePersonen,
                "FrmRelationHelpMessageSchluesselUmbuchungAn",
                "ListePersonenUmbuchenSchluessel2");
            if (an == null)
            {
                return;
            }

            if (!MessageHelper.Frage(this.laden.LokalisierterText("FrageSchluesselUmbuchen")))
            {
                return;
            }

            if (!this.funktionen.AlleSchluesselUmbuchen(von, an))
            {
                MessageHelper.FehlerMeldungLog();
            }

            // Loans moved before a failure stay with the new person.
            Aktualisieren(TinyUpdateMode.UpdateTerminliste);
        }

        /// <summary>
        /// Bucht alle Zylinderentleihen einer Person auf eine andere Person um.
        /// </summary>
        public void UmbuchungZylinder()
        {
            var von = this.PersonAuswaehlen(
                this.myBusinessData.GetTaskDatenAllePersonenMitEntliehenenZylindern,
                "FrmRelationHelpMessageZylinderUmbuchungVon",
                "ListePersonenUmbuchenZylinder");
            if (von == null)
            {
                return;
            }

            var an = this.PersonAuswaehlen(
                this.myBusinessData.GetTaskDatenAlleAktivePersonen,
                "FrmRelationHelpMessageZylinderUmbuchungAn",
                "ListePersonenUmbuchenZylinder2");
            if (an == null)
            {
                return;
            }

            if (!MessageHelper.Frage(this.laden.LokalisierterText("FrageZylinderUmbuchen")))
            {
                return;
            }

            if (!this.funktionen.AlleZylinderUmbuchen(von, an))
            {
                MessageHelper.FehlerMeldungLog();
            }

            Aktualisieren(TinyUpdateMode.UpdateTerminliste);
        }

        #endregion

        #region Rückgabedatum

        /// <summary>
        /// Ändert das Rückgabedatum der Entleihe, für die ein Termin steht.
        /// </summary>
        public bool RueckgabeDatumAusTerminliste(KeyEntleiheTermin termin)
        {
            if (termin == null)
            {
                return false;
            }

            bool? ergebnis;
            if (termin.AusleihTyp == (int)AusleihTyp.Schluessel)
            {
                var entleihe = DatenbankKeySchluesselEntleihe.ConvertSchluesselFromTermin(termin);
                if (entleihe == null)
                {
                    return false;
                }

                ergebnis = this.RueckgabeDatumAendern(entleihe, entleihe.BetroffenerSchluessel, null, entleihe.BetroffenePerson);
            }
            else if (termin.AusleihTyp == (int)AusleihTyp.Zylinder)
            {
                var entleihe = DatenbankKeyZylinderEntleihe.ConvertZylinderFromTermin(termin);
                if (entleihe == null)
                {
                    return false;
                }

                ergebnis = this.RueckgabeDatumAendern(entleihe, null, entleihe.BetroffenerZylinder, entleihe.BetroffenePerson);
            }
            else
            {
                return false;
            }

            return ergebnis != false;
        }

        /// <summary>
        /// Ändert das Rückgabedatum ausgewählter Schlüsselentleihen.
        /// </summary>
        public void SchluesselRueckgabedatum()
        {
            var liste = this.Auswaehlen<KeySchluesselEntleihe>(
                new FrmListeSchluesselEntleihe { SortField = "Bezeichnung", ItemTemplate = "KeySchluesselEntleiheTemplate" },
                this.myBusinessData.GetTaskDatenAlleEntliehenenSchluessel,
                true,
                "FrmRelationHelpMessageRueckgabedatumSchluessel",
                null);
            FuerJedeEntleihe(liste, e => this.RueckgabeDatumAendern(e, e.BetroffenerSchluessel, null, e.BetroffenePerson));
        }

        /// <summary>
        /// Ändert das Rückgabedatum ausgewählter Zylinderentleihen.
        /// </summary>
        public void ZylinderRueckgabedatum()
        {
            var liste = this.Auswaehlen<KeyZylinderEntleihe>(
                new FrmListeZylinderEntleihe { SortField = "Bezeichnung", ItemTemplate = "KeyZylinderEntleiheTemplate" },
                this.myBusinessData.GetTaskDatenEntleiheDatenAlleEntliehenenZylinder,
                true,
                "FrmRelationHelpMessageRueckgabedatumZylinder",
                null);
            FuerJedeEntleihe(liste, e => this.RueckgabeDatumAendern(e, null, e.BetroffenerZylinder, e.BetroffenePerson));
        }

        #endregion

        #region Sperren und Freigeben

        public void SchluesselSperren()
        {
            this.Sperrung<KeySchluessel>(
                new FrmListeSchluessel { SortField = "Bezeichnung", ItemTemplate = "KeySchluesselTemplate" },
                this.myBusinessData.GetTaskDatenAlleFreigebeneSchluessel,
                "FrmRelationHelpMessageSchluesselsperren",
                BusinessSchluessel.CollectionSperren,
                frei => this.CanLockKey = frei,
                true);
        }

        public void SchluesselFreigeben()
        {
            this.Sperrung<KeySchluessel>(
                new FrmListeSchluessel { SortField = "Bezeichnung", ItemTemplate = "KeySchluesselTemplate" },
                this.myBusinessData.GetTaskDatenAlleGesperrteSchluessel,
                "FrmRelationHelpMessageFreigabeSchluessel",
                BusinessSchluessel.CollectionFreigeben,
                frei => this.CanUnlockKey = frei,
                true);
        }

        public void ZylinderSperren()
        {
            this.Sperrung<KeyZylinder>(
                new FrmListeZylinder { SortField = "Bezeichnung", ItemTemplate = "KeyZylinderTemplate" },
                this.myBusinessData.GetTaskDatenAlleFreigegebenenZylinder,
                "FrmRelationHelpMessageZylinderSperren",
                BusinessZylinder.CollectionSperren,
                frei => this.CanLockCylinder = frei,
                false);
        }

        public void ZylinderFreigeben()
        {
            this.Sperrung<KeyZylinder>(
                new FrmListeZylinder { SortField = "Bezeichnung", ItemTemplate = "KeyZylinderTemplate" },
                this.myBusinessData.GetTaskDatenAlleGesperrteZylinder,
                "FrmRelationHelpMessageZylinderFreigeben",
                BusinessZylinder.CollectionFreigeben,
                frei => this.CanUnlockCylinder = frei,
                false);
        }

        #endregion

        #region Zugang und Abgang

        public void SchluesselZugang()
        {
            this.SchluesselBestandBuchen(true);
        }

        public void SchluesselAbgang()
        {
            this.SchluesselBestandBuchen(false);
        }

        public void ZylinderZugang()
        {
            this.ZylinderBestandBuchen(true);
        }

        public void ZylinderAbgang()
        {
            this.ZylinderBestandBuchen(false);
        }

        #endregion

        #region Private Methoden

        /// <summary>
        /// Zeigt ein Auswahlfenster. Returns null when it was cancelled.
        /// </summary>
        private List<T> Auswaehlen<T>(FrmRelations frm, Task<CollectionTask> task, bool mehrfach, string hilfe, string titel)
        {
            if (!string.IsNullOrEmpty(titel))
            {
                frm.WindowTitle = this.laden.LokalisierterText(titel);
            }

            frm.SetTask(task);
            frm.SetSelectionMode(mehrfach);
            frm.HelpMessage = this.laden.LokalisierterText(hilfe);
            frm.ShowDialog();
            if (frm.Rueckgabe == null)
            {
                return null;
            }

            // Copied, so a task that enumerates it later does not see the dialog's collection.
            return ((IList)frm.Rueckgabe).Cast<T>().ToList();
        }

        /// <summary>
        /// Wählt eine Person aus, null when cancelled.
        /// </summary>
        private KeyPerson PersonAuswaehlen(Task<CollectionTask> task, string hilfe, string titel)
        {
            var personen = this.Auswaehlen<KeyPerson>(
                new FrmListePersonen { SortField = "AnredeName", ItemTemplate = "KeyPersonTemplate" },
                task,
                false,
                hilfe,
                titel);
            return personen?.FirstOrDefault();
        }

        /// <summary>
        /// Ausgabedialog und Buchung für jeden Schlüssel. Cancelling a dialog ends the run without
        /// error; false when the conversion or a booking failed.
        /// </summary>
        private bool SchluesselListeAusgeben(KeyPerson person, List<KeySchluessel> schluessel)
        {
            // The conversion sets the defaults of each loan (stock, dates from the loan period).
            var informationen = this.funktionen.KonvertToKeyEntleiheInformationen(schluessel);
            if (informationen == null)
            {
                return false;
            }

            var gebucht = false;
            var ergebnis = true;
            foreach (var information in informationen)
            {
                information.Person = person;
                var frm = new FrmAusgabeDaten(information);
                frm.ShowDialog();
                if (frm.AusgabeInformation == null)
                {
                    break;
                }

                if (!this.funktionen.SchluesselAnMitarbeiter(frm.AusgabeInformation, person))
                {
                    ergebnis = false;
                    break;
                }

                gebucht = true;
            }

            if (gebucht)
            {
                Aktualisieren(TinyUpdateMode.UpdateSchluesselliste);
                Aktualisieren(TinyUpdateMode.UpdateTerminliste);
            }

            return ergebnis;
        }

        /// <summary>
        /// Rückgabedialog und Buchung für eine Schlüsselentleihe. null: cancelled.
        /// </summary>
        private bool? SchluesselEntleiheZuruecknehmen(KeySchluesselEntleihe entleihe)
        {
            // The whole loan is offered; the business layer caps a larger quantity.
            var information = new KeyBewegungInformationen
            {
                Schluessel = entleihe.BetroffenerSchluessel,
                Anzahl = entleihe.Anzahl,
                Verfuegbar = entleihe.Anzahl,
                VorgangsDatum = DateTime.Now
            };
            var frm = new FrmRueckgabe(information);
            frm.ShowDialog();
            if (frm.RueckgabeInformation == null)
            {
                return null;
            }

            if (!this.funktionen.SchluesselVonMitarbeiter(entleihe, frm.RueckgabeInformation))
            {
                return false;
            }

            Aktualisieren(TinyUpdateMode.UpdateSchluesselliste);
            Aktualisieren(TinyUpdateMode.UpdateTerminliste);
            return true;
        }

        /// <summary>
        /// Rückgabedialog und Buchung für eine Zylinderentleihe. null: cancelled.
        /// </summary>
        private bool? ZylinderEntleiheZuruecknehmen(KeyZylinderEntleihe entleihe)
        {
            var information = new KeyBewegungInformationen
            {
                Zylinder = entleihe.BetroffenerZylinder,
                Anzahl = entleihe.Anzahl,
                Verfuegbar = entleihe.Anzahl,
                VorgangsDatum = DateTime.Now
            };
            var frm = new FrmRueckgabe(information);
            frm.ShowDialog();
            if (frm.RueckgabeInformation == null)
            {
                return null;
            }

            if (!this.funktionen.ZylinderVonMitarbeiter(entleihe, frm.RueckgabeInformation))
            {
                return false;
            }

            Aktualisieren(TinyUpdateMode.UpdateTerminliste);
            return true;
        }

        /// <summary>
        /// Dialog für das Rückgabedatum einer Entleihe und Buchung. Only one of schluessel and
        /// zylinder is set (they share one field). null: cancelled.
        /// </summary>
        private bool? RueckgabeDatumAendern(KeyEntleihe entleihe, KeySchluessel schluessel, KeyZylinder zylinder, KeyPerson person)
        {
            var information = new KeyEntleiheInformationen(entleihe);
            if (schluessel != null)
            {
                information.Schluessel = schluessel;
            }

            if (zylinder != null)
            {
                information.Zylinder = zylinder;
            }

            if (person != null)
            {
                information.Person = person;
            }

            var frm = new FrmModifyDaten(information);
            frm.ShowDialog();
            if (frm.AusgabeInformation == null)
            {
                return null;
            }

            // A permanent loan comes back with DateTime.MinValue as its date.
            if (!BusinessFunktionen.RueckgabeDatumVeraendern(entleihe, frm.AusgabeInformation.RueckgabeDatum, frm.AusgabeInformation.Dauerleihe))
            {
                return false;
            }

            Aktualisieren(TinyUpdateMode.UpdateTerminliste);
            return true;
        }

        /// <summary>
        /// Zugang (true) oder Abgang (false) für ausgewählte Schlüssel.
        /// </summary>
        private void SchluesselBestandBuchen(bool zugang)
        {
            var liste = this.Auswaehlen<KeySchluessel>(
                new FrmListeSchluessel { SortField = "Bezeichnung", ItemTemplate = "KeySchluesselTemplate" },
                this.myBusinessData.GetTaskDatenAlleSchluessel,
                true,
                zugang ? "FrmRelationHelpMessageZugangSchluessel" : "FrmRelationHelpMessagAbgangSchluessel",
                null);
            if (liste == null)
            {
                return;
            }

            var gebucht = false;
            foreach (var schluessel in liste)
            {
                var information = this.BewegungErfassen(
                    new KeyBewegungInformationen
                    {
                        Schluessel = schluessel,
                        Anzahl = 1,
                        Verfuegbar = schluessel.Bestand,
                        VorgangsDatum = DateTime.Now
                    },
                    zugang);
                if (information == null)
                {
                    break;
                }

                var ok = zugang ? this.funktionen.SchluesselZugang(information) : this.funktionen.SchluesselAbgang(information);
                if (!ok)
                {
                    MessageHelper.FehlerMeldungLog();
                    break;
                }

                gebucht = true;
            }

            if (gebucht)
            {
                Aktualisieren(TinyUpdateMode.UpdateSchluesselliste);
            }
        }

        /// <summary>
        /// Zugang (true) oder Abgang (false) für ausgewählte Zylinder.
        /// </summary>
        private void ZylinderBestandBuchen(bool zugang)
        {
            var liste = this.Auswaehlen<KeyZylinder>(
                new FrmListeZylinder { SortField = "Bezeichnung", ItemTemplate = "KeyZylinderTemplate" },
                this.myBusinessData.GetTaskDatenAlleZylinder,
                true,
                zugang ? "FrmRelationHelpMessageZugangZylinder" : "FrmRelationHelpMessageAbgangZylinder",
                null);
            if (liste == null)
            {
                return;
            }

            foreach (var zylinder in liste)
            {
                var information = this.BewegungErfassen(
                    new KeyBewegungInformationen
                    {
                        Zylinder = zylinder,
                        Anzahl = 1,
                        Verfuegbar = zylinder.Bestand,
                        VorgangsDatum = DateTime.Now
                    },
                    zugang);
                if (information == null)
                {
                    break;
                }

                var ok = zugang ? this.funktionen.ZylinderZugang(information) : this.funktionen.ZylinderAbgang(information);
                if (!ok)
                {
                    MessageHelper.FehlerMeldungLog();
                    break;
                }
            }
        }

        /// <summary>
        /// Zeigt FrmZugang oder FrmAbgang. Returns null when cancelled.
        /// </summary>
        private KeyBewegungInformationen BewegungErfassen(KeyBewegungInformationen information, bool zugang)
        {
            if (zugang)
            {
                var frmZugang = new FrmZugang(information);
                frmZugang.ShowDialog();
                return frmZugang.RueckgabeInformation;
            }

            var frmAbgang = new FrmAbgang(information);
            frmAbgang.ShowDialog();
            var ergebnis = frmAbgang.RueckgabeInformation;
            if (ergebnis != null)
            {
                // The dialog takes a positive quantity; the business layer books a removal as a
                // negative one.
                ergebnis.Anzahl = -Math.Abs(ergebnis.Anzahl);
            }

            return ergebnis;
        }

        /// <summary>
        /// Sperrt oder gibt die ausgewählten Datensätze im Hintergrund frei. The command's flag is
        /// cleared while the task runs, so the command cannot start a second run, and restored
        /// before the result is checked, so a failed run re-enables the command too.
        /// </summary>
        private void Sperrung<T>(FrmRelations frm, Task<CollectionTask> daten, string hilfe, Func<List<T>, Task<bool>> buchung, Action<bool> setzeFlag, bool schluessel)
        {
            var liste = this.Auswaehlen<T>(frm, daten, true, hilfe, null);
            if (liste == null)
            {
                return;
            }

            setzeFlag(false);
            var task = buchung(liste);
            if (task == null)
            {
                setzeFlag(true);
                return;
            }

            task.ContinueWith(
                t =>
                {
                    setzeFlag(true);
                    // The flags are read by CanExecute handlers, which WPF asks again only on a
                    // requery.
                    CommandManager.InvalidateRequerySuggested();
                    if (!t.Result)
                    {
                        MessageHelper.FehlerMeldungLog();
                    }

                    // Locked keys leave the list of lendable keys.
                    if (schluessel)
                    {
                        Aktualisieren(TinyUpdateMode.UpdateSchluesselliste);
                    }
                },
                TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Bucht die ausgewählten Entleihen nacheinander (null: nothing chosen). A cancelled dialog
        /// (null) ends the run without an error, a failed booking (false) with the log message.
        /// </summary>
        private static void FuerJedeEntleihe<T>(List<T> liste, Func<T, bool?> buchung)
        {
            foreach (var entleihe in liste ?? new List<T>())
            {
                var ergebnis = buchung(entleihe);
                if (ergebnis == null)
                {
                    break;
                }

                if (ergebnis == false)
                {
                    MessageHelper.FehlerMeldungLog();
                    break;
                }
            }
        }

        /// <summary>
        /// Fordert das Neuladen einer Liste des Hauptfensters an.
        /// </summary>
        private static void Aktualisieren(TinyUpdateMode mode)
        {
            DatenSingleton.UpdateHub.Publish(new TinyUpdateMessage(1, new TinyUpdateDefaultMessage(mode)));
        }

        /// <summary>
        /// Speichert den Fehler und reicht ihn weiter.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
            this.ErrorFired?.Invoke(this, e);
        }

        #endregion
    }
}
