using System.IO;
using System.Windows.Media.Imaging;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public static class BitmapConversion
    {
        /// <summary>
        /// Encodes to BMP in memory. The copy is needed because a GDI+ bitmap made from a stream
        /// needs that stream for its whole life. The copy is independent, so both stream and
        /// temporary can be disposed.
        /// </summary>
        public static System.Drawing.Bitmap ToWinFormsBitmap(this BitmapSource bitmapsource)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BmpBitmapEncoder encoder = new BmpBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmapsource));
                encoder.Save(stream);
                using (var bitmap = new System.Drawing.Bitmap(stream))
                {
                    return new System.Drawing.Bitmap(bitmap);
                }
            }
        }

        public static BitmapSource ToWpfBitmap(this System.Drawing.Image bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // PNG keeps transparency.
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);

                // Save leaves the position at the end, and BitmapImage reads from the current
                // position.
                stream.Position = 0;
                BitmapImage result = new BitmapImage();
                result.BeginInit();
                // According to MSDN, "The default OnDemand cache option retains access to the stream
                // until the image is needed.  Use OnLoad if you need to be able to close the stream
                // after the image has loaded."
                result.CacheOption = BitmapCacheOption.OnLoad;
                result.StreamSource = stream;
                result.EndInit();
                // A frozen image can be used from threads other than the one that created it.
                result.Freeze();
                return result;
            }
        }
    }
}
