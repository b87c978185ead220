/*
 * Books key stock movements and loans, and produces per-person receipt documents for loans and
 * returns. The static receipt methods group the given loans or returns by person Id, merge each
 * group into a template through DocxTextMerge and try to open each generated file. The instance
 * booking methods first reset myFehlercode to None (SchluesselVonMitarbeiter does not) and then
 * validate their input. They then change stock through a fresh BusinessSchluesselBuchung and write
 * the key, history, journal and loan or return records through the Datenbank helpers. Each failing
 * check stores a BuchungFehlerCode, logs it through LogFehler and returns false; writes made
 * before that point stay in place.
 */
using System;
using System.Collections.Generic;
using Rennorex.Schluesselverwaltung.Abfragen.Belege;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Texte;
using Process = System.Diagnostics.Process;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Instance methods share the error field below, so one instance reports the last error of
    /// whichever booking method ran last on it.
    /// </summary>
    public class BusinessSchluesselBewegung
    {
        /// <summary>
        /// Set by the booking methods on failure and read through FehlerCode; a failure reported by
        /// BusinessSchluesselBuchung is copied in unchanged.
        /// </summary>
        private BuchungFehlerCode myFehlercode;
        /// <summary>
        /// Exposes the stored error as its integer enum value, so callers compare against the
        /// numeric values of BuchungFehlerCode.
        /// </summary>
        public int FehlerCode
        {
            get { return (int) myFehlercode; }
        }

        public static bool ErstellenSchluesselAusgabeBeleg(KeyPerson person, string fileName, string templateFileName)
        {
            return true;
        }

        public static bool ErstellenSchluesselAusgabeBeleg(KeyAusgabeBelegInformationen informationen, string fileName, string templateFileName)
        {
            return true;
        }

        /// <summary>
        /// Returns false for a null collection or an empty template name, and true for an empty
        /// collection without creating anything. Creation stops at the first person whose document
        /// yields no file name, so documents made for earlier persons remain on disk.
        /// </summary>
        public static bool ErstellenSchluesselAusgabeBelegFromCollection(IEnumerable<KeySchluesselEntleihe> entleihen, string templateFileName, bool createPdf)
        {
            if (entleihen == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(templateFileName))
            {
                return false;
            }
            KeyAusgabeBelegInformationenCollection informationen = new KeyAusgabeBelegInformationenCollection();
            // Groups loans by the Id of the affected person; groups keep the order in which each
            // person first appears. For example, loans for persons A, B, A give two groups, A with
            // two loans and B with one.
            foreach (KeySchluesselEntleihe entleihe in entleihen)
            {
                bool wurde_eingefuegt = false;
                // Linear search over the groups built so far; a match adds the loan and breaks so
                // it is never added twice.
                foreach (KeyAusgabeBelegInformationen information in informationen)
                {
                    if (entleihe.BetroffenePerson.Id == information.Person.Id)
                    {
                        wurde_eingefuegt = true;
                        information.SchluesselEntleihen.Add(entleihe);
                        break;
                    }
                }
                // No group matched, so a new group is started with this person and this loan.
                if (!wurde_eingefuegt)
                {
                    KeyAusgabeBelegInformationen neu = new KeyAusgabeBelegInformationen();
                    neu.Person = entleihe.BetroffenePerson;
                    neu.SchluesselEntleihen.Add(entleihe);
                    informationen.Add(neu);
                }
            }
            foreach (KeyAusgabeBelegInformationen information in informationen)
            {
                KeyMergeData mergeData = new KeyMergeData(information);
                // One receipt per person, merged with the AusgabeBeleg barcode mode; createPdf is
                // passed through unchanged.
                string fileName = new DocxTextMerge().CreateBeleg(templateFileName, null, mergeData, KeyBarcodeHelper.BarcodeMode.AusgabeBeleg, createPdf);
                if (string.IsNullOrEmpty(fileName))
                {
                    return false;
                }
                // Process.Start on a file name hands the file to the shell's associated
                // application. Any exception is caught so that a file that cannot be opened does
                // not stop the receipts for the remaining persons.
                try
                {
                    Process.Start(fileName);
                }
                catch (Exception)
                {
                   
                }
            }
            return true;
        }

        /// <summary>
        /// Same grouping and output flow as the loan receipt, but over returns, with the
        /// Rueckgabebeleg barcode mode. The return rules are the same: false for null input, an
        /// empty template or an empty generated file name, and true for an empty collection.
        /// </summary>
        public static bool ErstellenSchluesselRueckgabeBelegFromCollection(IEnumerable<KeySchluesselRueckgabe> rueckgaben, string templateFileName, bool createPdf)
        {
            if (rueckgaben == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(templateFileName))
            {
                return false;
            }
            KeyRueckgabeBelegInformationenCollection informationen = new KeyRueckgabeBelegInformationenCollection();
            foreach (KeySchluesselRueckgabe rueckgabe in rueckgaben)
            {
                bool wurde_eingefuegt = false;
                foreach (KeyRueckgabeBelegInformationen information in informationen)
                {
                    // Returns are grouped by person Id exactly as loans are, filling
                    // SchluesselRueckgabe instead of SchluesselEntleihen.
                    if (rueckgabe.BetroffenePerson.Id == information.Person.Id)
                    {
                        wurde_eingefuegt = true;
                        information.SchluesselRueckgabe.Add(rueckgabe);
                        break;
                    }
                }
                if (!wurde_eingefuegt)
                {
                    KeyRueckgabeBelegInformationen neu = new KeyRueckgabeBelegInformationen();
                    neu.Person = rueckgabe.BetroffenePerson;
                    neu.SchluesselRueckgabe.Add(rueckgabe);
                    informationen.Add(neu);
                }
            }
            foreach (KeyRueckgabeBelegInformationen information in informationen)
            {
                KeyMergeData mergeData = new KeyMergeData(information);
                string fileName = new DocxTextMerge().CreateBeleg(templateFileName, null, mergeData, KeyBarcodeHelper.BarcodeMode.Rueckgabebeleg, createPdf);
                if (string.IsNullOrEmpty(fileName))
                {
                    return false;
                }
                try
                {
                    // A failure to open a receipt is ignored for the same reason as in the loan
                    // variant.
                    Process.Start(fileName);
                }
                catch (Exception)
                {

                }
            }
            return true;
        }

        /// <summary>
        /// Passes straight through to the database layer; no error code is set here.
        /// </summary>
        public static bool RueckgabeDatumVeraendern(KeyCompound entleihe, DateTime neuesDatum, bool dauerleihe)
        {
            return DatenbankKeyEntleihe.RueckgabedatumVeraendern(entleihe, neuesDatum, dauerleihe);
        }

        /// <summary>
        /// Reassigns every open loan of one person to another. A null source or target both give
        /// NoPersonEntleihe, a null loan list gives NoInfoEntleihe, and an empty list gives
        /// NoEntleiheKey.
        /// </summary>
        public bool AlleSchluesselUmbuchen(KeyPerson von, KeyPerson an)
        {
            myFehlercode = BuchungFehlerCode.None;
            if (von == null)
            {
                myFehlercode = BuchungFehlerCode.NoPersonEntleihe;
                LogFehler();
                return false;
            }
            if (an == null)
            {
                myFehlercode = BuchungFehlerCode.NoPersonEntleihe;
                LogFehler();
                return false;
            }
            KeySchluesselEntleiheCollection schluessel = DatenbankKeySchluesselEntleihe.AlleSchluesselEntleihenEinerPerson(von);
            if (schluessel == null)
            {
                myFehlercode = BuchungFehlerCode.NoInfoEntleihe;
                LogFehler();
                return false;
            }
            if (schluessel.Count == 0)
            {
                myFehlercode = BuchungFehlerCode.NoEntleiheKey;
                LogFehler();
                return false;
            }
            // Stops at the first loan that cannot be reassigned; loans already moved stay moved.
            // This path sets no error code, so FehlerCode stays None.
            foreach (KeySchluesselEntleihe entleihe in schluessel)
            {
                if (!DatenbankKeyEntleihe.EntleiheUmbuchen(entleihe, an))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns every key a person holds by turning each open loan into a full-quantity return
        /// and booking it through SchluesselVonMitarbeiter.
        /// </summary>
        public bool AlleSchluesselVonMitarbeiter(KeyPerson person)
        {
            // Supplies the localized remark written on each automatic return.
            Laden language = new Laden();
            myFehlercode = BuchungFehlerCode.None;
            if (person == null)
            {
                myFehlercode = BuchungFehlerCode.NoPersonEntleihe;
                LogFehler();
                return false;
            }
            KeySchluesselEntleiheCollection schluessel = DatenbankKeySchluesselEntleihe.AlleSchluesselEntleihenEinerPerson(person);
            if (schluessel == null)
            {
                myFehlercode = BuchungFehlerCode.NoInfoEntleihe;
                LogFehler();
                return false;
            }
            if (schluessel.Count == 0)
            {
                myFehlercode = BuchungFehlerCode.NoEntleiheKey;
                LogFehler();
                return false;
            }
            foreach (KeySchluesselEntleihe entleihe in schluessel)
            {
                // Each return uses the loan's whole Anzahl and the current time. For example, a
                // loan of 2 keys produces a return of 2, which SchluesselVonMitarbeiter then adds
                // back to stock.
                KeyBewegungInformationen daten = new KeyBewegungInformationen();
                daten.Anzahl = entleihe.Anzahl;
                daten.Bemerkung = language.LokalisierterText("AUTOMATISCHERUECKGABESCHLUESSEL");
                daten.Schluessel = entleihe.BetroffenerSchluessel;
                daten.VorgangsDatum = DateTime.Now;

                // Stops at the first failing return; SchluesselVonMitarbeiter has already set and
                // logged the error code, and earlier returns remain booked.
                if (!SchluesselVonMitarbeiter(entleihe, daten))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds one loan draft per key for the issue dialog. A null sequence throws when
        /// enumerated.
        /// </summary>
        public KeyEntleiheInformationenCollection KonvertToKeyEntleiheInformationen(IEnumerable<KeySchluessel> schluessel)
        {
            KeyEntleiheInformationenCollection informationen = new KeyEntleiheInformationenCollection();
            foreach (KeySchluessel eintrag in schluessel)
            {
                KeyEntleiheInformationen information = new KeyEntleiheInformationen();
                // Anzahl -1 is the stock change SchluesselAnMitarbeiter later passes on; there,
                // stock before minus stock after gives the positive count that is lent.
                information.Anzahl = -1;
                information.AusleihDatum = DateTime.Now;
                information.Dauerleihe = false;
                // The due date is today plus the key's loan period in days; for example, a
                // Leihfrist of 14 on the 1st gives the 15th.
                information.RueckgabeDatum = information.AusleihDatum.AddDays(eintrag.Leihfrist);
                information.Schluessel = eintrag;
                information.Verfuegbar = eintrag.Bestand;
                // A single invalid entry discards all drafts built so far: the method logs and
                // returns null rather than a partial list.
                if (information.IsValid(true))
                {
                    informationen.Add(information);
                }
                else
                {
                    LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüssel ist ungültig.");
                    return null;
                }
            }
            return informationen;
        }

        /// <summary>
        /// Adds a removed quantity to the per-key counters for lost, defect and stolen items,
        /// stored as IntFeld1, IntFeld2 and IntFeld3 of the key's external data.
        /// </summary>
        public bool UpdateSchluesselExternal(string assignedTo, int anzahl, int grund)
        {
            int defekt = 0;
            int verloren = 0;
            int gestohlen = 0;
            bool dataExistiertNicht = true;
            // When no record exists for the key, all three counters start at zero.
            KeyExternalData data = DatenbankKeyExternalData.LeseExternalDataFromKeyId(assignedTo);
            if (data != null)
            {
                verloren = data.IntFeld1;
                defekt = data.IntFeld2;
                gestohlen = data.IntFeld3;
                dataExistiertNicht = false;
            }

            // Math.Abs turns the negative quantity of a removal into a positive amount. For
            // example, Anzahl -2 with grund 3 and a stored defect count of 1 gives 3. grund 2
            // counts as lost, 4 and any other value as stolen, and int.MinValue would make
            // Math.Abs throw an OverflowException.
            switch (grund)
            {
                case 2:
                    verloren += Math.Abs(anzahl);
                    break;
                case 3:
                    defekt += Math.Abs(anzahl);
                    break;
                case 4:
                    gestohlen += Math.Abs(anzahl);
                    break;
                default:
                    gestohlen += Math.Abs(anzahl);
                    break;
            }
            
            // Writes the new totals back into the existing record, or creates a record holding
            // them. The flag tells SchreibeExternalData whether the record was created here.
            if (data != null)
            {
                data.IntFeld1 = verloren;
                data.IntFeld2 = defekt;
                data.IntFeld3 = gestohlen;
                dataExistiertNicht = false;
            }
            else if (data == null)
            {
                data = new KeyExternalData(assignedTo, verloren, defekt, gestohlen);
                dataExistiertNicht = true;
            }
           return DatenbankKeyExternalData.SchreibeExternalData(data, dataExistiertNicht);
            
        }

        /// <summary>
        /// Books a stock removal. Anzahl must be zero or negative, because a positive value is
        /// rejected with AbgangBeyondZero. Steps run in this order: stock change, key write,
        /// external counters, history, journal. A failure stops the sequence, and earlier writes
        /// are not undone.
        /// </summary>
        public bool SchluesselAbgang(KeyBewegungInformationen informationen)
        {
            BusinessSchluesselBuchung buchung = GetSchluesselBuchung();
            myFehlercode = BuchungFehlerCode.None;
            if (informationen == null)
            {
                myFehlercode = BuchungFehlerCode.KeyBewegungInformationenNull;
                LogFehler();
                return false;
            }
            if (!informationen.IsValid(true))
            {
                myFehlercode = BuchungFehlerCode.KeyBewegungInformationenInvalid;
                LogFehler();
                return false;
            }
            if (informationen.Anzahl > 0)
            {
                myFehlercode = BuchungFehlerCode.AbgangBeyondZero;
                LogFehler();
                return false;
            }
            // Returns null on failure, and in that case the booking object's own FehlerCode
            // explains why.
            KeySchluessel schluessel = buchung.SchluesselbestandVeraendern(informationen.Schluessel, informationen.Anzahl);
            if (schluessel == null)
            {
                myFehlercode = buchung.FehlerCode;
                LogFehler();
                return false;
            }
            if (!DatenbankKeySchluessel.SchreibeSchluessel(schluessel, false))
            {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeySchluessel;
                LogFehler();
                return false;
            }
            // The key Id and the negative Anzahl feed the lost, defect and stolen counters. A
            // failure here is reported with the same code as a failed key write.
            if (!UpdateSchluesselExternal(schluessel.Id, informationen.Anzahl, informationen.AbgangGrund))
            {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeySchluessel;
                LogFehler();
                return false;
            }

            KeyEintragstyp ereignisTyp;
            // Reasons 1 and any unknown code are both recorded as EintragstypAbgang. The journal
            // switch below follows the same mapping and must stay in step with this one.
            switch(informationen.AbgangGrund)
            {
                default:
                    ereignisTyp = KeyEintragstyp.EintragstypAbgang;
                    break;
                case 1:
                    ereignisTyp = KeyEintragstyp.EintragstypAbgang;
                    break;
                case 2:
                    ereignisTyp = KeyEintragstyp.EintragstypAbgang;
                    break;
                case 3:
                    ereignisTyp = KeyEintragstyp.EintragstypAbgangDefekt;
                    break;
                case 4:
                    ereignisTyp = KeyEintragstyp.EintragstypAbgang;
                    break;
            }
                

            // History receives both the key as passed in and the changed key returned above.
            if (!DatenbankHistorieHelper.ErstelleHistorie(informationen.Schluessel, schluessel, ereignisTyp ))
            {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyHistorie;
                LogFehler();
                return false;
            }

            // Reason 3 is journalled as Defekt and every other reason as Abgang.
            KeyJournalTyp journalTyp;
            switch (informationen.AbgangGrund)
            {
                default:
                    journalTyp = KeyJournalTyp.Abgang;
                    break;
                case 1:
                    journalTyp = KeyJournalTyp.Abgang;
                    break;
                case 2:
                    journalTyp = KeyJournalTyp.Abgang;
                    break;
                case 3:
                    journalTyp = KeyJournalTyp.Defekt;
                    break;
                case 4:
                    journalTyp = KeyJournalTyp.Abgang;
                    break;
            }
            
            // A null journal is skipped, and the result of SchreibeKeyJournal is not checked, so
            // journal problems never make the removal fail.
            var journal = DatenbankKeyJournal.ConvertToJournal(informationen.Schluessel,
                informationen.Anzahl, null, journalTyp);
            if (journal != null)
            {
                DatenbankKeyJournal.SchreibeKeyJournal(journal, true);
            }
            return true;
        }

        /// <summary>
        /// Lends a key to a person. The checks run in this order: loan data present, loan data
        /// valid, person present, person still employed. After that the stock is reduced and
        /// written, the loan is stored, and two history entries are made.
        /// </summary>
        public bool SchluesselAnMitarbeiter(KeyEntleiheInformationen informationen, KeyPerson person)
        {
            BusinessSchluesselBuchung buchung = GetSchluesselBuchung();
            myFehlercode = BuchungFehlerCode.None;
            if (informationen == null)
            {
                myFehlercode = BuchungFehlerCode.NoInfoEntleihe;
                LogFehler();
                return false;
            }
            if (!informationen.IsValid(true))
            {
                myFehlercode = BuchungFehlerCode.EntleiheInvalid;
                LogFehler();
                return false;
            }
            if (person == null)
            {
                myFehlercode = BuchungFehlerCode.NoPersonEntleihe;
                LogFehler();
                return false;
            }
            if (person.Ausgetreten)
            {
                myFehlercode = BuchungFehlerCode.PersonNotActiv;
                LogFehler();
                return false;
            }
            // Anzahl comes in as the stock change, for example -1 from
            // KonvertToKeyEntleiheInformationen.
            KeySchluessel schluessel = buchung.SchluesselbestandVeraendern(informationen.Schluessel, informationen.Anzahl);
            if (schluessel == null)
            {
                myFehlercode = buchung.FehlerCode;
                LogFehler();
                return false;
            }

            // The lent count is the stock before minus the stock after; for example, 10 before and
            // 9 after lends 1. A result of zero or less is rejected, so the stock must actually
            // have dropped.
            int anzahl = informationen.Schluessel.Bestand - schluessel.Bestand;
            if (anzahl <= 0)
            {
                myFehlercode = BuchungFehlerCode.IllegalCountOnGroupkey;
                LogFehler();
                return false;
            }
            if (!DatenbankKeySchluessel.SchreibeSchluessel(schluessel, false))
            {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeySchluessel;
                LogFehler();
                return false;
            }
            KeyEntleihe entleihe = GetKeyEntleihe();
            entleihe.AusleihDatum = informationen.AusleihDatum;
            entleihe.AusgeliehenAn = person.Id;
            entleihe.Dauerleihe = informationen.Dauerleihe;
            entleihe.RueckgabeDatum = informationen.RueckgabeDatum;
            entleihe.AusgeliehenerArtikel = schluessel.Id;
            entleihe.Anzahl = anzahl;
            entleihe.Bemerkung = informationen.Bemerkung;
            // Each loan gets a new barcode from the database layer before it is written, and the
            // write records an Entleihe journal entry.
            entleihe.Barcode = DatenbankKeyEntleihe.CreateUniqueBarcodeForSchluesselEntleihe();
            if (!DatenbankKeyEntleihe.SchreibeEntleihe(entleihe, false, KeyJournalTyp.Entleihe))
            {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyEntleihe;
                LogFehler();
                return false;
            }
            // One history entry records the stock decrease as an Abgang, and a second one records
            // the new loan itself.
            if (!DatenbankHistorieHelper.ErstelleHistorie(informationen.Schluessel, schluessel, KeyEintragstyp.EintragstypAbgang))
            {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyHistorie;
                LogFehler();
                return false;
            }
            if (!DatenbankHistorieHelper.ErstelleHistorie(entleihe, KeyEintragstyp.EintragstypEntleihe))
            {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyHistorie;
                LogFehler();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Books the return of part or all of a loan. Unlike the other booking methods it does not
        /// reset the error code first.
        /// </summary>
        public bool SchluesselVonMitarbeiter(KeySchluesselEntleihe entleihe, KeyBewegungInformationen neu)
        {
            BusinessSchluesselBuchung buchung = new BusinessSchluesselBuchung();
            if (entleihe == null)
            {
                myFehlercode = BuchungFehlerCode.NoEntleiheKey;
                LogFehler();
                return false;
            }
            if (neu == null)
            {
                myFehlercode = BuchungFehlerCode.KeyBewegungInformationenNull;
                LogFehler();
                return false;
            }
            if (entleihe.BetroffenerSchluessel == null)
            {
                myFehlercode = BuchungFehlerCode.NoEntleiheKey;
                LogFehler();
                return false;
            }
            // The key is read fresh from the database by Id, so the stock change starts from the
            // stored Bestand rather than from the copy held in the loan.
            KeySchluessel basis = DatenbankKeySchluessel.LeseSchluessel(entleihe.BetroffenerSchluessel.Id);
            if (basis == null)
            {
                myFehlercode = BuchungFehlerCode.KeyContainsNull;
                LogFehler();
                return false;
            }
            // Zero or negative return quantities are rejected.
            if (neu.Anzahl <= 0)
            {
                myFehlercode = BuchungFehlerCode.ZugangBelowZero;
                LogFehler();
                return false;
            }
            // Quantities above the lent amount are capped; for example, returning 5 against a loan
            // of 3 books 3. The cap is written back into neu, so the caller sees it.
            if (neu.Anzahl > entleihe.Anzahl)
            {
                neu.Anzahl = entleihe.Anzahl;
            }
            // A positive quantity here increases the stock by the returned amount.
            KeySchluessel schluessel = buchung.SchluesselbestandVeraendern(basis, neu.Anzahl);
            if (schluessel == null)
            {
                myFehlercode = buchung.FehlerCode;
                LogFehler();
                return false;
            }
            if (!DatenbankKeySchluessel.SchreibeSchluessel(schluessel, false))
            {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeySchluessel;
                LogFehler();
                return false;
            }
            if (!DatenbankHistorieHelper.ErstelleHistorie(basis, schluessel, KeyEintragstyp.EintragstypZugang ))
            {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyHistorie;
                LogFehler();
                return false;
            }
            // Lowers the open loan by the returned quantity after the stock and its history have
            // been written.
            if (!DatenbankKeyEntleihe.AnzahlEntleiheVeraendern(entleihe, neu.Anzahl))
            {
                myFehlercode = BuchungFehlerCode.CouldNotEditEntleihe;
                LogFehler();
                return false;
            }
            
            // The return record copies loan date, type, article and borrower from the loan, and
            // takes the date and remark from the movement.
            KeyRueckgabe rueckgabe = new KeyRueckgabe();
            rueckgabe.Anzahl = neu.Anzahl;
            rueckgabe.AusleihDatum = entleihe.AusleihDatum;
            rueckgabe.AusleihTyp = entleihe.AusleihTyp;
            rueckgabe.Bemerkung = neu.Bemerkung;
            rueckgabe.BetroffenerArtikel = entleihe.AusgeliehenerArtikel;
            rueckgabe.RueckgabeDatum = neu.VorgangsDatum;
            rueckgabe.RueckgabeVon = entleihe.AusgeliehenAn;
            rueckgabe.Barcode = DatenbankKeyRueckgabe.CreateUniqueBarcodeForSchluesselRueckgabe();
            if (!DatenbankKeyRueckgabe.SchreibeRueckgabe(rueckgabe, true))
            {
                myFehlercode = BuchungFehlerCode.CouldNotSaveTurnIn;
                LogFehler();
                return false;
            }
            // The return is journalled against the affected person; a missing journal or a failed
            // journal write does not change the result.
            var journal = DatenbankKeyJournal.ConvertToJournal(basis, neu.Anzahl, entleihe.BetroffenePerson, KeyJournalTyp.Rueckgabe);
            if (journal != null)
            {
                DatenbankKeyJournal.SchreibeKeyJournal(journal, true);
            }

            return true;
        }

        /// <summary>
        /// Books a stock addition. Anzahl must be zero or positive, because a negative value is
        /// rejected with ZugangBelowZero.
        /// </summary>
        public bool SchluesselZugang(KeyBewegungInformationen informationen)
        {
            BusinessSchluesselBuchung buchung = GetSchluesselBuchung();
            myFehlercode = BuchungFehlerCode.None;
            if (informationen == null)
            {
                myFehlercode = BuchungFehlerCode.KeyBewegungInformationenNull;
                LogFehler();
                return false;
            }
            if (!informationen.IsValid(true))
            {
                myFehlercode = BuchungFehlerCode.KeyBewegungInformationenInvalid;
                LogFehler();
                return false;
            }
            if (informationen.Anzahl < 0)
            {
                myFehlercode = BuchungFehlerCode.ZugangBelowZero;
                LogFehler();
                return false;
            }
            KeySchluessel schluessel = buchung.SchluesselbestandVeraendern(informationen.Schluessel, informationen.Anzahl);
            if (schluessel == null)
            {
                myFehlercode = buchung.FehlerCode;
                LogFehler();
                return false;
            }
            if (!DatenbankKeySchluessel.SchreibeSchluessel(schluessel, false))
            {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeySchluessel;
                LogFehler();
                return false;
            }

            
            // Here the journal is written before the history entry, so a failing history write
            // still leaves the journal entry in place.
            var journal = DatenbankKeyJournal.ConvertToJournal(informationen.Schluessel, informationen.Anzahl, null,
                KeyJournalTyp.Zugang);
            if (journal != null)
            {
                DatenbankKeyJournal.SchreibeKeyJournal(journal, true);
            }

            if (!DatenbankHistorieHelper.ErstelleHistorie(informationen.Schluessel, schluessel, KeyEintragstyp.EintragstypZugang ))
            {
                myFehlercode = BuchungFehlerCode.ErrorOnWritingKeyHistorie;
                LogFehler();
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Loans created here are always of type Schluessel.
        /// </summary>
        private static KeyEntleihe GetKeyEntleihe()
        {
            return new KeyEntleihe(AusleihTyp.Schluessel);
        }

        private static BusinessSchluesselBuchung GetSchluesselBuchung()
        {
            return new BusinessSchluesselBuchung();
        }

        /// <summary>
        /// Logs the description text of the current error code under this class's name.
        /// DeclaringType of the running method is this class, because LogFehler is declared here.
        /// </summary>
        private void LogFehler()
        {
            string text = myFehlercode.GetEnumDescription();
            LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), text);
        }

    }
}
