/*
 * Reads KeySchliessanlage entries from the first worksheet of an Excel workbook with Syncfusion
 * XlsIO and returns them in a new collection. Execute registers the license, opens the file and
 * reads a fixed range of rows. LeseSchliessanlageSimple maps the cells of one row onto an entry.
 * ErrorFired is raised only when a caller invokes OnEventFired.
 */
using System;
using System.Collections.ObjectModel;
using Syncfusion.XlsIO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Syncfusion.Licensing;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportSchliessanlageXlsx
    {
        #region Delegates **************************************************************************************************************************************

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        #endregion Delegates

        #region Events *****************************************************************************************************************************************

        public event EventHandler<KeyErrorEventArg> ErrorFired;

        #endregion Events

        #region Constructor ************************************************************************************************************************************

        public ImportSchliessanlageXlsx()
        {
        }

        #endregion Constructor

        #region Methods ****************************************************************************************************************************************

        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }

        public virtual ObservableCollection<KeySchliessanlage> Execute(string path)
        {
            // The license is registered on each call, before the engine is created.
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            ObservableCollection<KeySchliessanlage> Anlagen = new ObservableCollection<KeySchliessanlage>();
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(path);
                IWorksheet worksheet = workbook.Worksheets[0];
                // The bounds 3 to below 4 mean exactly one row, row 3, is read. No check is made
                // here, so empty cells still produce an entry.
                for (var i = 3; i < 4; ++i)
                {
                    Anlagen.Add(LeseSchliessanlageSimple(i, worksheet));
                }
            }
            return Anlagen;
        }

        private KeySchliessanlage LeseSchliessanlageSimple(int row, IWorksheet sheet)
        {
            // The id comes from column 65 and the name from column 66 of the given row.
            var anlage = new KeySchliessanlage
            {
                Id = sheet[row, 65].Value,
                Bezeichnung = sheet[row, 66].Value
            };
            return anlage;
        }

        #endregion Methods
    }
}
