/*
 * Loads key cabinets (KeySchluesselkasten) from CSV into the typed list created in the constructor
 * and writes them to the database. ImportFromCsvAll reads a fixed layout that begins with a
 * location address, ImportFromCsv uses header names, and ImportFromCsvOldVersion handles a shorter
 * positional layout. Each path adds only entities that pass IsValid. SaveToDatenbank then stores
 * every listed cabinet together with a creation history entry, and it can empty the table first.
 */
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportKeySchluesselkastenCsv : ImportCsv
    {
        public ImportKeySchluesselkastenCsv()
        {
            SetListe(new ObservableCollection<KeySchluesselkasten>());
        }

        public override void ImportFromCsvAll(KBCsv.DataRecord record)
        {
            // Columns 0–7 make up a new location address, including its own Id in column 2;
            // columns 8–11 are remark, name, cabinet Id and SyncId.
            KeySchluesselkasten kasten = new KeySchluesselkasten()
            {
                Standort = new KeyAdresse()
                {
                    Adresse1 = record[0],
                    Adresse2 = record[1],
                    Id = record[2],
                    Land = record[3],
                    Name1 = record[4],
                    Name2 = record[5],
                    Ort = record[6],
                    Postleitzahl = record[7]
                },
                Bezeichnung = record[9],
                Bemerkung = record[8],
                SyncId = record[11],
                Id = record[10]
            };
            // Counted as done before validation, so the done count also covers rows that IsValid
            // rejects.
            AddToDone();
            if (kasten.IsValid())
            {
                ((ObservableCollection<KeySchluesselkasten>)Liste).Add(kasten);
            }
        }

        public override void ImportFromCsv(KBCsv.DataRecord record)
        {
            KeySchluesselkasten kasten = new KeySchluesselkasten()
            {
                Bezeichnung = GetRecord("schluesselkastenbezeichnung", record),
                Bemerkung = GetRecord("schluesselkastenbemerkung", record),
                SyncId = GetRecord("schluesselkastensyncid", record)
            };
            if (kasten.IsValid())
            {
                ((ObservableCollection<KeySchluesselkasten>)Liste).Add(kasten);
            }
        }

        /// <summary>
        /// Short layout: 0 is Id, 1 is the name, 4 is the remark and 5 is SyncId. Columns 2 and 3
        /// are not read, and no location is set.
        /// </summary>
        public override void ImportFromCsvOldVersion(KBCsv.DataRecord record)
        {
            KeySchluesselkasten kasten = new KeySchluesselkasten()
            {
                SyncId = record[5],
                Bemerkung = record[4],
                Bezeichnung = record[1],
                Id = record[0],
            };
            AddToDone();
            if (kasten.IsValid())
            {
                ((ObservableCollection<KeySchluesselkasten>)Liste).Add(kasten);
            }
        }

        public override void SaveToDatenbank(bool append)
        {
            ResetAnzahl();
            if (!append)
            {
                DatenbankKeySchluesselkasten.RemoveAll();
            }
            // Nothing is written unless Liste is the cabinet collection and is non-empty; a
            // non-append call has already emptied the table by this point.
            if (Liste is ObservableCollection<KeySchluesselkasten> { Count: > 0 } liste)
            {
                foreach (KeySchluesselkasten kasten in liste)
                {
                    // The first write or history failure ends the save; cabinets saved before it
                    // remain, and the count includes only those.
                    if (!DatenbankKeySchluesselkasten.SchreibeSchluesselkasten(kasten, true))
                    {
                        return;
                    }
                    if (!DatenbankHistorieHelper.ErstelleHistorie(null, kasten, KeyEintragstyp.EintragstypNeuAnlage))
                    {
                        return;
                    }
                    AddToAnzahl();
                }
            }
        }
    }
}
