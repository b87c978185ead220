/*
 * Reads cylinder records, including colour, type and stock count, from the first worksheet of an
 * Excel workbook. Execute scans rows 8 through 838, builds each record in LeseZylinderSimple and
 * keeps it only when both id and description are non-blank.
 */
using System;
using System.Collections.ObjectModel;
using Syncfusion.Licensing;
using Syncfusion.XlsIO;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportZylinderXlsx
    {
        public ImportZylinderXlsx()
        {
        
        }
        public event EventHandler<KeyErrorEventArg> ErrorFired;
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        public virtual ObservableCollection<KeyZylinder> Execute(string path)
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            var set = new ObservableCollection<KeyZylinder>();
            using (var excelEngine = new ExcelEngine())
            {
                var sheet = excelEngine.Excel.Workbooks.Open(path).Worksheets[0];
                for (var i = 8; i < 839; i++)
                {
                    var elem = LeseZylinderSimple(i,sheet);
                    if(!string.IsNullOrWhiteSpace(elem.Id) && !string.IsNullOrWhiteSpace(elem.Bezeichnung))
                    set.Add(elem);
                }
            }
            return set;
        }

        private KeyZylinder LeseZylinderSimple(int row, IWorksheet sheet)
        {
            // Every imported cylinder is marked as lendable; no column is read for this.
            var eins = new KeyZylinder
            {
                Id = sheet[row, 54].Value,
                Bezeichnung = sheet[row, 62].Value,
                Faerbung = sheet[row, 59].Value,
                Typ = sheet[row, 61].Value,
                Ausleihbar = true
            };
            var bes = sheet[row, 60].Value;
            // A stock cell that is not a whole number, such as "3,5" or empty text, gives a stock
            // of 0; a value beyond the int range throws OverflowException, which is not caught
            // here and ends the whole Execute call.
            try
            {
                eins.Bestand = int.Parse(bes);
            }
            catch (FormatException )
            {
                eins.Bestand = 0;
            }
            return eins;
        }

        public void OnEventFired(KeyErrorEventArg error)
        {
            // copy to a temporary variable to be thread-safe 
            EventHandler<KeyErrorEventArg> handler = ErrorFired;
            handler?.Invoke(this, error);
        }
    }
}
