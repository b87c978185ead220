/*
 * Exports a KeySchluesselgruppeCollection held in the inherited Liste to CSV in two layouts.
 * WriteElements creates the file named by Dateiname and writes a header, then name, remark and
 * sync id for each group. WriteAllElements writes headerless records to a StreamWriter the caller
 * supplies, adds the Id, and reports progress through SetAnzahl and AddToDone. Both skip groups
 * whose IsValid is false and report an empty list as ZeroElements.
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    using System;
    using KBCsv;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

    /// <summary>
    /// Klass to export key to csv file
    /// </summary>
    public class ExportAlleSchluesselgruppenCsv : ExportKeyCsv
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportAlleSchluesselgruppenCsv"/> class.
        /// </summary>
        public ExportAlleSchluesselgruppenCsv()
            : base()
        {
        }

        /// <summary>
        /// write data of named key table
        /// </summary>
        /// <returns><c>false</c> if faults</returns>
        public override bool WriteElements()
        {
            // The cast throws InvalidCastException if SetListe was given any other type. An empty
            // collection is rejected before any file is created.
            if (((KeySchluesselgruppeCollection)this.Liste).Count == 0)
            {
                this.SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }

            using (System.IO.StreamWriter reader = new System.IO.StreamWriter(this.Dateiname))
            {
                using (CsvWriter csv = new CsvWriter(reader))
                {
                    csv.ForceDelimit = true;
                    csv.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
                    // The three header names match the three values written per record below, in
                    // the same order.
                    csv.WriteRecord(new string[] { "schluesselgruppebezeichnung", "schluesselgruppebemerkung", "schluesselgruppesyncid" });
                    foreach (KeySchluesselgruppe v in (KeySchluesselgruppeCollection)this.Liste)
                    {
                        if (v.IsValid())
                        {
                            csv.WriteRecord(new string[] { v.Bezeichnung, v.Bemerkung, v.SyncId });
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
            if (((KeySchluesselgruppeCollection)this.Liste).Count == 0)
            {
                this.SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }

            // Anzahl takes the full Count, while AddToDone counts only valid groups. For 5 groups
            // with 2 invalid, Anzahl is 5 and DoneSets grows by 3.
            this.SetAnzahl(((KeySchluesselgruppeCollection)this.Liste).Count);

            using (CsvWriter csv = new CsvWriter(stream))
            {
                csv.ForceDelimit = true;
                csv.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;

                foreach (KeySchluesselgruppe v in (KeySchluesselgruppeCollection)this.Liste)
                {
                    if (v.IsValid())
                    {
                        // There is no header here, and the order differs from WriteElements:
                        // remark first, then name, Id and sync id. A reader must go by position.
                        csv.WriteRecord(new string[] { v.Bemerkung, v.Bezeichnung, v.Id, v.SyncId });
                        this.AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
