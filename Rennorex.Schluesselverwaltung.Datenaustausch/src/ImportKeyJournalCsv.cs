namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    using System.Collections.ObjectModel;
    using KBCsv;
    using Rennorex.Schluesselverwaltung.Datenbank;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

    /// <summary>
    /// Klass to import key journal from csv file
    /// </summary>
    public class ImportKeyJournalCsv : ImportCsv
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportKeyJournalCsv"/> class.
        /// </summary>
        public ImportKeyJournalCsv()
            : base()
        {
            // The list must be an ObservableCollection<KeyJournal>, because the methods below cast
            // to that type with as.
            this.SetListe(new ObservableCollection<KeyJournal>());
        }

        /// <summary>
        /// import data sets without comparing it with database
        /// </summary>
        /// <param name="record">record to save</param>
        public override void ImportFromCsvAll(DataRecord record)
        {
            // The journal entry is created empty and no field from the record is copied into it.
            KeyJournal keyJournal = new KeyJournal();

            this.AddToDone();
            (this.Liste as ObservableCollection<KeyJournal>).Add(keyJournal);
        }

        /// <summary>
        /// used for simple saving of tables
        /// </summary>
        /// <param name="append">checks if table is to clean before saving</param>
        public override void SaveToDatenbank(bool append)
        {
            // Anzahl counts the entries saved in this call only.
            this.ResetAnzahl();

            if (!append)
            {
                // Without append, all existing journal rows are deleted before the first write,
                // and they stay deleted even if a later write fails.
                DatenbankKeyJournal.RemoveAll();
            }

            ObservableCollection<KeyJournal> liste = this.Liste as ObservableCollection<KeyJournal>;

            if (liste != null)
            {
                if (liste.Count > 0)
                {
                    foreach (KeyJournal element in liste)
                    {
                        if (!DatenbankKeyJournal.SchreibeKeyJournal(element, true))
                        {
                            // The first failed write stops the save; entries already written
                            // remain, and Anzahl shows how many succeeded.
                            return;
                        }

                        this.AddToAnzahl();
                    }
                }
            }
        }
    }
}
