/*
 * Reads a locking plan grid from the first worksheet of an Excel workbook and turns each marked
 * cell into a KeyZuordnung of type Schliessplan. Execute walks the columns from left to right and
 * takes each key name from row schluesselrow. For each key column it scans the rows from
 * zuordnungcol up to endecol minus one. Where a cell holds "x" or "X", it links that key as the
 * right value to the label in column 54 of the same row as the left value. The scan ends at the
 * first column whose key cell is blank, and the entries get no Id.
 */
using System;
using System.Collections.ObjectModel;
using Syncfusion.XlsIO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Syncfusion.Licensing;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportSchliessplanXlsx
    {
        #region Delegates **************************************************************************************************************************************

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        #endregion Delegates

        #region Events *****************************************************************************************************************************************

        public event EventHandler<KeyErrorEventArg> ErrorFired;

        #endregion Events

        #region Constructor ************************************************************************************************************************************

        public ImportSchliessplanXlsx()
        {
        }

        #endregion Constructor

        #region Methods ****************************************************************************************************************************************

        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }

        public virtual ObservableCollection<KeyZuordnung> Execute(string path, int schluesselrow, int zuordnungcol, int endecol)
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            ObservableCollection<KeyZuordnung> Zuordnungen = new ObservableCollection<KeyZuordnung>();
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(path);
                IWorksheet worksheet = workbook.Worksheets[0];
                // This is used as a column index for the label of a marked row, because the
                // worksheet indexer takes the row first and the column second.
                int row = 54;
                String schluessel = String.Empty;
                // There is no upper bound on columns. The loop ends only at the first blank key
                // cell, so a gap in the header stops the scan there.
                for (var i = 1; ; ++i)
                {
                    schluessel = worksheet[schluesselrow, i].Value;
                    if (String.IsNullOrWhiteSpace(schluessel))
                        break;
                    // zuordnungcol and endecol serve as row numbers here, and endecol is
                    // exclusive. For example, 5 and 10 scan rows 5 through 9.
                    for (int j = zuordnungcol; j < endecol; ++j)
                    {
                        // The comparison is case-sensitive, hence the two checks. A mark with
                        // extra spaces, such as "x ", is ignored.
                        if (worksheet[j, i].Value == "x")
                        {
                            KeyZuordnung zuordnung = new KeyZuordnung()
                            {
                                RechterWert = schluessel,
                                LinkerWert = worksheet[j, row].Value,
                                Zuordnung = (int)KeyMatrix.Schliessplan
                            };
                            Zuordnungen.Add(zuordnung);
                            // continue skips the uppercase check, since a cell that equals "x"
                            // cannot also equal "X".
                            continue;
                        }
                        if (worksheet[j, i].Value == "X")
                        {
                            KeyZuordnung zuordnung = new KeyZuordnung()
                            {
                                RechterWert = schluessel,
                                LinkerWert = worksheet[j, row].Value,
                                Zuordnung = (int)KeyMatrix.Schliessplan
                            };
                            Zuordnungen.Add(zuordnung);
                        }
                    }
                }
            }
            return Zuordnungen;
        }

        #endregion Methods
    }
}
