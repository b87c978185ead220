/*
 * Builds a protected Excel plan from a template: key names run down the rows, cylinder names run
 * across the columns, and each assigned key/cylinder pair is marked with "X". BerichtErstellen
 * checks its inputs and copies the template to the target path. It then calls Einlesen to capture
 * the template's cell styles into fields, GetData to supply the key and cylinder lists, and
 * FillDocumentWithData. That method builds a fresh workbook, registers a document set, fills the
 * sheet through FillWithData, saves, uploads and updates the set. Failures set FehlerCode and are
 * logged and raised through OnError; errors from the barcode helper and the PDF converter are
 * forwarded through ErrorFired.
 */
using MongoDB.Bson;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Syncfusion.Pdf.Barcode;
using System.Drawing;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{

    public class XlsXPlanMaster
    {
        /// <summary>
        /// Maps cylinder ids to sheet column indices; rebuilt on every FillWithData call and
        /// exposed through Columns.
        /// </summary>
        Dictionary<string, int> columns;
        /// <summary>
        /// Result of the last operation; reset to None at the start of BerichtErstellen and
        /// FillWithData, and read by LogFehler for the log message.
        /// </summary>
        DokumentenFehlercode myFehlerCode;
        /// <summary>
        /// Maps key ids to sheet row indices, built alongside columns in FillWithData.
        /// </summary>
        Dictionary<string, int> rows;
        /// <summary>
        /// Template workbook opened by Einlesen; FillDocumentWithData declares a local of the same
        /// name for the output workbook, which hides this field there.
        /// </summary>
        private IWorkbook myWorkbook;
        private IWorksheet myWorkSheet;
        /// <summary>
        /// Output-workbook styles, recreated in each FillDocumentWithData call from the matching
        /// template styles.
        /// </summary>
        private IStyle reportNameStyle;
        private IStyle headerTextStyle;
        private IStyle markStyle;
        private IStyle rowTextStyle;
        private IStyle dateStyle;
        // Nötig um die Styles einlesen zu können
        private IStyles templateStyles;
        /// <summary>
        /// Template styles taken from fixed cells by Einlesen (A1 report name, C3 header, C4 mark,
        /// B4 row text, A5 date); they must be set before FillDocumentWithData copies from them.
        /// </summary>
        private IStyle templateReportNameStyle;
        private IStyle templateHeaderColumnStyle;
        private IStyle templateMarkStyle;
        private IStyle templateRowStyle;
        private IStyle templateDateStyle;
        /// <summary>
        /// Width of template column C, applied to every cylinder column in the output.
        /// </summary>
        private Double HeadercellWidth;

        /// <summary>
        /// Starts with an empty handler, so raising it needs no subscriber; Daten_ErrorFired
        /// re-raises errors from helper objects with this instance as sender.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            if (ErrorFired != null)
            {
                ErrorFired(this, e);
            }

        }

        /// <summary>
        /// Raised by Error, and therefore by LogFehler, only when something is subscribed.
        /// </summary>
        public event EventHandler<FehlerEventArgs> OnError;

        public DokumentenFehlercode FehlerCode
        {
            get { return myFehlerCode; }
        }
        /// <summary>
        /// Passed to KeyMergeData as a string; a value of another type reaches it as null because
        /// of the "as" cast.
        /// </summary>
        public object SuchKriterium
        {
            get;
            set;
        }
        /// <summary>
        /// Key list read as a KeySchluesselCollection in FillWithData; SetXData sets it.
        /// </summary>
        public object DataListRow
        {
            get;
            set;
        }
        /// <summary>
        /// Cylinder list read as a KeyZylinderCollection in FillWithData; SetYData sets it.
        /// </summary>
        public object DataListColumn
        {
            get;
            set;
        }

        public ObservableCollection<string> DokumentenFehler
        {
            get
            {
                return null;
            }
        }


        public Dictionary<string, int> Columns
        {
            get { return columns; }
        }

        public Dictionary<string, int> Rows
        {
            get { return rows; }
        }


        /// <summary>
        /// Einen Bericht auf Basis einer Tempplatedatei erstellen und aus den Daten einer Suche füllen.
        /// </summary>
        /// <param name="search">Art der Suche soll hier angegeben werden. </param>
        /// <param name="templateFileName">Name der Vorlage</param>
        /// <param name="fileName">Name der Ausgabedatei</param>
        /// <param name="reportName">Name des Reportes, der im Ausarbeitung gedruckt werden soll</param>
        public bool BerichtErstellen(object search, string templateFileName, string fileName, string reportName, bool mandatory, bool startExcel)
        {
            // Same as the full overload with createPdf false.
            return BerichtErstellen(search, templateFileName, fileName, reportName, mandatory, startExcel, false);
        }

        /// <summary>
        /// Einen Bericht auf Basis einer Tempplatedatei erstellen und aus den Daten einer Suche füllen.
        /// </summary>
        /// <param name="search">Art der Suche soll hier angegeben werden. </param>
        /// <param name="templateFileName">Name der Vorlage</param>
        /// <param name="fileName">Name der Ausgabedatei</param>
        /// <param name="reportName">Name des Reportes, der im Ausarbeitung gedruckt werden soll</param>
        public bool BerichtErstellen(object search, string templateFileName, string fileName, string reportName, bool mandatory, bool startExcel, bool createPdf)
        {
            // Reset first, so a successful run reports None even after an earlier failure.
            myFehlerCode = DokumentenFehlercode.None;
            // Registered before Einlesen and FillDocumentWithData create their ExcelEngine
            // instances.
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            // Checks run in this order: target, template name, report name, then whether the
            // template exists; the first failure decides the error code.
            if (string.IsNullOrEmpty(fileName))
            {
                myFehlerCode = DokumentenFehlercode.DestinationIsNull;
                LogFehler();
                return false;
            }

            if (string.IsNullOrEmpty(templateFileName))
            {
                myFehlerCode = DokumentenFehlercode.TemplateIsNull;
                LogFehler();
                return false;
            }

            if (string.IsNullOrEmpty(reportName))
            {
                myFehlerCode = DokumentenFehlercode.UnknownError;
                LogFehler();
                return false;
            }

            FileInfo templateInfo = new FileInfo(templateFileName);
            if (!templateInfo.Exists)
            {
                myFehlerCode = DokumentenFehlercode.TemplateIsNull;
                LogFehler();
                return false;
            }

            // Every listed copy exception maps to ErrorDuringCopy; any other exception propagates.
            // FileNotFound, DirectoryNotFound and PathTooLong must stay above the IOException
            // catch because C# rejects a catch for a derived type after its base type.
            try
            {
                // Overwrites an existing target file.
                File.Copy(templateFileName, fileName, true);
            }
            catch (UnauthorizedAccessException)
            {
                myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                LogFehler();
                return false;
            }
            catch (ArgumentNullException)
            {
                myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                LogFehler();
                return false;
            }
            catch (ArgumentException)
            {
                myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                LogFehler();
                return false;
            }
            catch (PathTooLongException)
            {
                myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                LogFehler();
                return false;
            }
            catch (DirectoryNotFoundException)
            {
                myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                LogFehler();
                return false;
            }
            catch (FileNotFoundException)
            {
                myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                LogFehler();
                return false;
            }
            catch (IOException)
            {
                myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                LogFehler();
                return false;
            }
            catch (NotSupportedException)
            {
                myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                LogFehler();
                return false;
            }


            // Einlesen opens the template path, not the copy, to read its styles.
            if (!Einlesen(templateFileName))
            {
                return false;
            }
            // Must run before filling so that DataListRow and DataListColumn hold the lists
            // FillWithData casts.
            GetData(search);
            if (!FillDocumentWithData(fileName, reportName))
            {
                return false;
            }
            // With "Berichte als PDF" the plan is converted like the other reports, and the PDF is opened.
            if (createPdf)
            {
                // Execute returns the path of the converted file; it replaces fileName, so the
                // later Process.Start opens the PDF rather than the workbook.
                var converter = new XlsxToPdf();
                converter.ErrorFired += Daten_ErrorFired;
                fileName = converter.Execute(fileName);
                if (string.IsNullOrEmpty(fileName))
                {
                    myFehlerCode = DokumentenFehlercode.ErrorPDFConvert;
                    LogFehler();
                    return false;
                }
            }
            // Runs only after every earlier step has succeeded, using the PDF path when createPdf
            // is set.
            if (startExcel) { Process.Start(fileName); }

            return true;
        }
        /// <summary>
        /// Einlesen einer bestehenden Excel-Datei mit den ganzen vordefinierten Formeln usw.
        /// </summary>
        /// <param name="templateName">Name der Excel-Datei</param>
        /// <returns>Success oder nicht</returns>
        public bool Einlesen(string templateName)
        {
            // Repeats the existence check because this method is public and can be called without
            // BerichtErstellen.
            FileInfo templateInfo = new FileInfo(templateName);
            if (!templateInfo.Exists)
            {
                myFehlerCode = DokumentenFehlercode.TemplateIsNull;
                LogFehler();
                return false;
            }

            // The engine is not disposed here, and the template styles stored below are still read
            // later in FillDocumentWithData.
            ExcelEngine excelEngine = new ExcelEngine();
            try
            {
                myWorkbook = excelEngine.Excel.Workbooks.Open(templateName);
                // Only the first worksheet is used; its fixed cells supply the styles. Any
                // exception while opening or reading returns false without setting FehlerCode or
                // logging.
                myWorkSheet = myWorkbook.Worksheets[0];
                templateStyles = myWorkbook.Styles;
                templateHeaderColumnStyle = myWorkSheet["C3"].CellStyle;
                templateMarkStyle = myWorkSheet["C4"].CellStyle;
                templateRowStyle = myWorkSheet["B4"].CellStyle;
                templateReportNameStyle = myWorkSheet["A1"].CellStyle;
                templateDateStyle = myWorkSheet["A5"].CellStyle;
                this.HeadercellWidth = myWorkSheet["C3"].ColumnWidth;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Daten aus der Abfrage abholen.
        /// </summary>
        public virtual void GetData(object data)
        {

        }

        /// <summary>
        /// Die Daten für die X-Achse setzen
        /// </summary>
        /// <param name="daten"></param>
        public void SetXData(object daten)
        {
            // The X axis data becomes the row list, which FillWithData expects to be keys.
            DataListRow = daten;
        }

        /// <summary>
        /// Die Daten für die Y-Achse setzen
        /// </summary>
        /// <param name="daten"></param>
        public void SetYData(object daten)
        {
            // The Y axis data becomes the column list, which FillWithData expects to be cylinders.
            DataListColumn = daten;
        }

        /// <summary>
        /// Works on a new workbook, not the copied template. SaveAs at the end writes it over the
        /// copy at fileName, so the template contributes only the style properties copied here and
        /// the column width.
        /// </summary>
        private bool FillDocumentWithData(string fileName, string reportName)
        {
            myFehlerCode = DokumentenFehlercode.None;
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                IApplication application = excelEngine.Excel;
                application.DefaultVersion = ExcelVersion.Excel2016;
                // Local workbook that hides the template field; the styles added below belong to
                // this workbook.
                IWorkbook myWorkbook = application.Workbooks.Create(1);
                IWorksheet sheet = myWorkbook.Worksheets[0];
                sheet.Name = "Daten";
                sheet.IsGridLinesVisible = false;

                // headerTextStyle holen
                headerTextStyle = myWorkbook.Styles.Add("HeaderStyle");
                // Each style copies only the properties listed between BeginUpdate and EndUpdate;
                // other template formatting, such as number formats, is not carried over. Only the
                // header style also takes the rotation.
                headerTextStyle.BeginUpdate();
                headerTextStyle.Color = templateHeaderColumnStyle.Color;
                headerTextStyle.Font.Bold = templateHeaderColumnStyle.Font.Bold;
                headerTextStyle.Font.FontName = templateHeaderColumnStyle.Font.FontName;
                headerTextStyle.Font.Size = templateHeaderColumnStyle.Font.Size;
                headerTextStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = templateHeaderColumnStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle;
                headerTextStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = templateHeaderColumnStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle;
                headerTextStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = templateHeaderColumnStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle;
                headerTextStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = templateHeaderColumnStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle;
                headerTextStyle.Rotation = templateHeaderColumnStyle.Rotation;
                headerTextStyle.HorizontalAlignment = templateHeaderColumnStyle.HorizontalAlignment;
                headerTextStyle.VerticalAlignment = templateHeaderColumnStyle.VerticalAlignment;
                headerTextStyle.EndUpdate();
                // markStyle holen
                markStyle = myWorkbook.Styles.Add("BodyStyle");
                markStyle.BeginUpdate();
                markStyle.Color = templateMarkStyle.Color;
                markStyle.Font.Bold = templateMarkStyle.Font.Bold;
                markStyle.Font.FontName = templateMarkStyle.Font.FontName;
                markStyle.Font.Size = templateMarkStyle.Font.Size;
                markStyle.HorizontalAlignment = templateMarkStyle.HorizontalAlignment;
                markStyle.VerticalAlignment = templateMarkStyle.VerticalAlignment;
                markStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = templateMarkStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle;
                markStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = templateMarkStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle;
                markStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = templateMarkStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle;
                markStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = templateMarkStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle;
                markStyle.EndUpdate();

                // rowTextStyle holen
                rowTextStyle = myWorkbook.Styles.Add("altBodyStyle");
                rowTextStyle.BeginUpdate();
                rowTextStyle.Color = templateRowStyle.Color;
                rowTextStyle.Font.Bold = templateRowStyle.Font.Bold;
                rowTextStyle.Font.FontName = templateRowStyle.Font.FontName;
                rowTextStyle.Font.Size = templateRowStyle.Font.Size;
                rowTextStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = templateRowStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle;
                rowTextStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = templateRowStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle;
                rowTextStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = templateRowStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle;
                rowTextStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = templateRowStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle;
                rowTextStyle.HorizontalAlignment = templateRowStyle.HorizontalAlignment;
                rowTextStyle.VerticalAlignment = templateRowStyle.VerticalAlignment;
                rowTextStyle.EndUpdate();
                // reportnameStyle holen
                reportNameStyle = myWorkbook.Styles.Add("ReportNameStyle");
                reportNameStyle.BeginUpdate();
                reportNameStyle.Color = templateReportNameStyle.Color;
                reportNameStyle.Font.Bold = templateReportNameStyle.Font.Bold;
                reportNameStyle.Font.FontName = templateReportNameStyle.Font.FontName;
                reportNameStyle.Font.Size = templateReportNameStyle.Font.Size;
                reportNameStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = templateReportNameStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle;
                reportNameStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = templateReportNameStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle;
                reportNameStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = templateReportNameStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle;
                reportNameStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = templateReportNameStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle;
                reportNameStyle.HorizontalAlignment = templateReportNameStyle.HorizontalAlignment;
                reportNameStyle.VerticalAlignment = templateReportNameStyle.VerticalAlignment;
                reportNameStyle.EndUpdate();
                // dateStyle holen
                dateStyle = myWorkbook.Styles.Add("DateStyle");
                dateStyle.BeginUpdate();
                dateStyle.Color = templateDateStyle.Color;
                dateStyle.Font.Bold = templateDateStyle.Font.Bold;
                dateStyle.Font.FontName = templateDateStyle.Font.FontName;
                dateStyle.Font.Size = templateDateStyle.Font.Size;
                dateStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = templateDateStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle;
                dateStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = templateDateStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle;
                dateStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = templateDateStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle;
                dateStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = templateDateStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle;
                dateStyle.HorizontalAlignment = templateDateStyle.HorizontalAlignment;
                dateStyle.VerticalAlignment = templateDateStyle.VerticalAlignment;
                dateStyle.EndUpdate();

                // The document set must exist before filling, because its id is encoded in the QR
                // image placed on the sheet.
                string username = Datenfunktionen.GetCurrentUserName();
                KeyMergeData mergeData = new KeyMergeData(reportName, username, SuchKriterium as string);
                // A null id ends the method with false while FehlerCode stays None.
                string docid = DatenbankKeyDocument.CreateNewDocumentSet(KeyBarcodeHelper.BarcodeMode.Schliessplan, mergeData);
                if (docid == null)
                {
                    return false;
                }
                string docidEncrypted;
                DatenbankKeyBarcode barcodedata = new DatenbankKeyBarcode();
                barcodedata.ErrorFired += new EventHandler<KeyErrorEventArg>(Daten_ErrorFired);
                // The encrypted id is written into the document set at the end; any ErrorFired
                // from the barcode helper is forwarded through Daten_ErrorFired.
                docidEncrypted = barcodedata.EncryptBarcodeForReport(docid);
                if (docidEncrypted == null)
                {
                    return false;
                }

                // FillWithData as shown always returns true, but exceptions from it, such as a
                // null list, propagate out of this method.
                if (!FillWithData(reportName, sheet, docid))
                {
                    return false;
                }
                // Saved before the upload because UploadDocument reads the file from fileName.
                myWorkbook.SaveAs(fileName);
                string save = DatenbankBuckets.UploadDocument(fileName, docid);
                if (save == null)
                {
                    return false;
                }
                // Links the set to the local path, the upload result and the encrypted id under
                // the "##reportid" key; a failure here leaves the file saved and uploaded.
                if (!DatenbankKeyDocument.UpdateDocumentSet(docid, fileName, save, "##reportid", docidEncrypted))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sheet layout: row 1 holds cylinder ids and row 2 cylinder names; column 1 holds key ids
        /// and column 2 key names; the X marks fill the cells where key rows meet cylinder columns.
        /// Rows 1 and 2 and columns 1 and 2 are kept for labels, so mapped indices are expected to
        /// be 3 or more.
        /// </summary>
        private bool FillWithData(string reportname, IWorksheet sheet, string docid)
        {
            myFehlerCode = DokumentenFehlercode.None;
            // Both lists are cast with "as"; a list of the wrong type gives null and makes the
            // foreach loops below throw.
            rows = Entitaeten.DictionaryHelper.Create(DataListRow as KeySchluesselCollection, 3);
            columns = Entitaeten.DictionaryHelper.Create(DataListColumn as KeyZylinderCollection, 3);
            // These limits bound the editable mark area. For example, if they come out as 7 and 6,
            // cells C3:F7 are styled and unlocked, and the QR image is anchored at row 9, column
            // 8.
            int maxRows = Entitaeten.DictionaryHelper.FindMax(rows);
            int maxColumns = Entitaeten.DictionaryHelper.FindMax(columns);

            // Berichtsname eintragen
            sheet.SetText(1, 1, reportname);

            // Schlüsselliste durchlaufen
            foreach (KeySchluessel key in DataListRow as KeySchluesselCollection)
            {
                string desc = key.Bezeichnung;
                string keyid = key.Id;
                int row;
                // Keys with no entry in rows are skipped, so they get no label row.
                if (rows.TryGetValue(keyid, out row))
                {
                    sheet.SetText(row, 1, keyid);
                    sheet.SetText(row, 2, desc);
                    sheet[row, 2].CellStyle = rowTextStyle;
                }
            }
            KeyZylinderCollection zylinder;
            zylinder = DataListColumn as KeyZylinderCollection;
            // Zylinderliste durchlaufen
            foreach (KeyZylinder schloss in zylinder)
            {
                string desc = schloss.Bezeichnung;
                string schlossid = schloss.Id;
                int column;
                if (columns.TryGetValue(schlossid, out column))
                {
                    // The id goes into hidden row 1, the visible name into row 2 with the header
                    // style and the template column width.
                    sheet.SetText(1, column, schlossid);
                    sheet.SetText(2, column, desc);
                    IRange range;
                    range = sheet[2, column];

                    range.CellStyle = headerTextStyle;
                    range.ColumnWidth = HeadercellWidth;
                }
            }
            // Runs one database query per cylinder; a null result is skipped.
            foreach (KeyZylinder zyl in zylinder)
            {
                KeyZuordnungCollection zuordnungen = DatenbankKeySchluessel.SchluesselEinesZylinders(zyl);
                if (zuordnungen != null)
                {

                    foreach (KeyZuordnung key in zuordnungen)
                    {
                        int row, column;
                        // RechterWert is looked up as a key row and LinkerWert as a cylinder
                        // column; an assignment is marked only when both ids are in the plan.
                        if (rows.TryGetValue(key.RechterWert, out row) && columns.TryGetValue(key.LinkerWert, out column))
                        {
                            sheet.SetText(row, column, "X");
                        }
                    }
                }
            }

            // Protection uses a fresh GUID as the password on every call. Cells unlocked below
            // stay editable under it.
            sheet.Protect(Guid.NewGuid().ToString(), ExcelSheetProtection.All);

            // Spalten für die Markierung unlocken.
            if (maxColumns > 3 && maxRows > 3)
            {
                IRange range;
                // Skipped when either limit is 3 or less, so a plan with only one key row or only
                // one cylinder column gets neither the mark style nor unlocked cells.
                range = sheet[3, 3, maxRows, maxColumns];
                range.CellStyle = markStyle;
                range.CellStyle.Locked = false;
            }
            // Erste Spalte und erste Zeile werden ausgeblendet
            sheet.ShowColumn(1, false);
            // Hides the id row and the id column; A1, which holds the report name, lies in both.
            sheet.ShowRow(1, false);
            sheet.AutofitRow(2);
            sheet.AutofitColumn(2);
            // Kopfzeilen und Schlüsselspalte fixieren, damit man trotz Scrollens immer weiß, welche Schlüssel und Schlösser
            // verknüpft werden sollen
            sheet.Range[3, 2].FreezePanes();
            // Encodes the plain document id, not the encrypted one, into an 80 by 80 QR image.
            string barcodeimage = GenerateBarcodeImage(docid, 80, 80);
            if (File.Exists(barcodeimage))
            {
                // Placed two rows below and two columns right of the mark area.
                sheet.Pictures.AddPicture(maxRows + 2, maxColumns + 2, barcodeimage);
            }
            return true;
        }

        private string GenerateBarcodeImage(string barcodeText, int x, int y)
        {
            // Builds a unique temp file name on each call so that reports made one after another
            // do not overwrite each other's image.
            string temporaryFilename = Path.GetTempPath() + Guid.NewGuid().ToString() + ".png";
            //Create a new bi-dimensional barcode.
            PdfQRBarcode barcode1 = new PdfQRBarcode();
            //Specify the barcode text.
            barcode1.Text = barcodeText;
            //Specify the barcode size.
            barcode1.Size = new SizeF(x, y);
            //Specify the XDimension.
            barcode1.XDimension = 7;
            //Specify the barcode error correction level
            barcode1.ErrorCorrectionLevel = PdfErrorCorrectionLevel.High;
            // Saves the barcode image as a file under the temp name, and that path is returned for
            // AddPicture.
            barcode1.ToImage().Save(temporaryFilename);
            return temporaryFilename;
        }

        #region Fehlerbehandlung
        /// <summary>
        /// Must be called after myFehlerCode is set: its enum description is both the log text and
        /// the OnError message.
        /// </summary>
        private void LogFehler()
        {

            string message = EnumEx.GetEnumDescription(myFehlerCode);
            LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), message);
            Error(new FehlerEventArgs("EventXlsxMaster", "XlsxMaster", message));

        }

        /// <summary>
        /// Protected so that derived classes can raise OnError with their own arguments.
        /// </summary>
        protected void Error(FehlerEventArgs e)
        {
            if (OnError != null)
            {
                OnError(this, e);
            }
        }

        /// <summary>
        /// Builds a separate one-sheet workbook, colours its first style red, applies it to B2 and
        /// saves it as CellFormats.xlsx in the current directory; no field of this class is read or
        /// changed.
        /// </summary>
        private void LoadStyleFromTemplate()
        {
            using (ExcelEngine excelEngine = new ExcelEngine())
            {
                IApplication application = excelEngine.Excel;
                application.DefaultVersion = ExcelVersion.Excel2013;
                IWorkbook workbook = application.Workbooks.Create(1);

                IWorksheet worksheet = workbook.Worksheets[0];

                worksheet["B2"].Text = "Text";

                //Take the first style of the workbook.
                IStyle headingStyle = workbook.Styles[0];

                //Set color
                headingStyle.ColorIndex = ExcelKnownColors.Red;

                //Apply style for a range
                worksheet["B2"].CellStyle = headingStyle;

                //Save the workbook.
                workbook.SaveAs("CellFormats.xlsx");

                //Close the workbook
                workbook.Close();
            }

        }
        #endregion
    }
}
