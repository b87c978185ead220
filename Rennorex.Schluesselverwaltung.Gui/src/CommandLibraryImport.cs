/*
 * Holds one shared RoutedUICommand for each kind of CSV import, plus a selection command. Each
 * command is created once when the class is first used and is handed out through a read-only
 * property. The commands carry no logic: invoking one raises routed CanExecute and Executed
 * events, and a CommandBinding on the target element or one of its ancestors has to handle them.
 * WPF matches bindings to commands by reference, so callers must use these properties rather than
 * build new commands with equal names.
 */
using System.Windows.Input;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Import aus Dateien
    /// </summary>
    public static class CommandLibraryImport
    {
        #region Anlage CSV


        /// <summary>
        /// Returns the same stored instance on every read, so a CommandBinding and a menu item that
        /// both use this property refer to one command.
        /// </summary>
        public static RoutedUICommand ImportAlleAnlagenCsv => MyImportAlleAnlagenCsv;

        /// <summary>
        /// Text and Name take the same string. No input gestures are passed, so the command has no
        /// keyboard shortcut unless gestures are added to its InputGestures.
        /// </summary>
        private static readonly RoutedUICommand MyImportAlleAnlagenCsv = new RoutedUICommand("ImportAlleAnlagenCsv", "ImportAlleAnlagenCsv", typeof(CommandLibraryImport));

        #endregion

        #region Vorherige Version Csv


        public static RoutedUICommand ImportVorherigeVersion => MyImportVorherigeVersion;

        private static readonly RoutedUICommand MyImportVorherigeVersion = new RoutedUICommand("ImportVorherigeVersion", "ImportVorherigeVersion", typeof(CommandLibraryImport));


        #endregion

        #region Lageplan CSV


        public static RoutedUICommand ImportAlleLageplaeneCsv => MyImportAlleLageplaeneCsv;

        /// <summary>
        /// Text is ImportAllLageplaeneCsv while Name is ImportAlleLageplaeneCsv. A MenuItem with no
        /// Header of its own shows the Text, and any lookup by Name needs the second spelling.
        /// </summary>
        private static readonly RoutedUICommand MyImportAlleLageplaeneCsv = new RoutedUICommand("ImportAllLageplaeneCsv", "ImportAlleLageplaeneCsv", typeof(CommandLibraryImport));

        #endregion

        #region Liegenschaft CSV

        public static RoutedUICommand ImportAlleLiegenschaftenCsv => MyImportAlleLiegenschaftenCsv;

        private static readonly RoutedUICommand MyImportAlleLiegenschaftenCsv = new RoutedUICommand("ImportAlleLiegenschaftenCsv", "ImportAlleLiegenschaftenCsv", typeof(CommandLibraryImport));

        #endregion

        #region Objekt CSV



        public static RoutedUICommand ImportAlleObjekteCsv => MyImportAlleObjekteCsv;

        private static readonly RoutedUICommand MyImportAlleObjekteCsv = new RoutedUICommand("ImportAlleObjekteCsv", "ImportAlleObjekteCsv", typeof(CommandLibraryImport));

        #endregion

        #region Person CSV




        public static RoutedUICommand ImportAllePersonenCsv => MyImportAllePersonenCsv;

        /// <summary>
        /// Same split as the Lageplan command: Text uses All and Name uses Alle. The
        /// Schliessanlage, Schluessel, Schluesselgruppe, Schluesselkasten and Zylinder commands
        /// below follow the same pattern, while Anlagen, Liegenschaften, Objekte and Tueren use
        /// Alle in both.
        /// </summary>
        private static readonly RoutedUICommand MyImportAllePersonenCsv = new RoutedUICommand("ImportAllPersonenCsv", "ImportAllePersonenCsv", typeof(CommandLibraryImport));

        #endregion

        #region Schließanlage CSV



        public static RoutedUICommand ImportAlleSchliessanlagenCsv => MyImportAlleSchliessanlagenCsv;

        private static readonly RoutedUICommand MyImportAlleSchliessanlagenCsv = new RoutedUICommand("ImportAllSchliessanlagenCsv", "ImportAlleSchliessanlagenCsv", typeof(CommandLibraryImport));

        #endregion

        #region Schluessel CSV


        public static RoutedUICommand ImportAlleSchluesselCsv => MyImportAlleSchluesselCsv;

        private static readonly RoutedUICommand MyImportAlleSchluesselCsv = new RoutedUICommand("ImportAllSchluesselCsv", "ImportAlleSchluesselCsv", typeof(CommandLibraryImport));

        #endregion

        #region Schluesselgruppe CSV





        public static RoutedUICommand ImportAlleSchluesselgruppenCsv => MyImportAlleSchluesselgruppenCsv;

        private static readonly RoutedUICommand MyImportAlleSchluesselgruppenCsv = new RoutedUICommand("ImportAllSchluesselgruppenCsv", "ImportAlleSchluesselgruppenCsv", typeof(CommandLibraryImport));

        #endregion

        #region Schluesselkasten CSV






        public static RoutedUICommand ImportAlleSchluesselkastenCsv => MyImportAlleSchluesselkastenCsv;

        private static readonly RoutedUICommand MyImportAlleSchluesselkastenCsv = new RoutedUICommand("ImportAllSchluesselkastenCsv", "ImportAlleSchluesselkastenCsv", typeof(CommandLibraryImport));

        #endregion

        #region Tuer CSV


        public static RoutedUICommand ImportAlleTuerenCsv => MyImportAlleTuerenCsv;

        private static readonly RoutedUICommand MyImportAlleTuerenCsv = new RoutedUICommand("ImportAlleTuerenCsv", "ImportAlleTuerenCsv", typeof(CommandLibraryImport));

        #endregion

        #region Zylinder CSV




        public static RoutedUICommand ImportAlleZylinderCsv => MyImportAlleZylinderCsv;

        private static readonly RoutedUICommand MyImportAlleZylinderCsv = new RoutedUICommand("ImportAllZylinderCsv", "ImportAlleZylinderCsv", typeof(CommandLibraryImport));

        #endregion

        #region Commands





        public static RoutedUICommand ImportSelect => MyImportSelect;

        /// <summary>
        /// Unlike the other fields, this one is public, so code can reach the same instance either
        /// through this field or through ImportSelect.
        /// </summary>
        public static readonly RoutedUICommand MyImportSelect = new RoutedUICommand("ImportSelect", "ImportSelect", typeof(CommandLibraryImport));
        #endregion
    }
}
