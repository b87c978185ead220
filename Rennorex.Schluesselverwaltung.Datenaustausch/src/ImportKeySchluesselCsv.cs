/*
 * Builds KeySchluessel objects from CSV rows and stores them in the database. ImportFromCsv
 * fetches columns through GetRecord with the names in KeySchluesselCsvFelder.
 * ImportFromCsvOldVersion and ImportFromCsvAll read fixed positions of two different layouts. Rows
 * passing IsValid are collected in the constructor's ObservableCollection, which SaveToDatenbank
 * then writes out with a history entry per key.
 */
using System;
using System.Collections.ObjectModel;
using KBCsv;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportKeySchluesselCsv : ImportCsv
    {
        public ImportKeySchluesselCsv()
        {
            // The readers and SaveToDatenbank all cast Liste to
            // ObservableCollection<KeySchluessel>, so it must stay this type.
            SetListe(new ObservableCollection<KeySchluessel>());
        }

        public override void ImportFromCsv(DataRecord record)
        {
            var schluessel = new KeySchluessel()
            {
                Art = GetRecord(KeySchluesselCsvFelder.Feld1,record),
                Ausleihbar = true,
            };

            var temp = GetRecord(KeySchluesselCsvFelder.Feld2, record);
            if (!string.IsNullOrEmpty(temp))
            {
                // An empty value keeps the default true; otherwise only "true" in any casing gives
                // true, so "TRUE" gives true and "ja" gives false.
                schluessel.Ausleihbar = temp.Equals("true", StringComparison.OrdinalIgnoreCase);
            }

            schluessel.Bemerkung = GetRecord(KeySchluesselCsvFelder.Feld3, record);

            temp = GetRecord(KeySchluesselCsvFelder.Feld4, record);
            schluessel.Bestand = 0;
            if (!string.IsNullOrEmpty(temp))
            {
                // Empty Bestand means 0, a number is taken as is, and unparsable text such as
                // "abc" becomes -1.
                if (int.TryParse(temp, out int temp1))
                {
                    schluessel.Bestand = temp1;
                }
                else
                {
                    schluessel.Bestand = -1;
                }
            }

            schluessel.Bezeichnung = GetRecord(KeySchluesselCsvFelder.Feld5, record);
            schluessel.Praegung = GetRecord(KeySchluesselCsvFelder.Feld6, record);

            temp = GetRecord(KeySchluesselCsvFelder.Feld7, record);
            // Leihfrist defaults to 30 when the column is empty; unparsable text becomes -1, as
            // with Bestand.
            schluessel.Leihfrist = 30;
            if (!string.IsNullOrEmpty(temp))
            {
                if (int.TryParse(temp, out int temp2))
                {
                    schluessel.Leihfrist = temp2;
                }
                else
                {
                    schluessel.Leihfrist = -1;
                }
            }

            schluessel.Suffix = GetRecord(KeySchluesselCsvFelder.Feld8, record);
            schluessel.SyncId = GetRecord(KeySchluesselCsvFelder.Feld9, record);
            schluessel.Typ = GetRecord(KeySchluesselCsvFelder.Feld10, record);
            schluessel.Nummer = GetRecord(KeySchluesselCsvFelder.Feld11, record);

            // The done counter rises for every row read, including rows that IsValid then rejects.
            AddToDone();
            if (schluessel.IsValid())
            {
                (Liste as ObservableCollection<KeySchluessel>).Add(schluessel);
            }
        }

        /// <summary>
        /// Old layout by position: 0 Id, 1 Nummer, 2 Bezeichnung, 3 Praegung, 4 Bestand, 5 Art, 6
        /// Leihfrist, 7 Ausleihbar, 8 Bemerkung, 10 Typ, 12 Suffix; columns 9 and 11 are not read.
        /// </summary>
        public override void ImportFromCsvOldVersion(DataRecord record)
        {
            var schluessel = new KeySchluessel()
            {
                Id = record[0],
                Nummer = record[1],
                Bezeichnung = record[2],
                Praegung = record[3],
            };

            var bestand = 0;
            try
            {
                // TryParse sets bestand to 0 when parsing fails, so unparsable text gives Bestand
                // 0 here, not -1 as in ImportFromCsv.
                int.TryParse(record[4], out bestand);
                schluessel.Bestand = bestand;
            }
            catch (Exception)
            {
                schluessel.Bestand = 0;
            }


            bestand = 0;
            schluessel.Art = record[5];
            try
            {
                int.TryParse(record[6], out bestand);
                schluessel.Leihfrist = bestand;
            }
            catch (Exception)
            {
                schluessel.Leihfrist = 0;
            }

            schluessel.Ausleihbar = true;
            // Only the exact value "N" makes the key not lendable; anything else, "n" included,
            // leaves it lendable.
            if (record[7] == "N")
            {
                schluessel.Ausleihbar = false;
            }

            schluessel.Bemerkung = record[8];
            schluessel.Typ = record[10];
            schluessel.Suffix = record[12];

            // Without a Bezeichnung the Nummer is used instead, and the old Id doubles as SyncId.
            if (string.IsNullOrEmpty(schluessel.Bezeichnung))
            {
                schluessel.Bezeichnung = schluessel.Nummer;
            }
            schluessel.SyncId = schluessel.Id;

            if (schluessel.IsValid())
            {
                (Liste as ObservableCollection<KeySchluessel>).Add(schluessel);
            }
        }

        /// <summary>
        /// Layout by position: 0 Art, 1 Ausleihbar, 2 Bemerkung, 3 Bestand, 4 Bezeichnung, 5 Id, 6
        /// Leihfrist, 7 Nummer, 8 Praegung, 10 Suffix, 11 SyncId, 12 Typ; column 9 is not read.
        /// </summary>
        public override void ImportFromCsvAll(DataRecord record)
        {
            var schluessel = new KeySchluessel()
            {
                Id = record[5],
                Nummer = record[7],
                Bezeichnung = record[4],
                Praegung = record[8],
            };

            var bestand = 0;
            try
            {
                int.TryParse(record[3], out bestand);
                schluessel.Bestand = bestand;
            }
            catch (Exception)
            {
                schluessel.Bestand = 0;
            }


            bestand = 0;
            schluessel.Art = record[0];
            try
            {
                int.TryParse(record[6], out bestand);
                schluessel.Leihfrist = bestand;
            }
            catch (Exception)
            {
                schluessel.Leihfrist = 0;
            }

            schluessel.Ausleihbar = true;
            // The comparison is case-sensitive: "False" clears Ausleihbar, but "false" leaves it
            // true.
            if (record[1] == "False")
            {
                schluessel.Ausleihbar = false;
            }

            schluessel.Bemerkung = record[2];
            schluessel.Typ = record[12];
            schluessel.Suffix = record[10];

            if (string.IsNullOrEmpty(schluessel.Bezeichnung))
            {
                schluessel.Bezeichnung = schluessel.Nummer;
            }
            schluessel.SyncId = record[11];

            AddToDone();

            if (schluessel.IsValid())
            {
                (Liste as ObservableCollection<KeySchluessel>).Add(schluessel);
            }
        }

        /// <summary>
        /// With append false, all stored keys are removed first, so the import replaces them. The
        /// loop stops at the first key whose save or history entry fails, and Anzahl then counts
        /// only keys for which both steps succeeded.
        /// </summary>
        public override void SaveToDatenbank(bool append)
        {
            ResetAnzahl();

            if (!append)
            {
                DatenbankKeySchluessel.RemoveAll();
            }

            if (Liste is ObservableCollection<KeySchluessel> liste)
            {
                if (liste.Count > 0)
                {
                    foreach (var schluessel in liste)
                    {
                        if (!DatenbankKeySchluessel.SchreibeSchluessel(schluessel, true))
                        {
                            return;
                        }

                        // Passing null as the previous state with EintragstypNeuAnlage logs each
                        // imported key as newly created.
                        if (!DatenbankHistorieHelper.ErstelleHistorie((KeySchluessel)null, schluessel, KeyEintragstyp.EintragstypNeuAnlage))
                        {
                            return;
                        }
                        AddToAnzahl();
                    }
                }
            }

        }
    }
}
