/*
 * Imports key groups (KeySchluesselgruppe) from CSV into the typed list that the constructor sets
 * up, and later saves that list to the database. ImportFromCsvAll reads four fixed columns,
 * ImportFromCsv matches columns by header name, and invalid groups are left out. SaveToDatenbank
 * can clear the table first, then writes each group together with a history entry.
 */
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportKeySchluesselgruppeCsv : ImportCsv
    {
        public ImportKeySchluesselgruppeCsv()
        {
            SetListe(new ObservableCollection<KeySchluesselgruppe>());
        }

        public override void ImportFromCsvAll(KBCsv.DataRecord record)
        {
            // Fixed layout: column 0 is the remark, 1 is the name, 2 is Id and 3 is SyncId.
            KeySchluesselgruppe gruppe = new KeySchluesselgruppe() { Bezeichnung = record[1], Bemerkung = record[0], SyncId = record[3], Id = record[2] };

            // Counted before the validity check, so skipped rows still count as done.
            AddToDone();
            if (gruppe.IsValid())
            {
                ((ObservableCollection<KeySchluesselgruppe>)Liste).Add(gruppe);
            }
        }

        public override void ImportFromCsv(KBCsv.DataRecord record)
        {
            KeySchluesselgruppe gruppe = new KeySchluesselgruppe()
            {
                Bezeichnung = GetRecord("schluesselgruppebezeichnung", record),
                Bemerkung = GetRecord("schluesselgruppebemerkung", record),
                SyncId = GetRecord("schluesselgruppesyncid", record)
            };
            if (gruppe.IsValid())
            {
                ((ObservableCollection<KeySchluesselgruppe>)Liste).Add(gruppe);
            }
        }

        public override void SaveToDatenbank(bool append)
        {
            ResetAnzahl();
            if (!append)
            {
                DatenbankKeySchluesselgruppe.RemoveAll();
            }
            // An empty list, or a Liste of another type, writes nothing, but a non-append call has
            // already removed the existing groups.
            if (Liste is ObservableCollection<KeySchluesselgruppe> { Count: > 0 } liste)
            {
                foreach (KeySchluesselgruppe gruppe in liste)
                {
                    // Stops at the first failing write or history entry; groups written earlier
                    // are kept, and only they are counted.
                    if (!DatenbankKeySchluesselgruppe.SchreibeSchluesselgruppe(gruppe, true))
                    {
                        return;
                    }
                    if (!DatenbankHistorieHelper.ErstelleHistorie(null, gruppe, KeyEintragstyp.EintragstypNeuAnlage))
                    {
                        return;
                    }
                    AddToAnzahl();
                }
            }
        }
    }
}
