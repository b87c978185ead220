/// <summary>
/// Rennorex namespace
/// </summary>
namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    using System;
    using System.Collections.ObjectModel;
    using Syncfusion.XlsIO;
    using Rennorex.Schluesselverwaltung.Entitaeten;

    /// <summary>
    /// Klass to import schluessel data from excel file
    /// </summary>
    public class ImportSchluesselQuerXlsx
    {
        /// <summary>
        /// event handler for sending errors
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="error">error class including all data to report</param>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// evnet schluessel import occured
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;

        /// <summary>
        /// Gets the list of data
        /// </summary>
        public ObservableCollection<KeySchluessel> Liste { get; private set; }

        /// <summary>
        /// start the import
        /// </summary>
        /// <param name="path">path to the file</param>
        public void Execute(string path)
        {
            // The license is registered on every call, before the workbook is opened.
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

            this.Liste = new ObservableCollection<KeySchluessel>();

            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(path);
                IWorksheet worksheet = workbook.Worksheets[0];

                // Each call reads one fixed block of the sheet; rows start, start + 3, start + 4
                // and start + 5 supply one key per column. The block start rows are hard-coded,
                // and the sheet layout must match them.
                this.ReadRow(97, worksheet);
                this.ReadRow(1, worksheet);
                this.ReadRow(187, worksheet);
                this.ReadRow(263, worksheet);
                this.ReadRow(348, worksheet);
                this.ReadRow(418, worksheet);
                this.ReadRow(519, worksheet);
                this.ReadRow(620, worksheet);
                this.ReadRow(716, worksheet);
            }
        }

        private void ReadRow(int start, IWorksheet sheet)
        {
            // Columns 1 to 52 are read, so for block start 97 the values come from rows 97, 100,
            // 101 and 102.
            for (int index = 1; index < 53; index++)
            {
                KeySchluessel schluessel = this.LeseSchluesselSimple(start, index, sheet);
                if (schluessel != null)
                {
                    // Columns without a name or number are dropped. Because Bezeichnung always
                    // contains " - ", it is never blank, so only the number filter takes effect.
                    if (!string.IsNullOrWhiteSpace(schluessel.Bezeichnung) && !string.IsNullOrWhiteSpace(schluessel.Nummer))
                    {
                        this.Liste.Add(schluessel);
                    }
                }
            }
        }

        /// <summary>
        /// Suffix is always "1" in this layout.
        /// </summary>
        private KeySchluessel LeseSchluesselSimple(int start, int col, IWorksheet sheet)
        {
            KeySchluessel tmp = new KeySchluessel
            {
                Id = sheet[start, col].Value,
                Nummer = sheet[start + 3, col].Value,
                Suffix = "1",
                Praegung = sheet[start + 4, col].Value,
                Bezeichnung = sheet[start + 4, col].Value + " - " + sheet[start + 3, col].Value,
            };

            string strTmp = sheet[start + 5, col].Value;
            try
            {
                // Non-numeric text gives 0. A null or empty cell value makes int.Parse throw
                // ArgumentNullException, which is not caught, and an overflow throws
                // OverflowException.
                tmp.Bestand = int.Parse(strTmp);
            }
            catch (FormatException)
            {
                tmp.Bestand = 0;
            }

            return tmp;
        }

        /// <summary>
        /// fire an error event
        /// </summary>
        /// <param name="error">error event args</param>
        public void OnEventFired(KeyErrorEventArg error)
        {
            this.ErrorFired?.Invoke(this, error);
        }
    }
}
