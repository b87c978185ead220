/*
 * Stores main-window layout and view state per user through ApplicationSettingsBase. It holds
 * column widths, row heights, expander states, a date range with a flag, two search texts and the
 * selected tab page name. Each property reads and writes the base indexer under its own name and
 * casts the stored object to its type. Until a value is assigned, the value of the
 * DefaultSettingValue attribute is returned. The key passed to the constructor lets several
 * instances keep separate stored values.
 */
#pragma warning disable 1591

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    public sealed partial class HauptFensterSettings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// The key is handed to ApplicationSettingsBase as the settings key, so instances built
        /// with different keys store their values apart from each other.
        /// </summary>
        public HauptFensterSettings(string schluessel) : 
                base(schluessel) {
        }
        
        /// <summary>
        /// User scope makes the value writable at run time and stores it per user; the base class
        /// writes changes to disk only when Save is called.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("437")]
        public double ColNullWidth {
            get {
                // The cast unboxes the stored object, which the base class keeps as the property's
                // declared type, double.
                return ((double)(this["ColNullWidth"]));
            }
            set {
                this["ColNullWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("537")]
        public double ColOneWidth {
            get {
                return ((double)(this["ColOneWidth"]));
            }
            set {
                this["ColOneWidth"] = value;
            }
        }
        
        /// <summary>
        /// The expander and date-flag settings start as False until the user changes them.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExpanderStatePersonen {
            get {
                return ((bool)(this["ExpanderStatePersonen"]));
            }
            set {
                this["ExpanderStatePersonen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExpanderStateSchluessel {
            get {
                return ((bool)(this["ExpanderStateSchluessel"]));
            }
            set {
                this["ExpanderStateSchluessel"] = value;
            }
        }
        
        /// <summary>
        /// The string default is turned into a DateTime by the settings infrastructure when no
        /// stored value exists.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("12/31/2022")]
        public System.DateTime ListEndDate {
            get {
                return ((System.DateTime)(this["ListEndDate"]));
            }
            set {
                this["ListEndDate"] = value;
            }
        }
        
        /// <summary>
        /// ListStartDate is read and written like ListEndDate, under its own name.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("01/01/2010")]
        public System.DateTime ListStartDate {
            get {
                return ((System.DateTime)(this["ListStartDate"]));
            }
            set {
                this["ListStartDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OwnStartDate {
            get {
                return ((bool)(this["OwnStartDate"]));
            }
            set {
                this["OwnStartDate"] = value;
            }
        }
        
        /// <summary>
        /// Row heights work like the column widths: doubles with default values that apply until a
        /// value is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("213")]
        public double RowNullHeight {
            get {
                return ((double)(this["RowNullHeight"]));
            }
            set {
                this["RowNullHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("360")]
        public double RowOneHeight {
            get {
                return ((double)(this["RowOneHeight"]));
            }
            set {
                this["RowOneHeight"] = value;
            }
        }
        
        /// <summary>
        /// The two search texts are kept apart, one for people and one for keys, so each list can
        /// get its own filter back.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SuchTextPersonen {
            get {
                return ((string)(this["SuchTextPersonen"]));
            }
            set {
                this["SuchTextPersonen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SuchTextSchluessel {
            get {
                return ((string)(this["SuchTextSchluessel"]));
            }
            set {
                this["SuchTextSchluessel"] = value;
            }
        }
        
        /// <summary>
        /// Holds the name of the tab page to select, with TabTerminliste as its default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("TabTerminliste")]
        public string TabPageName {
            // The cast to string also passes a null stored value through without an exception.
            get {
                return ((string)(this["TabPageName"]));
            }
            set {
                this["TabPageName"] = value;
            }
        }
    }
}

#pragma warning restore 1591
