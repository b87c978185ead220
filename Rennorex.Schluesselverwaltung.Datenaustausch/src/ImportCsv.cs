/*
 * Reads CSV text record by record into a typed list that a subclass supplies, then hands that list
 * to the subclass for storage. Each Execute variant sets the configured value separator, passes
 * every data record to one virtual mapping hook and then calls SaveToDatenbank. ExecuteAll also
 * runs VerifyData first and may stop before saving. Subclasses call SetListe in their constructor,
 * fill Liste in the hooks and raise the two counters. Execute and the string variants never reset
 * those counters or the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using KBCsv;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportCsv
    {
        #region Fields
        /// <summary>
        /// Records stored by the latest save: subclasses zero it at the start of SaveToDatenbank
        /// and add one per record written.
        /// </summary>
        int			myAnzahl;
        /// <summary>
        /// Records read, raised by the subclass hooks that count them before IsValid decides
        /// whether a record is kept.
        /// </summary>
        int			myDoneSets;
        /// <summary>
        /// Filled only by Execute; null until Execute has read a header.
        /// </summary>
        IList <string> myHeaderspalten;
        /// <summary>
        /// Typed as object so each subclass can store its own ObservableCollection and cast it back
        /// when adding.
        /// </summary>
        object      myListe;
        #endregion

        #region Constructors
        public ImportCsv ()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Built new on every read, reporting records saved against rows read.
        /// </summary>
        public TaskDetails Details => new TaskDetails (Anzahl, DoneSets);
        public int Anzahl => myAnzahl;
        public int DoneSets => myDoneSets;
        public object Liste => myListe;

        /// <summary>
        /// The attribute is metadata only; the auto-property still starts false unless a
        /// constructor sets it.
        /// </summary>
        [DefaultValue (true)]
        public bool CanOverwrite { get; set; }
        public KeyMatrix PlanMatrix { get; set; }
        #endregion

        #region Methods
        public void AddToAnzahl ()
        {
            myAnzahl++;
        }

        public void AddToDone ()
        {
            myDoneSets++;
        }

        /// <summary>
        /// Expects a header row, so that ImportFromCsv can look values up by column name through
        /// GetRecord. A null or empty name skips everything, including the save. Records from an
        /// earlier call stay in Liste.
        /// </summary>
        public void Execute (string fileName, bool append)
        {
            var myfilename = GetFileName (fileName);

            if (!string.IsNullOrEmpty (myfilename))
            {
                using (var myStreamReader = new StreamReader (myfilename))
                {
                    using (var myCsvReader = new CsvReader (myStreamReader))
                    {
                        myCsvReader.ValueSeparator = KeyStandardSettings.StandardImportCsvChar;
                        myCsvReader.ReadHeaderRecord ();
                        myHeaderspalten = myCsvReader.HeaderRecord;

                        while (myCsvReader.HasMoreRecords)
                        {
                            ImportFromCsv (myCsvReader.ReadDataRecord ());
                        }

                        SaveToDatenbank (append);
                    }
                }
            }
        }

        /// <summary>
        /// No header row is read, so the first line is mapped by position like every other line.
        /// This returns false only when VerifyData rejects the records. With VerifyOnly, the
        /// records stay in Liste and nothing is saved.
        /// </summary>
        public bool ExecuteAll (StreamReader stream, bool VerifyOnly, bool append)
        {
            // DoneSets and the records collected in Liste by an earlier call are reset here.
            ResetDoneSets ();
            (myListe as System.Collections.IList)?.Clear ();

            using (var myCsvReader = new CsvReader (stream))
            {
                myCsvReader.ValueSeparator = KeyStandardSettings.StandardImportCsvChar;

                while (myCsvReader.HasMoreRecords)
                {
                    ImportFromCsvAll (myCsvReader.ReadDataRecord ());
                }

                var c = VerifyData ();

                if (!c)
                {
                    return c;
                }

                if (VerifyOnly)
                {
                    return true;
                }

                SaveToDatenbank (append);
            }

            return true;
        }

        /// <summary>
        /// Reads a string without a header through the older positional mapping; a null or empty
        /// string does nothing.
        /// </summary>
        public void ExecuteString (string daten, bool append)
        {
            if (!string.IsNullOrEmpty (daten))
            {
                using (var myCsvReader = CsvReader.FromCsvString (daten))
                {
                    myCsvReader.ValueSeparator = KeyStandardSettings.StandardImportCsvChar;
                    while (myCsvReader.HasMoreRecords)
                    {
                        ImportFromCsvOldVersion (myCsvReader.ReadDataRecord ());
                    }

                    SaveToDatenbank (append);
                }
            }
        }

        /// <summary>
        /// Same flow as ExecuteString, but through ImportFromSplan, whose base version ignores each
        /// record.
        /// </summary>
        public void ExecuteStringSPlan (string daten, bool append)
        {
            if (!string.IsNullOrEmpty (daten))
            {
                using (var myCsvReader = CsvReader.FromCsvString (daten))
                {
                    myCsvReader.ValueSeparator = KeyStandardSettings.StandardImportCsvChar;
                    while (myCsvReader.HasMoreRecords)
                    {
                        ImportFromSplan (myCsvReader.ReadDataRecord ());
                    }

                    SaveToDatenbank (append);
                }
            }
        }

        public virtual void ImportFromSplan (DataRecord dataRecord)
        {
        }

        public virtual void ImportFromCsvAll (DataRecord dataRecord)
        {
        }

        public virtual void ImportFromCsvAll55 (DataRecord dataRecord)
        {
        }

        public virtual void ImportFromCsv (DataRecord record)
        {
        }

        public virtual void ImportFromCsvOldVersion (DataRecord record)
        {
        }

        public void ResetAnzahl ()
        {
            myAnzahl = 0;
        }

        public void ResetDoneSets ()
        {
            myDoneSets = 0;
        }

        public virtual void SaveToDatenbank (bool append)
        {
        }

        /// <summary>
        /// The default accepts everything, so ExecuteAll saves unless a subclass objects.
        /// </summary>
        public virtual bool VerifyData ()
        {
            return true;
        }

        public void SetListe (object liste)
        {
            myListe = liste;
        }

        /// <summary>
        /// Returns the name unchanged; Execute uses it only for its null-or-empty check.
        /// </summary>
        public static string GetFileName (string filename)
        {
            return filename;
        }

        /// <summary>
        /// Valid only after Execute has read a header. The match is exact and case-sensitive.
        /// </summary>
        public bool FindeInHeaderListe (string wert)
        {
            return myHeaderspalten.Contains(wert);
        }

        /// <summary>
        /// A missing column yields an empty string instead of an exception. For example, a file
        /// without an anlagesyncid column still maps, with SyncId empty.
        /// </summary>
        public string GetRecord (string bezeichnung, DataRecord dataRecord)
        {
            if (!FindeInHeaderListe (bezeichnung))
            {
                return String.Empty;
            }

            return dataRecord[bezeichnung];
        }
        #endregion


    }
}
