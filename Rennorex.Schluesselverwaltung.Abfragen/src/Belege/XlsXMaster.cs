/*
 * Builds an Excel report from a template workbook and a two-dimensional string table, can convert
 * it to PDF, and stores the result as a registered document. BerichtErstellen drives each run: it
 * checks its arguments, copies the template to the destination, reads the template through
 * Einlesen, lets GetData supply rows through SetData, and then calls FillDocumentWithData.
 * Einlesen keeps the template's first two rows and the cell styles of A1 to A5 in fields.
 * FillDocumentWithData copies those styles into named styles of a new workbook, and FillWithData
 * uses them to lay out the title, date, column labels, striped body rows, autofilter and a QR
 * code. Failures set myFehlerCode and raise ErrorFired, and many of them also go through
 * LogFehler, which logs the error and raises OnError.
 */
namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using Syncfusion.Pdf.Barcode;
    using Syncfusion.XlsIO;
    using Rennorex.Schluesselverwaltung.Datenbank;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Logging;

    /// <summary>
    /// An instance holds the state of one report run at a time; every field below is overwritten by
    /// later runs, so FehlerCode and the styles always reflect the most recent call.
    /// </summary>
    public class XlsXMaster
    {
        /// <summary>
        /// Table to be written. Row 0 holds the column labels placed in sheet row 4, and rows 1 and
        /// up are body rows; GetLength(1) sets the width of every block on the sheet. Only SetData
        /// assigns it, and it keeps its value from one run to the next.
        /// </summary>
        private string[,] daten;
        /// <summary>
        /// Leading non-empty texts of template row 1, trimmed by CopyArray; Einlesen sets this to
        /// null at its start and fills it only when it succeeds.
        /// </summary>
        private string[] header;
        /// <summary>
        /// Outcome of the latest step. It is reset to None at the start of BerichtErstellen,
        /// FillDocumentWithData and FillWithData, so after a failed run it names the check that
        /// failed.
        /// </summary>
        private DokumentenFehlercode myFehlerCode;
        private string[] titel;
        /// <summary>
        /// Template workbook and its first sheet, opened by Einlesen; the output is built in a
        /// separate workbook, not in these.
        /// </summary>
        private IWorkbook myWorkbook;
        private IWorksheet myWorkSheet;

        /// <summary>
        /// Named styles of the output workbook, created anew in FillDocumentWithData on each run
        /// from the matching template styles below.
        /// </summary>
        private IStyle reportNameStyle;
        private IStyle headerStyle;
        private IStyle bodyStyle;
        private IStyle altBodyStyle;
        private IStyle dateStyle;
        private IStyles templateStyles;
        /// <summary>
        /// Cell styles taken from template cells A1 (header), A2 (body), A3 (alternate body), A4
        /// (report name) and A5 (date); Einlesen must set them before FillDocumentWithData reads
        /// them.
        /// </summary>
        private IStyle templateReportNameStyle;
        private IStyle templateHeaderStyle;
        private IStyle templateBodyStyle;
        private IStyle templateAltBodyStyle;
        private IStyle templateDateStyle;

        /// <summary>
        /// Initialised with an empty delegate, so the class can raise it without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Relays errors raised by the barcode database helper and the PDF converter to this
        /// object's subscribers, with this object as the sender.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            this.ErrorFired(this, e);
        }

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Unlike ErrorFired, this can be null; Error checks it before raising it, and LogFehler
        /// calls Error.
        /// </summary>
        public event EventHandler<FehlerEventArgs> OnError;

        public DokumentenFehlercode FehlerCode
        {
            get
            {
                return this.myFehlerCode;
            }
        }

        public object SuchKriterium { get; set; }

        public object DataList { get; set; }

        public ObservableCollection<string> DokumentenFehler
        {
            get
            {
                return null;
            }
        }

        public string[] HeaderDaten
        {
            get
            {
                return this.header;
            }
        }

        public string[] Titel
        {
            get
            {
                return this.titel;
            }
        }

        /// <summary>
        /// Same as the six-argument overload with createPdf set to false, so only the xlsx file is
        /// produced.
        /// </summary>
        public bool BerichtErstellen(string templateFileName, string fileName, string reportName, bool mandatory, bool startProcess)
        {
            return this.BerichtErstellen(templateFileName, fileName, reportName, mandatory, startProcess, false);
        }

        /// <summary>
        /// Returns true once the report has been built and stored, even if opening it afterwards
        /// fails; on false, FehlerCode and ErrorFired carry the reason. It checks for a non-empty
        /// destination, a non-empty template name, a non-empty report name and an existing
        /// template, in that order.
        /// </summary>
        public bool BerichtErstellen(string templateFileName, string fileName, string reportName, bool mandatory, bool startProcess, bool createPdf)
        {
            // Init Error Code
            this.myFehlerCode = DokumentenFehlercode.None;

            // Registers the library license before any workbook is opened in this run.
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");

            #region Check input parameterrs
            if (string.IsNullOrEmpty(fileName))
            {
                this.myFehlerCode = DokumentenFehlercode.DestinationIsNull;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_DESTINATIONFILENAME_MISSING, string.Empty));
                this.LogFehler();
                return false;
            }

            if (string.IsNullOrEmpty(templateFileName))
            {
                this.myFehlerCode = DokumentenFehlercode.TemplateIsNull;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_TEMPLATEFILENAME_MISSING, string.Empty));
                this.LogFehler();
                return false;
            }

            // A missing report name has no code of its own and is recorded as UnknownError, with
            // its own message key on ErrorFired.
            if (string.IsNullOrEmpty(reportName))
            {
                this.myFehlerCode = DokumentenFehlercode.UnknownError;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_REPORTNAME_MISSING, string.Empty));
                this.LogFehler();
                return false;
            }

            // The template's existence is checked before the copy; Einlesen checks it again for
            // callers that invoke Einlesen directly.
            var templateFileInfo = new FileInfo(templateFileName);
            if (!templateFileInfo.Exists)
            {
                this.myFehlerCode = DokumentenFehlercode.TemplateIsNull;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_TEMPLATEFILENAME_MISSING, string.Empty));
                this.LogFehler();
                return false;
            }
            #endregion

            #region Build Destination Filename
            // Derived exception types are caught before their base types, as C# requires:
            // ArgumentNullException before ArgumentException, and the path, directory and file
            // exceptions before IOException. Each branch records ErrorDuringCopy and passes on the
            // exception message.
            try
            {
                // Overwrites any existing destination file with the template; FillDocumentWithData
                // later saves the generated workbook to this same path.
                File.Copy(templateFileName, fileName, true);
            }
            catch (UnauthorizedAccessException unauthorizedAccessException)
            {
                this.myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_COPY_ERROR, unauthorizedAccessException.Message));
                this.LogFehler();
                return false;
            }
            catch (ArgumentNullException argumentNullException)
            {
                this.myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_COPY_ERROR, argumentNullException.Message));
                this.LogFehler();
                return false;
            }
            catch (ArgumentException argumentException)
            {
                this.myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_COPY_ERROR, argumentException.Message));
                this.LogFehler();
                return false;
            }
            catch (PathTooLongException pathTooLongException)
            {
                this.myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_COPY_ERROR, pathTooLongException.Message));
                this.LogFehler();
                return false;
            }
            catch (DirectoryNotFoundException directoryNotFoundException)
            {
                this.myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_COPY_ERROR, directoryNotFoundException.Message));
                this.LogFehler();
                return false;
            }
            catch (FileNotFoundException fileNotFoundException)
            {
                this.myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_COPY_ERROR, fileNotFoundException.Message));
                this.LogFehler();
                return false;
            }
            catch (IOException ioException)
            {
                this.myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_COPY_ERROR, ioException.Message));
                this.LogFehler();
                return false;
            }
            catch (NotSupportedException notSupportedException)
            {
                this.myFehlerCode = DokumentenFehlercode.ErrorDuringCopy;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_COPY_ERROR, notSupportedException.Message));
                this.LogFehler();
                return false;
            }
            #endregion

            // Reads from templateFileName rather than from the copy; this fills header, titel and
            // the template styles that FillDocumentWithData depends on.
            if (!this.Einlesen(templateFileName))
            {
                return false;
            }

            // Derived classes fetch their rows here and hand them on through SetData; the base
            // implementation keeps the rows that a caller set with SetData.
            this.GetData();

            // Creates, saves, optionally converts and uploads the report; the PDF name it works
            // with stays local to it, so fileName here still names the xlsx file.
            if (!this.FillDocumentWithData(fileName, reportName, createPdf))
            {
                return false;
            }

            // The name to open is derived from fileName by swapping the extension, for example
            // bericht.xlsx becomes bericht.pdf.
            if (createPdf)
            {
                fileName = Path.ChangeExtension(fileName, ".pdf");
            }

            // Opens the result with the shell's associated program. A missing file only sets
            // NoOutputFile and logs it; the method still returns true, because the report has
            // already been stored.
            if (startProcess)
            {
                try
                {
                    Process.Start(fileName);
                }
                catch (FileNotFoundException)
                {
                    this.myFehlerCode = DokumentenFehlercode.NoOutputFile;
                    this.LogFehler();
                }
            }

            return true;
        }

        private void Converter_ErrorFired(object sender, KeyErrorEventArg e)
        {
            this.myFehlerCode = DokumentenFehlercode.ErrorPDFConvert;
            this.LogFehler();
        }

        /// <summary>
        /// Opens the template's first worksheet, reads rows 1 and 2 as text and captures the five
        /// template styles. Returns false when the file is missing, when opening or reading fails,
        /// or when cell A1 or A2 is empty. In every false case header and titel stay null, because
        /// they are cleared first and set only at the end.
        /// </summary>
        public bool Einlesen(string templateName)
        {
            var meineZeile1 = new string[256];
            var meineZeile2 = new string[256];

            this.header = null;
            this.titel = null;

            var templateInfo = new FileInfo(templateName);
            if (!templateInfo.Exists)
            {
                this.myFehlerCode = DokumentenFehlercode.TemplateIsNull;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_TEMPLATEFILENAME_MISSING, string.Empty));
                this.LogFehler();
                return false;
            }

            var excelEngine = new ExcelEngine();
            try
            {
                this.myWorkbook = excelEngine.Excel.Workbooks.Open(templateName);
                this.myWorkSheet = this.myWorkbook.Worksheets[0];

                // Line 1 Header
                meineZeile1 = LeseZeileEin(this.myWorkSheet, 1);

                // Line 2 Titel
                meineZeile2 = LeseZeileEin(this.myWorkSheet, 2);

                // Store styles
                this.templateStyles = this.myWorkbook.Styles;
                // Cells A1 and A2 serve twice: their texts are the first header and title entries,
                // and their styles become the header and body styles.
                this.templateHeaderStyle = this.myWorkSheet["A1"].CellStyle;
                this.templateBodyStyle = this.myWorkSheet["A2"].CellStyle;
                this.templateAltBodyStyle = this.myWorkSheet["A3"].CellStyle;
                this.templateReportNameStyle = this.myWorkSheet["A4"].CellStyle;
                this.templateDateStyle = this.myWorkSheet["A5"].CellStyle;
            }
            catch (Exception e)
            {
                // An exception from opening or reading is passed on with its message through
                // ErrorFired.
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_EXCEL_TEMPLATE_ERROR, e.Message));
                return false;
            }

            // Row 1 must have a non-empty cell in column A, otherwise there is no header.
            if (string.IsNullOrEmpty(meineZeile1[0]))
            {
                this.myFehlerCode = DokumentenFehlercode.NotEnoughColumns;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_EXCEL_TEMPLATE_NOT_ENOUGH_COLUMNS, string.Empty));
                this.LogFehler();
                return false;
            }

            if (string.IsNullOrEmpty(meineZeile2[0]))
            {
                this.myFehlerCode = DokumentenFehlercode.TabledataNull;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_EXCEL_TEMPLATE_TABLE_TITEL_MISSING, string.Empty));
                this.LogFehler();
                return false;
            }

            // Each row is trimmed to its entries before the first empty cell.
            this.header = CopyArray(meineZeile1);
            this.titel = CopyArray(meineZeile2);

            return true;
        }

        /// <summary>
        /// The base version leaves daten unchanged, so the report uses the rows from the last
        /// SetData call, which may come from an earlier run.
        /// </summary>
        public virtual void GetData()
        {
        }

        /// <summary>
        /// Stores the array reference itself, so changes the caller makes to the array before
        /// FillWithData runs appear in the report.
        /// </summary>
        public void SetData(string[,] meineDaten)
        {
            this.daten = meineDaten;
        }

        #region Hilfsfunktionen
        /// <summary>
        /// Returns a new array with the leading entries up to the first null or empty one; for
        /// {"Nr","Name","",...} the result is {"Nr","Name"}. Returns null for a null input or when
        /// GetRealLength gives 0.
        /// </summary>
        private static string[] CopyArray(string[] test)
        {
            if (test == null)
            {
                return null;
            }

            var zeileBreite = GetRealLength(test);
            if (zeileBreite == 0)
            {
                return null;
            }

            var values = new string[zeileBreite];

            for (var i = 0; i < zeileBreite; i++)
            {
                values[i] = test[i];
            }

            return values;
        }

        /// <summary>
        /// Returns the index of the first null or empty entry, which equals the count of filled
        /// entries before it. A null array, an empty first entry, or an array with no empty entry
        /// all give 0. Arrays from LeseZeileEin have null slots 249 to 255, so for them the result
        /// is at most 249.
        /// </summary>
        private static int GetRealLength(string[] test)
        {
            if (test == null)
            {
                return 0;
            }

            for (var i = 0; i < test.Length; i++)
            {
                if (string.IsNullOrEmpty(test[i]))
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Reads the text of columns 1 to 249 of one sheet row into a 256-slot array at index
        /// column minus 1. A cell whose read throws becomes an empty string, and slots 249 to 255
        /// stay null.
        /// </summary>
        private static string[] LeseZeileEin(IWorksheet sheet, int zeile)
        {
            var daten = new string[256];
            if (sheet == null)
            {
                return null;
            }

            var text = string.Empty;
            for (var i = 1; i < 250; i++)
            {
                try
                {
                    text = sheet.GetText(zeile, i);

                    daten[i - 1] = text;
                }
                catch (Exception)
                {
                    daten[i - 1] = string.Empty;
                }
            }

            return daten;
        }

        /// <summary>
        /// Builds the output workbook. It copies the template styles from Einlesen property by
        /// property into five named styles, creates a document set in the database, derives a
        /// barcode from its id, fills the sheet and saves it to fileName. With createPdf, the saved
        /// file is converted and the PDF takes its place for the upload. The uploaded file's GUID
        /// and the barcode are written back to the document set, and any failure returns false.
        /// </summary>
        private bool FillDocumentWithData(string fileName, string reportName, bool createPdf)
        {
            this.myFehlerCode = DokumentenFehlercode.None;
            using (var excelEngine = new ExcelEngine())
            {
                var applicationn = excelEngine.Excel;
                // New workbooks use the Excel 2016 file format.
                applicationn.DefaultVersion = ExcelVersion.Excel2016;
                var workbook = applicationn.Workbooks.Create(1);

                var sheet = workbook.Worksheets[0];
                sheet.Name = "Daten";
                sheet.IsGridLinesVisible = false;

                // Copy Format From Template
                this.headerStyle = workbook.Styles.Add("HeaderStyle");
                // BeginUpdate and EndUpdate bracket the property changes so they are applied to
                // the style together.
                this.headerStyle.BeginUpdate();

                this.headerStyle.Color = this.templateHeaderStyle.Color;
                this.headerStyle.Font.Bold = this.templateHeaderStyle.Font.Bold;
                this.headerStyle.Font.FontName = this.templateHeaderStyle.Font.FontName;
                this.headerStyle.Font.Size = this.templateHeaderStyle.Font.Size;

                this.headerStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = this.templateHeaderStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle;
                this.headerStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = this.templateHeaderStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle;
                this.headerStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = this.templateHeaderStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle;
                this.headerStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = this.templateHeaderStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle;

                this.headerStyle.EndUpdate();

                this.bodyStyle = workbook.Styles.Add("BodyStyle");
                this.bodyStyle.BeginUpdate();

                this.bodyStyle.Color = this.templateBodyStyle.Color;
                this.bodyStyle.Font.Bold = this.templateBodyStyle.Font.Bold;
                this.bodyStyle.Font.FontName = this.templateBodyStyle.Font.FontName;
                this.bodyStyle.Font.Size = this.templateBodyStyle.Font.Size;
                this.bodyStyle.HorizontalAlignment = this.templateBodyStyle.HorizontalAlignment;
                this.bodyStyle.VerticalAlignment = this.templateBodyStyle.VerticalAlignment;

                this.bodyStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = this.templateBodyStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle;
                this.bodyStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = this.templateBodyStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle;
                this.bodyStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = this.templateBodyStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle;
                this.bodyStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = this.templateBodyStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle;

                this.bodyStyle.EndUpdate();

                this.altBodyStyle = workbook.Styles.Add("altBodyStyle");
                this.altBodyStyle.BeginUpdate();

                this.altBodyStyle.Color = this.templateAltBodyStyle.Color;
                this.altBodyStyle.Font.Bold = this.templateAltBodyStyle.Font.Bold;
                this.altBodyStyle.Font.FontName = this.templateAltBodyStyle.Font.FontName;
                this.altBodyStyle.Font.Size = this.templateAltBodyStyle.Font.Size;

                this.altBodyStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = this.templateAltBodyStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle;
                this.altBodyStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = this.templateAltBodyStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle;
                this.altBodyStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = this.templateAltBodyStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle;
                this.altBodyStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = this.templateAltBodyStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle;

                this.altBodyStyle.HorizontalAlignment = this.templateAltBodyStyle.HorizontalAlignment;
                this.altBodyStyle.VerticalAlignment = this.templateAltBodyStyle.VerticalAlignment;

                this.altBodyStyle.EndUpdate();

                this.reportNameStyle = workbook.Styles.Add("ReportNameStyle");
                this.reportNameStyle.BeginUpdate();

                this.reportNameStyle.Color = this.templateReportNameStyle.Color;
                this.reportNameStyle.Font.Bold = this.templateReportNameStyle.Font.Bold;
                this.reportNameStyle.Font.FontName = this.templateReportNameStyle.Font.FontName;
                this.reportNameStyle.Font.Size = this.templateReportNameStyle.Font.Size;

                this.reportNameStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = this.templateReportNameStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle;
                this.reportNameStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = this.templateReportNameStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle;
                this.reportNameStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = this.templateReportNameStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle;
                this.reportNameStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = this.templateReportNameStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle;

                this.reportNameStyle.HorizontalAlignment = this.templateReportNameStyle.HorizontalAlignment;
                this.reportNameStyle.VerticalAlignment = this.templateReportNameStyle.VerticalAlignment;

                this.reportNameStyle.EndUpdate();

                this.dateStyle = workbook.Styles.Add("DateStyle");
                this.dateStyle.BeginUpdate();

                this.dateStyle.Color = this.templateDateStyle.Color;
                this.dateStyle.Font.Bold = this.templateDateStyle.Font.Bold;
                this.dateStyle.Font.FontName = this.templateDateStyle.Font.FontName;
                this.dateStyle.Font.Size = this.templateDateStyle.Font.Size;

                this.dateStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = this.templateDateStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle;
                this.dateStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = this.templateDateStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle;
                this.dateStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = this.templateDateStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle;
                this.dateStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = this.templateDateStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle;

                this.dateStyle.HorizontalAlignment = this.templateDateStyle.HorizontalAlignment;
                this.dateStyle.VerticalAlignment = this.templateDateStyle.VerticalAlignment;

                this.dateStyle.EndUpdate();

                // Create document and Document Set for Document
                var userName = Datenfunktionen.GetCurrentUserName();
                // The report name and the current user go into the merge data of a new document
                // set in barcode mode Bericht. A null id stops the run while fileName still holds
                // only the template copy.
                var keyMergeData = new KeyMergeData(reportName, userName);

                var docId = DatenbankKeyDocument.CreateNewDocumentSet(KeyBarcodeHelper.BarcodeMode.Bericht, keyMergeData);
                if (docId == null)
                {
                    this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_CREATE_ERROR, "No Docid"));
                    return false;
                }

                // Create Barcode for Report
                var db = new DatenbankKeyBarcode();
                // Errors from the barcode helper reach ErrorFired through Daten_ErrorFired.
                db.ErrorFired += this.Daten_ErrorFired;
                // The encrypted barcode, not the raw docId, is what FillWithData prints in the
                // page header and encodes in the QR image, and what UpdateDocumentSet stores.
                var barcode = db.EncryptBarcodeForReport(docId);
                if (barcode == null)
                {
                    this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_CREATE_EXCEL_DOCUMENT_ERROR, string.Empty));
                    return false;
                }

                // Fill report with data
                if (!this.FillWithData(reportName, sheet, barcode))
                {
                    return false;
                }

                // Save as file.
                workbook.SaveAs(fileName);

                // The converter receives the path of the file saved just above, so the save must
                // come first.
                if (createPdf)
                {
                    string pdfName;
                    try
                    {
                        // Converter errors reach ErrorFired through Daten_ErrorFired; a thrown
                        // exception and an empty returned name both count as ErrorPDFConvert.
                        var converter = new XlsxToPdf();
                        converter.ErrorFired += this.Daten_ErrorFired;
                        pdfName = converter.Execute(fileName);
                    }
                    catch (Exception e)
                    {
                        this.myFehlerCode = DokumentenFehlercode.ErrorPDFConvert;
                        this.LogFehler();
                        this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_INTERNAL_ERROR, e.Message));
                        return false;
                    }

                    if (string.IsNullOrEmpty(pdfName))
                    {
                        this.myFehlerCode = DokumentenFehlercode.ErrorPDFConvert;
                        this.LogFehler();
                        this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_INTERNAL_ERROR, "No File"));
                        return false;
                    }

                    // From here on the PDF, not the xlsx file, is uploaded and recorded.
                    fileName = pdfName;
                }

                string guid;

                // Ablegen des Reports im Buckets und hinzufügen der GUID in die Dokumment Entity
                guid = DatenbankBuckets.UploadDocument(fileName, docId);
                // A null GUID means the upload did not return an id; the method returns false
                // without raising an event of its own.
                if (guid == null)
                {
                    return false;
                }

                // Last step: records the file name, GUID and barcode on the document set, and its
                // result becomes this method's result.
                if (!DatenbankKeyDocument.UpdateDocumentSet(docId, fileName, guid, "##reportid", barcode))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Lays out the sheet from daten. For a table of R rows and C columns, the title is merged
        /// over rows 1 to 2 and columns 1 to C, the timestamp sits in row 3 column C, the labels
        /// from daten row 0 fill sheet row 4, and data rows 1 to R-1 fill sheet rows 5 to R+3. The
        /// docid parameter receives the barcode string.
        /// </summary>
        private bool FillWithData(string reportname, IWorksheet sheet, string docid)
        {
            this.myFehlerCode = DokumentenFehlercode.None;
            // A null daten means neither SetData nor a GetData override supplied rows.
            if (this.daten == null)
            {
                this.myFehlerCode = DokumentenFehlercode.TabledataNull;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_EXCEL_TEMPLATE_TABLE_TITEL_MISSING, string.Empty));
                this.LogFehler();
                return false;
            }

            var daten1 = this.daten.GetLength(0);
            var daten2 = this.daten.GetLength(1);
            // A table with zero rows or zero columns cannot be laid out; a single row of labels
            // passes and gives a sheet with no body.
            if (daten1 == 0)
            {
                this.myFehlerCode = DokumentenFehlercode.NotEnoughRows;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_EXCEL_TEMPLATE_NOT_ENOUGH_ROWS, string.Empty));
                this.LogFehler();
                return false;
            }

            if (daten2 < 1)
            {
                this.myFehlerCode = DokumentenFehlercode.NotEnoughColumns;
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_DOCUMENT_EXCEL_TEMPLATE_NOT_ENOUGH_COLUMNS, string.Empty));
                this.LogFehler();
                return false;
            }

            // Set ReportName
            sheet.SetText(1, 1, reportname);
            sheet[1, 1].CellStyle = this.reportNameStyle;
            // The merge spans the table width, so the title block widens with the column count.
            sheet.Range[1, 1, 2, daten2].Merge();

            // Set Date Text
            sheet.SetText(3, daten2, DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
            // The date style covers all of row 3 across the table width, although the text sits
            // only in the last column.
            sheet[3, 1, 3, daten2].CellStyle = this.dateStyle;

            // Set Header Columns
            for (var i = 0; i < daten2; i++)
            {
                sheet.SetText(4, i + 1, this.daten[0, i]);
            }

            sheet[4, 1, 4, daten2].CellStyle = this.headerStyle;

            // Set Data of body
            for (var i = 1; i < daten1; i++)
            {
                for (var j = 0; j < daten2; j++)
                {
                    sheet.SetText(i + 4, j + 1, this.daten[i, j]);
                }

                var myRange = sheet[i + 4, 1, i + 4, daten2];
                if ((i + 4) % 2 == 0)
                {
                    myRange.CellStyle = this.bodyStyle;
                }
                else
                {
                    myRange.CellStyle = this.altBodyStyle;
                }
            }

            // Activate Autofilter
            if (daten1 > 2)
            {
                var range = sheet[4, 1, 4 + daten1, daten2];
                sheet.AutoFilters.FilterRange = range;
            }

            // Autofit for columns All
            for (var i = 0; i < daten2; i++)
            {
                sheet.AutofitColumn(i + 1);
            }

            // Set Header - Left = Date, Center = Time, Right = docid
            sheet.PageSetup.CenterHeader = "&T";
            sheet.PageSetup.LeftHeader = "&D";
            sheet.PageSetup.RightHeader = docid; 

            // Include a QRCode below the table
            var barcodeFileName = this.GenerateBarcodeImage(docid, 80, 80);
            if (File.Exists(barcodeFileName))
            {
                sheet.Pictures.AddPicture(4 + daten1 + 2, daten2 + 2, barcodeFileName);
            }
            else
            {
                this.ErrorFired(this, new KeyErrorEventArg(ErrorCode.IDS_CREATE_EXCEL_DOCUMENT_ERROR, "Barcode image missing"));
            }

            return true;
        }

        /// <summary>
        /// Renders barcodeText as a QR code of x by y with high error correction and an XDimension
        /// of 7, saves it as a PNG named by a new GUID in the temp folder, and returns that path.
        /// </summary>
        private string GenerateBarcodeImage(string barcodeText, int x, int y)
        {
            var fileName = Path.GetTempPath() + Guid.NewGuid() + ".png";

            var barcode = new PdfQRBarcode();
            barcode.Text = barcodeText;
            barcode.Size = new SizeF(x, y);
            barcode.XDimension = 7F;
            barcode.ErrorCorrectionLevel = PdfErrorCorrectionLevel.High;
            var image = barcode.ToImage();

            image.Save(fileName);
            return fileName;
        }

        /// <summary>
        /// Turns myFehlerCode into its enum description, logs it under this class's type name and
        /// raises OnError with it; callers set the code first so that the message matches.
        /// </summary>
        private void LogFehler()
        {
            var myError = EnumEx.GetEnumDescription(this.myFehlerCode);
            LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), myError);
            this.Error(new FehlerEventArgs("EventXlsxMaster", "XlsxMaster", myError));
        }

        /// <summary>
        /// Copies the handler into a local before the null check, so a subscriber removed between
        /// the check and the call cannot lead to a call on null.
        /// </summary>
        protected void Error(FehlerEventArgs e)
        {
            var handler = this.OnError;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void LoadStyleFromTemplate()
        {
            using (var excelEngine = new ExcelEngine())
            {
                var application = excelEngine.Excel;
                application.DefaultVersion = ExcelVersion.Excel2013;

                var workbook = application.Workbooks.Create(1);
                var sheet = workbook.Worksheets[0];
                sheet["B2"].Text = "Text";

                //Changing the color for the cell.
                var secondTemplateStyle = workbook.Styles[0];
                secondTemplateStyle.ColorIndex = ExcelKnownColors.Red;
                sheet["B2"].CellStyle = secondTemplateStyle;

                workbook.SaveAs("CellFormats.xlsx");
                workbook.Close();
            }
        }
        #endregion
    }
}
