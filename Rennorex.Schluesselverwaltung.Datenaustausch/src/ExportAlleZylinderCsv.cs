/*
 * Exports a KeyZylinderCollection from the inherited Liste to CSV. WriteElements writes a
 * ten-column file with a header to Dateiname. WriteAllElements writes twenty headerless columns,
 * including location data, to a caller's StreamWriter. Both paths set Anzahl to the full Count and
 * call AddToDone once per valid cylinder, so DoneSets shows how many rows were written. An empty
 * list fails with ZeroElements before any output is opened.
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    using KBCsv;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

    /// <summary>
    /// Klass to export key to csv file
    /// </summary>
    public class ExportAlleZylinderCsv : ExportKeyCsv
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportAlleZylinderCsv"/> class.
        /// </summary>
        public ExportAlleZylinderCsv()
            : base()
        {
        }

        /// <summary>
        /// write data of named key table
        /// </summary>
        /// <returns><c>false</c>if faults</returns>
        public override bool WriteElements()
        {
            if (((KeyZylinderCollection)this.Liste).Count == 0)
            {
                this.SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }

            // Unlike the group and door exporters, this file export also sets Anzahl and counts
            // done sets, so progress is visible for it too.
            this.SetAnzahl(((KeyZylinderCollection)this.Liste).Count);

            using (System.IO.StreamWriter reader = new System.IO.StreamWriter(this.Dateiname))
            {
                using (CsvWriter csv = new CsvWriter(reader))
                {
                    csv.ForceDelimit = true;
                    csv.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
                    // The ten header names are matched one to one, in order, by the ten values
                    // written below.
                    csv.WriteRecord(new string[] { "zylinderausleihbar", "zylinderbemerkung", "zylinderbesonderheiten", "zylinderbestand", "zylinderbezeichnung", "zylinderfaerbung", "zylinderlaenge1", "zylinderlaenge2", "zylindersyncid", "zylindertyp" });
                    foreach (KeyZylinder v in (KeyZylinderCollection)this.Liste)
                    {
                        if (v.IsValid())
                        {
                            // Numeric and flag values are converted with the current culture, so
                            // the text can differ between machines with different regional
                            // settings.
                            csv.WriteRecord(new string[] { v.Ausleihbar.ToString(System.Globalization.CultureInfo.CurrentCulture), v.Bemerkung, v.Besonderheiten, v.Bestand.ToString(System.Globalization.CultureInfo.CurrentCulture), v.Bezeichnung, v.Faerbung, v.Laenge1.ToString(System.Globalization.CultureInfo.CurrentCulture), v.Laenge2.ToString(System.Globalization.CultureInfo.CurrentCulture), v.SyncId, v.Typ });
                            this.AddToDone();
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// implement abstract method write all data
        /// </summary>
        /// <param name="stream">stream to filesystem</param>
        /// <returns>true, if success</returns>
        public override bool WriteAllElements(System.IO.StreamWriter stream)
        {
            if (((KeyZylinderCollection)this.Liste).Count == 0)
            {
                this.SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }

            // For 10 cylinders with 1 invalid, Anzahl becomes 10 and DoneSets grows by 9.
            this.SetAnzahl(((KeyZylinderCollection)this.Liste).Count);

            using (CsvWriter csv = new CsvWriter(stream))
            {
                csv.ForceDelimit = true;
                csv.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;

                foreach (KeyZylinder v in (KeyZylinderCollection)this.Liste)
                {
                    if (v.IsValid())
                    {
                        // These are twenty positional fields: the file-export fields plus Id and
                        // Reserve, then eight Standort fields. A valid cylinder with a null
                        // Standort throws NullReferenceException here.
                        csv.WriteRecord(new string[] { v.Ausleihbar.ToString(), v.Bemerkung, v.Besonderheiten, v.Bestand.ToString(), v.Bezeichnung, v.Faerbung, v.Id, v.Laenge1.ToString(), v.Laenge2.ToString(), v.Reserve.ToString(), v.SyncId, v.Typ, v.Standort.Adresse1, v.Standort.Adresse2, v.Standort.Id, v.Standort.Land, v.Standort.Name1, v.Standort.Name2, v.Standort.Ort, v.Standort.Postleitzahl });
                        this.AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
