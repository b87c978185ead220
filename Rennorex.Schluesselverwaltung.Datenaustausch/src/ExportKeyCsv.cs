namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    using System;
    using KBCsv;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

    /// <summary>
    /// Klass to export own keys to csv file
    /// </summary>
    public class ExportKeyCsv
    {
        /// <summary>
        /// This base class exports KeyAnlageCollection itself; subclasses override the write
        /// methods for other entity lists.
        /// </summary>
        private string dateiname;
        private ExportFehlercode myFehlercode;
        private object myListe;
        /// <summary>
        /// DoneSets is never reset, so reusing one instance for several exports adds up the counts.
        /// </summary>
        private int myDoneSets;
        private int myAnzahl;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportKeyCsv"/> class.
        /// </summary>
        public ExportKeyCsv()
            : base()
        {
        }

        /// <summary>
        /// Gets the name of the import file
        /// </summary>
        public string Dateiname
        {
            get
            {
                return this.dateiname;
            }
        }

        /// <summary>
        /// Gets the error
        /// </summary>
        public int Fehlercode
        {
            get
            {
                return (int)this.myFehlercode;
            }
        }

        /// <summary>
        /// Gets the table
        /// </summary>
        public object Liste
        {
            get
            {
                return this.myListe;
            }
        }

        /// <summary>
        /// Gets the anzahl of export elements
        /// </summary>
        public int Anzahl
        {
            get
            {
                return this.myAnzahl;
            }
        }

        /// <summary>
        /// Gets the current doneset
        /// </summary>
        public int DoneSets
        {
            get
            {
                return this.myDoneSets;
            }
        }

        /// <summary>
        /// export to csv file
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <returns><c>false</c> if faults</returns>
        public bool Execute(string fileName)
        {
            // The file name is stored before it is checked, so Dateiname holds the last value
            // passed in even when the export fails.
            this.dateiname = fileName;
            this.myFehlercode = ExportFehlercode.None;

            if (string.IsNullOrEmpty(this.dateiname))
            {
                this.myFehlercode = ExportFehlercode.WrongFileName;
                return false;
            }

            if (this.myListe == null)
            {
                this.myFehlercode = ExportFehlercode.ElementsIsNull;
                return false;
            }

            // The error code stays as WriteElements set it, for example ZeroElements.
            if (!this.WriteElements())
            {
                return false;
            }

            // None is set again only after a successful write.
            this.myFehlercode = ExportFehlercode.None;
            return true;
        }

        /// <summary>
        /// get filename. For future overriding
        /// </summary>
        /// <param name="fileName">name of file to import</param>
        /// <returns>filename</returns>
        public virtual string GetFileName(string fileName)
        {
            // Nothing in this class calls this method; it returns the name unchanged.
            return fileName;
        }

        /// <summary>
        /// set fehlercode
        /// </summary>
        /// <param name="fehler">fehler to set</param>
        public void SetFehlerCode(ExportFehlercode fehler)
        {
            this.myFehlercode = fehler;
        }

        /// <summary>
        /// set details for specific key objects
        /// </summary>
        /// <param name="liste">table to export</param>
        public void SetListe(object liste)
        {
            this.myListe = liste;
        }

        /// <summary>
        /// write data of named key table
        /// </summary>
        /// <returns><c>false</c> if faults</returns>
        public virtual bool WriteElements()
        {
            if (((KeyAnlageCollection)this.myListe).Count == 0)
            {
                this.myFehlercode = ExportFehlercode.ZeroElements;
                return false;
            }

            // StreamWriter overwrites an existing file. IO errors are not caught, so they
            // propagate out of Execute instead of setting an error code.
            using (System.IO.StreamWriter reader = new System.IO.StreamWriter(this.dateiname))
            {
                using (CsvWriter csv = new CsvWriter(reader))
                {
                    csv.ForceDelimit = true;
                    csv.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
                    csv.WriteRecord(new string[] { "anlagebezeichnung", "anlagekurzbezeichnung", "anlagebemerkung", "anlagesyncid" });
                    foreach (KeyAnlage v in (KeyAnlageCollection)this.myListe)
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
        /// add +1 to done
        /// </summary>
        public void AddToDone()
        {
            this.myDoneSets += 1;
        }

        /// <summary>
        /// write all database data in csv format to stream.
        /// </summary>
        /// <param name="stream">stream to filesystem</param>
        /// <returns>true, if success</returns>
        public bool ExecuteAll(System.IO.StreamWriter stream)
        {
            this.myFehlercode = ExportFehlercode.None;

            // A null stream reports ElementsIsNull, the same code as a null list, so the two cases
            // cannot be told apart by the code.
            if (stream == null)
            {
                this.myFehlercode = ExportFehlercode.ElementsIsNull;
                return false;
            }

            if (this.myListe == null)
            {
                this.myFehlercode = ExportFehlercode.ElementsIsNull;
                return false;
            }

            if (!this.WriteAllElements(stream))
            {
                return false;
            }

            this.myFehlercode = ExportFehlercode.None;
            return true;
        }

        /// <summary>
        /// set anzahl of export elements
        /// </summary>
        /// <param name="anzahl">anzahl of elements</param>
        public void SetAnzahl(int anzahl)
        {
            this.myAnzahl = anzahl;
        }

        /// <summary>
        /// write all entities into stream
        /// </summary>
        /// <param name="stream">stream to temporary file</param>
        /// <returns>true, if success</returns>
        public virtual bool WriteAllElements(System.IO.StreamWriter stream)
        {
            // This method expects a KeyAnlageCollection; subclasses with other list types must
            // override it.
            if (((KeyAnlageCollection)this.myListe).Count == 0)
            {
                this.myFehlercode = ExportFehlercode.ZeroElements;
                return false;
            }

            this.SetAnzahl(((KeyAnlageCollection)this.myListe).Count);

            // Disposing the CsvWriter may also dispose the caller's stream, so the stream should
            // not be reused after this call.
            using (CsvWriter csv = new CsvWriter(stream))
            {
                csv.ForceDelimit = true;
                csv.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;

                foreach (KeyAnlage v in (KeyAnlageCollection)this.myListe)
                {
                    if (v.IsValid())
                    {
                        // Adresse must not be null, or the write throws.
                        csv.WriteRecord(new string[] { v.Bemerkung, v.Bezeichnung, v.Id, v.Kurzbezeichnung, v.SyncId, v.Adresse.Adresse1, v.Adresse.Adresse2, v.Adresse.Id, v.Adresse.Land, v.Adresse.Name1, v.Adresse.Name2, v.Adresse.Ort, v.Adresse.Postleitzahl });
                        this.AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
