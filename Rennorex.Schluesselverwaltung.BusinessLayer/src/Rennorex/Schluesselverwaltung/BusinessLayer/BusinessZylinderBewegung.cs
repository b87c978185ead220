/*
 * Books cylinder stock movements (removal, addition, issue to a person, return from a person,
 * moving every loan of one person to another) and builds receipt documents grouped by person. The
 * booking methods share one pattern: validate the input, get the new stock from
 * BusinessZylinderBuchung.ZylinderbestandVeraendern, write the cylinder, then write history, loan,
 * return and journal records through the Datenbank helpers. Each step runs only after the one
 * before it succeeded, and a failing step leaves the earlier writes in place. Instance methods
 * report failures through the shared myFehlercode, read as FehlerCode after a call returns false.
 * The static receipt methods keep no state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Rennorex.Schluesselverwaltung.Abfragen;
using Rennorex.Schluesselverwaltung.Abfragen.Belege;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.BusinessLayer {
    public class BusinessZylinderBewegung {
        /// <summary>
        /// Holds the reason for the last failed instance call. Most booking methods clear it to 0
        /// at entry, but ZylinderVonMitarbeiter only sets it on failure, so after a successful
        /// direct call it still holds the earlier value.
        /// </summary>
        private BuchungFehlerCode myFehlercode;
        public int FehlerCode => (int) myFehlercode;

        public static bool ErstellenZylinderAusgabeBeleg(KeyPerson person, string templateFileName) {
            return true;
        }

        public static bool ErstellenZylinderAusgabeBeleg(KeyAusgabeBelegInformationen informationen, string templateFileName) {
            return true;
        }

        /// <summary>
        /// Groups the loans by BetroffenePerson.Id, creates one output document per person and
        /// opens it. For example, loans A1, B1, A2 give two groups in first-seen order: A with [A1,
        /// A2] and B with [B1]. It returns false on a null collection, an empty template name, or
        /// the first person whose document comes back empty; documents created before that stay
        /// created and opened.
        /// </summary>
        public static bool ErstellenZylinderAusgabeBelegFromCollection(IEnumerable<KeyZylinderEntleihe> entleihen, string templateFileName, bool createPdf) {
            if (entleihen == null) {
                return false;
            }

            if (string.IsNullOrEmpty(templateFileName)) {
                return false;
            }

            var kList = new KeyAusgabeBelegInformationenCollection();

            foreach (var entleihe in entleihen) {
                var hatPerson = false;

                // The group lookup is a linear scan of kList, so grouping costs grows with loans
                // times distinct persons.
                foreach (var info in kList) {
                    if (entleihe.BetroffenePerson.Id == info.Person.Id) {
                        hatPerson = true;
                        info.ZylinderEntleihen.Add(entleihe);
                        break;
                    }
                }

                if (!hatPerson) {
                    var entleiheInfo = new KeyAusgabeBelegInformationen {Person = entleihe.BetroffenePerson};
                    entleiheInfo.ZylinderEntleihen.Add(entleihe);
                    kList.Add(entleiheInfo);
                }
            }

            foreach (var info in kList) {
                var mergeHelper = new DocxTextMerge();

                // The AusgabeBeleg mode selects the barcode kind for an issue receipt; the merge
                // data wraps every loan of this one person.
                var doc = mergeHelper.CreateBeleg(templateFileName, null, new KeyMergeData(info), KeyBarcodeHelper.BarcodeMode.AusgabeBeleg, createPdf);

                if (string.IsNullOrEmpty(doc)) {
                    return false;
                }

                // Process.Start hands the created file path to the shell to open it. Any exception
                // is swallowed, so a file that cannot be opened does not change the result.
                try {
                    Process.Start(doc);
                } catch (Exception) {                    
                }
            }

            return true;
        }

        /// <summary>
        /// Same grouping and output as the issue receipt, but it collects KeyZylinderRueckgabe
        /// items into ZylinderRueckgabe and uses the Rueckgabebeleg barcode mode.
        /// </summary>
        public static bool ErstellenZylinderRueckgabeBelegFromCollection(IEnumerable<KeyZylinderRueckgabe> entleihen, string templateFileName, bool createPdf) {
            if (entleihen == null) {
                return false;
            }

            if (string.IsNullOrEmpty(templateFileName)) {
                return false;
            }

            var kList = new KeyRueckgabeBelegInformationenCollection();

            foreach (var entleihe in entleihen) {
                var hatPerson = false;

                foreach (var info in kList) {
                    if (entleihe.BetroffenePerson.Id == info.Person.Id) {
                        hatPerson = true;
                        info.ZylinderRueckgabe.Add(entleihe);
                        break;
                    }
                }

                if (!hatPerson) {
                    var entleiheInfo = new KeyRueckgabeBelegInformationen {Person = entleihe.BetroffenePerson};
                    entleiheInfo.ZylinderRueckgabe.Add(entleihe);
                    kList.Add(entleiheInfo);
                }
            }

            foreach (var info in kList) {
                var mergeHelper = new DocxTextMerge();

                // A null or empty path ends the loop with false; groups after this one get no
                // document.
                var doc = mergeHelper.CreateBeleg(templateFileName, null, new KeyMergeData(info), KeyBarcodeHelper.BarcodeMode.Rueckgabebeleg, createPdf);

                if (string.IsNullOrEmpty(doc)) {
                    return false;
                }                

                try {
                    Process.Start(doc);
                } catch (Exception) {
                    // ignore
                }
            }


            return true;
        }

        /// <summary>
        /// Moves every cylinder loan of von to an by calling EntleiheUmbuchen once per loan. A null
        /// person on either side gives NoPersonEntleihe. A null list gives NoEntleiheAvailable and
        /// an empty list gives NoEntleiheCylinder.
        /// </summary>
        public bool AlleZylinderUmbuchen(KeyPerson von, KeyPerson an) {
            myFehlercode = 0;

            if (von == null) {
                myFehlercode = BuchungFehlerCode.NoPersonEntleihe;
                return false;
            }

            if (an == null) {
                myFehlercode = BuchungFehlerCode.NoPersonEntleihe;
                return false;
            }

            // lade alle Entleihen der Person
            var list = DatenbankKeyZylinderEntleihe.AlleZylinderEntleihenEinerPerson(von);

            if (list == null) {
                myFehlercode = BuchungFehlerCode.NoEntleiheAvailable;
                return false;
            }

            if (list.Count == 0) {
                myFehlercode = BuchungFehlerCode.NoEntleiheCylinder;
                return false;
            }

            foreach (var entleihe in list) {
                // When a rebooking fails, the method stops with FehlerCode still 0. Loans handled
                // before it stay moved to an.
                if (!DatenbankKeyEntleihe.EntleiheUmbuchen(entleihe, an)) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns every cylinder loan of the person in full. For each loan it builds a movement
        /// with the loan's whole Anzahl, a localised remark and the current time, then calls
        /// ZylinderVonMitarbeiter. That call sets its own error code when it fails, and the loop
        /// stops at the first failure.
        /// </summary>
        public bool AlleZylinderVonMitarbeiter(KeyPerson person) {
            var texte = new Laden();
            myFehlercode = 0;

            if (person == null) {
                myFehlercode = BuchungFehlerCode.NoPersonEntleihe;
                return false;
            }

            // lade alle Entleihen der Person
            var list = DatenbankKeyZylinderEntleihe.AlleZylinderEntleihenEinerPerson(person);

            if (list == null) {
                myFehlercode = BuchungFehlerCode.NoEntleiheAvailable;
                return false;
            }

            if (list.Count == 0) {
                myFehlercode = BuchungFehlerCode.NoEntleiheCylinder;
                return false;
            }


            foreach (var entleihe in list) {
                var infos = new KeyBewegungInformationen {
                    Anzahl = entleihe.Anzahl,
                    Bemerkung = texte.LokalisierterText("AUTOMATISCHERUECKGABEZYLINDER"),
                    Zylinder = entleihe.BetroffenerZylinder,
                    VorgangsDatum = DateTime.Now
                };


                // Passing the loan's full Anzahl means ZylinderVonMitarbeiter's clamping never
                // changes it, so each loan is cleared completely.
                if (!ZylinderVonMitarbeiter(entleihe, infos)) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Turns cylinders into issue requests, one item each, with Anzahl -1, issued now, due back
        /// after 30 days and Verfuegbar equal to the cylinder's stock. If any item fails IsValid,
        /// it logs the error and returns null rather than a partial collection. A null argument
        /// throws in foreach.
        /// </summary>
        public KeyEntleiheInformationenCollection KonvertToKeyEntleiheInformationen(IEnumerable<KeyZylinder> zylinder) {
            var col = new KeyEntleiheInformationenCollection();

            foreach (var z in zylinder) {
                // ZylinderAnMitarbeiter passes Anzahl unchanged to ZylinderbestandVeraendern and
                // records stock before minus stock after as the loaned count. The -1 here is meant
                // to lower the stock so that count comes out positive.
                var eInfos = new KeyEntleiheInformationen {
                    Anzahl = -1,
                    AusleihDatum = DateTime.Now,
                    Dauerleihe = false
                };

                // Example: an issue at 10:00 on day D gets a return date of 10:00 on day D+30,
                // since AddDays keeps the time of day.
                eInfos.RueckgabeDatum = eInfos.AusleihDatum.AddDays(30);
                eInfos.Zylinder = z;
                eInfos.Verfuegbar = z.Bestand;

                if (eInfos.IsValid(false)) {
                    col.Add(eInfos);
                } else {
                    LogMain.LogError(MethodBase.GetCurrentMethod()?.DeclaringType?.ToString(), "Der übergebene Zylinder ist ungültig.");
                    return null;
                }
            }

            return col;
        }

        /// <summary>
        /// Der Zylinderabgang reduziert den verfügbaren Bestand
        /// </summary>
        /// <param name="informationen"></param>
        /// <returns></returns>
        public bool ZylinderAbgang(KeyBewegungInformationen informationen) {
            // Uses a new BusinessZylinderBuchung per call, so its FehlerCode reflects only this
            // call when copied below.
            var zb = GetZylinderBuchung();

            myFehlercode = 0;

            if (informationen == null) {
                myFehlercode = BuchungFehlerCode.KeyBewegungInformationenNull;
                return false;
            }

            if (!informationen.IsValid(false)) {
                myFehlercode = BuchungFehlerCode.KeyBewegungInformationenInvalid;
                return false;
            } else {
                // A removal must carry zero or a negative Anzahl. A positive value is refused with
                // AbgangBeyondZero before anything is written.
                if (informationen.Anzahl > 0) {
                    myFehlercode = BuchungFehlerCode.AbgangBeyondZero;
                    return false;
                }
            }

            // Returns a separate cylinder with the new stock and leaves informationen.Zylinder as
            // it was. That unchanged object serves as the "before" state for the history entry
            // below.
            var zylinder = zb.ZylinderbestandVeraendern(informationen.Zylinder, informationen.Anzahl); // addiert die anzahl zum bestand, wenn es z.b. zurückgebucht wird

            if (zylinder == null) {
                myFehlercode = zb.FehlerCode;
                return false;
            }

            if (!DatenbankKeyZylinder.SchreibeZylinder(zylinder, false)) {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyZylinder;
                return false;
            }

            if (!DatenbankHistorieHelper.ErstelleHistorie(informationen.Zylinder, zylinder, KeyEintragstyp.EintragstypAbgang)) {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyHistorie;
                return false;
            }

            // Journal "kopieren" / Konvertieren
            var journal = DatenbankKeyJournal.ConvertToJournal(informationen.Zylinder, informationen.Anzahl, null, KeyJournalTyp.Abgang);

            if (journal != null) {
                // Kopie des Journal in Datenbank schreiben
                DatenbankKeyJournal.SchreibeKeyJournal(journal, true);
            }

            return true;
        }

        /// <summary>
        /// Zylinder an Mitarbeiter ausgeben, also aus dem Sortiment entfernen
        /// </summary>
        /// <param name="informationen"></param>
        /// <param name="person"></param>
        /// <returns></returns>
        public bool ZylinderAnMitarbeiter(KeyEntleiheInformationen informationen, KeyPerson person) {
            // Checks run in a fixed order: missing info, invalid info, missing person, then a
            // person marked Ausgetreten. Each check sets its own code, and none of them touches
            // the database.
            var zb = GetZylinderBuchung();

            myFehlercode = 0;

            if (informationen == null) {
                myFehlercode = BuchungFehlerCode.NoEntleiheAvailable;
                return false;
            }

            if (!informationen.IsValid(false)) {
                myFehlercode = BuchungFehlerCode.EntleiheInvalid;
                return false;
            }

            if (person == null) {
                myFehlercode = BuchungFehlerCode.NoPersonEntleihe;
                return false;
            }

            if (person.Ausgetreten) {
                myFehlercode = BuchungFehlerCode.PersonNotActiv;
                return false;
            }

            // Anzahl verändern, hier wird der neue Bestand gebildet
            var zylinder = zb.ZylinderbestandVeraendern(informationen.Zylinder, informationen.Anzahl); // reduziert die anzahl zum bestand, wenn die anzahl gleich oder kleiner 0 wird, ist nichts mehr da

            if (zylinder == null) {
                myFehlercode = zb.FehlerCode;
                return false;
            }

            // wenn besstand größer als nachher bestand = positiv, dann wird nachher bestand abgezogen

            var anzahl = informationen.Zylinder.Bestand - zylinder.Bestand;

            // When the stock did not drop (for example, it was already 0), HandOutZeroStock is
            // returned before the cylinder is written.
            if (anzahl <= 0) {
                myFehlercode = BuchungFehlerCode.HandOutZeroStock;
                return false;
            }

            // Zylinderbestand ändern
            if (!DatenbankKeyZylinder.SchreibeZylinder(zylinder, false)) {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyZylinder;
                return false;
            }

            // Entleihe erstellen
            var entleihe = GetKeyEntleihe();
            entleihe.AusleihDatum = informationen.AusleihDatum;
            entleihe.AusgeliehenAn = person.Id;
            entleihe.Dauerleihe = informationen.Dauerleihe;
            entleihe.RueckgabeDatum = informationen.RueckgabeDatum;
            entleihe.AusgeliehenerArtikel = zylinder.Id;
            entleihe.Anzahl = anzahl;
            entleihe.Bemerkung = informationen.Bemerkung;
            // A fresh barcode is generated for each loan so it can be scanned on the receipt. The
            // loan links the person and cylinder by Id only.
            entleihe.Barcode = DatenbankKeyEntleihe.CreateUniqueBarcodeForZylinderEntleihe();

            if (!DatenbankKeyEntleihe.SchreibeEntleihe(entleihe, false, KeyJournalTyp.Entleihe)) {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyEntleihe;
                return false;
            }

            // Bestands- Historie anlegen
            if (!DatenbankHistorieHelper.ErstelleHistorie(informationen.Zylinder, zylinder, KeyEintragstyp.EintragstypEntleihe)) {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyHistorie;
                return false;
            }

            if (!DatenbankHistorieHelper.ErstelleHistorie(entleihe, KeyEintragstyp.EintragstypEntleihe)) {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyHistorie;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Zylinderrückgabe teilweise oder ganz
        /// </summary>
        /// <param name="entleihe"></param>
        /// <param name="bewegung"></param>
        /// <returns></returns>
        public bool ZylinderVonMitarbeiter(KeyZylinderEntleihe entleihe, KeyBewegungInformationen bewegung) {
            // Returns part or all of one loan. Unlike the other booking methods, it does not clear
            // myFehlercode at entry.
            var zb = new BusinessZylinderBuchung();

            if (entleihe == null) {
                myFehlercode = BuchungFehlerCode.NoEntleiheCylinder;
                return false;
            }

            if (bewegung == null) {
                myFehlercode = BuchungFehlerCode.KeyBewegungInformationenNull;
                return false;
            }

            // The cylinder is re-read by Id, so the stock change starts from the stored stock
            // rather than the copy held in the loan.
            var zylinder = DatenbankKeyZylinder.LeseZylinder(entleihe.BetroffenerZylinder.Id);

            if (zylinder == null) {
                myFehlercode = BuchungFehlerCode.KeyContainsNull;
                return false;
            }

            // Only positive return counts are accepted; zero or less gives ZugangBelowZero.
            if (bewegung.Anzahl <= 0) {
                myFehlercode = BuchungFehlerCode.ZugangBelowZero;
                return false;
            }


            // Anzahl, die wieder aus Beständen entfernt werden können
            if (bewegung.Anzahl > entleihe.Anzahl) {
                bewegung.Anzahl = entleihe.Anzahl;
            }

            // A positive Anzahl here raises the stock by the returned count.
            var nZylinder = zb.ZylinderbestandVeraendern(zylinder, bewegung.Anzahl); // erhöht die anzahl zum bestand, wenn die anzahl gleich oder kleiner 0 wird, ist nichts mehr da

            if (nZylinder == null) {
                myFehlercode = zb.FehlerCode;
                return false;
            }

            // ersten die Datenbank zur Sicherheit durchreichen
            if (!DatenbankKeyZylinder.SchreibeZylinder(nZylinder, false)) {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyZylinder;
                return false;
            }

            // aktuelle Bestands- Historie anlegen
            if (!DatenbankHistorieHelper.ErstelleHistorie(zylinder, nZylinder, KeyEintragstyp.EintragstypRueckgabe)) {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyHistorie;
                return false;
            }

            // Anzahl physikalisch zurückgenommen, wenn Anzahl > aktuelle Anzahl
            if (!DatenbankKeyEntleihe.AnzahlEntleiheVeraendern(entleihe, bewegung.Anzahl)) {
                myFehlercode = BuchungFehlerCode.CouldNotEditEntleihe;
                return false;
            }

            // The return record copies the loan's dates, type, article and person, and takes the
            // count, remark and return date from the movement.
            var rueckgabe = new KeyRueckgabe {
                Anzahl = bewegung.Anzahl,
                AusleihDatum = entleihe.AusleihDatum,
                AusleihTyp = entleihe.AusleihTyp,
                Bemerkung = bewegung.Bemerkung,
                BetroffenerArtikel = entleihe.AusgeliehenerArtikel,
                RueckgabeDatum = bewegung.VorgangsDatum,
                RueckgabeVon = entleihe.AusgeliehenAn
            };

            rueckgabe.Barcode = DatenbankKeyRueckgabe.CreateUniqueBarcodeForZylinderRueckgabe();

            // Rückgabe- Historie anlegen
            if (!DatenbankKeyRueckgabe.SchreibeRueckgabe(rueckgabe, true)) {
                myFehlercode = BuchungFehlerCode.CouldNotSaveTurnIn;
                return false;
            }

            // Unlike removal and addition, the return journal carries the person who held the
            // loan.
            var journal = DatenbankKeyJournal.ConvertToJournal(zylinder, bewegung.Anzahl, entleihe.BetroffenePerson, KeyJournalTyp.Rueckgabe);

            if (journal != null) {
                // Kopie des Journal in Datenbank schreiben
                DatenbankKeyJournal.SchreibeKeyJournal(journal, true);
            }

            return true;
        }

        /// <summary>
        /// der Zylinderzugang erhöht den Verfügbaren Bestand (rückbuchung, Anzahl werden wieder "rausgezogen")
        /// </summary>
        /// <param name="informationen"></param>
        /// <returns></returns>
        public bool ZylinderZugang(KeyBewegungInformationen informationen) {
            // Mirrors ZylinderAbgang with the sign reversed: Anzahl must be zero or positive, a
            // negative value gives ZugangBelowZero, and the new stock is written before the Zugang
            // history and journal entries.
            var bl = GetZylinderBuchung();

            myFehlercode = 0;

            if (informationen == null) {
                myFehlercode = BuchungFehlerCode.KeyBewegungInformationenNull;
                return false;
            }

            if (!informationen.IsValid(false)) {
                myFehlercode = BuchungFehlerCode.KeyBewegungInformationenInvalid;
                return false;
            }

            // Zero passes this check, so a zero addition still writes the cylinder, a history
            // entry and possibly a journal entry.
            if (informationen.Anzahl < 0) {
                myFehlercode = BuchungFehlerCode.ZugangBelowZero;
                return false;
            }

            var zylinder = bl.ZylinderbestandVeraendern(informationen.Zylinder, informationen.Anzahl); // addiert die anzahl zum bestand, wenn es z.b. zurückgebucht wird

            if (zylinder == null) {
                myFehlercode = bl.FehlerCode;
                return false;
            }

            if (!DatenbankKeyZylinder.SchreibeZylinder(zylinder, false)) {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyZylinder;
                return false;
            }

            if (!DatenbankHistorieHelper.ErstelleHistorie(informationen.Zylinder, zylinder, KeyEintragstyp.EintragstypZugang)) {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyHistorie;
                return false;
            }

            // Journal "kopieren" / Konvertieren
            var journal = DatenbankKeyJournal.ConvertToJournal(informationen.Zylinder, informationen.Anzahl, null, KeyJournalTyp.Zugang);

            if (journal != null) {
                // Kopie des Journal in Datenbank schreiben
                DatenbankKeyJournal.SchreibeKeyJournal(journal, true);
            }

            return true;
        }

        // Hilfsmethoden

        /// <summary>
        /// Liefert eine Entleiheinstanz
        /// </summary>
        /// <returns></returns>
        private static KeyEntleihe GetKeyEntleihe() {
            return new KeyEntleihe(AusleihTyp.Zylinder);
        }

        /// <summary>
        /// Liefert eine Instanz um Zylinderbuchungen durchzuführen
        /// </summary>
        /// <returns></returns>
        private static BusinessZylinderBuchung GetZylinderBuchung() {
            return new BusinessZylinderBuchung();
        }

        private static void LogFehler(DokumentenFehlercode fehler) {
            var fehlerText = fehler.GetEnumDescription();
            LogMain.LogError(MethodBase.GetCurrentMethod()?.DeclaringType?.ToString(), fehlerText);
        }
    }
}
