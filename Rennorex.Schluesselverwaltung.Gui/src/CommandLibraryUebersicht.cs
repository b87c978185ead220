/*
 * Provides shared routed commands for overview views, whose names pair two entity kinds, such as
 * TuerenObjekt or ZylinderTuer. Every command is created once in a static field and exposed
 * through a getter, and all of them name this class as their owner type. Executing one only raises
 * routed events; which overview appears depends on the CommandBinding that handles it.
 */
using System.Windows.Input;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public static class CommandLibraryUebersicht
    {
        #region AnlagenLiegenschaft

        /// <summary>
        /// Returns the stored field rather than a new object, so comparison with a CommandBinding's
        /// Command succeeds by reference.
        /// </summary>
        public static RoutedUICommand UebersichtAnlagenLiegenschaft => MyUebersichtAnlagenLiegenschaft;


        // Create the commands
        private static readonly RoutedUICommand MyUebersichtAnlagenLiegenschaft = new RoutedUICommand("UebersichtAnlagenLiegenschaft",
            "UebersichtAnlagenLiegenschaft", typeof(CommandLibraryUebersicht));

        #endregion

        #region ObjekteAnlage

        public static RoutedUICommand UebersichtObjekteAnlage => MyUebersichtObjekteAnlage;


        // Create the commands
        private static readonly RoutedUICommand MyUebersichtObjekteAnlage = new RoutedUICommand("UebersichtObjekteAnlage",
            "UebersichtObjekteAnlage", typeof(CommandLibraryUebersicht));

        #endregion

        #region PersonenObjekt
        /// <summary>
        /// The arguments span several lines, but this is the same three-argument constructor used
        /// elsewhere: Text, Name and owner type.
        /// </summary>
        public static RoutedUICommand UebersichtPersonenObjekt => MyUebersichtPersonenObjekt;

        // Create the commands
        private static readonly RoutedUICommand MyUebersichtPersonenObjekt = new RoutedUICommand("UebersichtPersonenObjekt",
            "UebersichtPersonenObjekt",
            typeof(CommandLibraryUebersicht));

        #endregion

        #region SchliessanlagenObjekt
        public static RoutedUICommand UebersichtSchliessanlagenObjekt => MyUebersichtSchliessanlagenObjekt;

        // Create the commands
        private static readonly RoutedUICommand MyUebersichtSchliessanlagenObjekt = new RoutedUICommand("UebersichtSchliessanlagenObjekt",
            "UebersichtSchliessanlagenObjekt", typeof(CommandLibraryUebersicht));

        #endregion

        #region SchluesselkastenOBjekt
        public static RoutedUICommand UebersichtSchluesselkastenObjekt => MyUebersichtSchluesselkastenObjekt;

        // Create the commands
        private static readonly RoutedUICommand MyUebersichtSchluesselkastenObjekt = new RoutedUICommand("UebersichtSchluesselkastenObjekt",
            "UebersichtSchluesselkastenObjekt", typeof(CommandLibraryUebersicht));

        #endregion

        #region SchluesselSchliessanlage
        /// <summary>
        /// Text doubles as display text: a menu item bound to this command without a Header shows
        /// UebersichtSchluesselSchliessanlage.
        /// </summary>
        public static RoutedUICommand UebersichtSchluesselSchliessanlage => MyUebersichtSchluesselSchliessanlage;

        // Create the commands
        private static readonly RoutedUICommand MyUebersichtSchluesselSchliessanlage = new RoutedUICommand("UebersichtSchluesselSchliessanlage",
            "UebersichtSchluesselSchliessanlage", typeof(CommandLibraryUebersicht));
        #endregion

        #region SchluesselSchluesselkasten
        public static RoutedUICommand UebersichtSchluesselSchluesselkasten => MyUebersichtSchluesselSchluesselkasten;

        // Create the commands
        private static readonly RoutedUICommand MyUebersichtSchluesselSchluesselkasten = new RoutedUICommand("UebersichtSchluesselSchluesselkasten",
            "UebersichtSchluesselSchluesselkasten", typeof(CommandLibraryUebersicht));

        #endregion

        #region SchluesselZylinder
        public static RoutedUICommand UebersichtSchluesselZylinder => MyUebersichtSchluesselZylinder;

        // Create the commands
        private static readonly RoutedUICommand MyUebersichtSchluesselZylinder = new RoutedUICommand("UebersichtSchluesselZylinder",
            "UebersichtSchluesselZylinder", 
            typeof(CommandLibraryUebersicht));
        #endregion

        #region TuerenObjekt

        public static RoutedUICommand UebersichtTuerenObjekt => MyUebersichtTuerenObjekt;


        // Create the commands
        private static readonly RoutedUICommand MyUebersichtTuerenObjekt = new RoutedUICommand("UebersichtTuerenObjekt",
            "UebersichtTuerenObjekt", typeof(CommandLibraryUebersicht));

        #endregion

        #region ZylinderSchliessanlage

        /// <summary>
        /// OwnerType is informational and does not limit where the command can be bound; any
        /// element can carry a CommandBinding for it.
        /// </summary>
        public static RoutedUICommand UebersichtZylinderSchliessanlage => MyUebersichtZylinderSchliessanlage;


        // Create the commands
        private static readonly RoutedUICommand MyUebersichtZylinderSchliessanlage = new RoutedUICommand("UebersichtZylinderSchliessanlage",
            "UebersichtZylinderSchliessanlage", 
            typeof(CommandLibraryUebersicht));

        #endregion


        #region ZylinderTuer

        /// <summary>
        /// No gestures are given, so the command runs only from a command source such as a menu
        /// item or button, or from a call to Execute in code, unless gestures are added to
        /// InputGestures.
        /// </summary>
        public static RoutedUICommand UebersichtZylinderTuer => MyUebersichtZylinderTuer;

        // Create the commands
        private static readonly RoutedUICommand MyUebersichtZylinderTuer = new RoutedUICommand("UebersichtZylinderTuer",
            "UebersichtZylinderTuer",
            typeof(CommandLibraryUebersicht));
        #endregion

    }
}
