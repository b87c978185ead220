// Stand-in for Syncfusion.DocToPDFConverter, written from its only caller, Abfragen DocxToPdf.cs. It is
// no renderer: ConvertToPDF writes the document's paragraphs, one text line each, into a PdfDocument
// of the Syncfusion.Pdf stand-in (PDFsharp). The texts come from the Syncfusion.DocIO stand-in
// (DocumentFormat.OpenXml). The settings are kept only.
using System;
using Syncfusion.DocIO.DLS;
using Syncfusion.Pdf;

namespace Syncfusion.DocToPDFConverter
{
    public enum ExportBookmarkType
    {
        None,
        Headings,
    }

    public class DocToPDFConverterSettings
    {
        public bool EmbedFonts { get; set; }

        public int ImageQuality { get; set; }

        public ExportBookmarkType ExportBookmarks { get; set; }

        public PdfConformanceLevel PdfConformanceLevel { get; set; }
    }

    public class DocToPDFConverter : IDisposable
    {
        public DocToPDFConverterSettings Settings { get; } = new DocToPDFConverterSettings();

        public PdfDocument ConvertToPDF(WordDocument document)
        {
            var pdf = new PdfDocument();
            pdf.AppendTextPages(document.ParagraphTexts());
            return pdf;
        }

        public void Dispose()
        {
        }
    }
}
