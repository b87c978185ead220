using System.Windows.Input;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Verwaltet alle Kommandos die zu keinem speziellen Themenbereich gehören
    /// </summary>
    public static class CommandLibrarySonstige
    {

        #region Ueber


        /// <summary>
        /// Command for the about dialog.
        /// </summary>
        public static RoutedUICommand SonstigeAbout => MySonstigeAbout;

        /// <summary>
        /// The text is a placeholder sentence instead of the name. If a menu item shows it, no
        /// localized header was set for that item.
        /// </summary>
        private static readonly RoutedUICommand MySonstigeAbout = new RoutedUICommand("If you see this you are not in the SonstigeAbout!",
            "If you see this you are not in the SonstigeAbout!", typeof(CommandLibrarySonstige));

        #endregion

        #region Datei löschen

        /// <summary>
        /// Command that deletes a file.
        /// </summary>
        public static RoutedUICommand SonstigeDeleteDatei => MySonstigeDeleteDatei;


        // Create the commands
        private static readonly RoutedUICommand MySonstigeDeleteDatei = new RoutedUICommand("SonstigeDeleteDatei",
            "SonstigeDeleteDatei", typeof(CommandLibrarySonstige));



        #endregion

        #region GetDetailsFirmaDlg


        /// <summary>
        /// Command that opens the details dialog.
        /// </summary>
        public static RoutedUICommand SonstigeGetDetails => mySonstigeGetDetails;

        // Create the commands
        private static readonly RoutedUICommand mySonstigeGetDetails = new RoutedUICommand("SonstigeGetDetails",
            "SonstigeGetDetails", typeof(CommandLibrarySonstige));




        #endregion

        #region Go Faq


        /// <summary>
        /// Command that opens the FAQ.
        /// </summary>
        public static RoutedUICommand SonstigeGoFaq => mySonstigeGoFaq;

        private static readonly RoutedUICommand mySonstigeGoFaq = new RoutedUICommand("SonstigeGoFaq",
            "SonstigeGoFaq", typeof(CommandLibrarySonstige));
        #endregion

        #region Export Datei

        /// <summary>
        /// Command that exports a file.
        /// </summary>
        public static RoutedUICommand SonstigeExportDatei => MySonstigeExportDatei;

        // Create the commands
        private static readonly RoutedUICommand MySonstigeExportDatei = new RoutedUICommand("SonstigeExportDatei",
            "SonstigeExportDatei", typeof(CommandLibrarySonstige));

        #endregion

        #region Import Datei

        /// <summary>
        /// Command that imports a file.
        /// </summary>
        public static RoutedUICommand SonstigeImportDatei => MySonstigeImportDatei;

        private static readonly RoutedUICommand MySonstigeImportDatei = new RoutedUICommand("SonstigeImportDatei",
            "SonstigeImportDatei", typeof(CommandLibrarySonstige));

        #endregion

        #region Programm beenden

        /// <summary>
        /// Get commands for closing the program
        /// </summary>
        public static RoutedUICommand SonstigeProgrammBeenden => MySonstigeProgrammBeenden;

        /// <summary>
        /// Created once, so every binding for closing the program refers to this instance.
        /// </summary>
        private static readonly RoutedUICommand MySonstigeProgrammBeenden = new RoutedUICommand("SonstigeProgrammBeenden",
            "SonstigeProgrammBeenden", typeof(CommandLibrarySonstige));

        #endregion

        #region Datei wählen


        /// <summary>
        /// Get commands for selecting a Datei
        /// </summary>
        public static RoutedUICommand SonstigeSelectDatei => MySonstigeSelectDatei;

        /// <summary>
        /// The owner type is CommandLibraryDaten (the master data), not this class. Anything that groups
        /// commands by OwnerType will list this one there.
        /// </summary>
        private static readonly RoutedUICommand MySonstigeSelectDatei = new RoutedUICommand("SonstigeSelectDatei", "SonstigeSelectDatei", typeof(CommandLibraryDaten));
        #endregion

        #region Sprachen


        /// <summary>
        /// Get a Command for Function Sprache deutsch
        /// </summary>
        public static RoutedUICommand SonstigeGerman => MySonstigeGerman;

        // Create the commands
        private static readonly RoutedUICommand MySonstigeGerman = new RoutedUICommand("If you see this you are not in the SonstigeGerman!",
            "If you see this you are not in the SonstigeGerman!", typeof(CommandLibrarySonstige));


        /// <summary>
        /// Get a Command for Function Sprache us
        /// </summary>
        public static RoutedUICommand SonstigeUs => MySonstigeUs;



        // Create the commands
        private static readonly RoutedUICommand MySonstigeUs = new RoutedUICommand("SonstigeUs", "SonstigeUs", typeof(CommandLibrarySonstige));

        #endregion

        #region Datenmigration

        /// <summary>
        /// Get a Command for Datenmigration
        /// </summary>
        public static RoutedUICommand SonstigeMigrate => MySonstigeMigrate;

        /// <summary>
        /// The owner type is CommandLibraryDaten, the same as SonstigeSelectDatei.
        /// </summary>
        private static readonly RoutedUICommand MySonstigeMigrate = new RoutedUICommand("SonstigeMigrate", "SonstigeMigrate", typeof(CommandLibraryDaten));
        #endregion
    }
}
