/*
 * Reads objects from the first worksheet of an Excel workbook using Syncfusion XlsIO and returns
 * them in a new collection; nothing is saved to the database here. Execute registers the license,
 * opens the file and reads rows downward from a fixed start row, with LeseObjektSimple turning
 * each row into a KeyObjekt. The scan ends at the first row whose name cell is blank. ErrorFired
 * is raised only when a caller invokes OnEventFired.
 */
using System;
using System.Collections.ObjectModel;
using Syncfusion.XlsIO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Syncfusion.Licensing;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportObjektXlsx
    {
        #region Delegates **************************************************************************************************************************************

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        #endregion Delegates

        #region Events *****************************************************************************************************************************************

        public event EventHandler<KeyErrorEventArg> ErrorFired;

        #endregion Events

        #region Constructor ************************************************************************************************************************************

        public ImportObjektXlsx()
        {
        }

        #endregion Constructor

        #region Methods ****************************************************************************************************************************************

        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }

        public virtual ObservableCollection<KeyObjekt> Execute(string path)
        {
            // The license is registered on every call, before the engine is created.
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            ObservableCollection<KeyObjekt> Objekte = new ObservableCollection<KeyObjekt>();
            // Disposing the engine at the end of the block releases the workbook. The collection
            // built inside remains usable after the block.
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(path);
                IWorksheet worksheet = workbook.Worksheets[0];
                // Reading starts at row 740. XlsIO rows are 1-based, and i advances before the
                // checks so that each pass reads the next row.
                int i = 740;
                while (true)
                {
                    KeyObjekt o = LeseObjektSimple(i, worksheet);
                    i += 1;
                    if (o == null)
                    {
                        break;
                    }

                    // The first row with an empty or whitespace name ends the scan. For example,
                    // if row 742 is blank, rows from 743 on are not read even when they hold data.
                    if (String.IsNullOrWhiteSpace(o.Bezeichnung))
                    {
                        break;
                    }

                    Objekte.Add(o);
                }
            }
            return Objekte;
        }

        private KeyObjekt LeseObjektSimple(int row, IWorksheet sheet)
        {
            // Column 1 gives the id. Column 2 fills both Bezeichnung and Kurzbezeichnung.
            var objekt = new KeyObjekt
            {
                Id = sheet[row, 1].Value,
                Bezeichnung = sheet[row, 2].Value,
                Kurzbezeichnung = sheet[row, 2].Value
            };
            return objekt;
        }

        #endregion Methods
    }
}
