// Stand-in for Syncfusion.Pdf (namespace Syncfusion.Pdf.Barcode), written from the program's
// callers in Abfragen (Belege/XlsXMaster.cs, XlsXPlanMaster.cs, DocxTextMerge.cs, PdfTableMaster.cs).
// The barcodes are encoded by ZXing.Net: the QR code becomes a System.Drawing image, the Code 39
// bars are drawn on the page with PDFsharp.
using System;
using System.Collections.Generic;
using System.Drawing;
using PdfSharp.Drawing;
using ZXing;
using ZXing.Common;
using ZXing.OneD;
using ZXing.QrCode;
using QrLevel = ZXing.QrCode.Internal.ErrorCorrectionLevel;

namespace Syncfusion.Pdf.Barcode
{
    public enum PdfErrorCorrectionLevel
    {
        Low,
        Medium,
        Quartile,
        High,
    }

    public class PdfQRBarcode
    {
        public string Text { get; set; }

        /// <summary>Pixel size of the image; when empty, the modules times XDimension.</summary>
        public SizeF Size { get; set; }

        /// <summary>Pixels per module when Size is empty.</summary>
        public float XDimension { get; set; } = 1;

        public PdfErrorCorrectionLevel ErrorCorrectionLevel { get; set; }

        /// <summary>The QR code as a black-on-white bitmap with a quiet zone of one module.</summary>
        public Image ToImage()
        {
            var level = new[] { QrLevel.L, QrLevel.M, QrLevel.Q, QrLevel.H }[(int)this.ErrorCorrectionLevel];
            var hints = new Dictionary<EncodeHintType, object>
            {
                { EncodeHintType.ERROR_CORRECTION, level },
                { EncodeHintType.MARGIN, 1 },
                { EncodeHintType.CHARACTER_SET, "UTF-8" },
            };
            int width = (int)this.Size.Width, height = (int)this.Size.Height;
            if (width <= 0 || height <= 0)
            {
                var modules = new QRCodeWriter().encode(this.Text, BarcodeFormat.QR_CODE, 0, 0, hints).Width;
                width = height = (int)Math.Ceiling(modules * Math.Max(this.XDimension, 1));
            }

            var writer = new BarcodeWriter { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = width, Height = height } };
            foreach (var hint in hints)
            {
                writer.Options.Hints[hint.Key] = hint.Value;
            }

            return writer.Write(this.Text);
        }
    }

    public class PdfCode39Barcode
    {
        public string Text { get; set; }

        /// <summary>Height of the bars in points.</summary>
        public float BarHeight { get; set; } = 30;

        /// <summary>Draws the bars (one point per module) with their top-left corner at the
        /// location, in points from the page's top-left corner.</summary>
        public void Draw(PdfPage page, PointF location)
        {
            var hints = new Dictionary<EncodeHintType, object> { { EncodeHintType.MARGIN, 0 } };
            BitMatrix bars = new Code39Writer().encode(this.Text, BarcodeFormat.CODE_39, 0, 0, hints);
            page.Graphics.WithGraphics(gfx =>
            {
                for (int x = 0; x < bars.Width; x++)
                {
                    if (bars[x, 0])
                    {
                        gfx.DrawRectangle(XBrushes.Black, location.X + x, location.Y, 1, this.BarHeight);
                    }
                }
            });
        }
    }
}
