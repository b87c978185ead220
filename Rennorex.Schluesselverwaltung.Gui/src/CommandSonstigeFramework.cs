/*
 * Wires the miscellaneous commands to handlers in this class by registering class-level
 * CommandBindings on Window, so every window, whether open now or created later, routes them here.
 * These cover quitting, file import, export, selection and deletion, the about box, the language
 * switch, the FAQ and details. Execution of the file commands goes to one FunktionenDatei
 * instance. Their CanExecute asks BusinessFunktionen.UserHasRight with a capability flag of that
 * instance plus a fixed identifier, while the remaining commands are always enabled. Errors raised
 * by FunktionenDatei are kept in the static LastError and then passed on through this object's
 * ErrorFired.
 */
using System;
using System.Threading;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using WPFLocalizeExtension.Engine;

namespace Rennorex.Schluesselverwaltung.Gui {
    public class CommandSonstigeFramework {
        /// <summary>
        /// Each construction registers another set of Window class bindings, and CommandManager
        /// offers no way to remove them, so building a second instance leaves both sets registered.
        /// </summary>
        public CommandSonstigeFramework() {
            var sonstigeProgrammBeenden = new CommandBinding(CommandLibrarySonstige.SonstigeProgrammBeenden, DoSonstigeProgrammBeenden, CanSonstigeProgrammBeenden);
            CommandManager.RegisterClassCommandBinding(typeof(Window), sonstigeProgrammBeenden);

            var sonstigeImportDatei = new CommandBinding(CommandLibrarySonstige.SonstigeImportDatei, DoSonstigeImportDatei, CanSonstigeImportDatei);
            CommandManager.RegisterClassCommandBinding(typeof(Window), sonstigeImportDatei);

            var importExportDatei = new CommandBinding(CommandLibrarySonstige.SonstigeExportDatei, DoSonstigeExportDatei, CanSonstigeExportDatei);
            CommandManager.RegisterClassCommandBinding(typeof(Window), importExportDatei);

            // A stored file is chosen in the same file explorer.
            var sonstigeSelectDatei = new CommandBinding(CommandLibrarySonstige.SonstigeSelectDatei, DoSonstigeExportDatei, CanSonstigeExportDatei);
            CommandManager.RegisterClassCommandBinding(typeof(Window), sonstigeSelectDatei);

            var sonstigeDeleteDatei = new CommandBinding(CommandLibrarySonstige.SonstigeDeleteDatei, DoSonstigeDeleteDatei, CanSonstigeDeleteDatei);
            CommandManager.RegisterClassCommandBinding(typeof(Window), sonstigeDeleteDatei);

            var sonstigeAbout = new CommandBinding(CommandLibrarySonstige.SonstigeAbout, DoSonstigeAbout, CanSonstigeAbout);
            CommandManager.RegisterClassCommandBinding(typeof(Window), sonstigeAbout);

            var sonstigeUs = new CommandBinding(CommandLibrarySonstige.SonstigeUs, DoSonstigeUs, CanSonstigeUs);
            CommandManager.RegisterClassCommandBinding(typeof(Window), sonstigeUs);

            var sonstigeGerman = new CommandBinding(CommandLibrarySonstige.SonstigeGerman, DoSonstigeGerman, CanSonstigeGerman);
            CommandManager.RegisterClassCommandBinding(typeof(Window), sonstigeGerman);

            var sonstigeGoFaq = new CommandBinding(CommandLibrarySonstige.SonstigeGoFaq, DoSonstigeGoFaq, CanSonstigeGoFaq);
            CommandManager.RegisterClassCommandBinding(typeof(Window), sonstigeGoFaq);

            var sonstigeGetDetails = new CommandBinding(CommandLibrarySonstige.SonstigeGetDetails, DoSonstigeGetDetails, CanSonstigeGetDetails);
            CommandManager.RegisterClassCommandBinding(typeof(Window), sonstigeGetDetails);

            // The file Can and Do handlers dereference myDatei, which is only assigned here, after
            // every binding has been registered.
            myDatei = new FunktionenDatei();
            // Subscribing here routes every FunktionenDatei error through Daten_ErrorFired.
            myDatei.ErrorFired += Daten_ErrorFired;
        }

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        public event EventHandler<KeyErrorEventArg> ErrorFired;
        private FunktionenDatei myDatei;

