/*
 * Imports a set of dBASE tables from one folder into the key management database in a single run,
 * covering KeyPerson, KeySchluesselkasten, KeySchluessel, KeyZylinder, KeyTuer, KeySchliessanlage,
 * loans, returns and the KeyZuordnung links between them. Each Get or Create method opens one .DBF
 * file from the folder set by SetBigKeyFolder and maps each record by column position onto a new
 * object with a fresh Guid Id and barcode. It returns the collection, or logs and returns null
 * when the folder is unset or any exception occurs. StartImportBigKey calls these methods in a
 * fixed order and writes each collection to the database before the next step, because the loan
 * and link steps find their entities again through SyncId lookups in the database. Progress and
 * error text is appended to the shared Nachrichten list instead of being thrown.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using dBASE.NET;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    /// <summary>
    /// Keeps only two pieces of state between calls: the folder path and the message log.
    /// SetBigKeyFolder must therefore run before any Get or Create method. Each of those methods
    /// builds its own Dbf reader and returns a new collection, and StartImportBigKey is the one
    /// method here that combines them and writes to the database.
    /// </summary>
    public class DoExportBigKey
    {
        #region Fields

        /// <summary>
        /// Backing list for Nachrichten. The constructor creates it once and every method only
        /// appends to it, so messages from all import phases accumulate in call order and are never
        /// cleared by this class.
        /// </summary>
        private ObservableCollection<string> myNachrichten;

        /// <summary>
        /// Source directory of the .DBF files. It is null until SetBigKeyFolder runs, and every
        /// reading method checks it with string.IsNullOrEmpty and returns null while it is unset.
        /// </summary>
        private string Folder = null;

        #endregion

        #region Member

        /// <summary>
        /// Returns the same list instance the class appends to, so a caller bound to it sees each
        /// message as it is added. Lines of five dollar signs separate the import phases in this
        /// log.
        /// </summary>
        public ObservableCollection<string> Nachrichten
        {
            get
            {
                return myNachrichten;
            }
        }

        public KeyJournalCollection FakedJournal { get; set; }

        /// <summary>
        /// File names are joined to Folder by Path.Combine. The columns of each table are addressed
        /// by position in the Get methods, so a table with a different column order maps its values
        /// onto the wrong properties without any error.
        /// </summary>
        private readonly string PERSONENDATEN = "TRAEGER.DBF";

        private readonly string SCHLIESSUNGDATEN = "SCHLIESS.DBF";

        /// <summary>
        /// POSITION.DBF is read by four methods: GetZylinder, GetTueren, GetSchliessanlagen and the
        /// first pass of GetZuordnungen. Each of them maps different columns of the same rows.
        /// </summary>
        private readonly string ZYLINDERDATEN = "POSITION.DBF";

        private readonly string ENTLEIHDATEN = "KEYLIST.DBF";

        private readonly string BEREICHDATEN = "BEREICH.DBF";

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves Folder null, so any Get or Create method called before SetBigKeyFolder only logs
        /// "No folder has been selected" and returns null.
        /// </summary>
        public DoExportBigKey()
        {
            myNachrichten = new ObservableCollection<string>();
            FakedJournal = new KeyJournalCollection();

            Folder = null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stores the path without checking that it exists or holds the tables. A bad path only
        /// shows up later as an exception from Dbf.Read, which the reading method catches, logs and
        /// turns into a null result.
        /// </summary>
        public void SetBigKeyFolder(string folder)
        {
            Folder = folder;
            // Messages are appended, not replaced, so calling this again adds a new header after
            // the earlier log lines.
            myNachrichten.Add("Starting import from Bigkey " + DateTime.Now.ToString());
            myNachrichten.Add("$$$$$");
            myNachrichten.Add("Folder has been set to:" + folder);
        }

        /// <summary>
        /// Reads the person table and builds one KeyPerson per record; nothing is written to the
        /// database here. SyncId is syncstart followed by column 0. CreateEntleihen later finds
        /// these persons again by that prefixed id, so both calls must receive the same token.
        /// </summary>
        public KeyPersonCollection GetTraeger(string syncstart)
        {
            KeyPersonCollection retval = new KeyPersonCollection();

            if (string.IsNullOrEmpty(Folder))
            {
                myNachrichten.Add("No folder has been selected");
                return null;
            }


            // Encoding.Default decodes the text columns with the platform's default encoding. A
            // table written in another code page gives altered special characters, not an error.
            Dbf db = new Dbf(Encoding.Default);
            myNachrichten.Add("Opening Database for Traeger");
            try
            {
                // From here on, any exception, whether from opening the file or from mapping a
                // record, lands in the catch below. That catch drops every person read so far and
                // returns null.
                db.Read(Path.Combine(Folder, PERSONENDATEN));


                myNachrichten.Add("Reading TRAEGER datasets");
                myNachrichten.Add("Found " + db.Records.Count.ToString() + " datasets");
                foreach (DbfRecord record in db.Records)
                {
                    // Every person starts with the fixed Anrede text, a new Guid Id and a person
                    // barcode, because the columns read below supply none of these.
                    KeyPerson temp = new KeyPerson() { Anrede = "Herr/Frau/Team" };
                    KeyPerson person = temp;

                    person.Id = Guid.NewGuid().ToString();
                    person.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Person);

                    // Column positions used: 1 Name1, 7 Adresse1, 2 Personalnummer, 3 Abteilung, 6
                    // Telefon, 9 Bemerkung, 0 source id. A null column leaves its property at the
                    // default of KeyPerson.
                    if (record[1] != null)
                    {
                        person.Adresse.Name1 = record[1].ToString();
                    }
                    if (record[7] != null)
                    {
                        person.Adresse.Adresse1 = record[7].ToString();
                    }
                    if (record[2] != null)
                    {
                        person.Personalnummer = record[2].ToString();
                    }
                    if (record[3] != null)
                    {
                        person.Abteilung = record[3].ToString();
                    }
                    if (record[6] != null)
                    {
                        person.Telefon = record[6].ToString();
                    }
                    if (record[9] != null)
                    {
                        person.Bemerkung = record[9].ToString();
                    }
                    if (record[0] != null)
                    {
                        person.SyncId = syncstart + record[0].ToString();
                    }
                    // Columns 20 and 22 are read only when the record holds more than 20 or 22
                    // values. A table with fewer columns therefore still imports, just without
                    // Email or leaving date.
                    if (record.Data.Count > 20 && record[20] != null)
                    {
                        person.Email = record[20].ToString();

                    }
                    // DateCreated is set from column 10 and then again from column 11, so column
                    // 11 wins when both are present. A present but unparsable date becomes
                    // DateTime.Now, while a null column leaves DateCreated untouched.
                    DateTime created;
                    if(record[10] != null)
                    {
                        if(DateTime.TryParse(record[10].ToString(), out created))
                        {
                            person.DateCreated = created;
                        }
                        else
                        {
                            person.DateCreated = DateTime.Now;
                        }
                    }
                    if (record[11] != null)
                    {
                        if (DateTime.TryParse(record[11].ToString(), out created))
                        {
                            person.DateCreated = created;
                        }
                        else
                        {
                            person.DateCreated = DateTime.Now;
                        }
                    }

                    DateTime ausgetreten;
                    // Only a parsable date in column 22 marks the person as leaving. Austritt and
                    // Ausgetreten are set together, and an empty or unparsable value keeps both at
                    // their defaults.
                    if (record.Data.Count > 22 && record[22] != null)
                    {
                        if (DateTime.TryParse(record[22].ToString(), out ausgetreten))
                        {
                            person.Austritt = ausgetreten;
                            person.Ausgetreten = true;
                        }
                    }

                    // When column 1 gave no name, the first non-empty value of Adresse1, Abteilung
                    // and Personalnummer is used with a #### prefix. For example, an empty
                    // Adresse1 and Abteilung "Lager" give "####Lager". If all three are empty,
                    // Name1 stays empty.
                    if (string.IsNullOrEmpty(person.Adresse.Name1))
                    {
                        if (!string.IsNullOrEmpty(person.Adresse.Adresse1))
                        {
                            person.Adresse.Name1 = "####" + person.Adresse.Adresse1;
                        }
                        else if (!string.IsNullOrEmpty(person.Abteilung))
                        {
                            person.Adresse.Name1 = "####" + person.Abteilung;
                        }
                        else if (!string.IsNullOrEmpty(person.Personalnummer))
                        {
                            person.Adresse.Name1 = "####" + person.Personalnummer;
                        }
                    }
                    retval.Add(person);

                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. The caller sees null, and
                // StartImportBigKey then stops before any later table is read.
                myNachrichten.Add("Catched exception " + ex.Message);
                return null;
            }
            return retval;
        }


        /// <summary>
        /// Reads BEREICH.DBF into KeySchluesselkasten objects, one per record, with column 0
        /// feeding SyncId and column 1 feeding Bezeichnung. The folder check, logging and
        /// null-on-exception behaviour are the same as in GetTraeger.
        /// </summary>
        public KeySchluesselkastenCollection GetBereich(string syncstart)
        {
            KeySchluesselkastenCollection retval = new KeySchluesselkastenCollection();
            myNachrichten.Add("$$$$$");

            if (string.IsNullOrEmpty(Folder))
            {
                myNachrichten.Add("No folder has been selected");
                return null;
            }


            Dbf db = new Dbf(Encoding.Default);
            myNachrichten.Add("Opening Database for Bereich");
            try
            {
                db.Read(Path.Combine(Folder, BEREICHDATEN));


                myNachrichten.Add("Reading Bereich datasets");
                myNachrichten.Add("Found " + db.Records.Count.ToString() + " datasets");
                foreach (DbfRecord record in db.Records)
                {
                    // Id and barcode are generated before any column is read, so a record whose
                    // columns are all null still yields a box.
                    KeySchluesselkasten box = new KeySchluesselkasten() { Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schluesselkasten) };

                    if (record[0] != null)
                    {
                        box.SyncId = syncstart + record[0].ToString();
                    }
                    if (record[1] != null)
                    {
                        box.Bezeichnung = record[1].ToString();
                    }
                    if (record[2] != null)
                    {
                        DateTime created;
                        if (DateTime.TryParse(record[1].ToString(), out created))
                        {
                            box.DateCreated = created;
                        }
                        else
                        {
                            box.DateCreated = DateTime.Now;
                        }
                    }
                    // Column 2 supplies DateCreated when it parses; a present but unparsable value
                    // gives DateTime.Now.
                    if (record[2] != null)
                    {
                        DateTime created;
                        if (DateTime.TryParse(record[2].ToString(), out created))
                        {
                            box.DateCreated = created;
                        }
                        else
                        {
                            box.DateCreated = DateTime.Now;
                        }
                    }

                    // A box without Bezeichnung gets a fresh Guid string as its name, so
                    // Bezeichnung is never empty in the returned collection.
                    if (string.IsNullOrEmpty(box.Bezeichnung))
                    {
                        box.Bezeichnung = System.Guid.NewGuid().ToString();
                    }

                    retval.Add(box);

                }
            }
            catch (Exception ex)
            {
                myNachrichten.Add("Catched exception " + ex.Message);
                return null;
            }
            return retval;
        }

        /// <summary>
        /// Reads SCHLIESS.DBF into KeySchluesselBigKey wrappers. Each wrapper holds a new
        /// KeySchluessel plus the counters Total, Ausgegeben, Verloren, Defekt and Anlage and the
        /// Angelegt date. StartImportBigKey uses these values to rebuild the key's stock, history
        /// and journal.
        /// </summary>
        public KeySchluesselBigKeyCollection GetSchliessung(string syncstart)
        {
            KeySchluesselBigKeyCollection retval = new KeySchluesselBigKeyCollection();
            myNachrichten.Add("$$$$$");

            if (string.IsNullOrEmpty(Folder))
            {
                myNachrichten.Add("No folder has been selected");
                return null;
            }

            Dbf db = new Dbf(Encoding.Default);
            myNachrichten.Add("Opening Database for Schliessung");
            try
            {
                db.Read(Path.Combine(Folder, SCHLIESSUNGDATEN));


                myNachrichten.Add("Reading SCHLIESS datasets");
                myNachrichten.Add("Found " + db.Records.Count.ToString() + " datasets");
                foreach (DbfRecord record in db.Records)
                {
                    // Every key starts with Suffix "1", Leihfrist 31, Ausleihbar true and Bestand
                    // 0, plus a new Id and key barcode. Bestand is replaced by Total further down.
                    KeySchluessel key = new KeySchluessel() { Suffix = "1", Leihfrist = 31, Ausleihbar = true, Bestand = 0 };
                    key.Id = Guid.NewGuid().ToString();
                    key.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schluessel);
                    KeySchluesselBigKey kenn = new KeySchluesselBigKey(key); ;


                    // Columns: 0 source id for SyncId, 5 Bezeichnung, 3 Nummer, 4 Praegung.
                    if (record[0] != null)
                    {
                        kenn.Schluessel.SyncId = syncstart + record[0].ToString();
                    }
                    if (record[5] != null)
                    {
                        kenn.Schluessel.Bezeichnung = record[5].ToString();
                    }
                    if (record[3] != null)
                    {
                        kenn.Schluessel.Nummer = record[3].ToString();
                    }
                    if (record[4] != null)
                    {
                        kenn.Schluessel.Praegung = record[4].ToString();
                    }
                    // Counter columns are 10 Total, 11 Ausgegeben, 13 Verloren, 14 Defekt and 37
                    // Anlage, each parsed with int.TryParse. A present but unparsable value sets
                    // the counter to 0; a null column leaves the value KeySchluesselBigKey starts
                    // with.
                    if (record[10] != null)
                    {
                        int ta;
                        if (int.TryParse(record[10].ToString(), out ta))
                        {
                            kenn.Total = ta;
                        }
                        else
                        {
                            kenn.Total = 0;
                        
                        }
                    }
                    if (record[11] != null)
                    {
                        int ta;
                        if (int.TryParse(record[11].ToString(), out ta))
                        {
                            kenn.Ausgegeben = ta;
                        }
                        else
                        {
                            kenn.Ausgegeben = 0;

                        }
                    }
                    if (record[13] != null)
                    {
                        int ta;
                        if (int.TryParse(record[13].ToString(), out ta))
                        {
                            kenn.Verloren = ta;
                        }
                        else
                        {
                            kenn.Verloren = 0;

                        }
                    }
                    if (record[14] != null)
                    {
                        int ta;
                        if (int.TryParse(record[14].ToString(), out ta))
                        {
                            kenn.Defekt = ta;
                        }
                        else
                        {
                            kenn.Defekt = 0;

                        }
                    }
                    if (record[37] != null)
                    {
                        int ta;
                        if (int.TryParse(record[37].ToString(), out ta))
                        {
                            kenn.Anlage = ta;
                        }
                        else
                        {
                            kenn.Anlage = 0;

                        }
                    }
                    // Bestand starts as the full Total. StartImportBigKey later subtracts
                    // Ausgegeben, Verloren and Defekt from it one step at a time.
                    kenn.Schluessel.Bestand = kenn.Total;


                    // Column 33 sets both DateCreated and Angelegt, falling back to DateTime.Now
                    // when it does not parse. Column 34 then overwrites only DateCreated, so
                    // Angelegt comes from column 33 alone.
                    if (record[33] != null)
                    {
                        DateTime created;
                        if (DateTime.TryParse(record[33].ToString(), out created))
                        {
                            kenn.Schluessel.DateCreated = created;
                            kenn.Angelegt = created;
                        }
                        else
                        {
                            kenn.Schluessel.DateCreated = DateTime.Now;
                            kenn.Angelegt = DateTime.Now;
                        }
                    }
                    if (record[34] != null)
                    {
                        DateTime created;
                        if (DateTime.TryParse(record[34].ToString(), out created))
                        {
                            kenn.Schluessel.DateCreated = created;
                        }
                        else
                        {
                            kenn.Schluessel.DateCreated = DateTime.Now;
                        }
                    }

                    // Bezeichnung and Nummer fill each other with a #### prefix. With Bezeichnung
                    // empty and Nummer "A1", only Bezeichnung changes, to "####A1". With both
                    // empty and Praegung "X", Bezeichnung becomes "####X" first; the next block
                    // then sets Nummer to "########X", because Bezeichnung is no longer empty.
                    if(string.IsNullOrEmpty(kenn.Schluessel.Bezeichnung))
                    {
                        if(!string.IsNullOrEmpty(kenn.Schluessel.Nummer))
                        {
                            kenn.Schluessel.Bezeichnung = "####" + kenn.Schluessel.Nummer;
                        }
                        else if (!string.IsNullOrEmpty(kenn.Schluessel.Praegung))
                        {
                            kenn.Schluessel.Bezeichnung = "####" + kenn.Schluessel.Praegung;
                        }
                    }
                    if (string.IsNullOrEmpty(kenn.Schluessel.Nummer))
                    {
                        if (!string.IsNullOrEmpty(kenn.Schluessel.Bezeichnung))
                        {
                            kenn.Schluessel.Nummer = "####" + kenn.Schluessel.Bezeichnung;
                        }
                        else if (!string.IsNullOrEmpty(kenn.Schluessel.Praegung))
                        {
                            kenn.Schluessel.Nummer = "####" + kenn.Schluessel.Praegung;
                        }
                    }
                    retval.Add(kenn);

                }
            }
            catch (Exception ex)
            {
                myNachrichten.Add("Catched exception " + ex.Message);
                return null;
            }
            return retval;
        }

        /// <summary>
        /// Reads POSITION.DBF into KeyZylinder objects. Every record becomes one cylinder with
        /// Ausleihbar true and Bestand starting at 0.
        /// </summary>
        public KeyZylinderCollection GetZylinder(string syncstart)
        {
            KeyZylinderCollection retval = new KeyZylinderCollection();

            myNachrichten.Add("$$$$$");

            if (string.IsNullOrEmpty(Folder))
            {
                myNachrichten.Add("No folder has been selected");
                return null;
            }


            Dbf db = new Dbf(Encoding.Default);
            myNachrichten.Add("Opening Database for Cylinder");
            try
            {
                db.Read(Path.Combine(Folder, ZYLINDERDATEN));


                myNachrichten.Add("Reading POSITION datasets");
                myNachrichten.Add("Found " + db.Records.Count.ToString() + " datasets");
                foreach (DbfRecord record in db.Records)
                {
                    KeyZylinder zyl = new KeyZylinder() {Ausleihbar = true, Bestand=0 };
                    zyl.Id = Guid.NewGuid().ToString();
                    zyl.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Zylinder);

                    // Columns: 0 source id, 5 Bezeichnung, 8 Typ, 9 Faerbung, 15 Bemerkung, 6
                    // Standort Name1, 2 Besonderheiten.
                    if (record[0] != null)
                    {
                        zyl.SyncId = syncstart + record[0].ToString();
                    }
                    if (record[5] != null)
                    {
                        zyl.Bezeichnung = record[5].ToString();
                    }
                    if (record[8] != null)
                    {
                        zyl.Typ = record[8].ToString();
                    }
                    if (record[9] != null)
                    {
                        zyl.Faerbung = record[9].ToString();
                    }
                    if (record[15] != null)
                    {
                            zyl.Bemerkung = record[15].ToString();
                        
                    }
                    if (record[6] != null)
                    {
                        zyl.Standort.Name1 = record[6].ToString();
                    }
                    if (record[2] != null)
                    {
                        zyl.Besonderheiten = record[2].ToString();
                    }
                    // Stock comes from column 7. A null column keeps 0, while a present but
                    // unparsable value sets -1, so the two cases can still be told apart after
                    // import.
                    if (record[7] != null)
                    {
                        int bestand;
                        if (int.TryParse(record[7].ToString(), out bestand))
                        {
                            zyl.Bestand = bestand;
                        }
                        else
                        {
                            zyl.Bestand = -1;

                        }
                    }
                    // Lengths from columns 10 and 11 are parsed with float.TryParse under the
                    // current culture, so the decimal separator in the file must match it.
                    // Unparsable values become 0.
                    if (record[10] != null)
                    {
                        float laenge;
                        if (float.TryParse(record[10].ToString(), out laenge))
                        {
                            zyl.Laenge1 = laenge;
                        }
                        else
                        {
                            zyl.Laenge1 = 0;

                        }
                    }
                    if (record[11] != null)
                    {
                        float laenge;
                        if (float.TryParse(record[11].ToString(), out laenge))
                        {
                            zyl.Laenge2 = laenge;
                        }
                        else
                        {
                            zyl.Laenge2 = 0;

                        }
                    }

                    // Column 16 sets DateCreated and a present column 17 replaces it. Either date
                    // becomes DateTime.Now when it does not parse.
                    if (record[16] != null)
                    {
                        DateTime created;
                        if (DateTime.TryParse(record[16].ToString(), out created))
                        {
                            zyl.DateCreated = created;
                        }
                        else
                        {
                            zyl.DateCreated = DateTime.Now;
                        }
                    }
                    if (record[17] != null)
                    {
                        DateTime created;
                        if (DateTime.TryParse(record[17].ToString(), out created))
                        {
                            zyl.DateCreated = created;
                        }
                        else
                        {
                            zyl.DateCreated = DateTime.Now;
                        }
                    }

                    // A missing Bezeichnung falls back to #### plus the Standort name, or else
                    // #### plus Faerbung. With both empty it stays empty.
                    if(string.IsNullOrEmpty(zyl.Bezeichnung))
                    {
                        if (!string.IsNullOrEmpty(zyl.Standort.Name1))
                        {
                            zyl.Bezeichnung = "####" + zyl.Standort.Name1;
                        }
                        else if (!string.IsNullOrEmpty(zyl.Faerbung))
                        {
                            zyl.Bezeichnung = "####" + zyl.Faerbung;
                        }
                    }

                    retval.Add(zyl);

                }
            }
            catch (Exception ex)
            {
                myNachrichten.Add("Catched exception " + ex.Message);
                return null;
            }
            return retval;
        }
        /// <summary>
        /// Builds one KeyTuer per POSITION record and uses column 0 for SyncId, as GetZylinder
        /// does. A door and the cylinder from the same row therefore share one SyncId, and
        /// GetZuordnungen relies on this to link them.
        /// </summary>
        public KeyTuerCollection GetTueren(string syncstart)
        {
            KeyTuerCollection retval = new KeyTuerCollection();

            myNachrichten.Add("$$$$$");

            if (string.IsNullOrEmpty(Folder))
            {
                myNachrichten.Add("No folder has been selected");
                return null;
            }


            Dbf db = new Dbf(Encoding.Default);
            myNachrichten.Add("Opening Database for Tueren");
            try
            {
                // Reads the same table as GetZylinder through a new Dbf instance.
                db.Read(Path.Combine(Folder, ZYLINDERDATEN));


                myNachrichten.Add("Reading POSITION datasets");
                myNachrichten.Add("Found " + db.Records.Count.ToString() + " datasets");
                foreach (DbfRecord record in db.Records)
                {
                    KeyTuer tuer = new KeyTuer(); ; ;
                    tuer.Id = Guid.NewGuid().ToString();
                    tuer.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Tuer);

                    if (record[0] != null)
                    {
                        tuer.SyncId = syncstart + record[0].ToString();
                    }
                    // Column 5 fills Kurzbezeichnung, and column 6 fills both Bezeichnung and the
                    // address Name1.
                    if (record[5] != null)
                    {
                        tuer.Kurzbezeichnung = record[5].ToString();
                    }
                    if (record[6] != null)
                    {
                        tuer.Bezeichnung = record[6].ToString();
                    }

                    if (record[15] != null)
                    {
                            tuer.Bemerkung = record[15].ToString();
                        
                    }
                    if (record[6] != null)
                    {
                        tuer.Adresse.Name1 = record[6].ToString();
                    }

                    if (record[16] != null)
                    {
                        DateTime created;
                        if (DateTime.TryParse(record[16].ToString(), out created))
                        {
                            tuer.DateCreated = created;
                        }
                        else
                        {
                            tuer.DateCreated = DateTime.Now;
                        }
                    }
                    if (record[17] != null)
                    {
                        DateTime created;
                        if (DateTime.TryParse(record[17].ToString(), out created))
                        {
                            tuer.DateCreated = created;
                        }
                        else
                        {
                            tuer.DateCreated = DateTime.Now;
                        }
                    }


                    // A missing Bezeichnung becomes #### plus Kurzbezeichnung, but only when
                    // Kurzbezeichnung is non-empty.
                    if(string.IsNullOrEmpty(tuer.Bezeichnung))
                    {
                        if(!string.IsNullOrEmpty(tuer.Kurzbezeichnung))
                        {
                            tuer.Bezeichnung = "####"+tuer.Kurzbezeichnung;
                        }
                    }
                    retval.Add(tuer);

                }
            }
            catch (Exception ex)
            {
                myNachrichten.Add("Catched exception " + ex.Message);
                return null;
            }
            return retval;
        }

        /// <summary>
        /// Collects KeySchliessanlage objects from column 25 of POSITION.DBF. Many cylinder rows
        /// can name the same value, and FindSchliessAnlage keeps only the first object per SyncId.
        /// </summary>
        public KeySchliessanlageCollection GetSchliessanlagen(string syncstart)
        {
            KeySchliessanlageCollection retval = new KeySchliessanlageCollection();

            myNachrichten.Add("$$$$$");

            if (string.IsNullOrEmpty(Folder))
            {
                myNachrichten.Add("No folder has been selected");
                return null;
            }


            Dbf db = new Dbf(Encoding.Default);
            myNachrichten.Add("Opening Database for Schliessanlage");
            try
            {
                db.Read(Path.Combine(Folder, ZYLINDERDATEN));


                myNachrichten.Add("Reading POSITION datasets");
                myNachrichten.Add("Found " + db.Records.Count.ToString() + " datasets");
                foreach (DbfRecord record in db.Records)
                {
                    KeySchliessanlage schl = new KeySchliessanlage(); ;
                    schl.Id = Guid.NewGuid().ToString();
                    schl.Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schliessanlage);


                    // Bezeichnung appends a new Guid to the column value, so each kept object gets
                    // a unique name. SyncId holds only the prefixed column value, which is what
                    // both passes of GetZuordnungen look up.
                    if (record[25] != null)
                    {
                        schl.SyncId = syncstart + record[25].ToString();
                        schl.Bezeichnung = record[25].ToString()+" "+Guid.NewGuid().ToString();
                    }

                        // Id and barcode are generated for every record before the duplicate
                        // check, and duplicates are simply dropped. For example, 40 rows carrying
                        // 3 distinct values in column 25 yield 3 objects.
                        if(!FindSchliessAnlage(schl,retval))
                        {
                            retval.Add(schl);
                        }

                }
            }
            catch (Exception ex)
            {
                myNachrichten.Add("Catched exception " + ex.Message);
                return null;
            }
            return retval;
        }

        /// <summary>
        /// Derives link records once the entities are in the database. Pass one walks POSITION.DBF
        /// and, for each row, resolves the cylinder, key, box, door and locking system through the
        /// Datenbank lookups by SyncId. Pass two walks SCHLIESS.DBF and links keys to locking
        /// systems. An exception in either pass discards every link and returns null.
        /// </summary>
        public KeyZuordnungCollection GetZuordnungen(string syncstart)
        {
            KeyZuordnungCollection retval = new KeyZuordnungCollection();
            myNachrichten.Add("$$$$$");

            if (string.IsNullOrEmpty(Folder))
            {
                myNachrichten.Add("No folder has been selected");
                return null;
            }

            // The folder's tables are read here, but the entities themselves come from the
            // database, so they must already have been written with the same syncstart.
            Dbf db = new Dbf(Encoding.Default);
            myNachrichten.Add("Opening Database for Cylinder");
            try
            {
                db.Read(Path.Combine(Folder, ZYLINDERDATEN));


                myNachrichten.Add("Reading POSITION datasets");
                myNachrichten.Add("Found " + db.Records.Count.ToString() + " datasets");
                foreach (DbfRecord record in db.Records)
                {
                    // All lookups are reset for each record, so a link is built only from entities
                    // found for that same row.
                    KeySchluesselCollection schluessel = null;
                    KeyZylinderCollection zylinder = null;
                    KeySchluesselkastenCollection schluesselkaesten = null;
                    KeyTuerCollection tueren = null;
                    KeySchliessanlageCollection schliessanlagen = null;

                    string zylindersyncid = string.Empty;
                    string schluesselsyncid = string.Empty;
                    string schluesselkastensyncid = string.Empty;

                    string tuerid = null;
                    string schliessanid = null;

                    KeyZylinder z = null;
                    KeySchluesselkasten k = null;
                    KeySchluessel s = null;
                    KeyTuer tuer = null;
                    KeySchliessanlage schlie = null;

                    // Column 0 resolves both the cylinder and the door, because GetZylinder and
                    // GetTueren gave them the same SyncId. Column 2 names the key, column 3 the
                    // box and column 25 the locking system.
                    if(record[0] != null)
                    {
                        zylindersyncid = syncstart + record[0].ToString();
                        zylinder = DatenbankKeyZylinder.ZylinderMitSyncid(zylindersyncid);
                        tuerid = syncstart + record[0].ToString();
                        tueren = DatenbankKeyTuer.TuerMitSyncid(zylindersyncid);
                    }
                    if(record[2] != null)
                    {
                        schluesselsyncid = syncstart + record[2].ToString();
                        schluessel = DatenbankKeySchluessel.SchluesselMitSyncid(schluesselsyncid);
                    }
                    if (record[3] != null)
                    {
                        schluesselkastensyncid = syncstart + record[3].ToString();
                        schluesselkaesten = DatenbankKeySchluesselkasten.SchluesselkastenMitSyncid(schluesselkastensyncid);
                    }
                    if(record[25] != null)
                    {
                        schliessanid = syncstart + record[25].ToString();
                        schliessanlagen = DatenbankKeySchliessanlage.SchliessanlageMitSyncid(schliessanid);
                    }

                    // A null lookup result is logged with the id that was searched; an empty
                    // collection is silent. In both cases the entity variable stays null and every
                    // link that needs it is skipped. If several entities share a SyncId, only the
                    // first is used.
                    if (zylinder == null)
                    {
                        myNachrichten.Add("Keinen Zylinder für syncid "+  zylindersyncid);
                    }
                    else if (zylinder.Any())
                    {
                        KeyZylinder temp = zylinder.FirstOrDefault();
                        if(temp != null)
                        {
                            z = temp;
                        }
                        else
                        {
                            myNachrichten.Add("Fehler in Datensatz Zylinder");
                        }
                    }

                    if (schluessel == null)
                    {
                        myNachrichten.Add("Keinen Schlüssel für syncid " + schluesselsyncid);
                    }
                    else if (schluessel.Any())
                    {
                        KeySchluessel temp = schluessel.FirstOrDefault();
                        if (temp != null)
                        {
                            s = temp;
                        }
                        else
                        {
                            myNachrichten.Add("Fehler in Datensatz Schlüssel");
                        }
                    }

                    if (schluesselkaesten == null)
                    {
                        myNachrichten.Add("Keine Anlage für syncid " + schluesselkastensyncid);
                    }
                    else if (schluesselkaesten.Any())
                    {
                        KeySchluesselkasten temp = schluesselkaesten.FirstOrDefault();
                        if (temp != null)
                        {
                            k = temp;
                        }
                        else
                        {
                            myNachrichten.Add("Fehler in Datensatz Anlage");
                        }
                    }

                    if (tueren == null)
                    {
                        myNachrichten.Add("Keine Tuer für syncid " + tuerid);
                    }
                    else if (tueren.Any())
                    {
                        KeyTuer temp = tueren.FirstOrDefault();
                        if (temp != null)
                        {
                            tuer = temp;
                        }
                        else
                        {
                            myNachrichten.Add("Fehler in Datensatz Tuer");
                        }
                    }

                    if (schliessanlagen == null)
                    {
                        myNachrichten.Add("Keine Schliessanlage für syncid " + schliessanid);
                    }
                    else if (schliessanlagen.Any())
                    {
                        KeySchliessanlage temp = schliessanlagen.FirstOrDefault();
                        if (temp != null)
                        {
                            schlie = temp;
                        }
                        else
                        {
                            myNachrichten.Add("Fehler in Datensatz Schliessanlage");
                        }
                    }

                    // Each pair of found entities yields at most one KeyZuordnung per KeyMatrix
                    // type. FindDataset skips a link already collected with the same ends and
                    // type, so repeated rows do not duplicate it. In this link the key is
                    // RechterWert and the box is LinkerWert.
                    if ((s != null) && (k != null))
                    {
                        KeyZuordnung zuord = new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = s.Id, LinkerWert = k.Id, Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schluesselkasten) };
                        if (!FindDataset(zuord, retval))
                        {
                            retval.Add(zuord);
                        }
                    }
                    // In the cylinder-door link, the cylinder is RechterWert and the door is
                    // LinkerWert.
                    if ((z != null) && (tuer != null))
                    {
                        KeyZuordnung zuord = new KeyZuordnung(KeyMatrix.ZylinderTuer) { RechterWert = z.Id, LinkerWert = tuer.Id, Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schluesselkasten) };
                        if (!FindDataset(zuord, retval))
                        {
                            retval.Add(zuord);
                        }
                    }
                    // In the cylinder-locking system link, the cylinder is RechterWert and the
                    // locking system is LinkerWert.
                    if ((z != null) && (schlie != null))
                    {
                        KeyZuordnung zuord = new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = z.Id, LinkerWert = schlie.Id, Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schluesselkasten) };
                        if (!FindDataset(zuord, retval))
                        {
                            retval.Add(zuord);
                        }

                    }
                    // The Schliessplan link puts the key on the right and the cylinder on the
                    // left, the reverse of the cylinder links above. Code reading this matrix must
                    // not assume the cylinder is always RechterWert.
                    if ((z != null) && (s != null))
                    {
                        KeyZuordnung zuord = new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = s.Id, LinkerWert = z.Id, Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schluesselkasten) };
                        if (!FindDataset(zuord, retval))
                        {
                            retval.Add(zuord);
                        }
                    }





                }
            }
            catch (Exception ex)
            {
                myNachrichten.Add("Catched exception " + ex.Message);
                return null;
            }

            // The second pass reuses the same Dbf instance, reads SCHLIESS.DBF into it and then
            // walks its records.
            myNachrichten.Add("Opening Database for Schluessel");
            try
            {
                // Links from the first pass stay in retval, so the duplicate check below also sees
                // them.
                db.Read(Path.Combine(Folder, SCHLIESSUNGDATEN));


                myNachrichten.Add("Reading Schliess datasets");
                myNachrichten.Add("Found " + db.Records.Count.ToString() + " datasets");
                foreach (DbfRecord record in db.Records)
                {
                    KeySchluesselCollection schluessel = null;
                    KeySchliessanlageCollection schliessanlagen = null;

                    string schluesselsyncid = string.Empty;
                    string schliessanid = null;

                    KeySchluessel s = null;
                    KeySchliessanlage schlie = null;



                    // In SCHLIESS, column 36 names the locking system and column 0 the key. A link
                    // forms only when the prefixed value of column 36 equals a SyncId that
                    // GetSchliessanlagen built from column 25 of POSITION.
                    if (record[36] != null)
                    {
                        schliessanid = syncstart + record[36].ToString();
                        schliessanlagen = DatenbankKeySchliessanlage.SchliessanlageMitSyncid(schliessanid);
                    }
                    if (record[0] != null)
                    {
                        schluesselsyncid = syncstart + record[0].ToString();
                        schluessel = DatenbankKeySchluessel.SchluesselMitSyncid(schluesselsyncid);
                    }

                    if (schluessel == null)
                    {
                        myNachrichten.Add("Keinen Schlüssel für syncid " + schluesselsyncid);
                    }
                    else if (schluessel.Any())
                    {
                        KeySchluessel temp = schluessel.FirstOrDefault();
                        if (temp != null)
                        {
                            s = temp;
                        }
                        else
                        {
                            myNachrichten.Add("Fehler in Datensatz Schlüssel");
                        }
                    }

                    if (schliessanlagen == null)
                    {
                        myNachrichten.Add("Keine Schliessanlage für syncid " + schliessanid);
                    }
                    else if (schliessanlagen.Any())
                    {
                        KeySchliessanlage temp = schliessanlagen.FirstOrDefault();
                        if (temp != null)
                        {
                            schlie = temp;
                        }
                        else
                        {
                            myNachrichten.Add("Fehler in Datensatz Schliessanlage");
                        }
                    }

                    // In the key-locking system link, the key is RechterWert and the locking
                    // system is LinkerWert.
                    if ((s != null) && (schlie != null))
                    {
                        KeyZuordnung zuord = new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = s.Id, LinkerWert = schlie.Id, Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Schluesselkasten) };
                        if (!FindDataset(zuord, retval))
                        {
                            retval.Add(zuord);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                myNachrichten.Add("Catched exception " + ex.Message);
                return null;
            }




            return retval;
        }

        /// <summary>
        /// Linear search for a link with equal LinkerWert, RechterWert and Zuordnung; the string
        /// ids compare by value. It runs once per candidate link, so collecting n links costs on
        /// the order of n squared comparisons. A null collection counts as not found.
        /// </summary>
        private bool FindDataset(KeyZuordnung zuord, KeyZuordnungCollection coll)
        {
            if (coll == null)
            {
                return false;
            }

            bool found = false;

            foreach (KeyZuordnung test in coll)
            {
                if ((test.LinkerWert == zuord.LinkerWert) && (test.RechterWert == zuord.RechterWert) && (test.Zuordnung == zuord.Zuordnung))
                {
                    found = true;
                    break;
                }
            }

            return found;
        }

        /// <summary>
        /// Compares SyncId only. Bezeichnung, Id and barcode differ for every new object even when
        /// the source value is the same, so they cannot be used to detect duplicates.
        /// </summary>
        private bool FindSchliessAnlage(KeySchliessanlage anlage, KeySchliessanlageCollection coll)
        {
            if (coll == null)
            {
                return false;
            }

            bool found = false;

            foreach (KeySchliessanlage test in coll)
            {
                if(test.SyncId == anlage.SyncId)
                {
                    found = true;
                    break;
                }
            }

            return found;
        }

        /// <summary>
        /// Reads KEYLIST.DBF and builds one key loan for each record whose person, key and issue
        /// date can all be resolved. Key and person are looked up in the database, so
        /// StartImportBigKey calls this only after writing them. Records that fail are logged and
        /// left out of the result.
        /// </summary>
        public KeyEntleiheCollection CreateEntleihen(string syncstart)
        {

            KeyEntleiheCollection retval = new KeyEntleiheCollection();


            if (string.IsNullOrEmpty(Folder))
            {
                myNachrichten.Add("No folder has been selected");
                return null;
            }


            Dbf db = new Dbf(Encoding.Default);
            myNachrichten.Add("Opening Database for Keylist");
            try
            {
                db.Read(Path.Combine(Folder, ENTLEIHDATEN));


                myNachrichten.Add("Reading KEYLIST datasets");
                myNachrichten.Add("Found " + db.Records.Count.ToString() + " datasets");
                foreach (DbfRecord record in db.Records)
                {
                    KeyPersonCollection traeger = null;
                    KeySchluesselCollection schluessel = null;

                    // DateTime.MinValue marks a date that was either missing or unparsable; the
                    // checks below treat both cases the same way.
                    DateTime ausleih = DateTime.MinValue;
                    DateTime rueck = DateTime.MinValue;


                    string schluesselsyncid = null;
                    string traegersyncid = null;

                    // Column 0 of each record is logged first, so the messages that follow can be
                    // tied to that source record.
                    myNachrichten.Add("Lese Datensatz mit ID "+record[0].ToString()+" ein");
                    KeyEntleihe entlei = new KeyEntleihe(AusleihTyp.Schluessel) { Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.SchluesselEntleihe), Anzahl = 1, Dauerleihe = false };

                    // Column 1 is the key's source id and column 2 the person's. Each is prefixed
                    // with syncstart to match the SyncId that GetSchliessung and GetTraeger built
                    // in the same run.
                    if (record[1] != null)
                    {
                        schluesselsyncid = syncstart + record[1].ToString();
                        schluessel = DatenbankKeySchluessel.SchluesselMitSyncid(schluesselsyncid);
                    }
                    if (record[2] != null)
                    {
                        traegersyncid = syncstart + record[2].ToString();
                        traeger = DatenbankKeyPerson.PersonMitSyncid(traegersyncid);
                    }
                    // Column 6 is the issue date and column 7 the return date.
                    if (record[6] != null)
                    {
                        DateTime tempdate;
                        if (DateTime.TryParse(record[6].ToString(), out tempdate))
                        {
                            ausleih = tempdate;
                        }
                        else
                        {
                            ausleih = DateTime.MinValue;
                        }
                    }

                    if (record[7] != null)
                    {
                        DateTime tempdate;
                        if (DateTime.TryParse(record[7].ToString(), out tempdate))
                        {
                            rueck = tempdate;
                        }
                        else
                        {
                            rueck = DateTime.MinValue;
                        }
                    }


                    // gefunden starts false and becomes true for any reason to skip the record: no
                    // person, no key, or no issue date. All three checks always run, so one record
                    // can log up to three messages.
                    bool gefunden = false;
                    if(traeger == null || !traeger.Any())
                    {
                        myNachrichten.Add("Keine Person mit ID " + traegersyncid + "gefunden");
                        gefunden = true;
                    }
                    if(schluessel == null || !schluessel.Any())
                    {
                        myNachrichten.Add("Keinen Schlüssel mit ID " + schluesselsyncid + "gefunden");
                        gefunden = true;
                    }
                    if(ausleih == DateTime.MinValue)
                    {
                        myNachrichten.Add("Kein gültiges Ausgabedatum gefunden");
                        gefunden = true;
                    }

                    // A missing return date does not skip the record; it marks the loan as
                    // Dauerleihe. For example, an issue date with an empty column 7 gives a
                    // permanent loan whose RueckgabeDatum stays DateTime.MinValue.
                    if (rueck == DateTime.MinValue)
                    {
                        myNachrichten.Add("Kein gültiges Rückgabedatum gefunden, lege Dauerleihe fest");
                        entlei.Dauerleihe = true;
                    }

                    // This block is reached only when the person and key collections are both
                    // non-empty. The first element of each supplies the Id that the loan stores.
                    if (!gefunden)
                    {

                        entlei.AusleihDatum = ausleih;
                        entlei.RueckgabeDatum = rueck;

                        if (rueck == DateTime.MinValue)
                        {
                            entlei.Dauerleihe = true;
                        }

                        if (schluessel.Any())
                        {
                            KeySchluessel temp = schluessel.FirstOrDefault();
                            if (temp != null)
                            {
                                entlei.AusgeliehenerArtikel = temp.Id;
                            }
                            else
                            {
                                gefunden = true;
                                myNachrichten.Add("Fehler in Datensatz Schlüssel");
                            }

                        }

                        if (traeger.Any())
                        {
                            KeyPerson temp = traeger.FirstOrDefault();
                            if (temp != null)
                            {
                                entlei.AusgeliehenAn = temp.Id;
                            }
                            else
                            {
                                gefunden = true;
                                myNachrichten.Add("Fehler in Datensatz Person");
                            }

                        }
                    }

                    // A null first element found above also sets gefunden, so such a record is
                    // still dropped here.
                    if(!gefunden)
                    {
                        retval.Add(entlei);
                    }


                }
            }
            catch (Exception ex)
            {
                myNachrichten.Add("Catched exception " + ex.Message);
                return null;
            }

            return retval;
        }

        /// <summary>
        /// Writes one key state and records a history entry from alt to schluessel, where alt is
        /// null for a new key. create is passed on to SchreibeSchluessel: true for the first write,
        /// false for the later stock changes. Failures are only logged, so the caller always
        /// continues.
        /// </summary>
        public void Schluessel_eintragen(KeySchluessel alt, KeySchluessel schluessel, KeyEintragstyp eintrag, bool create)
        {

            myNachrichten.Add("Writing key data for " + schluessel.Nummer);
            DatenbankKeySchluessel.SchreibeSchluessel(schluessel, create);


            // LastError is read straight after the write, and a non-zero FehlerCode is reported
            // together with its text.
            KeyErrorEventArg fehler = DatenbankKeySchluessel.LastError;
            if (fehler.FehlerCode != 0)
            {
                myNachrichten.Add("Error during writing Key" + fehler.FehlerText);
            }
            // Reading the key back by Id logs a missing row even when no error code was set.
            if (DatenbankKeySchluessel.LeseSchluessel(schluessel.Id) == null)
            {
                myNachrichten.Add("Cannot find dataset for " + schluessel.Praegung + " Syncid " + schluessel.SyncId);
            }

            if (!DatenbankHistorieHelper.ErstelleHistorie(alt, schluessel, eintrag))
            {
                myNachrichten.Add("Cannot create history for " + schluessel.Id);
            }
        }

        /// <summary>
        /// Runs the whole import in a fixed order: persons, boxes, keys with stock and journal,
        /// cylinders, doors, locking systems, loans and returns, then links. Each phase reads its
        /// table and writes the result before the next starts, because CreateEntleihen and
        /// GetZuordnungen find entities in the database by SyncId. A null from any read step ends
        /// the method, and data written by earlier phases stays in the database.
        /// </summary>
        public void StartImportBigKey()
        {

            myNachrichten.Add("$$$$$");
            myNachrichten.Add("Starting Import form Bigkey project");
            // One token is used for the whole run. Every SyncId built below starts with it, so the
            // lookups in later phases match records created by this run.
            string syncstart = KeyBarcodeHelper.GenerateSyncToken();

            KeyPersonCollection traeger = GetTraeger(syncstart);

            if (traeger == null)
            {
                return;
            }
            myNachrichten.Add("$$$$$");


            // Each person is written as new with create true, checked through LastError and a
            // read-back by Id, and given a NeuAnlage history entry with no previous state.
            foreach (KeyPerson t in traeger)
            {
                myNachrichten.Add("Writing personal data for " + t.AnredeName);
                DatenbankKeyPerson.SchreibePerson(t, true);
                KeyErrorEventArg fehler = DatenbankKeyPerson.LastError;
                if (fehler.FehlerCode != 0)
                {
                    myNachrichten.Add("Error during writing Traeger" + fehler.FehlerText);
                }
                if (DatenbankKeyPerson.LesePerson(t.Id) == null)
                {
                    myNachrichten.Add("Cannot find dataset for " + t.Adresse.Name1 + " Syncid " + t.SyncId);
                }

                if (!DatenbankHistorieHelper.ErstelleHistorie(null, t, KeyEintragstyp.EintragstypNeuAnlage))
                {
                    myNachrichten.Add("Cannot create history for " + t.Id);
                }
            }



            KeySchluesselkastenCollection bereich = GetBereich(syncstart);
            if (bereich == null)
            {
                return;
            }

            myNachrichten.Add("$$$$$");


            foreach (KeySchluesselkasten b in bereich)
            {
                myNachrichten.Add("Writing key box data for " + b.Bezeichnung);
                DatenbankKeySchluesselkasten.SchreibeSchluesselkasten(b, true);
                KeyErrorEventArg fehler = DatenbankKeySchluesselkasten.LastError;
                if (fehler.FehlerCode != 0)
                {
                    myNachrichten.Add("Error during writing Schluesselkasten" + fehler.FehlerText);
                }
                if (DatenbankKeySchluesselkasten.LeseSchluesselkasten(b.Id) == null)
                {
                    myNachrichten.Add("Cannot find dataset for " + b.Bezeichnung + " Syncid " + b.SyncId);
                }

                if (!DatenbankHistorieHelper.ErstelleHistorie(null, b, KeyEintragstyp.EintragstypNeuAnlage))
                {
                    myNachrichten.Add("Cannot create history for " + b.Id);
                }
            }


            // Keys are read only after persons and boxes have been written, so a null result here
            // ends the import with those two tables already stored.
            KeySchluesselBigKeyCollection schliessung = GetSchliessung(syncstart);
            if (schliessung == null)
            {
                return;
            }

            myNachrichten.Add("$$$$$");

            // Stock is booked one step at a time so each change gets its own history entry.
            // Example: Total 10, Ausgegeben 3, Verloren 1, Defekt 2. The key is created with
            // Bestand 10 and a journal entry of 10, then written with 7 as Rueckgabe, 6 after
            // Verloren and 4 after Defekt, with journal entries of 1 and 2.
            foreach (KeySchluesselBigKey s in schliessung)
            {

                Schluessel_eintragen(null, s.Schluessel, KeyEintragstyp.EintragstypNeuAnlage, true);

                // The opening journal entry uses the full Bestand and the Angelegt date from
                // column 33, not the import time.
                KeyJournal neu = DatenbankKeyJournal.ConvertToJournal(s.Schluessel, s.Schluessel.Bestand, null, KeyJournalTyp.AusBigkey, s.Angelegt);
                if (neu != null)
                {
                    DatenbankKeyJournal.SchreibeKeyJournal(neu, true);
                }

                // Verloren and Defekt are also stored as external data keyed by the key Id, with
                // the third counter set to 0.
                if(!DatenbankKeyExternalData.SchreibeExternalData(new KeyExternalData(s.Schluessel.Id,s.Verloren,s.Defekt,0), false))
                {
                    myNachrichten.Add("Fehler beim Anlegen der externen Daten für Schlüssel "+s.Schluessel.Nummer);
                }


                // vorher is taken from Copy before Bestand changes and passed as the previous
                // state of the history entry.
                KeySchluessel vorher = s.Schluessel.Copy();
                s.Schluessel.Bestand -= s.Ausgegeben;
                Schluessel_eintragen(vorher, s.Schluessel, KeyEintragstyp.EintragstypRueckgabe, false);

                // Loss and defect bookings run only for positive counters. Each one reduces
                // Bestand and adds a history entry and a journal entry for that count, dated
                // Angelegt.
                if (s.Verloren > 0)
                {
                    KeySchluessel vor = s.Schluessel.Copy();
                    s.Schluessel.Bestand -= s.Verloren;
                    Schluessel_eintragen(vor, s.Schluessel, KeyEintragstyp.EintragstypAbgangVerloren, false);

                    neu = DatenbankKeyJournal.ConvertToJournal(s.Schluessel, s.Verloren, null, KeyJournalTyp.Verloren, s.Angelegt);
                    if (neu != null)
                    {
                        DatenbankKeyJournal.SchreibeKeyJournal(neu, true);
                    }
                }
                if (s.Defekt > 0)
                {
                    KeySchluessel vor = s.Schluessel.Copy();
                    s.Schluessel.Bestand -= s.Defekt;
                    Schluessel_eintragen(vor, s.Schluessel, KeyEintragstyp.EintragstypAbgangDefekt, false);
                    neu = DatenbankKeyJournal.ConvertToJournal(s.Schluessel, s.Defekt, null, KeyJournalTyp.Defekt, s.Angelegt);
                    if (neu != null)
                    {
                        DatenbankKeyJournal.SchreibeKeyJournal(neu, true);
                    }
                }


            }


            // Cylinders, doors and locking systems follow the same pattern as persons: write as
            // new, check LastError, read back by Id, then add a NeuAnlage history entry.
            KeyZylinderCollection zylinder = GetZylinder(syncstart);
            if (zylinder == null)
            {
                return;
            }

            myNachrichten.Add("$$$$$");


            foreach (KeyZylinder z in zylinder)
            {
                myNachrichten.Add("Writing cylinder data for " + z.Bezeichnung);
                DatenbankKeyZylinder.SchreibeZylinder(z, true);
                KeyErrorEventArg fehler = DatenbankKeyZylinder.LastError;
                if (fehler.FehlerCode != 0)
                {
                    myNachrichten.Add("Error during writing Cylinder" + fehler.FehlerText);
                }
                if (DatenbankKeyZylinder.LeseZylinder(z.Id) == null)
                {
                    myNachrichten.Add("Cannot find dataset for " + z.Bezeichnung + " Syncid " + z.SyncId);
                }

                if (!DatenbankHistorieHelper.ErstelleHistorie(null, z, KeyEintragstyp.EintragstypNeuAnlage))
                {
                    myNachrichten.Add("Cannot create history for " + z.Id);
                }
            }

            // Doors are written without a separator line, and they must exist before
            // GetZuordnungen runs.
            KeyTuerCollection tueren = GetTueren(syncstart);
            if (tueren == null)
            {
                return;
            }

            foreach (KeyTuer z in tueren)
            {
                myNachrichten.Add("Writing tuer data for " + z.Bezeichnung);
                DatenbankKeyTuer.SchreibeTuer(z, true);
                KeyErrorEventArg fehler = DatenbankKeyTuer.LastError;
                if (fehler.FehlerCode != 0)
                {
                    myNachrichten.Add("Error during writing Tuer" + fehler.FehlerText);
                }
                if (DatenbankKeyTuer.LeseTuer(z.Id) == null)
                {
                    myNachrichten.Add("Cannot find dataset for " + z.Bezeichnung + " Syncid " + z.SyncId);
                }

                if (!DatenbankHistorieHelper.ErstelleHistorie(null, z, KeyEintragstyp.EintragstypNeuAnlage))
                {
                    myNachrichten.Add("Cannot create history for " + z.Id);
                }
            }

            // Locking systems are written before the link phase, which looks them up by SyncId.
            KeySchliessanlageCollection schliessanlagen = GetSchliessanlagen(syncstart);
            if (schliessanlagen == null)
            {
                return;
            }

            foreach (KeySchliessanlage z in schliessanlagen)
            {
                myNachrichten.Add("Writing schliessanlagen data for " + z.Bezeichnung);
                DatenbankKeySchliessanlage.SchreibeSchliessanlage(z, true);
                KeyErrorEventArg fehler = DatenbankKeySchliessanlage.LastError;
                if (fehler.FehlerCode != 0)
                {
                    myNachrichten.Add("Error during writing Schliessanlage" + fehler.FehlerText);
                }
                if (DatenbankKeySchliessanlage.LeseSchliessanlage(z.Id) == null)
                {
                    myNachrichten.Add("Cannot find dataset for " + z.Bezeichnung + " Syncid " + z.SyncId);
                }

                if (!DatenbankHistorieHelper.ErstelleHistorie(null, z, KeyEintragstyp.EintragstypNeuAnlage))
                {
                    myNachrichten.Add("Cannot create history for " + z.Id);
                }
            }

            


            // Loans are built only at this point, after keys and persons are in the database,
            // because CreateEntleihen resolves both by SyncId.
            KeyEntleiheCollection entleihen = CreateEntleihen(syncstart);
            if (entleihen == null)
            {
                return;
            }

            myNachrichten.Add("$$$$$");


            foreach (KeyEntleihe e in entleihen)
            {
                myNachrichten.Add("Writing entleihe data for " + e.Id);
                // A loan without a return date is written as an open Entleihe dated with its issue
                // date. A loan with a return date is not stored as a loan at all; it becomes a
                // KeyRueckgabe plus an Umbuchung journal entry dated at the return.
                if (e.RueckgabeDatum == DateTime.MinValue)
                {
                    DatenbankKeyEntleihe.SchreibeEntleihe(e, true, KeyJournalTyp.Entleihe, e.AusleihDatum);
                    KeyErrorEventArg fehler = DatenbankKeyEntleihe.LastError;
                    if (fehler.FehlerCode != 0)
                    {
                        myNachrichten.Add("Error during writing Entleihe" + fehler.FehlerText);
                    }
                    if (DatenbankKeyEntleihe.LeseEntleihe(e.Id) == null)
                    {
                        myNachrichten.Add("Cannot find dataset for " + e.Id);
                    }
                }
                else
                {
                    // Key and person are read back only for the journal entry. Failed reads are
                    // logged, and the return and journal entry are still attempted.
                    KeySchluessel key = DatenbankKeySchluessel.LeseSchluessel(e.AusgeliehenerArtikel);
                    if(key == null)
                    {
                        myNachrichten.Add("Cannot find Key dataset for " + e.Id);
                    }
                    
                    KeyPerson pers = DatenbankKeyPerson.LesePerson(e.AusgeliehenAn);
                    if(pers == null)
                    {
                        myNachrichten.Add("Cannot find Personen dataset for " + e.Id);
                    }
                    // The return copies Anzahl, both dates, the key Id and the person Id from the
                    // loan, and AusleihTyp is set to 1.
                    KeyRueckgabe rueck = new KeyRueckgabe() { Anzahl = e.Anzahl, AusleihDatum = e.AusleihDatum, AusleihTyp = 1, Bemerkung = "Rückgabe importiert aus Bigkey", BetroffenerArtikel = e.AusgeliehenerArtikel, RueckgabeDatum = e.RueckgabeDatum, RueckgabeVon = e.AusgeliehenAn };
                    // The barcode comes from DatenbankKeyRueckgabe, not from KeyBarcodeHelper as
                    // for the other records.
                    rueck.Barcode = DatenbankKeyRueckgabe.CreateUniqueBarcodeForSchluesselRueckgabe();

                    if (!DatenbankKeyRueckgabe.SchreibeRueckgabe(rueck, true))
                    {
                        myNachrichten.Add("Cannot write return dataset for " + e.Id);
                    }

                    KeyJournal jour = DatenbankKeyJournal.ConvertToJournal(key, e.Anzahl, pers, KeyJournalTyp.Umbuchung, e.RueckgabeDatum);
                    if (jour != null)
                    {
                        DatenbankKeyJournal.SchreibeKeyJournal(jour, true);
                    }
                }
            }

            // Links are built last because they need cylinders, keys, boxes, doors and locking
            // systems to be in the database already. A null result leaves all earlier data
            // written.
            KeyZuordnungCollection zuord = GetZuordnungen(syncstart);
            if (zuord == null)
            {
                return;
            }

            myNachrichten.Add("$$$$$");


            // Each link is written as new and then checked through LastError and a read-back by
            // Id. Unlike the entities, links get no history entry.
            foreach (KeyZuordnung z in zuord)
            {
                myNachrichten.Add("Writing relational data for " + z.Id);
                DatenbankKeyZuordnung.SchreibeZuordnung(z, true);
                KeyErrorEventArg fehler = DatenbankKeyZuordnung.LastError;
                if (fehler.FehlerCode != 0)
                {
                    myNachrichten.Add("Error during writing Zuordnung" + fehler.FehlerText);
                }
                if (DatenbankKeyZuordnung.LeseZuordnung(z.Id) == null)
                {
                    myNachrichten.Add("Cannot find dataset for " + z.Id);
                }
            }
        }

        #endregion
    }
}
