// Stand-in for Syncfusion.Pdf (namespace Syncfusion.Pdf), written from the program's callers in
// Abfragen (XlsxToPdf.cs, DocxToPdf.cs, Belege/PdfTableMaster.cs). It holds only the members they use.
// Writing the PDF (pages, drawn images, embedded files, document information, the XMP metadata
// stream, the digital signature) is handed on to PDFsharp 6.2.4; fonts come from a TrueType file
// of the machine (see FontFiles below).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Security;
using Syncfusion.Pdf.Xmp;
using Sharp = PdfSharp.Pdf;

// The converters are renderers that only write the document's text (PdfDocument.AppendTextPages).
[assembly: InternalsVisibleTo("Syncfusion.ExcelToPdfConverter")]
[assembly: InternalsVisibleTo("Syncfusion.DocToPDFConverter")]

namespace Syncfusion.Pdf
{
    public enum PdfConformanceLevel
    {
        None,
        Pdf_A2B,
    }

    public enum PdfVersion
    {
        Version1_4,
        Version1_7,
    }

    /// <summary>A PDF document being written; Save hands it to PDFsharp.</summary>
    public class PdfDocument
    {
        private readonly List<PdfPage> pages = new List<PdfPage>();
        private readonly List<PdfAttachment> attachments = new List<PdfAttachment>();

        public PdfDocument()
            : this(PdfConformanceLevel.None)
        {
        }

        /// <summary>The level is kept; PDFsharp does not check PDF/A conformance.</summary>
        public PdfDocument(PdfConformanceLevel conformance)
        {
            FontFiles.Register();
            this.Conformance = conformance;
            this.Sharp = new Sharp.PdfDocument();
            this.FileStructure = new PdfFileStructure(this);
            this.Pages = new PdfDocumentPageCollection(this);
            this.Attachments = new PdfAttachmentCollection(this);
            this.DocumentInformation = new PdfDocumentInformation();
        }

        internal Sharp.PdfDocument Sharp { get; }

        internal PdfConformanceLevel Conformance { get; }

        internal PdfSignature Signature { get; set; }

        public PdfFileStructure FileStructure { get; }

        public PdfDocumentPageCollection Pages { get; }

        public PdfAttachmentCollection Attachments { get; }

        public PdfDocumentInformation DocumentInformation { get; }

        /// <summary>Writes the PDF: pages, embedded files and, when a PdfSignature was made for it,
        /// the signature. PDFsharp always writes its own XMP packet (Info values) into the catalog's
        /// /Metadata stream while saving; when Dublin Core values were set, that packet is overwritten
        /// in place (same length, padded) by the Dublin Core packet before the signature is computed,
        /// so the signature stays valid.</summary>
        public void Save(string fileName)
        {
            foreach (var attachment in this.attachments)
            {
                attachment.Embed(this.Sharp);
            }

            this.attachments.Clear();
            var xmp = this.DocumentInformation.XmpMetadata.ToPacket();
            using (var output = new MemoryStream())
            {
                Action writeXmp = () => XmpMetadata.Overwrite(output, xmp);
                this.Signature?.Apply(writeXmp);
                this.Sharp.Save(output, false);
                if (this.Signature == null)
                {
                    writeXmp();
                }

                File.WriteAllBytes(fileName, output.ToArray());
            }
        }

        public void Close()
        {
            this.Close(false);
        }

        public void Close(bool completely)
        {
            this.Sharp.Dispose();
        }

        /// <summary>For the converter stand-ins: writes the lines, from a new page on, in a plain
        /// 10-point font, wrapping long lines and starting a new page when one is full. A call
        /// without lines leaves one empty page.</summary>
        internal void AppendTextPages(IEnumerable<string> lines)
        {
            const double margin = 40, lineHeight = 12;
            var font = new XFont(FontFiles.Family, 10);
            PdfPage page = this.Pages.Add();
            double width = page.Sharp.Width.Point - (2 * margin), bottom = page.Sharp.Height.Point - margin, y = margin;
            XGraphics gfx = null;
            var measure = XGraphics.CreateMeasureContext(new XSize(page.Sharp.Width.Point, page.Sharp.Height.Point), XGraphicsUnit.Point, XPageDirection.Downwards, this.Sharp.RenderEvents);
            try
            {
                foreach (var line in lines.SelectMany(text => (text ?? string.Empty).Replace("\r", string.Empty).Split('\n')))
                {
                    var rest = line.Replace("\t", "    ");
                    do
                    {
                        // The longest start of the rest that fits the width (at least one character).
                        int fits = 1, tooLong = rest.Length + 1;
                        while (tooLong - fits > 1)
                        {
                            int middle = (fits + tooLong) / 2;
                            if (measure.MeasureString(rest.Substring(0, middle), font).Width <= width)
                            {
                                fits = middle;
                            }
                            else
                            {
                                tooLong = middle;
                            }
                        }

                        if (y + lineHeight > bottom)
                        {
                            gfx?.Dispose();
                            gfx = null;
                            page = this.Pages.Add();
                            y = margin;
                        }

                        if (rest.Length > 0)
                        {
                            // Opened only for a page that gets text: PDFsharp on Mono writes an
                            // empty content stream as an invalid Flate stream.
                            gfx = gfx ?? XGraphics.FromPdfPage(page.Sharp, XGraphicsPdfPageOptions.Append);
                            gfx.DrawString(rest.Substring(0, Math.Min(fits, rest.Length)), font, XBrushes.Black, new XPoint(margin, y), XStringFormats.TopLeft);
                        }

                        y += lineHeight;
                        rest = rest.Substring(Math.Min(fits, rest.Length));
                    }
                    while (rest.Length > 0);
                }
            }
            finally
            {
                gfx?.Dispose();
                measure.Dispose();
            }
        }

