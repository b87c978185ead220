/*
 * Reads assignment pairs from the first worksheet of an Excel workbook and returns them as
 * KeyZuordnung objects tagged with a KeyMatrix kind. Three Execute methods scan the same fixed row
 * range and read a left and a right value from each row, differing only in the columns used and
 * the kind set. ExecuteSchluesselSchliessanlage instead reads a grid of cells row by row and
 * gathers the pairs in the shared ZuordnungZentral field. Every method keeps a pair only when both
 * values are non-blank.
 */
using Syncfusion.Licensing;
using Syncfusion.XlsIO;
using System;
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportZuordnungXlsx
    {
        /// <summary>
        /// Filled by ReadRowSchluesselSchliessanlage and returned by
        /// ExecuteSchluesselSchliessanlage; it is replaced with a new collection at the start of
        /// each such call, so a collection handed out earlier is not cleared by a later call.
        /// </summary>
        private ObservableCollection<KeyZuordnung> ZuordnungZentral = new ObservableCollection<KeyZuordnung>();
        public ImportZuordnungXlsx()
        {
            
        }

        public event EventHandler<KeyErrorEventArg> ErrorFired;
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        public virtual ObservableCollection<KeyZuordnung> ExecuteTuerZylinder(string path)
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            var set = new ObservableCollection<KeyZuordnung>();
            using (var excelEngine = new ExcelEngine())
            {
                var sheet = excelEngine.Excel.Workbooks.Open(path).Worksheets[0];
                // Rows 8 through 838 are read; a row is skipped when either cell is blank, so a
                // partly filled row adds nothing.
                for (var i = 8; i < 839; i++)
                {
                    var zuo = LeseZuordnungTuerZylinderSimple(i, sheet);
                    if (!string.IsNullOrWhiteSpace(zuo.RechterWert) && !string.IsNullOrWhiteSpace(zuo.LinkerWert))
                        set.Add(zuo);
                }
            }
            return set;
        }

        private KeyZuordnung LeseZuordnungTuerZylinderSimple(int row, IWorksheet sheet)
        {
            // Column 55 is the column ImportTuerXlsx reads as the door id and column 54 the one
            // ImportZylinderXlsx reads as the cylinder id, so each pair links a door to the
            // cylinder in the same row.
            var zuo = new KeyZuordnung
            {
                LinkerWert = sheet[row, 55].Value,
                RechterWert = sheet[row, 54].Value,
                Zuordnung = (int)KeyMatrix.ZylinderTuer
            };
            return zuo;
        }
        public virtual ObservableCollection<KeyZuordnung> ExecuteZylinderSchliessanlage(string path)
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            var set = new ObservableCollection<KeyZuordnung>();
            using (var excelEngine = new ExcelEngine())
            {
                var sheet = excelEngine.Excel.Workbooks.Open(path).Worksheets[0];
                for (var i = 8; i < 839; i++)
                {
                    var zuo = LeseZuordnungZylinderSchliessanlageSimple(i, sheet);
                    if (!string.IsNullOrWhiteSpace(zuo.RechterWert) && !string.IsNullOrWhiteSpace(zuo.LinkerWert))
                        set.Add(zuo);
                }
            }
            return set;
        }

        private KeyZuordnung LeseZuordnungZylinderSchliessanlageSimple(int row, IWorksheet sheet)
        {
            // The left value comes from column 65 and the right from column 54, the cylinder id
            // column.
            var zuo = new KeyZuordnung
            {
                LinkerWert = sheet[row, 65].Value,
                RechterWert = sheet[row, 54].Value,
                Zuordnung = (int)KeyMatrix.ZylinderSchliessanlage
            };
            return zuo;
        }

        public virtual ObservableCollection<KeyZuordnung> ExecuteTuerObjekt(string path)
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            var set = new ObservableCollection<KeyZuordnung>();
            using (var excelEngine = new ExcelEngine())
            {
                var sheet = excelEngine.Excel.Workbooks.Open(path).Worksheets[0];
                for (var i = 8; i < 839; i++)
                {
                    var zuo = LeseZuordnungTuerObjektSimple(i, sheet);
                    if (!string.IsNullOrWhiteSpace(zuo.RechterWert) && !string.IsNullOrWhiteSpace(zuo.LinkerWert))
                        set.Add(zuo);
                }
            }
            return set;
        }

        private KeyZuordnung LeseZuordnungTuerObjektSimple(int row, IWorksheet sheet)
        {
            // Here column 55, the door id column, gives the right value and column 63 the left.
            var zuo = new KeyZuordnung
            {
                LinkerWert = sheet[row, 63].Value,
                RechterWert = sheet[row, 55].Value,
                Zuordnung = (int)KeyMatrix.TuerObjekt
            };
            return zuo;
        }

        public ObservableCollection<KeyZuordnung> ExecuteSchluesselSchliessanlage(string path)
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            // Must happen before the ReadRow calls, which append to this field; without it a
            // second call would also return the pairs of the first.
            ZuordnungZentral = new ObservableCollection<KeyZuordnung>();
            using (var excelEngine = new ExcelEngine())
            {
                var sheet = excelEngine.Excel.Workbooks.Open(path).Worksheets[0];
                // Each call scans one row, and the pairs appear in the order of these calls, so
                // those of row 97 come before those of row 1. Nine rows of 52 columns give at most
                // 468 pairs.
                ReadRowSchluesselSchliessanlage(97, sheet);
                ReadRowSchluesselSchliessanlage(1, sheet);
                ReadRowSchluesselSchliessanlage(187, sheet);
                ReadRowSchluesselSchliessanlage(263, sheet);
                ReadRowSchluesselSchliessanlage(348, sheet);
                ReadRowSchluesselSchliessanlage(418, sheet);
                ReadRowSchluesselSchliessanlage(519, sheet);
                ReadRowSchluesselSchliessanlage(620, sheet);
                ReadRowSchluesselSchliessanlage(716, sheet);
            }
            return ZuordnungZentral;
        }

        private void ReadRowSchluesselSchliessanlage(int start, IWorksheet sheet)
        {
            // Columns 1 through 52 of the given row are read; each non-blank cell becomes one
            // pair.
            for (var k = 1; k < 53; k++)
            {
                var zuo = LeseSchluesselSchliessanlageSimple(start, k, sheet);
                if (zuo != null && !string.IsNullOrWhiteSpace(zuo.LinkerWert) && !string.IsNullOrWhiteSpace(zuo.RechterWert))
                    ZuordnungZentral.Add(zuo);
            }
        }

        private KeyZuordnung LeseSchluesselSchliessanlageSimple(int start, int col, IWorksheet sheet)
        {
            // Every pair takes its left value from the single cell at row 8, column 65, whatever
            // row and column are scanned, so if that cell is blank no pair is added at all.
            var zuo = new KeyZuordnung
            {
                RechterWert = sheet[start, col].Value,
                LinkerWert = sheet[8, 65].Value,
                Zuordnung = (int)KeyMatrix.SchluesselSchliessanlage
            };
            return zuo;
        }
        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }
    }
}
