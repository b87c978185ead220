// Stand-in for Syncfusion.ExcelToPdfConverter, written from its only caller, Abfragen XlsxToPdf.cs. It is
// no renderer: Convert writes each used cell's displayed text, sheet by sheet (each sheet from a new
// page) and row by row (cells separated by three spaces), as plain text lines into a PdfDocument
// of the Syncfusion.Pdf stand-in (PDFsharp). The cell texts come from the Syncfusion.XlsIO
// stand-in (ClosedXML). The layout settings are kept only.
using System;
using System.Linq;
using Syncfusion.Pdf;
using Syncfusion.XlsIO;

namespace Syncfusion.ExcelToPdfConverter
{
    public enum LayoutOptions
    {
        Automatic,
        FitAllColumnsOnOnePage,
    }

    public class HeaderFooterOption
    {
        internal HeaderFooterOption()
        {
        }

        public bool ShowHeader { get; set; }

        public bool ShowFooter { get; set; }
    }

    public class ExcelToPdfConverterSettings
    {
        public LayoutOptions LayoutOptions { get; set; }

        public HeaderFooterOption HeaderFooterOption { get; } = new HeaderFooterOption();

        public bool EmbedFonts { get; set; }

        public bool ExportBookmarks { get; set; }

        public PdfConformanceLevel PdfConformanceLevel { get; set; }
    }

    public class ExcelToPdfConverter : IDisposable
    {
        private IWorkbook workbook;

        public ExcelToPdfConverter(IWorkbook workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>A new document with one or more pages per sheet (an empty sheet gives an empty
        /// page).</summary>
        public PdfDocument Convert(ExcelToPdfConverterSettings settings)
        {
            var book = (Syncfusion.XlsIO.Internal.Workbook)this.workbook;
            var document = new PdfDocument();
            foreach (var rows in book.UsedCellTexts())
            {
                document.AppendTextPages(rows.Select(cells => string.Join("   ", cells).TrimEnd()));
            }

            return document;
        }

        public void Dispose()
        {
            this.workbook = null;
        }
    }
}
