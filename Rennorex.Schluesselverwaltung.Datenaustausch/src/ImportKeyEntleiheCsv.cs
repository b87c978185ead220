/*
 * Turns loan records from CSV into KeyEntleihe entries and writes them to the database.
 * ImportFromCsvOldVersion handles the older column order and ImportFromCsvAll handles the current
 * one. ImportFromCsv ignores its record. Each mapping method counts the record through AddToDone
 * and keeps the entry only if IsValid passes. SaveToDatenbank clears existing loans unless
 * appending, then writes the list one entry at a time through static DatenbankKeyEntleihe calls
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
    public class ImportKeyEntleiheCsv : ImportCsv
    {
        public ImportKeyEntleiheCsv()
        {
            SetListe(new ObservableCollection<KeyEntleihe>());
            CanOverwrite = true;
        }

        /// <summary>
        /// Records passed here are neither counted nor kept.
        /// </summary>
        public override void ImportFromCsv(DataRecord record)
        {
        }

        public override void ImportFromCsvOldVersion(DataRecord record)
        {
            KeyEntleihe entleihe = new KeyEntleihe();
            // Old layout: 0 id, 1 article, 2 borrower, 3 count, 4 loan date, 5 return date, 6
            // permanent flag, 7 remark.
            entleihe.Id = record[0];
            entleihe.AusgeliehenerArtikel = record[1];
            entleihe.AusgeliehenAn = record[2];
            int anzahl = 0;
            try
            {
                // int.TryParse sets anzahl to 0 when the text is not a number, so a bad count
                // becomes 0.
                int.TryParse(record[3], out anzahl);
                entleihe.Anzahl = anzahl;
            }
            catch (Exception)
            {
                entleihe.Anzahl = 0;
            }
            // The old layout has no type column, so every old row gets type 1.
            entleihe.AusleihTyp = 1;
            // MinValue remains when the loan date cannot be parsed. RueckgabeDatum is left unset
            // in the same case.
            entleihe.AusleihDatum = DateTime.MinValue;
            if (DateTime.TryParse(record[4], out DateTime dt))
            {
                entleihe.AusleihDatum = dt;
            }
            if (DateTime.TryParse(record[5], out dt))
            {
                entleihe.RueckgabeDatum = dt;
            }
            // Only the exact text "Y" marks a permanent loan. "y" or "Yes" leave Dauerleihe at its
            // default.
            if (record[6] == "Y")
            {
                entleihe.Dauerleihe = true;
            }
            entleihe.Bemerkung = record[7];

            AddToDone();
            if (entleihe.IsValid())
            {
                (Liste as ObservableCollection<KeyEntleihe>).Add(entleihe);
            }
        }

        public override void ImportFromCsvAll(DataRecord record)
        {
            KeyEntleihe entleihe = new KeyEntleihe();
            // Current layout: 0 count, 1 borrower, 2 article, 3 loan date, 4 type, 5 remark, 6
            // permanent flag, 7 id, 8 return date.
            entleihe.Id = record[7];
            entleihe.AusgeliehenerArtikel = record[2];
            entleihe.AusgeliehenAn = record[1];
            entleihe.Bemerkung = record[5];
            int anzahl = 0;
            try
            {
                int.TryParse(record[0], out anzahl);
                entleihe.Anzahl = anzahl;
            }
            catch (Exception)
            {
                entleihe.Anzahl = 0;
            }
            anzahl = 0;
            try
            {
                // A non-numeric type column gives 0 here, because TryParse writes 0 when it fails.
                int.TryParse(record[4], out anzahl);
                entleihe.AusleihTyp = anzahl;
            }
            catch (Exception)
            {
                entleihe.AusleihTyp = -1;
            }

            entleihe.AusleihDatum = DateTime.MinValue;
            if (DateTime.TryParse(record[3], out DateTime dt))
            {
                entleihe.AusleihDatum = dt;
            }
            if (DateTime.TryParse(record[8], out dt))
            {
                entleihe.RueckgabeDatum = dt;
            }
            // The current layout writes the flag as "True". The comparison is case-sensitive, so
            // "true" does not match.
            if (record[6] == "True")
            {
                entleihe.Dauerleihe = true;
            }

            // The record is counted even if validation then drops it.
            AddToDone();
            if (entleihe.IsValid())
            {
                (Liste as ObservableCollection<KeyEntleihe>).Add(entleihe);
            }
        }

        public override void SaveToDatenbank(bool append)
        {
            ResetAnzahl();
            if (!append)
            {
                DatenbankKeyEntleihe.RemoveAll();
            }

            if (Liste is ObservableCollection<KeyEntleihe> l && l.Count > 0)
            {
                foreach (KeyEntleihe entleihe in l)
                {
                    // Each entry is written with journal type Entleihe. The first false result
                    // stops the loop, and AddToAnzahl then reflects only successful writes.
                    if (!DatenbankKeyEntleihe.SchreibeEntleihe(entleihe, true, KeyJournalTyp.Entleihe))
                    {
                        return;
                    }

                    AddToAnzahl();
                }
            }
        }
    }
}
