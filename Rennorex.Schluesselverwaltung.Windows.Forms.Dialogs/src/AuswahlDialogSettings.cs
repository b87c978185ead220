/*
 * Keeps per-user dialog state, an expander flag (default false) and a search text (default empty),
 * in the .NET application settings store; the key given to the constructor keeps the values of
 * differently keyed instances apart.
 */
using System.Configuration;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public sealed class AuswahlDialogSettings : ApplicationSettingsBase
    {
        #region Konstruktor

        public AuswahlDialogSettings(string schluessel) : base(schluessel)
        {
        }

        #endregion Konstruktor

        [UserScopedSetting()]
        [DefaultSettingValue("False")]
        public bool ExpanderState
        {
            get { return ((bool)(this["ExpanderState"])); }
            set { this["ExpanderState"] = value; }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string SuchText
        {
            get { return ((string)(this["SuchText"])); }
            set { this["SuchText"] = value; }
        }
    }
}
