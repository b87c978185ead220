/*
 * Reads cylinders (KeyZylinder) from CSV into the typed list set up in the constructor, converting
 * text columns into flags and numbers, and then saves the list with a history entry per cylinder.
 * ImportFromCsv uses header names and marks unparsable numbers with -1. ImportFromCsvAll and
 * ImportFromCsvOldVersion read fixed positions, and there a failed parse leaves the value at 0.
 * Only entities that pass IsValid reach the list that SaveToDatenbank walks.
 */
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using System;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportKeyZylinderCsv : ImportCsv
    {
        public ImportKeyZylinderCsv()
        {
            SetListe(new ObservableCollection<KeyZylinder>());
        }

        public override void ImportFromCsv(KBCsv.DataRecord record)
        {
            // Loanable is the default; only an explicit false value in the column turns it off.
            KeyZylinder zylinder = new KeyZylinder
            {
                Ausleihbar = true
            };
            string temp = GetRecord("zylinderausleihbar", record);
            // The comparison ignores case, so "FALSE" and "False" both clear the flag, while any
            // other text, such as "no" or "0", leaves it true.
            if (!string.IsNullOrEmpty(temp) && temp.Equals("false", StringComparison.OrdinalIgnoreCase))
            {
                zylinder.Ausleihbar = false;
            }
            zylinder.Bemerkung = GetRecord("zylinderbemerkung", record);
            zylinder.Besonderheiten = GetRecord("zylinderbesonderheiten", record);
            // Stock is read in three cases: an empty or missing column gives 0, "12" gives 12, and
            // text that does not parse, such as "zwölf", gives -1 so that bad input can be told
            // apart from none.
            temp = GetRecord("zylinderbestand", record);
            zylinder.Bestand = 0;
            if (!string.IsNullOrEmpty(temp))
            {
                if (int.TryParse(temp, out var result))
                {
                    zylinder.Bestand = result;
                }
                else
                {
                    zylinder.Bestand = -1;
                }
            }
            zylinder.Bezeichnung = GetRecord("zylinderbezeichnung", record);
            zylinder.Faerbung = GetRecord("zylinderfaerbung", record);
            // Lengths follow the same 0 / value / -1 rule. float.TryParse without a culture
            // argument uses the current culture, so whether "30,5" or "30.5" parses depends on the
            // machine's settings.
            temp = GetRecord("zylinderlaenge1", record);
            zylinder.Laenge1 = 0;
            if (!string.IsNullOrEmpty(temp))
            {
                if (float.TryParse(temp, out var result))
                {
                    zylinder.Laenge1 = result;
                }
                else
                {
                    zylinder.Laenge1 = -1;
                }
            }
            temp = GetRecord("zylinderlaenge2", record);
            zylinder.Laenge2 = 0;
            if (!string.IsNullOrEmpty(temp))
            {
                if (float.TryParse(temp, out var result))
                {
                    zylinder.Laenge2 = result;
                }
                else
                {
                    zylinder.Laenge2 = -1;
                }
            }
            zylinder.SyncId = GetRecord("zylindersyncid", record);
            zylinder.Typ = GetRecord("zylindertyp", record);
            // Counted as done before the validity check, so rejected cylinders are included.
            AddToDone();
            if (zylinder.IsValid())
            {
                ((ObservableCollection<KeyZylinder>)Liste).Add(zylinder);
            }
        }

        public override void ImportFromCsvOldVersion(KBCsv.DataRecord record)
        {
            // Old layout: 0 is Id, 1 is the name, 2 is the type, 5 is the colouring and 9 is the
            // stock. Reserve is always false and loanable is always true here, and neither length
            // is set.
            KeyZylinder zylinder = new KeyZylinder()
            {
                Id = record[0],
                Bezeichnung = record[1],
                Typ = record[2],
                Faerbung = record[5],
                Reserve = false,
                Ausleihbar = true
            };
            int temp = 0;
            try
            {
                // When TryParse fails it sets temp to 0, so stock that does not parse ends up as 0
                // rather than -1.
                int.TryParse(record[9], out temp);
                zylinder.Bestand = temp;
            }
            catch (Exception)
            {
                zylinder.Bestand = 0;
            }
            if (zylinder.IsValid())
            {
                ((ObservableCollection<KeyZylinder>)Liste).Add(zylinder);
            }
        }

        public override void ImportFromCsvAll(KBCsv.DataRecord record)
        {
            // Full layout: 0 is loanable, 1 is the remark, 2 is special features, 3 is stock, 4 is
            // the name, 5 is colouring, 6 is Id, 7 and 8 are the lengths, 9 is reserve, 10 is
            // SyncId, 11 is the type, and 12–19 form the location address.
            KeyZylinder zylinder = new KeyZylinder()
            {
                Bemerkung = record[1],
                Besonderheiten = record[2],
                Id = record[6],
                Bezeichnung = record[4],
                Faerbung = record[5],
                SyncId = record[10],
                Typ = record[11],
                Standort = new KeyAdresse()
                {
                    Adresse1 = record[12],
                    Adresse2 = record[13],
                    Id = record[14],
                    Land = record[15],
                    Name1 = record[16],
                    Name2 = record[17],
                    Ort = record[18],
                    Postleitzahl = record[19]
                },
                Reserve = true,
            };
            // This comparison is exact and case-sensitive: only "False" clears Reserve, so "false"
            // or an empty cell leaves it true. The loanable check below works the same way.
            if (record[9] == "False")
            {
                zylinder.Reserve = false;
            }
            zylinder.Ausleihbar = true;
            if (record[0] == "False")
            {
                zylinder.Ausleihbar = false;
            }
            int tempint = 0;
            try
            {
                // A failed parse writes 0 into tempint, so text that is not a number gives stock
                // 0.
                int.TryParse(record[3], out tempint);
                zylinder.Bestand = tempint;
            }
            catch (Exception)
            {
                zylinder.Bestand = 0;
            }
            float tempfloat = 0;
            try
            {
                // tempfloat is reused for both lengths; each TryParse overwrites it, including
                // with 0 on failure, so a bad second length does not inherit the first length's
                // value.
                float.TryParse(record[7], out tempfloat);
                zylinder.Laenge1 = tempfloat;
            }
            catch (Exception)
            {
                zylinder.Laenge1 = 0;
            }
            try
            {
                float.TryParse(record[8], out tempfloat);
                zylinder.Laenge2 = tempfloat;
            }
            catch (Exception)
            {
                zylinder.Laenge2 = 0;
            }
            AddToDone();
            if (zylinder.IsValid())
            {
                ((ObservableCollection<KeyZylinder>)Liste).Add(zylinder);
            }
        }

        public override void SaveToDatenbank(bool append)
        {
            ResetAnzahl();
            if (!append)
            {
                DatenbankKeyZylinder.RemoveAll();
            }
            // Without a non-empty cylinder list nothing is saved, but a non-append call has
            // already removed all cylinders.
            if (Liste is ObservableCollection<KeyZylinder> { Count: > 0 } liste)
            {
                foreach (KeyZylinder zylinder in liste)
                {
                    // The first failing write or history entry aborts the remaining cylinders;
                    // those already written stay in the database, and the count covers only them.
                    if (!DatenbankKeyZylinder.SchreibeZylinder(zylinder, true))
                    {
                        return;
                    }
                    if (!DatenbankHistorieHelper.ErstelleHistorie(null, zylinder, KeyEintragstyp.EintragstypNeuAnlage))
                    {
                        return;
                    }
                    AddToAnzahl();
                }
            }
        }
    }
}
