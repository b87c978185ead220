/*
 * Connects two routed export commands to CSV export routines for any WPF Window. One is a
 * selection command whose KeyGalleryListItem parameter carries an id that picks which export runs.
 * The other is a dedicated group export whose enabled state comes from the exporter itself. The
 * constructor registers both bindings at class level and then creates the single
 * FunktionenExportCsv instance that both handlers use. One id in the selection runs a migration
 * instead of an export.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public class CommandExportFramework
    {
        /// <summary>
        /// The one exporter shared by both bindings; WPF reads the group export's enabled state
        /// from it each time it re-queries the command.
        /// </summary>
        private FunktionenExportCsv myExport;

        public CommandExportFramework()
        {
            var CommandBindingExportSelect = new CommandBinding(CommandLibraryExport.ExportSelect, DoExportSelect, CanExportSelect);
            // Registering on typeof(Window) attaches the binding to the Window class, so the
            // command is handled in any Window or derived window it routes through, with no setup
            // per window.
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingExportSelect);
            // These lambdas read the myExport field when they run, not when they are created, so
            // assigning the field at the end of the constructor still hands them the instance.
            var CommandBindingExportSchluesselgruppen = new CommandBinding(CommandLibraryExport.ExportAlleSchluesselgruppenCsv, (s, e) => myExport.ExportAlleSchluesselgruppenCsv(), (s, e) => e.CanExecute = myExport.EnableExportAlleSchluesselgruppenCsv);
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingExportSchluesselgruppen);
            myExport = new FunktionenExportCsv();
        }

        #region Handling der Commands

        private void CanExportSelect(object sender, CanExecuteRoutedEventArgs e)
        {
            // The selection is always enabled; an id that matches no branch in DoExportSelect
            // simply does nothing.
            e.CanExecute = true;
        }

        private void DoExportSelect(object sender, ExecutedRoutedEventArgs e)
        {
            // Only a KeyGalleryListItem parameter is acted on; a null parameter or one of any
            // other type leaves the command without effect.
            if (e.Parameter is KeyGalleryListItem logicalParam)
            {
                // Ids are matched with ordinal, case-sensitive string equality, so the item's id
                // must use exactly the letter case written here; the checks are separate ifs, but
                // because the ids are distinct at most one branch runs per call.
                if (logicalParam.TxtCommandId == "{50cca668-effc-4cb5-bf86-b725c25539b7}")
                {
                    myExport.ExportAlleAnlagenCsv();
                }

                if (logicalParam.TxtCommandId == "{53c34cf6-2914-4e57-971b-049ef57ce5a4}")
                {
                    myExport.ExportAlleLageplaeneCsv();
                }

                if (logicalParam.TxtCommandId == "{a9c72439-a68a-41f2-82c0-d6b14948280b}")
                {
                    myExport.ExportAlleLiegenschaftenCsv();
                }

                if (logicalParam.TxtCommandId == "{d806587f-89b5-4886-b3f2-80a6b9b9a084}")
                {
                    myExport.ExportAlleZylinderCsv();
                }

                if (logicalParam.TxtCommandId == "{fc35a38d-46f8-4ee2-af31-4f48cd9ff007}")
                {
                    myExport.ExportAlleObjekteCsv();
                }

                if (logicalParam.TxtCommandId == "{7345a308-8759-4a4e-bec6-573916cfa28e}")
                {
                    myExport.ExportAllePersonenCsv();
                }

                if (logicalParam.TxtCommandId == "{ed30f79a-0c54-4f87-9020-7c0ca157868e}")
                {
                    myExport.ExportAlleSchliessanlagenCsv();
                }

                if (logicalParam.TxtCommandId == "{ce8ce379-cc7f-44e8-9fa7-7acded6357e2}")
                {
                    myExport.ExportAlleSchluesselCsv();
                }

                if (logicalParam.TxtCommandId == "{64f84bf8-a670-4418-9df8-d01797ccf7a1}")
                {
                    myExport.ExportAlleSchluesselkastenCsv();
                }

                if (logicalParam.TxtCommandId == "{ebda87d8-e7c0-4d54-8816-75742d737fe1}")
                {
                    myExport.ExportAlleTuerenCsv();
                }

                // This id calls FunktionenSonstige.Migrate rather than a CSV export, and it does
                // not go through the myExport instance.
                if (logicalParam.TxtCommandId == "{9DA23D3D-E0D4-4C6C-BF13-9CA2C4E59B8E}")
                {
                    FunktionenSonstige.Migrate();
                }
            }
        }

        #endregion
    }
}
