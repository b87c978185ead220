using System.Windows;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// The window whose location and state WindowApplicationSettings keeps under its Uid.
    /// </summary>
    public class WindowSettings
    {
        public WindowSettings(Window window)
        {
            InternWindow = window;
        }

        public Window InternWindow { get; }
    }
}
