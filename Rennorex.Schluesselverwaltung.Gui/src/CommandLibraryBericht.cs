/*
 * Holds a fixed set of WPF RoutedUICommand objects that views can reference statically and that
 * windows pair with handlers through CommandBindings. Each command is built once during the type's
 * static initialization and kept in a private static readonly field. A getter-only property hands
 * it out, so every caller gets the same object. That shared identity matters because WPF matches a
 * command source to a CommandBinding by the command instance, not by its text. The class holds no
 * other state and defines no handlers; running a command only raises routed events that travel
 * through the element tree until a binding handles them.
 */
using System.Windows.Input;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Static, so no instance is ever created and a second copy of any command cannot appear; each
    /// constructor call records this class as the command's OwnerType.
    /// </summary>
    public static class CommandLibraryBericht
    {
        /// <summary>
        /// The constructor arguments are Text, Name and owner type, in that order. No
        /// InputGestureCollection is passed here or below, so these commands carry no keyboard
        /// shortcut; a gesture would have to come from a KeyBinding or be added to InputGestures.
        /// Text here is the short string Verwaltung, with no Bericht prefix.
        /// </summary>
        private static readonly RoutedUICommand MyBerichtVerwaltung = new RoutedUICommand("Verwaltung", "Verwaltung", typeof(CommandLibraryBericht));
        /// <summary>
        /// Returns the stored field without any further work. Because the field is readonly, the
        /// command cannot be swapped at runtime, so bindings set up once keep matching for the life
        /// of the process.
        /// </summary>
        public static RoutedUICommand BerichtVerwaltung { get { return MyBerichtVerwaltung; } }

        /// <summary>
        /// Every Name string in this class differs from every other, so Name can be used to tell
        /// the commands apart in one shared handler. Routing itself still depends only on which
        /// instance was bound.
        /// </summary>
        private static readonly RoutedUICommand MyBerichtAlleAnlagen = new RoutedUICommand("BerichtAlleAnlagen", "BerichtAlleAnlagen", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtAlleAnlagen { get { return MyBerichtAlleAnlagen; } }

        private static readonly RoutedUICommand MyBerichtAlleSchluesselEntleihen = new RoutedUICommand("BerichtAlleSchluesselEntleihen", "BerichtAlleSchluesselEntleihen", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtAlleSchluesselEntleihen { get { return MyBerichtAlleSchluesselEntleihen; } }

        private static readonly RoutedUICommand MyBerichtAlleZylinderEntleihen = new RoutedUICommand("BerichtAlleZylinderEntleihen", "BerichtAlleZylinderEntleihen", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtAlleZylinderEntleihen { get { return MyBerichtAlleZylinderEntleihen; } }

        private static readonly RoutedUICommand MyBerichtZylinderEntleihenvonPerson = new RoutedUICommand("BerichtZylinderEntleihenvonPerson", "BerichtZylinderEntleihenvonPerson", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtZylinderEntleihenvonPerson { get { return MyBerichtZylinderEntleihenvonPerson; } }

        private static readonly RoutedUICommand MyBerichtSchluesselEntleihenvonPerson = new RoutedUICommand("BerichtSchluesselEntleihenvonPerson", "BerichtSchluesselEntleihenvonPerson", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtSchluesselEntleihenvonPerson { get { return MyBerichtSchluesselEntleihenvonPerson; } }

        /// <summary>
        /// Text and Name differ here: Text is BerichtAllLageplaene while Name is
        /// BerichtAlleLageplaene, so code that compares against Name must use the second string.
        /// The same split between a BerichtAll Text and a BerichtAlle Name holds for Personen,
        /// Schliessanlagen, Schluessel, Schluesselgruppen, Schluesselkasten and Zylinder below.
        /// </summary>
        private static readonly RoutedUICommand MyBerichtAlleLageplaene = new RoutedUICommand("BerichtAllLageplaene", "BerichtAlleLageplaene", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtAlleLageplaene { get { return MyBerichtAlleLageplaene; } }

        private static readonly RoutedUICommand MyBerichtAlleLiegenschaften = new RoutedUICommand("BerichtAlleLiegenschaften", "BerichtAlleLiegenschaften", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtAlleLiegenschaften { get { return MyBerichtAlleLiegenschaften; } }

        private static readonly RoutedUICommand MyBerichtAlleObjekte = new RoutedUICommand("BerichtAlleObjekte", "BerichtAlleObjekte", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtAlleObjekte { get { return MyBerichtAlleObjekte; } }

        private static readonly RoutedUICommand MyBerichtAllePersonen = new RoutedUICommand("BerichtAllPersonen", "BerichtAllePersonen", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtAllePersonen { get { return MyBerichtAllePersonen; } }

        private static readonly RoutedUICommand MyBerichtAlleSchliessanlagen = new RoutedUICommand("BerichtAllSchliessanlagen", "BerichtAlleSchliessanlagen", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtAlleSchliessanlagen { get { return MyBerichtAlleSchliessanlagen; } }

        private static readonly RoutedUICommand MyBerichtAlleSchluessel = new RoutedUICommand("BerichtAllSchluessel", "BerichtAlleSchluessel", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtAlleSchluessel { get { return MyBerichtAlleSchluessel; } }

        /// <summary>
        /// Text and Name both keep the trailing X of the property name, so a handler that branches
        /// on Name has to match BerichtWerHatSchluesselX exactly.
        /// </summary>
        private static readonly RoutedUICommand MyBerichtWerHatSchluesselX = new RoutedUICommand("BerichtWerHatSchluesselX", "BerichtWerHatSchluesselX", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtWerHatSchluesselX { get { return MyBerichtWerHatSchluesselX; } }

        private static readonly RoutedUICommand MyBerichtBestandslisteSchluessel = new RoutedUICommand("BerichtBestandslisteSchluessel", "BerichtBestandslisteSchluessel", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtBestandslisteSchluessel { get { return MyBerichtBestandslisteSchluessel; } }

        private static readonly RoutedUICommand MyBerichtAlleSchluesselgruppen = new RoutedUICommand("BerichtAllSchluesselgruppen", "BerichtAlleSchluesselgruppen", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtAlleSchluesselgruppen { get { return MyBerichtAlleSchluesselgruppen; } }

        private static readonly RoutedUICommand MyBerichtAlleSchluesselkasten = new RoutedUICommand("BerichtAllSchluesselkasten", "BerichtAlleSchluesselkasten", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtAlleSchluesselkasten { get { return MyBerichtAlleSchluesselkasten; } }

        private static readonly RoutedUICommand MyBerichtAlleTueren = new RoutedUICommand("BerichtAlleTueren", "BerichtAlleTueren", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtAlleTueren { get { return MyBerichtAlleTueren; } }

        private static readonly RoutedUICommand MyBerichtAlleZylinder = new RoutedUICommand("BerichtAllZylinder", "BerichtAlleZylinder", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtAlleZylinder { get { return MyBerichtAlleZylinder; } }

        /// <summary>
        /// Like its Schluessel counterpart above, this command keeps the trailing X in both Text
        /// and Name, and it is a separate instance needing its own binding.
        /// </summary>
        private static readonly RoutedUICommand MyBerichtWerHatZylinderX = new RoutedUICommand("BerichtWerHatZylinderX", "BerichtWerHatZylinderX", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtWerHatZylinderX { get { return MyBerichtWerHatZylinderX; } }

        private static readonly RoutedUICommand MyBerichtBestandslisteZylinder = new RoutedUICommand("BerichtBestandslisteZylinder", "BerichtBestandslisteZylinder", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtBestandslisteZylinder { get { return MyBerichtBestandslisteZylinder; } }

        /// <summary>
        /// From here to the end of the class, Text and Name drop the Bericht prefix that the
        /// property name carries. For example, this command's Name is SchluesselSchluesselkasten
        /// while the property is BerichtSchluesselSchluesselkasten, so a lookup by Name and one by
        /// property name use different strings.
        /// </summary>
        private static readonly RoutedUICommand MyBerichtSchluesselSchluesselkasten = new RoutedUICommand("SchluesselSchluesselkasten", "SchluesselSchluesselkasten", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtSchluesselSchluesselkasten { get { return MyBerichtSchluesselSchluesselkasten; } }

        private static readonly RoutedUICommand MyBerichtSchluesselSchliessanlage = new RoutedUICommand("SchluesselSchliessanlage", "SchluesselSchliessanlage", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtSchluesselSchliessanlage { get { return MyBerichtSchluesselSchliessanlage; } }

        private static readonly RoutedUICommand MyBerichtZylinderSchliessanlage = new RoutedUICommand("ZylinderSchliessanlage", "ZylinderSchliessanlage", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtZylinderSchliessanlage { get { return MyBerichtZylinderSchliessanlage; } }

        /// <summary>
        /// The Schluessel and Zylinder commands in each of the following pairs (Tuer, Anlage,
        /// Objekt, Liegenschaft) are distinct instances. Binding a handler to one of them does
        /// nothing for the other.
        /// </summary>
        private static readonly RoutedUICommand MyBerichtSchluesselTuer = new RoutedUICommand("SchluesselTuer", "SchluesselTuer", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtSchluesselTuer { get { return MyBerichtSchluesselTuer; } }

        private static readonly RoutedUICommand MyBerichtZylinderTuer = new RoutedUICommand("ZylinderTuer", "ZylinderTuer", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtZylinderTuer { get { return MyBerichtZylinderTuer; } }

        private static readonly RoutedUICommand MyBerichtSchluesselAnlage = new RoutedUICommand("SchluesselAnlage", "SchluesselAnlage", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtSchluesselAnlage { get { return MyBerichtSchluesselAnlage; } }

        private static readonly RoutedUICommand MyBerichtZylinderAnlage = new RoutedUICommand("ZylinderAnlage", "ZylinderAnlage", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtZylinderAnlage { get { return MyBerichtZylinderAnlage; } }

        private static readonly RoutedUICommand MyBerichtSchluesselObjekt = new RoutedUICommand("SchluesselObjekt", "SchluesselObjekt", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtSchluesselObjekt { get { return MyBerichtSchluesselObjekt; } }

        private static readonly RoutedUICommand MyBerichtZylinderObjekt = new RoutedUICommand("ZylinderObjekt", "ZylinderObjekt", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtZylinderObjekt { get { return MyBerichtZylinderObjekt; } }

        private static readonly RoutedUICommand MyBerichtSchluesselLiegenschaft = new RoutedUICommand("SchluesselLiegenschaft", "SchluesselLiegenschaft", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtSchluesselLiegenschaft { get { return MyBerichtSchluesselLiegenschaft; } }

        private static readonly RoutedUICommand MyBerichtZylinderLiegenschaft = new RoutedUICommand("ZylinderLiegenschaft", "ZylinderLiegenschaft", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtZylinderLiegenschaft { get { return MyBerichtZylinderLiegenschaft; } }

        /// <summary>
        /// ZylinderSchluessel here and SchluesselZylinder below use the same two words in opposite
        /// order. They are still separate commands with separate Names, so a string comparison must
        /// keep the word order exactly.
        /// </summary>
        private static readonly RoutedUICommand MyBerichtZylinderSchluessel = new RoutedUICommand("ZylinderSchluessel", "ZylinderSchluessel", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtZylinderSchluessel { get { return MyBerichtZylinderSchluessel; } }

        /// <summary>
        /// This is the last command in the class. Adding a new one follows the same pattern: a
        /// private static readonly field built with Text, Name and typeof(CommandLibraryBericht),
        /// and a getter-only property returning it, so the new instance is shared like the others.
        /// </summary>
        private static readonly RoutedUICommand MyBerichtSchluesselZylinder = new RoutedUICommand("SchluesselZylinder", "SchluesselZylinder", typeof(CommandLibraryBericht));
        public static RoutedUICommand BerichtSchluesselZylinder { get { return MyBerichtSchluesselZylinder; } }
    }
}
