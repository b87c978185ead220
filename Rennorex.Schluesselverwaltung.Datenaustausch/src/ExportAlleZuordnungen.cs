namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    using System;
    using KBCsv;
    using Entitaeten;
    using Entitaeten.Liste;

    /// <summary>
    /// Klass to export own keys to csv file
    /// </summary>
    public class ExportAlleZuordnungen : ExportKeyCsv
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportAlleZuordnungen"/> class.
        /// </summary>
        public ExportAlleZuordnungen()
            : base()
        {
        }

        /// <summary>
        /// write all data to the file named by Dateiname, in the same records as WriteAllElements
        /// </summary>
        /// <returns>true, if success</returns>
        public override bool WriteElements()
        {
            using (System.IO.StreamWriter stream = new System.IO.StreamWriter(this.Dateiname))
            {
                return this.WriteAllElements(stream);
            }
        }

        /// <summary>
        /// implement abstract method write all data
        /// </summary>
        /// <param name="stream">stream to filesystem</param>
        /// <returns>true, if success</returns>
        public override bool WriteAllElements(System.IO.StreamWriter stream)
        {
            // The list must be a KeyZuordnungCollection.
            if (((KeyZuordnungCollection)this.Liste).Count == 0)
            {
                this.SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }

            this.SetAnzahl(((KeyZuordnungCollection)this.Liste).Count);

            using (CsvWriter csv = new CsvWriter(stream))
            {
                csv.ForceDelimit = true;
                csv.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;

                foreach (KeyZuordnung v in (KeyZuordnungCollection)this.Liste)
                {
                    if (v.IsValid())
                    {
                        // Zuordnung is converted with ToString; the other four columns are written
                        // as they are.
                        csv.WriteRecord(new string[] { v.Id, v.LinkerWert, v.RechterWert, v.Superior, v.Zuordnung.ToString() });
                        this.AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
