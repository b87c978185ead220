// Stand-in for WPFLocalizeExtension's LocalizeDictionary (namespace WPFLocalizeExtension.Engine),
// written from Gui (hauptfenster.xaml.cs, CommandSonstigeFramework.cs), which sets the culture
// of the localized markup. No XAML of the program uses the extension's markup, so the stand-in
// passes the culture on to the thread's UI culture.
using System.Globalization;
using System.Threading;

namespace WPFLocalizeExtension.Engine
{
    public class LocalizeDictionary
    {
        public static LocalizeDictionary Instance { get; } = new LocalizeDictionary();

        public CultureInfo Culture
        {
            get => Thread.CurrentThread.CurrentUICulture;
            set => Thread.CurrentThread.CurrentUICulture = value;
        }
    }
}
