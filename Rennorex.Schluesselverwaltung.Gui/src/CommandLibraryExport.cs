/*
 * Provides the export commands as WPF RoutedUICommand singletons, each a private static readonly
 * field exposed through a get-only static property, all owned by this type. Invoking one only
 * raises routed CanExecute and Executed events; the export itself happens in whichever
 * CommandBinding for the same instance sits on the route, and with none present the command
 * reports that it cannot execute.
 */
using System.Windows.Input;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Static and stateless apart from the command objects, so every menu or toolbar referencing
    /// these properties shares one instance per command.
    /// </summary>
    public static class CommandLibraryExport
    {
        /// <summary>
        /// Constructed without input gestures, so it has no keyboard shortcut unless an
        /// InputBinding is added; a MenuItem without a Header shows the first constructor argument
        /// as its text.
        /// </summary>
        private static readonly RoutedUICommand MyExportSelect = new RoutedUICommand("ExportSelect", "ExportSelect", typeof(CommandLibraryExport));
        public static RoutedUICommand ExportSelect
        {
            get { return MyExportSelect; }
        }

        private static readonly RoutedUICommand MyExportAlleAnlagenCsv = new RoutedUICommand("ExportAlleAnlagenCsv", "ExportAlleAnlagenCsv", typeof(CommandLibraryExport));
        public static RoutedUICommand ExportAlleAnlagenCsv
        {
            get { return MyExportAlleAnlagenCsv; }
        }

        private static readonly RoutedUICommand MyExportAlleLageplaeneCsv = new RoutedUICommand("ExportAllLageplaeneCsv", "ExportAlleLageplaeneCsv", typeof(CommandLibraryExport));
        public static RoutedUICommand ExportAlleLageplaeneCsv
        {
            get { return MyExportAlleLageplaeneCsv; }
        }

        private static readonly RoutedUICommand MyExportAlleLiegenschaftenCsv = new RoutedUICommand("ExportAlleLiegenschaftenCsv", "ExportAlleLiegenschaftenCsv", typeof(CommandLibraryExport));
        public static RoutedUICommand ExportAlleLiegenschaftenCsv
        {
            get { return MyExportAlleLiegenschaftenCsv; }
        }

        /// <summary>
        /// Bindings compare this object by reference, so a handler registered for it never fires
        /// for another export command.
        /// </summary>
        private static readonly RoutedUICommand MyExportAlleObjekteCsv = new RoutedUICommand("ExportAlleObjekteCsv", "ExportAlleObjekteCsv", typeof(CommandLibraryExport));
        public static RoutedUICommand ExportAlleObjekteCsv
        {
            get { return MyExportAlleObjekteCsv; }
        }

        private static readonly RoutedUICommand MyExportAllePersonenCsv = new RoutedUICommand("ExportAllPersonenCsv", "ExportAllePersonenCsv", typeof(CommandLibraryExport));
        public static RoutedUICommand ExportAllePersonenCsv
        {
            get { return MyExportAllePersonenCsv; }
        }

        private static readonly RoutedUICommand MyExportAlleSchliessanlagenCsv = new RoutedUICommand("ExportAllSchliessanlagenCsv", "ExportAlleSchliessanlagenCsv", typeof(CommandLibraryExport));
        public static RoutedUICommand ExportAlleSchliessanlagenCsv
        {
            get { return MyExportAlleSchliessanlagenCsv; }
        }

        private static readonly RoutedUICommand MyExportAlleSchluesselCsv = new RoutedUICommand("ExportAllSchluesselCsv", "ExportAlleSchluesselCsv", typeof(CommandLibraryExport));
        public static RoutedUICommand ExportAlleSchluesselCsv
        {
            get { return MyExportAlleSchluesselCsv; }
        }

        private static readonly RoutedUICommand MyExportAlleSchluesselgruppenCsv = new RoutedUICommand("ExportAllSchluesselgruppenCsv", "ExportAlleSchluesselgruppenCsv", typeof(CommandLibraryExport));
        public static RoutedUICommand ExportAlleSchluesselgruppenCsv
        {
            get { return MyExportAlleSchluesselgruppenCsv; }
        }

        private static readonly RoutedUICommand MyExportAlleSchluesselkastenCsv = new RoutedUICommand("ExportAllSchluesselkastenCsv", "ExportAlleSchluesselkastenCsv", typeof(CommandLibraryExport));
        public static RoutedUICommand ExportAlleSchluesselkastenCsv
        {
            get { return MyExportAlleSchluesselkastenCsv; }
        }

        private static readonly RoutedUICommand MyExportAlleTuerenCsv = new RoutedUICommand("ExportAlleTuerenCsv", "ExportAlleTuerenCsv", typeof(CommandLibraryExport));
        public static RoutedUICommand ExportAlleTuerenCsv
        {
            get { return MyExportAlleTuerenCsv; }
        }

        /// <summary>
        /// Last pair; the field is readonly and its getter returns the same instance on every call.
        /// </summary>
        private static readonly RoutedUICommand MyExportAlleZylinderCsv = new RoutedUICommand("ExportAllZylinderCsv", "ExportAlleZylinderCsv", typeof(CommandLibraryExport));
        public static RoutedUICommand ExportAlleZylinderCsv
        {
            get { return MyExportAlleZylinderCsv; }
        }
    }
}
