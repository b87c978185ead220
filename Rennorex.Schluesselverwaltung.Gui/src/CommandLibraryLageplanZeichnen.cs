/*
 * Declares the commands of the site plan drawing view. Some commands add elements such as an
 * Anlage, Liegenschaft, Tuer or Zylinder to a plan, and others add a background, open, save or end
 * drawing. Each command is a single static RoutedUICommand created by the type initializer and
 * exposed through a getter that returns that stored instance. The class only names the operations;
 * what happens on execution is decided by whichever CommandBinding the routed events reach first.
 */
using System.Windows.Input;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Zustäandig für die Zeichenfunktion  in Zusammenhang mit Lageplänen
    /// </summary>
    public static class CommandLibraryLageplanZeichnen
    {
        #region Anlage hinzufügen



        /// <summary>
        /// By the time this property first returns, the type initializer has created all of this
        /// class's command fields together, in declaration order.
        /// </summary>
        public static RoutedUICommand LageplanZeichnenAnlageHinzufuegen => MyLageplanZeichnenAnlageHinzufuegen;

        // Create the commands
        private static readonly RoutedUICommand MyLageplanZeichnenAnlageHinzufuegen = new RoutedUICommand("LageplanZeichnenAnlageHinzufuegen", "LageplanZeichnenAnlageHinzufuegen", typeof(CommandLibraryLageplanZeichnen));

        #endregion

        #region Background hinzufügen



        /// <summary>
        /// This property is named LageplanBackgroundHinzufuegen, but the command's Text and Name
        /// are LageplanZeichnenBackgroundHinzufuegen. Code that matches on Command.Name must use
        /// the Zeichnen form.
        /// </summary>
        public static RoutedUICommand LageplanBackgroundHinzufuegen => MyLageplanBackgroundHinzufuegen;

        private static readonly RoutedUICommand MyLageplanBackgroundHinzufuegen = new RoutedUICommand("LageplanZeichnenBackgroundHinzufuegen", "LageplanZeichnenBackgroundHinzufuegen", typeof(CommandLibraryLageplanZeichnen));
        #endregion

        #region LageplanZeichnenEnde

        /// <summary>
        /// Routed commands are matched by reference, so a CommandBinding for ending drawing only
        /// reacts if it was created with this property's instance. A new command with the same name
        /// will not match.
        /// </summary>
        public static RoutedUICommand LageplanZeichnenEnde => MyLageplanZeichnenEnde;

        // Create the commands
        private static readonly RoutedUICommand MyLageplanZeichnenEnde = new RoutedUICommand("LageplanZeichnenEnde", "LageplanZeichnenEnde", typeof(CommandLibraryLageplanZeichnen));

        #endregion

        #region Lageplan hinzufügen


        /// <summary>
        /// The owner type is this class here, as for every field in this file, so anything grouping
        /// commands by OwnerType keeps the drawing commands together.
        /// </summary>
        public static RoutedUICommand LageplanZeichnenLageplanHinzufuegen => MyLageplanZeichnenLageplanHinzufuegen;

        // Create the commands
        private static readonly RoutedUICommand MyLageplanZeichnenLageplanHinzufuegen = new RoutedUICommand("LageplanZeichnenLageplanHinzufuegen", "LageplanZeichnenLageplanHinzufuegen", typeof(CommandLibraryLageplanZeichnen));

        #endregion

        #region Liegenschaft hinzufügen

        public static RoutedUICommand LageplanZeichnenLiegenschaftHinzufuegen => MyLageplanZeichnenLiegenschaftHinzufuegen;

        // Create the commands
        private static readonly RoutedUICommand MyLageplanZeichnenLiegenschaftHinzufuegen = new RoutedUICommand("LageplanZeichnenLiegenschaftHinzufuegen", "LageplanZeichnenLiegenschaftHinzufuegen", typeof(CommandLibraryLageplanZeichnen));

        #endregion

        #region Objekt hinzufügen




        public static RoutedUICommand LageplanZeichnenObjektHinzufuegen => MyLageplanZeichnenObjektHinzufuegen;

        // Create the commands
        private static readonly RoutedUICommand MyLageplanZeichnenObjektHinzufuegen = new RoutedUICommand("LageplanZeichnenObjektHinzufuegen", "LageplanZeichnenObjektHinzufuegen", typeof(CommandLibraryLageplanZeichnen));

        #endregion

        #region Öffnen



        /// <summary>
        /// CanExecute comes from the handling binding. If no binding is reachable from the focused
        /// element, WPF reports the command as not executable, and menu items or buttons bound to
        /// it are disabled.
        /// </summary>
        public static RoutedUICommand LageplanZeichnenOeffnen => MyLageplanZeichnenOeffnen;

        // Create the commands
        private static readonly RoutedUICommand MyLageplanZeichnenOeffnen = new RoutedUICommand("LageplanZeichnenOeffnen", "LageplanZeichnenOeffnen", typeof(CommandLibraryLageplanZeichnen));
        #endregion

        #region Schließanlage hinzufügen



        public static RoutedUICommand LageplanZeichnenSchliessanlageHinzufuegen => MyLageplanZeichnenSchliessanlageHinzufuegen;

        // Create the commands
        private static readonly RoutedUICommand MyLageplanZeichnenSchliessanlageHinzufuegen = new RoutedUICommand("LageplanZeichnenSchliessanlageHinzufuegen", "LageplanZeichnenSchliessanlageHinzufuegen", typeof(CommandLibraryLageplanZeichnen));

        #endregion

        #region Schlüsselgruppe hinzufügen




        public static RoutedUICommand LageplanZeichnenSchluesselgruppeHinzufuegen => MyLageplanZeichnenSchluesselgruppeHinzufuegen;

        // Create the commands
        private static readonly RoutedUICommand MyLageplanZeichnenSchluesselgruppeHinzufuegen = new RoutedUICommand("LageplanZeichnenSchluesselgruppeHinzufuegen", "LageplanZeichnenSchluesselgruppeHinzufuegen", typeof(CommandLibraryLageplanZeichnen));

        #endregion

        #region Schlüssel hinzufügen



        public static RoutedUICommand LageplanZeichnenSchluesselHinzufuegen => MyLageplanZeichnenSchluesselHinzufuegen;

        // Create the commands
        private static readonly RoutedUICommand MyLageplanZeichnenSchluesselHinzufuegen = new RoutedUICommand("LageplanZeichnenSchluesselHinzufuegen", "LageplanZeichnenSchluesselHinzufuegen", typeof(CommandLibraryLageplanZeichnen));

        #endregion

        #region Schlüsselkasten hinzufügen





        public static RoutedUICommand LageplanZeichnenSchluesselkastenHinzufuegen => MyLageplanZeichnenSchluesselkastenHinzufuegen;

        // Create the commands
        private static readonly RoutedUICommand MyLageplanZeichnenSchluesselkastenHinzufuegen = new RoutedUICommand("LageplanZeichnenSchluesselkastenHinzufuegen", "LageplanZeichnenSchluesselkastenHinzufuegen", typeof(CommandLibraryLageplanZeichnen));

        #endregion

        #region Speichern



        /// <summary>
        /// No gesture such as Ctrl+S is attached here. The constructor without a gesture collection
        /// leaves InputGestures empty, so saving needs a command source or a gesture added
        /// elsewhere.
        /// </summary>
        public static RoutedUICommand LageplanZeichnenSpeichern => MyLageplanZeichnenSpeichern;

        // Create the commands
        private static readonly RoutedUICommand MyLageplanZeichnenSpeichern = new RoutedUICommand("LageplanZeichnenSpeichern", "LageplanZeichnenSpeichern", typeof(CommandLibraryLageplanZeichnen));



        #endregion

        #region Tür hinzufügen





        public static RoutedUICommand LageplanZeichnenTuerHinzufuegen => MyLageplanZeichnenTuerHinzufuegen;

        // Create the commands
        private static readonly RoutedUICommand MyLageplanZeichnenTuerHinzufuegen = new RoutedUICommand("LageplanZeichnenTuerHinzufuegen", "LageplanZeichnenTuerHinzufuegen", typeof(CommandLibraryLageplanZeichnen));

        #endregion

        #region Zylinder hinzufügen





        /// <summary>
        /// A new element kind is added the same way: a private static readonly field built with its
        /// own Text, its own Name and this class as owner, plus a property that returns that field.
        /// </summary>
        public static RoutedUICommand LageplanZeichnenZylinderHinzufuegen => MyLageplanZeichnenZylinderHinzufuegen;

        // Create the commands
        private static readonly RoutedUICommand MyLageplanZeichnenZylinderHinzufuegen = new RoutedUICommand("LageplanZeichnenZylinderHinzufuegen", "LageplanZeichnenZylinderHinzufuegen", typeof(CommandLibraryLageplanZeichnen));

        #endregion
    }
}
