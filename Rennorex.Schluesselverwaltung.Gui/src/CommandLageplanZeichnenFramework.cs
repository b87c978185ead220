/*
 * Wires thirteen routed site-plan drawing commands to one FunktionenLageplanZeichnen instance for
 * any WPF Window. Each command has a Can handler that decides whether it is enabled and a Do
 * handler that forwards to the matching drawing method with no arguments, ignoring the command
 * parameter. Enablement depends on the shared DatenSingleton.EditorZeichnung: opening is always
 * allowed, and the background command also needs the current item to carry an Id. Every other
 * command needs only a non-null editor drawing. WPF re-queries the Can handlers as input and focus
 * change, so they only read state.
 */
using System.Windows;
using System.Windows.Input;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public class CommandLageplanZeichnenFramework
    {
        /// <summary>
        /// Created at the end of the constructor and used by all twelve Do handlers; the field is
        /// set before any command can run because the handlers are only reached after construction
        /// completes.
        /// </summary>
        private FunktionenLageplanZeichnen myZeichnung;

        public CommandLageplanZeichnenFramework()
        {
            // Opening is the only binding whose Can handler does not look at
            // DatenSingleton.EditorZeichnung.
            var CommandBindingLageplanZeichnenOeffnen = new CommandBinding(CommandLibraryLageplanZeichnen.LageplanZeichnenOeffnen, DoLageplanZeichnenOeffnen, CanLageplanZeichnenOeffnen);
            // Each RegisterClassCommandBinding on typeof(Window) attaches the binding to the
            // Window class, so it applies in every Window the command routes through rather than
            // in one particular window.
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingLageplanZeichnenOeffnen);

            var CommandBindingLageplanZeichnenLiegenschaftHinzufuegen = new CommandBinding(CommandLibraryLageplanZeichnen.LageplanZeichnenLiegenschaftHinzufuegen, DoLageplanZeichnenLiegenschaftHinzufuegen, CanLageplanZeichnenLiegenschaftHinzufuegen);
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingLageplanZeichnenLiegenschaftHinzufuegen);

            // The background binding is the one command with a stricter gate than the others; see
            // CanLageplanZeichnenBackgroundHinzufuegen.
            var CommandBindingLageplanZeichnenBackgroundHinzufuegen = new CommandBinding(CommandLibraryLageplanZeichnen.LageplanBackgroundHinzufuegen, DoLageplanZeichnenBackgroundHinzufuegen, CanLageplanZeichnenBackgroundHinzufuegen);
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingLageplanZeichnenBackgroundHinzufuegen);

            var CommandBindingLageplanZeichnenAnlageHinzufuegen = new CommandBinding(CommandLibraryLageplanZeichnen.LageplanZeichnenAnlageHinzufuegen, DoLageplanZeichnenAnlageHinzufuegen, CanLageplanZeichnenAnlageHinzufuegen);
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingLageplanZeichnenAnlageHinzufuegen);

            var CommandBindingLageplanZeichnenObjektHinzufuegen = new CommandBinding(CommandLibraryLageplanZeichnen.LageplanZeichnenObjektHinzufuegen, DoLageplanZeichnenObjektHinzufuegen, CanLageplanZeichnenObjektHinzufuegen);
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingLageplanZeichnenObjektHinzufuegen);

            var CommandBindingLageplanZeichnenTuerHinzufuegen = new CommandBinding(CommandLibraryLageplanZeichnen.LageplanZeichnenTuerHinzufuegen, DoLageplanZeichnenTuerHinzufuegen, CanLageplanZeichnenTuerHinzufuegen);
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingLageplanZeichnenTuerHinzufuegen);

            var CommandBindingLageplanZeichnenSchluesselkastenHinzufuegen = new CommandBinding(CommandLibraryLageplanZeichnen.LageplanZeichnenSchluesselkastenHinzufuegen, DoLageplanZeichnenSchluesselkastenHinzufuegen, CanLageplanZeichnenSchluesselkastenHinzufuegen);
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingLageplanZeichnenSchluesselkastenHinzufuegen);

            var CommandBindingLageplanZeichnenSchluesselgruppeHinzufuegen = new CommandBinding(CommandLibraryLageplanZeichnen.LageplanZeichnenSchluesselgruppeHinzufuegen, DoLageplanZeichnenSchluesselgruppeHinzufuegen, CanLageplanZeichnenSchluesselgruppeHinzufuegen);
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingLageplanZeichnenSchluesselgruppeHinzufuegen);

            var CommandBindingLageplanZeichnenSchluesselHinzufuegen = new CommandBinding(CommandLibraryLageplanZeichnen.LageplanZeichnenSchluesselHinzufuegen, DoLageplanZeichnenSchluesselHinzufuegen, CanLageplanZeichnenSchluesselHinzufuegen);
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingLageplanZeichnenSchluesselHinzufuegen);

            var CommandBindingLageplanZeichnenSchliessanlageHinzufuegen = new CommandBinding(CommandLibraryLageplanZeichnen.LageplanZeichnenSchliessanlageHinzufuegen, DoLageplanZeichnenSchliessanlageHinzufuegen, CanLageplanZeichnenSchliessanlageHinzufuegen);
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingLageplanZeichnenSchliessanlageHinzufuegen);

            var CommandBindingLageplanZeichnenLageplanHinzufuegen = new CommandBinding(CommandLibraryLageplanZeichnen.LageplanZeichnenLageplanHinzufuegen, DoLageplanZeichnenLageplanHinzufuegen, CanLageplanZeichnenLageplanHinzufuegen);
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingLageplanZeichnenLageplanHinzufuegen);

            var CommandBindingLageplanZeichnenZylinderHinzufuegen = new CommandBinding(CommandLibraryLageplanZeichnen.LageplanZeichnenZylinderHinzufuegen, DoLageplanZeichnenZylinderHinzufuegen, CanLageplanZeichnenZylinderHinzufuegen);
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingLageplanZeichnenZylinderHinzufuegen);

            // Saving is gated like the add commands: it needs an editor drawing to be present.
            var CommandBindingLageplanZeichnenSpeichern = new CommandBinding(CommandLibraryLageplanZeichnen.LageplanZeichnenSpeichern, DoLageplanZeichnenSpeichern, CanLageplanZeichnenSpeichern);
            CommandManager.RegisterClassCommandBinding(typeof(Window), CommandBindingLageplanZeichnenSpeichern);

            // Initialize Klasse die Methoden der Commands enthält
            myZeichnung = new FunktionenLageplanZeichnen();
        }

        #region Handling der Commands

        /// <summary>
        /// Enabled exactly when DatenSingleton.EditorZeichnung is non-null; the other add handlers
        /// and the save handler apply the same test.
        /// </summary>
        private void CanLageplanZeichnenAnlageHinzufuegen(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DatenSingleton.EditorZeichnung == null)
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }

        /// <summary>
        /// Both conditions must hold: an editor drawing exists, and its Current, cast to
        /// KeyCompound, has a non-empty Id. For example, an Id of null or "" disables the command,
        /// while any non-empty Id enables it. Current must be a non-null KeyCompound whenever
        /// EditorZeichnung is set, since the cast and the Id access run on every re-query.
        /// </summary>
        private void CanLageplanZeichnenBackgroundHinzufuegen(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DatenSingleton.EditorZeichnung == null)
                e.CanExecute = false;
            else
                e.CanExecute = !string.IsNullOrEmpty(((KeyCompound)DatenSingleton.EditorZeichnung.Current).Id);
        }

        /// <summary>
        /// Adding a site plan needs an open editor drawing, like the other add commands.
        /// </summary>
        private void CanLageplanZeichnenLageplanHinzufuegen(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DatenSingleton.EditorZeichnung == null)
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }

        /// <summary>
        /// Enabled only while an editor drawing is present.
        /// </summary>
        private void CanLageplanZeichnenLiegenschaftHinzufuegen(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DatenSingleton.EditorZeichnung == null)
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }

        /// <summary>
        /// Enabled only while an editor drawing is present.
        /// </summary>
        private void CanLageplanZeichnenObjektHinzufuegen(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DatenSingleton.EditorZeichnung == null)
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }

        /// <summary>
        /// Always enabled, so opening stays available whether or not an editor drawing exists.
        /// </summary>
        private void CanLageplanZeichnenOeffnen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Enabled only while an editor drawing is present.
        /// </summary>
        private void CanLageplanZeichnenSchliessanlageHinzufuegen(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DatenSingleton.EditorZeichnung == null)
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }

        /// <summary>
        /// Enabled only while an editor drawing is present.
        /// </summary>
        private void CanLageplanZeichnenSchluesselgruppeHinzufuegen(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DatenSingleton.EditorZeichnung == null)
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }

        /// <summary>
        /// Enabled only while an editor drawing is present.
        /// </summary>
        private void CanLageplanZeichnenSchluesselHinzufuegen(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DatenSingleton.EditorZeichnung == null)
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }


        /// <summary>
        /// Enabled only while an editor drawing is present.
        /// </summary>
        private void CanLageplanZeichnenSchluesselkastenHinzufuegen(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DatenSingleton.EditorZeichnung == null)
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }

        /// <summary>
        /// Save is disabled without an editor drawing, so buttons or menu items bound to it stay
        /// greyed out until one exists.
        /// </summary>
        private void CanLageplanZeichnenSpeichern(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DatenSingleton.EditorZeichnung == null)
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }

        /// <summary>
        /// Enabled only while an editor drawing is present.
        /// </summary>
        private void CanLageplanZeichnenTuerHinzufuegen(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DatenSingleton.EditorZeichnung == null)
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }

        /// <summary>
        /// Enabled only while an editor drawing is present.
        /// </summary>
        private void CanLageplanZeichnenZylinderHinzufuegen(object sender, CanExecuteRoutedEventArgs e)
        {
            if (DatenSingleton.EditorZeichnung == null)
                e.CanExecute = false;
            else
                e.CanExecute = true;
        }

        /// <summary>
        /// Each Do handler makes one call into myZeichnung and runs no checks of its own, relying
        /// on the matching Can handler to keep command sources disabled when no editor drawing
        /// exists.
        /// </summary>
        private void DoLageplanZeichnenAnlageHinzufuegen(object sender, ExecutedRoutedEventArgs e)
        {
            myZeichnung.AnlageHinzufuegen();
        }

        /// <summary>
        /// Forwards to LageplanHinzufuegen; neither the sender nor the parameter is passed on.
        /// </summary>
        private void DoLageplanZeichnenLageplanHinzufuegen(object sender, ExecutedRoutedEventArgs e)
        {
            myZeichnung.LageplanHinzufuegen();
        }

        /// <summary>
        /// Forwards to LiegenschaftHinzufuegen with no arguments.
        /// </summary>
        private void DoLageplanZeichnenLiegenschaftHinzufuegen(object sender, ExecutedRoutedEventArgs e)
        {
            myZeichnung.LiegenschaftHinzufuegen();
        }

        /// <summary>
        /// Reached only through the stricter gate that also requires a non-empty Id on the current
        /// KeyCompound.
        /// </summary>
        private void DoLageplanZeichnenBackgroundHinzufuegen(object sender, ExecutedRoutedEventArgs e)
        {
            myZeichnung.BackgroundHinzufuegen();
        }

        /// <summary>
        /// Forwards to ObjektHinzufuegen with no arguments.
        /// </summary>
        private void DoLageplanZeichnenObjektHinzufuegen(object sender, ExecutedRoutedEventArgs e)
        {
            myZeichnung.ObjektHinzufuegen();
        }

        /// <summary>
        /// The one Do handler whose command is enabled without an editor drawing.
        /// </summary>
        private void DoLageplanZeichnenOeffnen(object sender, ExecutedRoutedEventArgs e)
        {
            myZeichnung.Oeffnen();
        }

        /// <summary>
        /// Forwards to SchliessanlageHinzufuegen with no arguments.
        /// </summary>
        private void DoLageplanZeichnenSchliessanlageHinzufuegen(object sender, ExecutedRoutedEventArgs e)
        {
            myZeichnung.SchliessanlageHinzufuegen();
        }

        /// <summary>
        /// Forwards to SchluesselgruppeHinzufuegen with no arguments.
        /// </summary>
        private void DoLageplanZeichnenSchluesselgruppeHinzufuegen(object sender, ExecutedRoutedEventArgs e)
        {
            myZeichnung.SchluesselgruppeHinzufuegen();
        }

        /// <summary>
        /// Forwards to SchluesselHinzufuegen with no arguments.
        /// </summary>
        private void DoLageplanZeichnenSchluesselHinzufuegen(object sender, ExecutedRoutedEventArgs e)
        {
            myZeichnung.SchluesselHinzufuegen();
        }



        /// <summary>
        /// Forwards to SchluesselkastenHinzufuegen with no arguments.
        /// </summary>
        private void DoLageplanZeichnenSchluesselkastenHinzufuegen(object sender, ExecutedRoutedEventArgs e)
        {
            myZeichnung.SchluesselkastenHinzufuegen();
        }


        /// <summary>
        /// Saving goes through the same shared drawing instance that received the preceding add
        /// calls.
        /// </summary>
        private void DoLageplanZeichnenSpeichern(object sender, ExecutedRoutedEventArgs e)
        {
            myZeichnung.Speichern();
        }

        /// <summary>
        /// Forwards to TuerHinzufuegen with no arguments.
        /// </summary>
        private void DoLageplanZeichnenTuerHinzufuegen(object sender, ExecutedRoutedEventArgs e)
        {
            myZeichnung.TuerHinzufuegen();
        }

        /// <summary>
        /// Forwards to ZylinderHinzufuegen with no arguments.
        /// </summary>
        private void DoLageplanZeichnenZylinderHinzufuegen(object sender, ExecutedRoutedEventArgs e)
        {
            myZeichnung.ZylinderHinzufuegen();
        }

        #endregion
    }
}
