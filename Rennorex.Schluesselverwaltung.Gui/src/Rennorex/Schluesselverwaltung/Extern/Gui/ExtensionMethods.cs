/*
 * Forces a pending screen redraw on a WPF object's dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Rennorex.Schluesselverwaltung.Extern.Gui
{
    public static class ExtensionMethods
    {
        private static Action EmptyDelegate = delegate () { };

        public static void Refresh(this DispatcherObject uiElement)
        {
            // A synchronous Invoke at Render priority returns only after queued work of higher
            // priority has run.
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }


    }
}
