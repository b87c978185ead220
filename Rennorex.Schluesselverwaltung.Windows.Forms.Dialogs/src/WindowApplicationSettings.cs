/*
 * Stores a window's position and state as user-scoped application settings. The Uid of
 * windowSettings.InternWindow serves as the settings key, so each distinct Uid keeps its own
 * values.
 */
using System.Configuration;
using System.Windows;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public class WindowApplicationSettings : ApplicationSettingsBase
    {
        public WindowApplicationSettings(WindowSettings windowSettings) : base(windowSettings.InternWindow.Uid)
        {
        }

        [UserScopedSetting]
        public Rect Location
        {
            get
            {
                // Before anything is stored, the getter returns Rect.Empty instead of casting a
                // null value.
                if (this["Location"] != null)
                {
                    return (Rect)this["Location"];
                }
                else
                {
                    return Rect.Empty;
                }
            }
            set => this["Location"] = value;
        }

        [UserScopedSetting]
        public WindowState WindowState
        {
            get
            {
                // In the same way, a missing state falls back to WindowState.Normal.
                if (this["WindowState"] != null)
                {
                    return (WindowState)this["WindowState"];
                }
                else
                {
                    return WindowState.Normal;
                }
            }
            set => this["WindowState"] = value;
        }
    }
}
