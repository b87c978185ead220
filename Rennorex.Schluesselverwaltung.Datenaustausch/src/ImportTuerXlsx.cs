/*
 * Reads door records from the first worksheet of an Excel workbook with Syncfusion XlsIO and
 * returns them as an observable collection. Execute opens the workbook, walks a fixed row range
 * and hands each row to LeseTuerSimple. It keeps only rows that yield both an identifier and a
 * description, and subscribers can be told of errors through OnEventFired.
 */
using System;
using System.Collections.ObjectModel;
using Syncfusion.Licensing;
using Syncfusion.XlsIO;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportTuerXlsx
    {
        public ImportTuerXlsx()
        {
        }

        public event EventHandler<KeyErrorEventArg> ErrorFired;
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        public virtual ObservableCollection<KeyTuer> Execute(string path)
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            var set = new ObservableCollection<KeyTuer>();
            using (var excelEngine = new ExcelEngine())
            {
                var sheet = excelEngine.Excel.Workbooks.Open(path).Worksheets[0];
                // Syncfusion cell indexes are one-based, so this scans rows 8 through 838, 831
                // rows in all; rows below 838 are never read.
                for (var i = 8; i < 839; i++)
                {
                    var elem = LeseTuerSimple(i,sheet);
                    if(!string.IsNullOrWhiteSpace(elem.Id) && !string.IsNullOrWhiteSpace(elem.Bezeichnung))
                    set.Add(elem);
                }
            }
            return set;
        }

        private KeyTuer LeseTuerSimple(int row, IWorksheet sheet)
        {
            // Name and short name both come from column 62, so they are always equal after import.
            var eins = new KeyTuer
            {
                Id = sheet[row, 55].Value,
                Bezeichnung = sheet[row, 62].Value,
                Kurzbezeichnung = sheet[row, 62].Value
            };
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
