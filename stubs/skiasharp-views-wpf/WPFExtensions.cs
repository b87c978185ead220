// Stand-in for SkiaSharp.Views.WPF's conversion of a WPF bitmap to a SkiaSharp bitmap, written
// from Gui's FileExplorerViewModel (preview images): the pixels are copied as BGRA.
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SkiaSharp.Views.WPF
{
    public static class WPFExtensions
    {
        public static SKBitmap ToSKBitmap(this BitmapSource bitmap)
        {
            FormatConvertedBitmap bgra = new FormatConvertedBitmap(bitmap, PixelFormats.Pbgra32, null, 0);
            SKBitmap result = new SKBitmap(new SKImageInfo(bgra.PixelWidth, bgra.PixelHeight, SKColorType.Bgra8888, SKAlphaType.Premul));
            bgra.CopyPixels(new System.Windows.Int32Rect(0, 0, bgra.PixelWidth, bgra.PixelHeight), result.GetPixels(), result.ByteCount, result.RowBytes);
            return result;
        }
    }
}
