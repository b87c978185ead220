using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Texte;
using System;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;


namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    /// <summary>
    /// Exports all record groups into one ZIP archive and imports them back. Per-group record
    /// counts are carried in an XML summary entry, and differences are reported through ErrorFired
    /// instead of being thrown.
    /// </summary>
    public class DoSnapshot
    {
        /// <summary>
        /// The counts recorded in an archive. They are filled by CreateZipFile, and replaced on
        /// load by the summary entry read from the archive.
        /// </summary>
        public ExportCheckup ArchiveInfo { get; private set; }
        /// <summary>
        /// The counts actually processed per group during the last LoadZipFile. Set only for groups
        /// whose entries were found.
        /// </summary>
        public ExportCheckup InsertInfo { get; private set; }

        #region Progress

        #region Event

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);


        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };
        /// <summary>
        /// Forwards errors raised by data-layer objects, replacing their sender with this instance.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            this.ErrorFired(this, e);
        } //private void Daten_ErrorFired(object sender, KeyErrorEventArg e)

        #endregion Event

        #endregion Progress

        #region Konstruktion

        public DoSnapshot()
        {
            ArchiveInfo = new ExportCheckup();
        } //DoSnapshot()

        #endregion Konstruktion

        #region Create ZIP-Archive

        /// <summary>
        /// Export Zip-Datei
        /// </summary>
        /// <param name="fileName">Name der Datei</param>
        /// <returns></returns>
        public bool CreateZipFile(string fileName)
        {
            // A fresh summary, so counts from an earlier export or load are not carried into this
            // archive.
            ArchiveInfo = new ExportCheckup();
            try
            {
                // FileMode.Create overwrites an existing file of the same name.
                using (FileStream zipToOpen = new FileStream(fileName, FileMode.Create))
                {
                    // In Create mode a ZipArchive allows only one open entry at a time. Each
                    // Create step disposes its writer before the next step calls CreateEntry. The
                    // archive is completed when it is disposed, so a file from an interrupted run
                    // may be unreadable.
                    using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Create))
                    {
                        //--> ohne Copyright und Formvorlage
                        CreateBarcodes(archive);
                        CreateEntleihen(archive);
                        CreateHistorien(archive);
                        CreateLageplaene(archive);
                        CreateLageplanElemente(archive);
                        // The building, property, object and door groups are written only when
                        // this feature flag is set. On load, an entry that is absent is simply not
                        // processed, and its InsertInfo count is not set.
                        if (KeyMainVorgaben.HasObjektFeatures)
                        {
                            CreateAnlagen(archive);
                            CreateLiegenschaften(archive);
                            CreateObjekte(archive);
                            CreateTueren(archive);
                        } //if (KeyMainVorgaben.HasObjektFeatures)
                        CreatePersonen(archive);
                        CreateRueckgaben(archive);
                        CreateSchliessanlagen(archive);
                        CreateSchluessel(archive);
                        CreateSchluesselgruppen(archive);
                        CreateSchluesselkasten(archive);
                        CreateZuordnungen(archive);
                        CreateZylinder(archive);
                        CreateFiles(archive);

                        //--> informations (immer letzte Datei !!)
                        // bestätigt ausgeführt (Abschluss-Beweis)
                        this.CreateInfo(archive);
                    } //using
                } //using
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(0, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
                return false;
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(1, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                // Stream does not support seeking., The stream is closed and cannot be accessed.
                return false;
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(3, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
                return false;
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(4, ex.Message));
                //--> Message: The path is not of a legal form.
                return false;
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(5, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
                return false;
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(7, ex.Message));
                //--> Message: {0} 
                return false;
            }
            return true;
        } //public bool CreateZipFile(string fileName)


        private void CreateInfo(ZipArchive archive)
        {
            try
            {
                // The entry name "5600" must match the name LoadZipFile looks for, or the summary
                // is not read back.
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("5600", CompressionLevel.Optimal).Open()))
                {
                    // The serializer type is taken from the instance, so whatever ExportCheckup's
                    // XML shape is at run time is written. Load5600 reads it back as
                    // typeof(ExportCheckup).
                    XmlSerializer XmlSer = new XmlSerializer(this.ArchiveInfo.GetType());
                    XmlSer.Serialize(writetext, this.ArchiveInfo);
                    writetext.Flush();
                }
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(170, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(171, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                // Stream does not support seeking., The stream is closed and cannot be accessed.
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(173, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(174, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(175, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(177, ex.Message));
                //--> Message: {0} 
            }
        } //private void CreateInfo(ZipArchive archive)


        private void CreateAnlagen(ZipArchive archive)
        {
            try
            {
                // Each record group's entry name must be identical to the name tested in
                // LoadZipFile. Changing it on only one side makes that group silently skipped on
                // load.
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("c9885ad7-840d-49c4-9dd3-810bfb2d648b", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleAnlagenCsv export = new ExportAlleAnlagenCsv();
                    KeyAnlageCollection Dat = DatenbankKeyAnlage.ListeAllerAnlagen();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    // Any Fehlercode of 805306371 is not reported. In every other case a false
                    // result is reported, and the count check below still runs. The
                    // non-short-circuit & evaluates both operands, which has no side effect here.
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(19, export.Fehlercode.ToString()));
                    }
                    // The summary stores Anzahl, not DoneSets. When the two differ, the exception
                    // is thrown after this assignment, so the archived count is still Anzahl.
                    this.ArchiveInfo.AnzahlAnlagen = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlAnlagen)
                    {
                        // Reports a difference between the rows the exporter processed and the
                        // rows it counted. The entry has already been written at this point.
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlAnlagen, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(12, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Anlage
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(10, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(11, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                //--> .....Anlage
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(13, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(14, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(15, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(17, ex.Message));
                //--> Message: {0} 
            }
        } //private void CreateAnlagen(ZipArchive archive)


        private void CreateBarcodes(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("d4ca4e0a-9ad9-491d-b056-42893c1db33a", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleBarcodes export = new ExportAlleBarcodes();
                    DatenbankKeyBarcode datenbankBarcode = new DatenbankKeyBarcode();
                    // The barcode data object reports its own errors. They are forwarded here,
                    // with this instance as the sender.
                    datenbankBarcode.ErrorFired += Daten_ErrorFired;
                    KeyBarcodeCollection Dat = datenbankBarcode.ListeAllerBarcode();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(29, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlBarcodes = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlBarcodes)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlBarcodes, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(22, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Barcode
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(20, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(21, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                //--> .....Barcode
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(23, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(24, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(25, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(27, ex.Message));
                //--> Message: {0} 
            }
        }


        private void CreateEntleihen(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("da02bcd2-bffa-40ca-803d-9d32b85d94c2", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleEntleihen export = new ExportAlleEntleihen();
                    KeyEntleiheCollection Dat = DatenbankKeyEntleihe.AlleEntleihen();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(39, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlEntleihen = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlEntleihen)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlEntleihen, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(32, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Entleihe
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(30, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(31, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                // Stream does not support seeking., The stream is closed and cannot be accessed.
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(33, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(34, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(35, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(37, ex.Message));
                //--> Message: {0} 
            }
        }


        private void CreateHistorien(ZipArchive archive)
        {
        }


        private void CreateLageplaene(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("a93b03a1-9224-410d-9c91-2763922ac08c", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleLageplaeneCsv export = new ExportAlleLageplaeneCsv();
                    KeyLageplanCollection Dat = DatenbankKeyLageplan.ListeAllerLageplaene();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(59, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlLageplaene = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlLageplaene)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlLageplaene, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(52, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Lageplan
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(50, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(51, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(53, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(54, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(55, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(57, ex.Message));
                //--> Message: {0} 
            }
        } //private void CreateLageplaene(ZipArchive archive)


        private void CreateLageplanElemente(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("2d435780-8320-44e0-9756-a402b9a6b123", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleLageplanElementeCsv export = new ExportAlleLageplanElementeCsv();
                    KeyLageplanElementCollection Dat = DatenbankKeyLageplanElement.ListeAllerLageplanElemente();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(69, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlLageplanElemente = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlLageplanElemente)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlLageplanElemente, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(62, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Lageplan
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(60, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(61, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(63, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(64, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(65, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(67, ex.Message));
                //--> Message: {0} 
            }
        } //private void CreateLageplanElemente(ZipArchive archive)


        private void CreateLiegenschaften(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("c35d21d9-0ef5-4805-bb95-a7886316656c", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleLiegenschaftenCsv export = new ExportAlleLiegenschaftenCsv();
                    KeyLiegenschaftCollection Dat = DatenbankKeyLiegenschaft.ListeAllerLiegenschaften();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(79, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlLiegenschaften = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlLiegenschaften)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlLiegenschaften, export.DoneSets);
                    } //if (export.DoneSets != this.ArchiveInfo.AnzahlLiegenschaften)
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(72, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Liegenschaft
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(70, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(71, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                //--> .....Liegenschaft
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(73, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(74, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(75, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(77, ex.Message));
                //--> Message: {0} 
            }
        }


        private void CreateObjekte(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("29ddffaa-0549-41b1-950c-6529c70ee925", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleObjekteCsv export = new ExportAlleObjekteCsv();
                    KeyObjektCollection Dat = DatenbankKeyObjekt.ListeAllerObjekte();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(89, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlObjekte = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlObjekte)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlObjekte, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(82, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Objekt
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(80, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(81, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                //--> .....Objekt
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(83, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(84, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(85, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(87, ex.Message));
                //--> Message: {0} 
            }
        }


        private void CreatePersonen(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("6bce588a-f192-43da-8380-d3aa85085191", CompressionLevel.Optimal).Open()))
                {
                    ExportAllePersonenCsv export = new ExportAllePersonenCsv();
                    KeyPersonCollection Dat = DatenbankKeyPerson.ListeAllerPersonen();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(99, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlPersonen = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlPersonen)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlPersonen, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(92, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Person
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(90, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(91, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                //--> .....Person
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(93, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(94, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(95, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(97, ex.Message));
                //--> Message: {0} 
            }
        }


        private void CreateRueckgaben(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("cf70fc01-b380-474f-8da9-407b556748d1", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleRueckgaben export = new ExportAlleRueckgaben();
                    KeyRueckgabeCollection Dat = DatenbankKeyRueckgabe.ListeAllerRueckgaben();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(109, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlRueckgaben = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlRueckgaben)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlRueckgaben, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(102, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Rückgabe
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(100, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(101, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                //--> .....Rückgabe
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(103, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(104, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(105, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(107, ex.Message));
                //--> Message: {0} 
            }
        }


        private void CreateSchliessanlagen(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("b7de665ec-0b7e-415c-8814-5f35e49cc82", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleSchliessanlagenCsv export = new ExportAlleSchliessanlagenCsv();
                    KeySchliessanlageCollection Dat = DatenbankKeySchliessanlage.ListeAllerSchliessanlagen();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(199, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlSchliessanlagen = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlSchliessanlagen)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlSchliessanlagen, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(112, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Schliessanlage
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(110, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(111, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                //--> .....Schliessanlage
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(113, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(114, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(115, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(117, ex.Message));
                //--> Message: {0} 
            }
        }


        private void CreateSchluessel(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("2dc91346-9084-49c1-beaf-a9f2cc190679", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleSchluesselCsv export = new ExportAlleSchluesselCsv();
                    KeySchluesselCollection Dat = DatenbankKeySchluessel.ListeAllerSchluessel();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(129, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlSchluessel = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlSchluessel)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlSchluessel, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(122, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Schluessel
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(120, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(121, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                //--> .....Schluessel
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(123, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(124, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(125, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(127, ex.Message));
                //--> Message: {0} 
            }
        }


        private void CreateSchluesselgruppen(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("790b9c7c-2f20-4319-8e17-c8f6329e73c3", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleSchluesselgruppenCsv export = new ExportAlleSchluesselgruppenCsv();
                    KeySchluesselgruppeCollection Dat = DatenbankKeySchluesselgruppe.ListeAllerSchluesselgruppen();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(139, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlSchluesselgruppen = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlSchluesselgruppen)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlSchluesselgruppen, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(132, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Schluesselgruppe
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(130, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(131, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                //--> .....Schluesselgruppe
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(133, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(134, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(135, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(137, ex.Message));
                //--> Message: {0} 
            }
        }


        private void CreateSchluesselkasten(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("fd0052bb-0f8f-4ea2-9c75-014deff250ff", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleSchluesselkastenCsv export = new ExportAlleSchluesselkastenCsv();
                    KeySchluesselkastenCollection Dat = DatenbankKeySchluesselkasten.ListeAllerSchluesselkasten();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(149, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlSchluesselkasten = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlSchluesselkasten)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlSchluesselkasten, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(142, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Schluesselkasten
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(140, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(141, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                //--> .....Schluesselkasten
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(143, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(144, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(145, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(147, ex.Message));
                //--> Message: {0} 
            }
        }


        private void CreateTueren(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("aedc2c04-8fd2-443e-864b-658b36b106b7", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleTuerenCsv export = new ExportAlleTuerenCsv();
                    KeyTuerCollection Dat = DatenbankKeyTuer.ListeAllerTueren();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(159, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlTueren = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlTueren)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlTueren, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(152, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Tuer
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(150, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(151, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                //--> .....Tuer
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(153, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(154, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(155, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(157, ex.Message));
                //--> Message: {0} 
            }
        }


        private void CreateZuordnungen(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("4940b603-555d-45e0-ae5e-17765464ce87", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleZuordnungen export = new ExportAlleZuordnungen();
                    KeyZuordnungCollection Dat = DatenbankKeyZuordnung.ListeAllerZuordnungen();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(169, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlZuordnungen = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlZuordnungen)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlZuordnungen, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(162, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Zuordnung
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(160, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(161, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                //--> .....Zuordnung
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(163, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(164, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(165, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(167, ex.Message));
                //--> Message: {0} 
            }
        }


        private void CreateZylinder(ZipArchive archive)
        {
            try
            {
                using (StreamWriter writetext = new StreamWriter(archive.CreateEntry("0723701f-2922-42f7-8648-35d43dc422c3", CompressionLevel.Optimal).Open()))
                {
                    ExportAlleZylinderCsv export = new ExportAlleZylinderCsv();
                    // The list is read in full before writing. The exporter's Anzahl and DoneSets
                    // both come from processing this collection.
                    KeyZylinderCollection Dat = DatenbankKeyZylinder.ListeAllerZylinder();
                    export.SetListe(Dat);
                    bool bResult = export.ExecuteAll(writetext);
                    if (!bResult & export.Fehlercode != 805306371)
                    {
                        this.ErrorFired(null, new KeyErrorEventArg(179, export.Fehlercode.ToString()));
                    }
                    this.ArchiveInfo.AnzahlZylinder = export.Anzahl;
                    if (export.DoneSets != this.ArchiveInfo.AnzahlZylinder)
                    {
                        throw new SnapShotDifferAnzahlExportedException(this.ArchiveInfo.AnzahlZylinder, export.DoneSets);
                    }
                }
            }
            catch (SnapShotDifferAnzahlExportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(172, ex.Message));
                //--> Message: Die Anzahl exportierter Sätze ({0}) weicht 
                //--> .....Zylinder
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(170, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(171, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
                //--> .....Zylinder
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(173, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(174, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(175, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(177, ex.Message));
                //--> Message: {0} 
            }
        }


        private void CreateFiles(ZipArchive archive)
        {
            try
            {
                DatenbankDateiManagement dat = new DatenbankDateiManagement();
                dat.ErrorFired += Daten_ErrorFired;
                // Errors from the file list are forwarded through Daten_ErrorFired. No archive
                // entry is created in this step.
                dat.ListAllerDateien();
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(200, ex.Message));
                //--> Message: This is an invalid archive entry name. The name cannot be null or an empty string
                //--> Message: 'mode' contains an invalid value, or 'mode' is Create, but the stream does not support writing
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(201, ex.Message));
                //--> Message: Stream does not support reading., Stream does not support writing or seeking.,
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(203, ex.Message));
                //--> Message: The caller does not have the required permission., Microsoft.Win32.SafeHandles.SafeFileHandle
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(204, ex.Message));
                //--> Message: The path is not of a legal form.
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(205, ex.Message));
                //--> Message: An I/O error occurred while creating the file.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(207, ex.Message));
                //--> Message: {0} 
            }
        }

        #endregion Create ZIP-Archive

        #region Load ZIP-Archive

        /// <summary>
        /// Reads an archive written by CreateZipFile, in which entries are matched by their exact
        /// FullName. Entries with unknown names are ignored. An entry name that appears twice is
        /// processed twice, and the second count overwrites the first in InsertInfo. When
        /// VerifyOnly is true, the flag is passed through to every importer. Returns false only
        /// when the archive itself cannot be opened or read. Errors within a group are raised
        /// through ErrorFired, and the method still returns true.
        /// </summary>
        public bool LoadZipFile(string fileName, bool VerifyOnly)
        {
            // Both summaries are rebuilt for each load. If the archive has no summary entry,
            // ArchiveInfo keeps the freshly constructed values, and every group is compared
            // against those.
            ArchiveInfo = new ExportCheckup();
            InsertInfo = new ExportCheckup();
            try
            {
                // The archive is opened read-only. Each Load step opens its entry stream
                // separately, and that stream is closed when its reader is disposed.
                using (ZipArchive archive = ZipFile.OpenRead(fileName))
                {
                    //--> 1. Indormationen        
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        if (entry.FullName == "5500")
                        {
                            // Both summary entry names are read into ArchiveInfo. If both are
                            // present, the one found later in the entry list wins.
                            this.Load5500(entry);
                        }
                        if (entry.FullName == "5600")
                        {
                            this.Load5600(entry);
                        }
                    } //foreach (ZipArchiveEntry entry in archive.Entries)

                    //--> 2. andere Dateien
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        if (entry.FullName == "c9885ad7-840d-49c4-9dd3-810bfb2d648b")
                        {
                            this.LoadAnlagen(entry, VerifyOnly);
                        }
                        if (entry.FullName == "d4ca4e0a-9ad9-491d-b056-42893c1db33a")
                        {
                            this.LoadBarcode(entry, VerifyOnly);
                        }
                        if (entry.FullName == "c35d21d9-0ef5-4805-bb95-a7886316656c")
                        {
                            this.LoadLiegenschaften(entry, VerifyOnly);
                        }
                        if (entry.FullName == "aedc2c04-8fd2-443e-864b-658b36b106b7")
                        {
                            this.LoadTueren(entry, VerifyOnly);
                        }
                        if (entry.FullName == "29ddffaa-0549-41b1-950c-6529c70ee925")
                        {
                            this.LoadObjekte(entry, VerifyOnly);
                        }
                        if (entry.FullName == "6bce588a-f192-43da-8380-d3aa85085191")
                        {
                            this.LoadPersonen(entry, VerifyOnly);
                        }
                        if (entry.FullName == "da02bcd2-bffa-40ca-803d-9d32b85d94c2")
                        {
                            this.LoadEntleihe(entry, VerifyOnly);
                        }
                        if (entry.FullName == "fbc2fcb6-ea3e-45c1-8eed-d367cd3b726b")
                        {
                            this.LoadHistorie(entry, VerifyOnly);
                        }
                        if (entry.FullName == "a93b03a1-9224-410d-9c91-2763922ac08c")
                        {
                            this.LoadLageplaene(entry, VerifyOnly);
                        }
                        if (entry.FullName == "2d435780-8320-44e0-9756-a402b9a6b123")
                        {
                            this.LoadLageplanElemente(entry, VerifyOnly);
                        }
                        if (entry.FullName == "cf70fc01-b380-474f-8da9-407b556748d1")
                        {
                            this.LoadRueckgaben(entry, VerifyOnly);
                        }
                        if (entry.FullName == "b7de665ec-0b7e-415c-8814-5f35e49cc82")
                        {
                            this.LoadSchliessanlagen(entry, VerifyOnly);
                        }
                        if (entry.FullName == "2dc91346-9084-49c1-beaf-a9f2cc190679")
                        {
                            this.LoadSchluessel(entry, VerifyOnly);
                        }
                        if (entry.FullName == "790b9c7c-2f20-4319-8e17-c8f6329e73c3")
                        {
                            this.LoadSchluesselgruppen(entry, VerifyOnly);
                        }
                        if (entry.FullName == "fd0052bb-0f8f-4ea2-9c75-014deff250ff")
                        {
                            this.LoadSchluesselkasten(entry, VerifyOnly);
                        }
                        if (entry.FullName == "0723701f-2922-42f7-8648-35d43dc422c3")
                        {
                            this.LoadZylinder(entry, VerifyOnly);
                        }
                        if (entry.FullName == "4940b603-555d-45e0-ae5e-17765464ce87")
                        {
                            this.LoadZuordnung(entry, VerifyOnly);
                        }
                    } //foreach (ZipArchiveEntry entry in archive.Entries)
                }
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(0, ex.Message));
                //--> Message: .....header is empty....zip file without TOC.....
                return false;
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(1, ex.Message));
                //--> Message: The specified file cannot be read from. Stream must be readable for StreamReader.
                return false;
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(3, ex.Message));
                //--> Message: You don't have permission to open this file ...{Dateiname}
                return false;
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(4, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
                return false;
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(5, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
                return false;
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(7, ex.Message));
                //--> Message: {0} 
                return false;
            }
            return true;
        } //public bool LoadZipFile(string fileName, bool VerifyOnly)


        private void LoadAnlagen(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                // Disposing the reader also closes the entry stream.
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeyAnlageCsv import = new ImportKeyAnlageCsv();
                    // The third argument is always false for every importer in this class.
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    // The processed count is recorded before the checks, so InsertInfo holds it
                    // even when a mismatch is reported.
                    this.InsertInfo.AnzahlAnlagen = import.DoneSets;
                    // In verify-only mode, DoneSets is not expected to equal Anzahl, so this check
                    // is skipped. Only the comparison with the archived count below still applies.
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    // This runs only when the check above did not throw, so a single entry reports
                    // at most one count mismatch.
                    if (import.DoneSets != this.ArchiveInfo.AnzahlAnlagen)
                    {
                        // Reports that the processed count differs from the count recorded in the
                        // archive summary. This also applies in verify-only mode.
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlAnlagen, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlAnlagen)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(19, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(18, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(10, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(11, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(13, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(14, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(15, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(17, ex.Message));
                //--> Message: {0} 
            }
        }

        private void LoadBarcode(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeyBarcode import = new ImportKeyBarcode();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlBarcodes = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlBarcodes)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlBarcodes, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlBarcodes)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(29, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(28, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(20, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(21, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(23, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(24, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(25, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(27, ex.Message));
                //--> Message: {0} 
            }
        }

        private void LoadLiegenschaften(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeyLiegenschaftCsv import = new ImportKeyLiegenschaftCsv();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlLiegenschaften = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlLiegenschaften)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlLiegenschaften, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlLiegenschaften)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(39, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(38, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(30, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(31, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(33, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(34, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(35, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(37, ex.Message));
                //--> Message: {0} 
            }
        }


        private void LoadObjekte(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeyObjektCsv import = new ImportKeyObjektCsv();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlObjekte = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlObjekte)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlObjekte, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlObjekte)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(49, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(48, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(40, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(41, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(43, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(44, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(45, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(47, ex.Message));
                //--> Message: {0} 
            }
        }


        private void LoadTueren(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeyTuerCsv import = new ImportKeyTuerCsv();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlTueren = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlTueren)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlTueren, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlTueren)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(59, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(58, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(50, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(51, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(53, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(54, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(55, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(57, ex.Message));
                //--> Message: {0} 
            }
        }

        private void LoadPersonen(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeyPersonCsv import = new ImportKeyPersonCsv();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlPersonen = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlPersonen)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlPersonen, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlPersonen)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(69, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(68, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(60, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(61, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(63, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(64, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(65, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(67, ex.Message));
                //--> Message: {0} 
            }
        }


        private void LoadEntleihe(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeyEntleiheCsv import = new ImportKeyEntleiheCsv();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlEntleihen = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlEntleihen)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlEntleihen, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlEntleihen)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(79, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(78, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(70, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(71, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(73, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(74, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(75, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(77, ex.Message));
                //--> Message: {0} 
            }
        }

        private void LoadHistorie(ZipArchiveEntry entry, bool VerifyOnly)
        {
        }


        private void LoadLageplaene(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeyLageplanCsv import = new ImportKeyLageplanCsv();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlLageplaene = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlLageplaene)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlLageplaene, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlLageplaene)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(99, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(98, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(90, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(91, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(13, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(94, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(95, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(97, ex.Message));
                //--> Message: {0} 
            }
        }


        private void LoadLageplanElemente(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeyLageplanElemente import = new ImportKeyLageplanElemente();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlLageplanElemente = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlLageplanElemente)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlLageplanElemente, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlLageplanElemente)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(109, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(108, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(100, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(111, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(113, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(114, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(115, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(117, ex.Message));
                //--> Message: {0} 
            }
        }


        private void LoadRueckgaben(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeyRueckgaben import = new ImportKeyRueckgaben();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlRueckgaben = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlRueckgaben)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlRueckgaben, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlRueckgaben)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(129, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(128, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(120, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(121, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(123, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(124, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(125, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(127, ex.Message));
                //--> Message: {0} 
            }
        }


        private void LoadSchliessanlagen(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeySchliessanlageCsv import = new ImportKeySchliessanlageCsv();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlSchliessanlagen = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlSchliessanlagen)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlSchliessanlagen, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlSchliessanlagen)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(139, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(138, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(130, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(131, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(133, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(134, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(135, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(137, ex.Message));
                //--> Message: {0} 
            }
        }

        private void LoadSchluessel(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeySchluesselCsv import = new ImportKeySchluesselCsv();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlSchluessel = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlSchluessel)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlSchluessel, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlSchluessel)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(149, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(148, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(140, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(141, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(143, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(144, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(145, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(147, ex.Message));
                //--> Message: {0} 
            }
        }

        private void LoadSchluesselgruppen(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeySchluesselgruppeCsv import = new ImportKeySchluesselgruppeCsv();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlSchluesselgruppen = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlSchluesselgruppen)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlSchluesselgruppen, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlSchluesselgruppen)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(159, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(158, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(150, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(151, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(153, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(154, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(155, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(157, ex.Message));
                //--> Message: {0} 
            }
        }


        private void LoadSchluesselkasten(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeySchluesselkastenCsv import = new ImportKeySchluesselkastenCsv();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlSchluesselkasten = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlSchluesselkasten)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlSchluesselkasten, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlSchluesselkasten)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(169, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(168, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(160, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(161, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(163, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(164, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(165, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(167, ex.Message));
                //--> Message: {0} 
            }
        }


        private void LoadZylinder(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeyZylinderCsv import = new ImportKeyZylinderCsv();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlZylinder = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlZylinder)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlZylinder, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlZylinder)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(179, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(178, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(170, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(171, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(173, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(174, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(175, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(177, ex.Message));
                //--> Message: {0} 
            }
        }


        private void LoadZuordnung(ZipArchiveEntry entry, bool VerifyOnly)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    ImportKeyZuordnungCsv import = new ImportKeyZuordnungCsv();
                    import.ExecuteAll(readtext, VerifyOnly, false);
                    this.InsertInfo.AnzahlZuordnungen = import.DoneSets;
                    if ((import.DoneSets != import.Anzahl) && !VerifyOnly)
                    {
                        throw new SnapShotDifferAnzahlDoneException(import.Anzahl, import.DoneSets);
                    }//if (import.DoneSets != import.Anzahl)
                    if (import.DoneSets != this.ArchiveInfo.AnzahlZuordnungen)
                    {
                        throw new SnapShotDifferAnzahlImportedException(this.ArchiveInfo.AnzahlZuordnungen, import.DoneSets);
                    }//if (import.DoneSets != this.ArchiveInfo.AnzahlZuordnungen)
                } //using
            }
            catch (SnapShotDifferAnzahlImportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(189, ex.Message));
                //--> Message: Die Anzahl importierter Sätze ({0}) weicht 
            }
            catch (SnapShotDifferAnzahlDoneException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(188, ex.Message));
                //--> Message: Die Anzahl verarbeitete Sätze ({0}) weicht 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(180, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(181, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(183, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(184, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(185, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(187, ex.Message));
                //--> Message: {0} 
            }
        }

        private void Load5500(ZipArchiveEntry entry)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    XmlSerializer XmlSer = new XmlSerializer(typeof(ExportCheckup));
                    // The whole summary object is replaced, not merged. Counts from any earlier
                    // summary entry are lost.
                    this.ArchiveInfo = (ExportCheckup)XmlSer.Deserialize(readtext);
                }
            }
            catch (System.InvalidOperationException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(312, ex.Message));
                //--> Message: Der Typ {0} weder die Formatierungsschnittstelle IXmlSerializable implementiert 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(310, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(311, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(313, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(314, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(315, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(317, ex.Message));
                //--> Message: {0} 
            }
        }

        private void Load5600(ZipArchiveEntry entry)
        {
            try
            {
                using (StreamReader readtext = new StreamReader(entry.Open()))
                {
                    XmlSerializer XmlSer = new XmlSerializer(typeof(ExportCheckup));
                    // This also replaces ArchiveInfo wholesale. The record-group loads that follow
                    // compare against whichever summary was read last.
                    this.ArchiveInfo = (ExportCheckup)XmlSer.Deserialize(readtext);
                }
            }
            catch (System.InvalidOperationException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(412, ex.Message));
                //--> Message: Der Typ {0} weder die Formatierungsschnittstelle IXmlSerializable implementiert 
            }
            catch (ArgumentException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(410, ex.Message));
                //--> Message: {0} 
            }
            catch (NotSupportedException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(411, ex.Message));
                //--> Message: Stream is not readable. 
            }
            catch (System.Security.SecurityException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(413, ex.Message));
                //--> Message: Das angegebene Netzwerkverzeichnis ist nicht vorhanden {0}
            }
            catch (FileNotFoundException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(414, ex.Message));
                //--> Message: Could not find file ...{Dateiname}
            }
            catch (IOException ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(415, ex.Message));
                //--> Message: The process cannot access the file ...{Dateiname} because it is being used by another process.
            }
            catch (Exception ex)
            {
                this.ErrorFired(null, new KeyErrorEventArg(317, ex.Message));
                //--> Message: {0} 
            }
        }

        #endregion Load ZIP-Archive

        #region EventHandling

        public void OnEventFired(KeyErrorEventArg error)
        {
            // Raises the event with this instance as the sender. With no subscriber attached,
            // nothing is invoked.
            this.ErrorFired?.Invoke(this, error);
        }

        #endregion EventHandling
    } //public class DoSnapshot
} //namespace Rennorex.Schluesselverwaltung.Datenaustausch
