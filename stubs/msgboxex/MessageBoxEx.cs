// Stand-in for MsgBoxEx (namespace MsgBoxEx), written from Dialogs's MsgBoxService and Gui's
// main window: a message box with details and a link. Plain stand-in: WPF's own message box, owned
// by the parent window, shows the message, then the details and the link's name and address as
// text; WPF's message box takes no font, colours, button template or width, so those settings are
// kept and not applied.
using System;
using System.Windows;
using System.Windows.Media;

namespace MsgBoxEx
{
    public enum MessageBoxButtonEx { OK, YesNo }

    public enum MessageBoxResultEx { None, OK, Yes, No }

    public enum MessageBoxButtonDefault { Button3 }

    public class MsgBoxUrl
    {
        public Uri URL { get; set; }

        public string DisplayName { get; set; }

        public Color Foreground { get; set; }
    }

    public class MsgBoxExtendedFunctionality
    {
        public MsgBoxUrl URL { get; set; }

        public string DetailsText { get; set; }

        public MessageBoxButtonDefault ButtonDefault { get; set; }
    }

    public static class MessageBoxEx
    {
        public static Window ParentWindow { get; set; }

        public static void SetFont(string family, double size)
        {
        }

        public static void SetMessageForeground(Color color)
        {
        }

        public static void SetMessageBackground(Color color)
        {
        }

        public static void SetButtonBackground(Color color)
        {
        }

        public static void SetButtonTemplateName(string name)
        {
        }

        public static void SetMaxFormWidth(double width)
        {
        }

        public static Color ColorFromString(string color)
        {
            return (Color)ColorConverter.ConvertFromString(color);
        }

        public static MessageBoxResultEx ShowEx(string message, string title, MessageBoxButtonEx buttons, MessageBoxImage image, MsgBoxExtendedFunctionality extended)
        {
            MessageBoxResult result = ShowEx(message, title, buttons == MessageBoxButtonEx.YesNo ? MessageBoxButton.YesNo : MessageBoxButton.OK, image, MessageBoxResult.None, extended);
            return result == MessageBoxResult.Yes ? MessageBoxResultEx.Yes : result == MessageBoxResult.No ? MessageBoxResultEx.No
                : result == MessageBoxResult.OK ? MessageBoxResultEx.OK : MessageBoxResultEx.None;
        }

        public static MessageBoxResult ShowEx(string message, string title, MessageBoxButton buttons, MessageBoxImage image, MessageBoxResult defaultResult, MsgBoxExtendedFunctionality extended)
        {
            string text = message;
            if (!string.IsNullOrEmpty(extended?.DetailsText))
            {
                text += Environment.NewLine + Environment.NewLine + extended.DetailsText;
            }
            if (extended?.URL?.URL != null)
            {
                text += Environment.NewLine + Environment.NewLine + extended.URL.DisplayName + ": " + extended.URL.URL;
            }
            return ParentWindow != null ? MessageBox.Show(ParentWindow, text, title, buttons, image, defaultResult)
                : MessageBox.Show(text, title, buttons, image, defaultResult);
        }
    }
}