        internal void AddAttachment(PdfAttachment attachment)
        {
            this.attachments.Add(attachment);
        }

        internal List<PdfPage> PageList
        {
            get { return this.pages; }
        }
    }

    /// <summary>The version set here is written into the file's header.</summary>
    public class PdfFileStructure
    {
        private readonly PdfDocument document;
        private PdfVersion version = PdfVersion.Version1_4;

        internal PdfFileStructure(PdfDocument document)
        {
            this.document = document;
        }

        public PdfVersion Version
        {
            get
            {
                return this.version;
            }

            set
            {
                this.version = value;
                this.document.Sharp.Version = value == PdfVersion.Version1_7 ? 17 : 14;
            }
        }
    }

    public class PdfDocumentPageCollection
    {
        private readonly PdfDocument document;

        internal PdfDocumentPageCollection(PdfDocument document)
        {
            this.document = document;
        }

        public int Count
        {
            get { return this.document.PageList.Count; }
        }

        public PdfPageBase this[int index]
        {
            get { return this.document.PageList[index]; }
        }

        /// <summary>Appends an A4 page.</summary>
        public PdfPage Add()
        {
            var page = new PdfPage(this.document, this.document.Sharp.AddPage());
            this.document.PageList.Add(page);
            return page;
        }
    }

    public abstract class PdfPageBase
    {
        internal PdfPageBase(PdfDocument document, Sharp.PdfPage sharp)
        {
            this.Document = document;
            this.Sharp = sharp;
            this.Graphics = new PdfGraphics(sharp);
        }

        internal PdfDocument Document { get; }

        internal Sharp.PdfPage Sharp { get; }

        public PdfGraphics Graphics { get; }
    }

    public class PdfPage : PdfPageBase
    {
        internal PdfPage(PdfDocument document, Sharp.PdfPage sharp)
            : base(document, sharp)
        {
        }
    }

    public class PdfAttachmentCollection
    {
        private readonly PdfDocument document;

        internal PdfAttachmentCollection(PdfDocument document)
        {
            this.document = document;
        }

        /// <summary>The file is embedded when the document is saved.</summary>
        public void Add(PdfAttachment attachment)
        {
            this.document.AddAttachment(attachment);
        }
    }

    public class PdfDocumentInformation
    {
        internal PdfDocumentInformation()
        {
        }

        public XmpMetadata XmpMetadata { get; } = new XmpMetadata();
    }

    /// <summary>PDFsharp 6 finds no fonts by itself off Windows: every family is resolved to one
    /// TrueType file of the machine (DejaVu Sans on Debian, from the fonts-dejavu-core package;
    /// else the first .ttf under /usr/share/fonts; on Windows Arial).</summary>
    internal sealed class FontFiles : IFontResolver
    {
        internal const string Family = "Helvetica";
        private static readonly object Gate = new object();
        private static byte[] font;

        internal static void Register()
        {
            lock (Gate)
            {
                if (GlobalFontSettings.FontResolver == null)
                {
                    GlobalFontSettings.FontResolver = new FontFiles();
                }
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo("StandIn");
        }

        public byte[] GetFont(string faceName)
        {
            lock (Gate)
            {
                if (font == null)
                {
                    var candidates = new List<string> { "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf" };
                    var windowsFonts = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
                    if (windowsFonts.Length > 0)
                    {
                        candidates.Add(Path.Combine(windowsFonts, "arial.ttf"));
                    }

                    if (Directory.Exists("/usr/share/fonts"))
                    {
                        candidates.AddRange(Directory.GetFiles("/usr/share/fonts", "*.ttf", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal));
                    }

                    var file = candidates.FirstOrDefault(File.Exists);
                    if (file == null)
                    {
                        throw new FileNotFoundException("No TrueType font found (install fonts-dejavu-core).");
                    }

                    font = File.ReadAllBytes(file);
                }

                return font;
            }
        }
    }
}
