/*
 * Starts the WPF application in two stages. The constructor registers the Syncfusion license and
 * starts the local database, shutting down if that fails. It then loads program options from a
 * YAML file into DatenSingleton, imports demo data into an empty database and creates the command
 * framework objects. OnStartup shows a splash image picked from the KeyMainVorgaben flags and
 * opens HauptFenster modally. ErrorFired events from the database starter, several command objects
 * and the main window all go to Business_ErrorFired, which hands them to one ErrorReporting
 * instance.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Threading;
using Syncfusion.Licensing;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Interaktionslogik für App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Supplies localized message texts by key for the database failure dialog.
        /// </summary>
        private Laden meineResourcen;
        /// <summary>
        /// Shared error display: created first in the constructor because error events can fire
        /// during the database start, and later passed to HauptFenster.
        /// </summary>
        private ErrorReporting reporting;
        private HauptFenster window;

        /// <summary>
        /// The order matters: reporting and meineResourcen must exist before VerbindeZuDatenbank,
        /// whose error handler and failure dialog use them, and the database must be running before
        /// options are loaded and it is checked for emptiness.
        /// </summary>
        public App()
        {
            //Syncfusion
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");

            this.reporting = new ErrorReporting();

            this.meineResourcen = new Laden();
            string sTexteZ = this.meineResourcen.LokalisierterText("EXDBTEXT1");

            // true selects the local database start, the only path VerbindeZuDatenbank acts on.
            this.VerbindeZuDatenbank(true);

            //Programm-Einstellungen aktualisieren
            YamlProgrammOptionen meineOptionen = new YamlProgrammOptionen();
            // Options read from the YAML file are stored in the singleton so later code reads them
            // from there.
            DatenSingleton.SetProgrammOptionen(meineOptionen.ConfigFromFile);

            //Testdaten importieren? (wenn Datenbank SchluesselDB leer)
            if (BusinessFunktionen.CheckForEmptyDatabase())
            {
                // Demo data is imported only when CheckForEmptyDatabase reports an empty database,
                // so existing data is left alone.
                BusinessFunktionen.DoImportDemoData();
            }


            //Nutzer ermitteln
            KeyUserContext bkKontext = BusinessFunktionen.GetUserDetails();

            //Event-Handler-Objekt vorbereiten
            CommandVerwaltungFramework oCmdVerwaltung = new CommandVerwaltungFramework();
            // Errors raised by this command object are shown through the same ErrorReporting path
            // as every other subscribed source.
            oCmdVerwaltung.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Business_ErrorFired);

            CommandDatenFramework oCmdDaten = new CommandDatenFramework();
            oCmdDaten.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Business_ErrorFired);

            CommandSonstigeFramework oCmdSonstige = new CommandSonstigeFramework();
            oCmdSonstige.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Business_ErrorFired);

            CommandExportFramework oCmdExport = new CommandExportFramework();

            CommandImportFramework oCmdImport = new CommandImportFramework();

            CommandLageplanZeichnenFramework oCmdLageplanZeichnen = new CommandLageplanZeichnenFramework();

            CommandAusgabenFramework oCmdAusgaben = new CommandAusgabenFramework();
            oCmdAusgaben.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Business_ErrorFired);

            CommandStatistikFramework oCmdStatistik = new CommandStatistikFramework();
            CommandUebersichtFramework oCmdUebersicht = new CommandUebersichtFramework();
            oCmdUebersicht.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Business_ErrorFired);

        }

        private void AppDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Leaving Handled false lets WPF's default handling go on, so an unhandled UI-thread
            // exception still ends the application.
            e.Handled = false;
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
        }


        /// <summary>
        /// The splash checks run in order and only the first true flag shows an image; if none is
        /// true, no splash appears. Show(true) lets WPF close the splash on its own once the
        /// application has loaded.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Ersetzen des CatchAll-Handlers, automatisches Abfangen ist deaktiviert!
            Current.DispatcherUnhandledException += this.AppDispatcherUnhandledException;

            if (KeyMainVorgaben.IsGruppenkeyManagement)
            {
                SplashScreen splashGrp = new SplashScreen("aboutgrp.png");
                splashGrp.Show(true);
            }
            else if (KeyMainVorgaben.IsObjektkeyManagement)
            {
                SplashScreen splashObj = new SplashScreen("aboutobj.png");
                splashObj.Show(true);
            }
            else if (KeyMainVorgaben.IsKeyManagement)
            {
                SplashScreen splashKey = new SplashScreen("aboutkey.png");
                splashKey.Show(true);
            }
            else if (KeyMainVorgaben.IsObjektGruppenkeyManagement)
            {
                SplashScreen splashKeyGrp = new SplashScreen("aboutkeygrp.png");
                splashKeyGrp.Show(true);
            }

            //Hauptfenster starten
            this.window = new HauptFenster(this.reporting);
            this.window.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Business_ErrorFired);
            // ShowDialog blocks until the main window closes, so OnStartup does not return while
            // the window is open.
            this.window.ShowDialog();
        }

        private void ShowUnhandeledException(DispatcherUnhandledExceptionEventArgs e)
        {
            // prevent app from closing... 
            e.Handled = true;

            string sHinweis = e.Exception.InnerException != null ? "\n" + e.Exception.InnerException.Message : null;

            string sTexteZ = String.Format(CultureInfo.CurrentCulture,
                                    this.meineResourcen.LokalisierterText("EXAPPTZEXT1"),
                                    "\n\n", sHinweis, "\n\n", "\n");

            MessageBoxResult result = MessageBox.Show(sTexteZ, this.meineResourcen.LokalisierterText("EXAPPTEXT2"),
                                                        MessageBoxButton.YesNoCancel, MessageBoxImage.Error);

            if (result == MessageBoxResult.No)
            {
                MessageBoxResult dlgResultEnd = MessageBox.Show(
                    String.Format(CultureInfo.CurrentCulture, this.meineResourcen.LokalisierterText("EXAPPTEXT3"), "\n"), this.meineResourcen.LokalisierterText("EXAPPTEXT4"), MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
                if (dlgResultEnd == MessageBoxResult.Yes)
                {
                    Application.Current.Shutdown();
                }
            }

        }


        /// <summary>
        /// With lokal false nothing happens. With lokal true a failed start shows a Yes/No/Cancel
        /// question; Yes first opens the BusinessService.ShowDienste display, and every answer then
        /// ends in Shutdown.
        /// </summary>
        private void VerbindeZuDatenbank(bool lokal)
        {
            if (lokal)
            {
                BusinessFunktionen oBFunk = new BusinessFunktionen();
                // Subscribed before DatenbankStarten so errors raised during the start reach
                // ErrorReporting.
                oBFunk.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Business_ErrorFired);
                bool bStarted = oBFunk.DatenbankStarten(true);

                if (!bStarted)
                {
                    if (MessageBox.Show(
                        this.meineResourcen.LokalisierterText("EXDBTEXT1"), this.meineResourcen.LokalisierterText("EXDBTEXT2"),
                            MessageBoxButton.YesNoCancel, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        BusinessService.ShowDienste();
                    }

                    //Das Programm wird aktuell immer beendet!
                    Application.Current.Shutdown();
                }
            }
        }

        /// <summary>
        /// Single sink for ErrorFired events: passes the event data unchanged to the shared
        /// ErrorReporting instance.
        /// </summary>
        private void Business_ErrorFired(object sender, KeyErrorEventArg e)
        {
            this.reporting.ShowErrorCondition(e);
        }


    }
}
