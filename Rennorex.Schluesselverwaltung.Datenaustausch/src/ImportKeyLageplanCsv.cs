/*
 * Turns CSV records into KeyLageplan entities and writes them to the database. The constructor
 * installs a typed ObservableCollection as Liste, both import methods fill it, and SaveToDatenbank
 * walks the same list, so importing has to happen before saving. ImportFromCsv looks up columns by
 * header name, while ImportFromCsvAll reads them by fixed position.
 */
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportKeyLageplanCsv : ImportCsv
    {
        public ImportKeyLageplanCsv()
        {
            SetListe(new ObservableCollection<KeyLageplan>());
        }

        public override void ImportFromCsv(KBCsv.DataRecord record)
        {
            KeyLageplan lageplan = new KeyLageplan()
            {
                Bezeichnung = GetRecord("lageplanbezeichnung", record),
                Dateiname = GetRecord("lageplandateiname", record),
                Bemerkung = GetRecord("lageplanbemerkung", record),
                SyncId = GetRecord("lageplansyncid", record)
            };
            // Records that fail IsValid are dropped without an error.
            if (lageplan.IsValid())
            {
                ((ObservableCollection<KeyLageplan>)Liste).Add(lageplan);
            }
        }

        public override void ImportFromCsvAll(KBCsv.DataRecord record)
        {
            KeyLageplan lageplan = new KeyLageplan()
            {
                Bemerkung = record[0],
                Bezeichnung = record[1],
                Dateiname = record[2],
                Id = record[3],
                SyncId = record[4]
            };
            // The record is counted as done before validation, so rejected records are included in
            // that count.
            AddToDone();
            if (lageplan.IsValid())
            {
                ((ObservableCollection<KeyLageplan>)Liste).Add(lageplan);
            }
        }

        public override void SaveToDatenbank(bool append)
        {
            ResetAnzahl();
            if (!append)
            {
                DatenbankKeyLageplan.RemoveAll();
            }
            // This only matches when Liste is the collection set in the constructor and has at
            // least one entry; otherwise nothing is written, even though a non-append call has
            // already emptied the table.
            if (Liste is ObservableCollection<KeyLageplan> { Count: > 0 } liste)
            {
                foreach (KeyLageplan lageplan in liste)
                {
                    // The first failed write or history entry ends the loop; rows saved before it
                    // stay in the database, and the count covers only those rows.
                    if (!DatenbankKeyLageplan.SchreibeLageplan(lageplan, true))
                    {
                        return;
                    }
                    if (!DatenbankHistorieHelper.ErstelleHistorie(null, lageplan, KeyEintragstyp.EintragstypNeuAnlage))
                    {
                        return;
                    }
                    AddToAnzahl();
                }
            }
        }
    }
}
