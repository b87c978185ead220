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
    /// Klass to import steuerdaten from excel file
    /// </summary>
    public class ImportSteuerDaten
    {
        /// <summary>
        /// event handler for sending errors
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="error">error class including all data to report</param>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// evnet Steuerdaten import occured
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;

        /// <summary>
        /// start the import
        /// </summary>
        /// <param name="path">path to the file</param>
        /// <returns>list of schluessel</returns>
        public virtual ObservableCollection<KeySteuerdaten> Execute(string path)
        {
            // The license is registered on every call, before the workbook is opened.
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

            ObservableCollection<KeySteuerdaten> result = new ObservableCollection<KeySteuerdaten>();

            // Disposing the engine at the end of the block releases the opened workbook. Only the
            // first worksheet is read.
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(path);
                IWorksheet worksheet = workbook.Worksheets[0];

                // Rows 2 to 15 each yield one KeySteuerdaten, fourteen in all. Each is added even
                // if the row is blank, and row 1 is not read.
                result.Add(this.FillData(2, worksheet));
                result.Add(this.FillData(3, worksheet));
                result.Add(this.FillData(4, worksheet));
                result.Add(this.FillData(5, worksheet));
                result.Add(this.FillData(6, worksheet));
                result.Add(this.FillData(7, worksheet));
                result.Add(this.FillData(8, worksheet));
                result.Add(this.FillData(9, worksheet));
                result.Add(this.FillData(10, worksheet));
                result.Add(this.FillData(11, worksheet));
                result.Add(this.FillData(12, worksheet));
                result.Add(this.FillData(13, worksheet));
                result.Add(this.FillData(14, worksheet));
                result.Add(this.FillData(15, worksheet));
            }

            return result;
        }

        private KeySteuerdaten FillData(int row, IWorksheet sheet)
        {
            // Columns 1, 2 and 5 are copied as text. FileName always comes from cell H2, so all
            // fourteen records carry the same value.
            KeySteuerdaten result = new KeySteuerdaten
            {
                Feldname = sheet[row, 1].Value,
                StartX = sheet[row, 2].Value,
                Standard = sheet[row, 5].Value,
                FileName = sheet["H2"].Value,
            };

            string strStart = sheet[row, 3].Value;
            string strEnd = sheet[row, 4].Value;

            // Columns 3 and 4 are parsed as integers, and text that is not a number, such as
            // "abc", gives -1. Only FormatException is caught, so an OverflowException for a value
            // like "99999999999" propagates out of Execute.
            try
            {
                result.StartY = int.Parse(strStart);
            }
            catch (FormatException)
            {
                result.StartY = -1;
            }

            try
            {
                result.EndeY = int.Parse(strEnd);
            }
            catch (FormatException)
            {
                result.EndeY = -1;
            }

            return result;
        }

        /// <summary>
        /// Builds a KeySchluessel from one row: Id, Nummer and Suffix come from columns 1, 3 and 5,
        /// and stock comes from column 6. Praegung and Bezeichnung are left unset.
        /// </summary>
        private KeySchluessel LeseSchluesselSimple(int row, IWorksheet sheet)
        {
            KeySchluessel tmp = new KeySchluessel
            {
                Id = sheet[row, 1].Value,
                Nummer = sheet[row, 3].Value,
                Suffix = sheet[row, 5].Value
            };

            string strTmp = sheet[row, 6].Value;
            try
            {
                tmp.Bestand = int.Parse(strTmp);
            }
            catch (FormatException)
            {
                // A stock cell that is not a number falls back to 0, not the -1 that FillData
                // uses.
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
            // The null-conditional call raises ErrorFired only when a handler is subscribed, so
            // firing with no listeners does nothing.
            this.ErrorFired?.Invoke(this, error);
        }
    }
}
