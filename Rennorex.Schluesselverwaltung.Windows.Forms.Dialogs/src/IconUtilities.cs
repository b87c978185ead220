/*
 * Converts a System.Drawing Icon to a WPF ImageSource by way of a GDI bitmap handle, which is
 * released with gdi32's DeleteObject once the BitmapSource has been created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    internal static class IconUtilities
    {

        #region Private Methods

        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);

        public static ImageSource ToImageSource(this Icon icon)
        {
            // GetHbitmap creates a GDI object that this method owns and must free itself.
            IntPtr handle = icon.ToBitmap().GetHbitmap();
            ImageSource imageSource = Imaging.CreateBitmapSourceFromHBitmap(handle, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            // SetLastError = true lets the parameterless Win32Exception report the error code from
            // the failed DeleteObject.
            if (!DeleteObject(handle))
            {
                throw new Win32Exception();
            }

            return imageSource;
        }

        #endregion Private Methods
    }
}
