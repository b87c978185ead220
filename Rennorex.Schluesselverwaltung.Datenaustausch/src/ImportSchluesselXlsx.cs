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
    public class ImportSchluesselXlsx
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
        /// start the import
        /// </summary>
        /// <param name="path">path to the file</param>
        /// <returns>list of schluessel</returns>
        public virtual ObservableCollection<KeySchluessel> Execute(string path)
        {
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

            ObservableCollection<KeySchluessel> result = new ObservableCollection<KeySchluessel>();

            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(path);
                IWorksheet worksheet = workbook.Worksheets[0];

                // Rows 2 to 53 are read (52 keys); row 1 is taken as the header. Every row is
                // added, empty ones included, with no filter.
                for (int index = 2; index < 54; index++)
                {
                    result.Add(this.LeseSchluesselSimple(index, worksheet));
                }
            }

            return result;
        }

        private KeySchluessel LeseSchluesselSimple(int row, IWorksheet sheet)
        {
            // The column order here is 1 Id, 3 Nummer, 4 Praegung, 5 Suffix, 6 Bestand, so
            // Praegung comes before Suffix.
            KeySchluessel tmp = new KeySchluessel
            {
                Id = sheet[row, 1].Value,
                Nummer = sheet[row, 3].Value,
                Suffix = sheet[row, 5].Value,
                Praegung = sheet[row, 4].Value,
                Bezeichnung = sheet[row, 4].Value + " - " + sheet[row, 3].Value,
            };

            string strTmp = sheet[row, 6].Value;
            try
            {
                // Only FormatException falls back to 0; null and overflow still throw.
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
