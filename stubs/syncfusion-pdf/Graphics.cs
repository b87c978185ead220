// Stand-in for Syncfusion.Pdf (namespace Syncfusion.Pdf.Graphics), written from the program's
// callers in Abfragen (XlsxToPdf.cs, DocxToPdf.cs): drawing images on a page, handed on to PDFsharp's
// XGraphics.
using System;
using System.IO;
using PdfSharp.Drawing;
using Sharp = PdfSharp.Pdf;

namespace Syncfusion.Pdf.Graphics
{
    /// <summary>Draws on one page; coordinates in points from the page's top-left corner.</summary>
    public class PdfGraphics
    {
        private readonly Sharp.PdfPage page;

        internal PdfGraphics(Sharp.PdfPage page)
        {
            this.page = page;
        }

        /// <summary>Draws the image at its own size (PDFsharp's point size of the image).</summary>
        public void DrawImage(PdfBitmap image, float x, float y)
        {
            using (var stream = new MemoryStream(image.Bytes, false))
            using (var picture = XImage.FromStream(stream))
            {
                this.WithGraphics(gfx => gfx.DrawImage(picture, x, y));
            }
        }

        /// <summary>Each drawing appends its own content stream to the page, so several writers may
        /// draw on the same page one after another.</summary>
        internal void WithGraphics(Action<XGraphics> draw)
        {
            using (var gfx = XGraphics.FromPdfPage(this.page, XGraphicsPdfPageOptions.Append))
            {
                draw(gfx);
            }
        }
    }

    /// <summary>An image file (PNG, JPEG or BMP), read when made and decoded when drawn.</summary>
    public class PdfBitmap
    {
        public PdfBitmap(string path)
        {
            this.Bytes = File.ReadAllBytes(path);
        }

        internal byte[] Bytes { get; }
    }
}
