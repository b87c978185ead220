/*
 * Reads locking-system records (KeySchliessanlage) from CSV into the typed list that the
 * constructor installs, then writes that list to the database with a history entry for each row.
 * There are three input layouts: ImportFromCsv matches columns by header name, ImportFromCsvAll
 * reads a fixed wide layout that includes a site address and a manufacturer address, and
 * ImportFromCsvOldVersion reads a short fixed layout. Invalid entities are skipped in every
 * layout, and SaveToDatenbank should be called only after one of these import methods.
 */
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportKeySchliessanlageCsv : ImportCsv
    {
        public ImportKeySchliessanlageCsv()
        {
            SetListe(new ObservableCollection<KeySchliessanlage>());
        }

        public override void ImportFromCsv(KBCsv.DataRecord record)
        {
            KeySchliessanlage schliessanlage = new KeySchliessanlage()
            {
                Bezeichnung = GetRecord("schliessanlagebezeichnung", record),
                AnlagenNummer = GetRecord("schliessanlageanlagennummer", record),
                Bemerkung = GetRecord("schliessanlagebemerkung", record),
                SyncId = GetRecord("schliessanlagesyncid", record),
                Kundennummer = GetRecord("schliessanlagekundennummer", record)
            };
            if (schliessanlage.IsValid())
            {
                ((ObservableCollection<KeySchliessanlage>)Liste).Add(schliessanlage);
            }
        }

        public override void ImportFromCsvAll(KBCsv.DataRecord record)
        {
            // Column layout: 0–7 is the site address, 8–10 are remark, system number and name,
            // 11–18 is the manufacturer address, and 19–21 are Id, customer number and SyncId.
            // Columns 2 and 13 are not read.
            KeySchliessanlage schliessanlage = new KeySchliessanlage()
            {
                Bemerkung = record[8],
                AnlagenNummer = record[9],
                Id = record[19],
                Kundennummer = record[20],
                SyncId = record[21],
                Bezeichnung = record[10],
                Standort = { Name1 = record[4], Name2 = record[5], Adresse1 = record[0], Adresse2 = record[1], Postleitzahl = record[7], Ort = record[6], Land = record[3] },
                Hersteller = { Name1 = record[15], Name2 = record[16], Adresse1 = record[11], Adresse2 = record[12], Postleitzahl = record[18], Ort = record[17], Land = record[14] },
            };

            // The record is counted before validation, so rejected rows are still counted as done.
            AddToDone();
            if (schliessanlage.IsValid())
            {
                ((ObservableCollection<KeySchliessanlage>)Liste).Add(schliessanlage);
            }
        }

        /// <summary>
        /// Short layout: column 0 is Id, 1 is the name, 3 is the remark and 4 is SyncId. Column 2
        /// is not read, and no addresses are filled.
        /// </summary>
        public override void ImportFromCsvOldVersion(KBCsv.DataRecord record)
        {
            KeySchliessanlage schliessanlage = new KeySchliessanlage()
            {
                SyncId = record[4],
                Bemerkung = record[3],
                Bezeichnung = record[1],
                Id = record[0],
            };
            AddToDone();
            if (schliessanlage.IsValid())
            {
                ((ObservableCollection<KeySchliessanlage>)Liste).Add(schliessanlage);
            }
        }

        public override void SaveToDatenbank(bool append)
        {
            ResetAnzahl();
            if (!append)
            {
                DatenbankKeySchliessanlage.RemoveAll();
            }
            // The pattern fails when the list is empty or is not the type set in the constructor,
            // and then nothing is written; a non-append call has still already cleared the table
            // at this point.
            if (Liste is ObservableCollection<KeySchliessanlage> { Count: > 0 } liste)
            {
                foreach (KeySchliessanlage schliessanlage in liste)
                {
                    // A failed write or history entry returns at once; earlier rows stay saved,
                    // and the count reflects only the rows that were fully stored.
                    if (!DatenbankKeySchliessanlage.SchreibeSchliessanlage(schliessanlage, true))
                    {
                        return;
                    }
                    if (!DatenbankHistorieHelper.ErstelleHistorie(null, schliessanlage, KeyEintragstyp.EintragstypNeuAnlage))
                    {
                        return;
                    }
                    AddToAnzahl();
                }
            }
        }
    }
}
