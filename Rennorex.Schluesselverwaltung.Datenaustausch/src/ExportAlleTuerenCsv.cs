/*
 * Exports a KeyTuerCollection from the inherited Liste to CSV. WriteElements creates the file at
 * Dateiname and writes a header, then name, short name, remark and sync id for each door.
 * WriteAllElements writes headerless 13-field records to the caller's StreamWriter, leading with
 * the door's address fields, and tracks progress with SetAnzahl and AddToDone. Both skip invalid
 * doors, and an empty list fails with ZeroElements.
 */
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    using System;
    using KBCsv;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

    /// <summary>
    /// Klass to export own keys to csv file
    /// </summary>
    public class ExportAlleTuerenCsv : ExportKeyCsv
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportAlleTuerenCsv"/> class.
        /// </summary>
        public ExportAlleTuerenCsv()
            : base()
        {
        }

        /// <summary>
        /// write data of named key table
        /// </summary>
        /// <returns><c>false</c> if faults</returns>
        public override bool WriteElements()
        {
            // The cast throws InvalidCastException if Liste holds anything other than a
            // KeyTuerCollection.
            if (((KeyTuerCollection)this.Liste).Count == 0)
            {
                this.SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }

            // Opening the writer creates or overwrites the file. This happens only after the empty
            // check, so an empty list leaves an existing file as it was.
            using (System.IO.StreamWriter reader = new System.IO.StreamWriter(this.Dateiname))
            {
                using (CsvWriter csv = new CsvWriter(reader))
                {
                    // Every value is forced into delimiters, and the separator comes from
                    // KeyStandardSettings, so it matches the other exporters.
                    csv.ForceDelimit = true;
                    csv.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
                    csv.WriteRecord(new string[] { "tuerbezeichnung", "tuerkurzbezeichnung", "tuerbemerkung", "tuersyncid" });
                    foreach (KeyTuer v in (KeyTuerCollection)this.Liste)
                    {
                        if (v.IsValid())
                        {
                            csv.WriteRecord(new string[] { v.Bezeichnung, v.Kurzbezeichnung, v.Bemerkung, v.SyncId });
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
            if (((KeyTuerCollection)this.Liste).Count == 0)
            {
                this.SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }

            // Anzahl is the full Count, including invalid doors, so DoneSets can end below it.
            this.SetAnzahl(((KeyTuerCollection)this.Liste).Count);

            using (CsvWriter csv = new CsvWriter(stream))
            {
                csv.ForceDelimit = true;
                csv.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;

                foreach (KeyTuer v in (KeyTuerCollection)this.Liste)
                {
                    if (v.IsValid())
                    {
                        // Each of the 13 fields reads v.Adresse directly, so a valid door with a
                        // null Adresse throws NullReferenceException here.
                        csv.WriteRecord(new string[] { v.Adresse.Adresse1, v.Adresse.Adresse2, v.Adresse.Id, v.Adresse.Land, v.Adresse.Name1, v.Adresse.Name2, v.Adresse.Ort, v.Adresse.Postleitzahl, v.Bemerkung, v.Bezeichnung, v.Id, v.Kurzbezeichnung, v.SyncId });
                        this.AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
