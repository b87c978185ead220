/*
 * Connects routed import commands to CSV import routines for any WPF Window and passes the
 * importer's progress reports on to its own subscribers. The constructor registers a selection
 * command, whose KeyGalleryListItem parameter carries an id that picks the import, and a dedicated
 * group import. It then creates the one FunktionenImportCsv instance both bindings use and hooks
 * its OnProgress event. Progress flows from the importer through ImportProgress and the
 * overridable Progress method and out through OnProgress, with this object as sender.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public class CommandImportFramework
    {
        /// <summary>
        /// Single importer shared by both bindings; it is also the only source of the progress
        /// reports relayed by this class.
        /// </summary>
        private FunktionenImportCsv import;

        /// <summary>
        /// Subscribers receive the importer's reports with this CommandImportFramework as sender,
        /// not the importer.
        /// </summary>
        public event EventHandler<ProgressEventArgs> OnProgress;

        public CommandImportFramework()
        {
            var CommandBindingImportSelect = new CommandBinding(CommandLibraryImport.ImportSelect, DoImportSelect, CanImportSelect);
            // The class-level registration on Window makes the binding apply in every Window the
            // command routes through.
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingImportSelect);
            // The lambdas read the import field only when invoked, so assigning the field after
            // this line still gives them the live instance.
            var CommandBindingImportSchluesselgruppen = new CommandBinding(CommandLibraryImport.ImportAlleSchluesselgruppenCsv, (s, e) => import.ImportSchluesselgruppenCsv(), (s, e) => e.CanExecute = import.EnableImportSchluesselgruppenCsv);
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingImportSchluesselgruppen);
            import = new FunktionenImportCsv();
            import.OnProgress += ImportProgress;
        }

        #region Handling der Commands

        private void CanImportSelect(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled; ids without a matching branch fall through and do nothing.
            e.CanExecute = true;
        }

        private void DoImportSelect(object sender, ExecutedRoutedEventArgs e)
        {
            // A null parameter or one that is not a KeyGalleryListItem is ignored.
            if (e.Parameter is KeyGalleryListItem param)
            {
                // Comparison is exact and case-sensitive; some ids here are upper case and some
                // lower case, and the item must match each exactly.
                if (param.TxtCommandId == "{2db28b8b-a5a1-4969-81bc-a5e28108c753}")
                {
                    import.ImportAnlagenCsv();
                }

                if (param.TxtCommandId == "{4DAE887C-491F-41EE-A583-0DDA87F57116}")
                {
                    import.ImportLageplaeneCsv();
                }

                // Unlike its neighbours, this branch calls ImportVorherigeVersion rather than one
                // of the CSV imports.
                if (param.TxtCommandId == "{0CBA5644-8866-4C8B-A38D-70887E180B37}")
                {
                    import.ImportVorherigeVersion();
                }

                if (param.TxtCommandId == "{8659290d-2d27-4c3b-94c7-eba7cd29d1c0}")
                {
                    import.ImportLiegenschaftenCsv();
                }

                if (param.TxtCommandId == "{7FBB65F5-9D38-4626-A5B1-617E89564651}")
                {
                    import.ImportObjekteCsv();
                }

                if (param.TxtCommandId == "{05601529-42C9-4708-B4C8-8590557A9336}")
                {
                    import.ImportPersonenCsv();
                }

                if (param.TxtCommandId == "{95D53C62-C2AF-4591-A3F3-289F8C032E82}")
                {
                    import.ImportSchliessanlagenCsv();
                }

                if (param.TxtCommandId == "{D4CD0736-03EA-41B6-A306-772FD604E1D1}")
                {
                    import.ImportSchluesselCsv();
                }

                if (param.TxtCommandId == "{A44ABA73-0C9D-43AB-848C-8B9E0A8AB72A}")
                {
                    import.ImportSchluesselkastenCsv();
                }

                if (param.TxtCommandId == "{BEDC6467-5EB4-4047-9F21-058EE892BBA1}")
                {
                    import.ImportTuerenCsv();
                }

                if (param.TxtCommandId == "{6018EEAE-9FD2-4DAB-A40F-C09CF1F5B279}")
                {
                    import.ImportZylinderCsv();
                }
            }
        }

        /// <summary>
        /// Subscribed to the importer in the constructor; routing through Progress swaps the
        /// importer out as sender.
        /// </summary>
        private void ImportProgress(object sender, ProgressEventArgs progress)
        {
            Progress(progress);
        }

        /// <summary>
        /// A derived class can override this to change or hold back what is published; with no
        /// subscribers, the null-conditional call does nothing.
        /// </summary>
        protected virtual void Progress(ProgressEventArgs fortschritt)
        {
            OnProgress?.Invoke(this, fortschritt);
        }

        #endregion
    }
}
