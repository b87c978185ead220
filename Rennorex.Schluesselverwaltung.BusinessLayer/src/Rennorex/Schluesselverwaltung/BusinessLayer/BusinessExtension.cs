/*
 * Converts a GDI+ Bitmap to a WPF BitmapImage by encoding it as PNG into a memory stream and
 * decoding it from there.
 */
using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;
namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
   public static class BusinessExtension
   {
      public static BitmapImage ToBitmapImage(this Bitmap bitmap)
      {
         using (MemoryStream memory = new MemoryStream())
         {
            bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
            // Saving leaves the position at the end, so it is rewound for the decoder to read from
            // the start.
            memory.Position = 0;
            BitmapImage bitmapimage = new BitmapImage();
            bitmapimage.BeginInit();
            bitmapimage.StreamSource = memory;
            // OnLoad makes EndInit read the whole stream at once, so the image keeps its pixels
            // after the using block disposes the stream.
            bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapimage.EndInit();
            return bitmapimage;
         }
      }
   }
}