        /// <summary>
        /// Static and shared by all instances; it starts as a non-null placeholder, so readers
        /// never get null before the first error, and each later error replaces it.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        private void CanSonstigeAbout(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        private void CanSonstigeUs(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        private void CanSonstigeGerman(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        private void CanSonstigeDeleteDatei(object sender, CanExecuteRoutedEventArgs e) {
            // Re-evaluated on every CanExecute requery, so the command follows both the capability
            // flag of myDatei and the user's right named by the fixed string.
            e.CanExecute = BusinessFunktionen.UserHasRight(myDatei.CanDeleteFiles, "{31d7fc37-ead6-4617-89c1-680bde62d2f0}");
        }

        private void CanSonstigeExportDatei(object sender, CanExecuteRoutedEventArgs e) {
            // This handler serves both the export and the select command, so the same right
            // enables or disables both together.
            e.CanExecute = BusinessFunktionen.UserHasRight(myDatei.CanExportFiles, "{6ff866f7-f7de-4dcb-8c4c-63495c409019}");
        }

        private void CanSonstigeImportDatei(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = BusinessFunktionen.UserHasRight(myDatei.CanImportFiles, "{597e38a0-367e-45e6-8886-b757677005b7}");
        }

        private void CanSonstigeProgrammBeenden(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        private void CanSonstigeGoFaq(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        private void CanSonstigeGetDetails(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = true;
        }

        private void DoSonstigeAbout(object sender, ExecutedRoutedEventArgs e) {
            var about = new FrmAbout();
            about.ShowDialog();
        }

        private void DoSonstigeDeleteDatei(object sender, ExecutedRoutedEventArgs e) {
            myDatei.Loeschen();
        }

        /// <summary>
        /// Reached from the export and the select command alike; the handler cannot tell which one
        /// fired without inspecting e.Command.
        /// </summary>
        private void DoSonstigeExportDatei(object sender, ExecutedRoutedEventArgs e) {
            myDatei.Export();
        }

        private void DoSonstigeImportDatei(object sender, ExecutedRoutedEventArgs e) {
            myDatei.Neu();
        }

        /// <summary>
        /// Sets the UI and formatting cultures of the calling thread only, which is the UI thread
        /// for a routed command, and then sets LocalizeDictionary's culture so that localized
        /// bindings refresh; other threads keep their culture.
        /// </summary>
        private void DoSonstigeUs(object sender, ExecutedRoutedEventArgs e) {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en");

            LocalizeDictionary.Instance.Culture = CultureInfo.GetCultureInfo("en");
        }

        /// <summary>
        /// The same three steps as the English switch, using the German culture.
        /// </summary>
        private void DoSonstigeGerman(object sender, ExecutedRoutedEventArgs e) {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de");
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de");

            LocalizeDictionary.Instance.Culture = CultureInfo.GetCultureInfo("de");
        }

        private void DoSonstigeProgrammBeenden(object sender, ExecutedRoutedEventArgs e) {
            // Shutdown stops the whole application rather than closing only the window the command
            // came from.
            Application.Current.Shutdown();
        }

        private void DoSonstigeGoFaq(object sender, ExecutedRoutedEventArgs e) {
            FunktionenSonstige.OpenFaqUrl();
        }

        private void DoSonstigeGetDetails(object sender, ExecutedRoutedEventArgs e) {
            FunktionenSonstige.OpenInfoWindow();
        }

        private void Daten_ErrorFired(object sender, KeyErrorEventArg e) {
            // LastError is stored before the event is raised, so subscribers that read LastError
            // see this error; with no subscriber, the null-conditional call does nothing.
            LastError = e;
            ErrorFired?.Invoke(this, e);
        }
    }
}
