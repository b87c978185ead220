/*
 * Reads return records from CSV into KeyRueckgabe entries and saves them with static
 * DatenbankKeyRueckgabe calls. Only ImportFromCsvAll maps records. ImportFromCsv and
 * ImportFromCsvOldVersion have empty bodies, so records routed to them are neither counted nor
 * kept. SaveToDatenbank clears existing returns unless appending, then writes the list in order
 * and stops at the first failed write.
 */
using KBCsv;
using System;
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using static Rennorex.Schluesselverwaltung.Datenaustausch.ImportCsv;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportKeyRueckgaben : ImportCsv
    {
        public ImportKeyRueckgaben()
        {
            SetListe(new ObservableCollection<KeyRueckgabe>());
            CanOverwrite = true;
        }

        public override void ImportFromCsv(DataRecord record)
        {
        }

        public override void ImportFromCsvOldVersion(DataRecord record)
        {
        }

        public override void ImportFromCsvAll(DataRecord record)
        {
            KeyRueckgabe rueckgabe = new KeyRueckgabe();
            // Column layout: 0 count, 1 loan date, 2 type, 3 remark, 4 article, 5 id, 6 return
            // date, 7 returned by.
            rueckgabe.Id = record[5];
            rueckgabe.RueckgabeVon = record[7];
            rueckgabe.BetroffenerArtikel = record[4];
            rueckgabe.Bemerkung = record[3];
            int anzahl = 0;
            try
            {
                // A non-numeric count becomes 0, because TryParse writes 0 into anzahl when it
                // fails.
                int.TryParse(record[0], out anzahl);
                rueckgabe.Anzahl = anzahl;
            }
            catch (Exception)
            {
                rueckgabe.Anzahl = 0;
            }
            anzahl = 0;
            try
            {
                // A non-numeric type column gives type 0 in the same way.
                int.TryParse(record[2], out anzahl);
                rueckgabe.AusleihTyp = anzahl;
            }
            catch (Exception)
            {
                rueckgabe.AusleihTyp = -1;
            }

            rueckgabe.AusleihDatum = DateTime.MinValue;
            if (DateTime.TryParse(record[1], out DateTime dt))
            {
                rueckgabe.AusleihDatum = dt;
            }
            // Both dates fall back to MinValue when they cannot be parsed. The loan importer, by
            // contrast, leaves an unparsable return date unset.
            rueckgabe.RueckgabeDatum = DateTime.MinValue;
            if (DateTime.TryParse(record[6], out dt))
            {
                rueckgabe.RueckgabeDatum = dt;
            }

            // Counting happens before IsValid, so dropped rows still add to the done count.
            AddToDone();
            if (rueckgabe.IsValid())
            {
                (Liste as ObservableCollection<KeyRueckgabe>).Add(rueckgabe);
            }
        }

        public override void SaveToDatenbank(bool append)
        {
            ResetAnzahl();
            if (!append)
            {
                DatenbankKeyRueckgabe.RemoveAll();
            }

            if (Liste is ObservableCollection<KeyRueckgabe> l && l.Count > 0)
            {
                foreach (KeyRueckgabe rueckgabe in l)
                {
                    // The first failed write stops the loop, and the entries written before it
                    // remain.
                    if (!DatenbankKeyRueckgabe.SchreibeRueckgabe(rueckgabe, true))
                    {
                        return;
                    }

                    AddToAnzahl();
                }
            }
        }
    }
}
