/*
 * Exposes one RoutedUICommand per management action for keys, cylinders, hook keys, receipts and
 * bulk returns, each through a read-only static property backed by a static readonly field. The
 * field initializers build every instance once, when the class is first touched. Each property
 * then returns that same object on every read, so a CommandBinding registered elsewhere and a
 * control that references the property share one reference. Nothing here executes or enables a
 * command: that is left to whatever binding is registered for it, and a command with no binding on
 * its route stays disabled.
 */
using System.Windows.Input;

namespace Rennorex.Schluesselverwaltung.Gui {
    /// <summary>
    /// Static, so the commands are reached as CommandLibraryVerwaltung.Name, for example through
    /// {x:Static} in XAML. The type is also the owner type passed to each constructor.
    /// </summary>
    public static class CommandLibraryVerwaltung {
        /// <summary>
        /// Each getter reads its field on every call; because the fields are readonly and set by
        /// the type initializer, the value never changes after the first access to the class.
        /// </summary>
        public static RoutedUICommand HakenSchluesselBearbeiten => myVerwaltungHakenSchluesselBearbeiten;

        public static RoutedUICommand HakenSchluesselJournal => myVerwaltungHakenSchluesselJournal;

        public static RoutedUICommand HakenSchluesselHistorie => myVerwaltungHakenSchluesselHistorie;

        public static RoutedUICommand HakenSchluesselAusgeben => myVerwaltungHakenSchluesselAusgeben;

        public static RoutedUICommand HakenSchluesselWerHat => myVerwaltungHakenSchluesselWerHat;

        /// <summary>
        /// These two getters read fields declared at the very end of the class; the order of
        /// properties and fields does not matter, since every static field is initialized before
        /// any getter can run.
        /// </summary>
        public static RoutedUICommand LageplanVerwaltungZylinderAusgabe => myLageplanVerwaltungZylinderAusgabe;

        public static RoutedUICommand LageplanVerwaltungSchluesselAusgabe => myLageplanVerwaltungSchluesselAusgabe;

        public static RoutedUICommand VerwaltungBelegAusgabeSchluessel => myVerwaltungBelegAusgabeSchluessel;

        public static RoutedUICommand VerwaltungBelegAusgabeZylinder => myVerwaltungBelegAusgabeZylinder;

        public static RoutedUICommand VerwaltungBelegRueckgabeSchluessel => myVerwaltungBelegRueckgabeSchluessel;

        public static RoutedUICommand VerwaltungBelegRueckgabeZylinder => myVerwaltungBelegRueckgabeZylinder;

        public static RoutedUICommand VerwaltungRueckgabeAlleSchluessel => myVerwaltungRueckgabeAlleSchluessel;

        public static RoutedUICommand VerwaltungRueckgabeAlleZylinder => myVerwaltungRueckgabeAlleZylinder;

        /// <summary>
        /// Each key command below has a cylinder counterpart with the same suffix further down,
        /// with one exception: AusgabeKasten exists only for keys, so the key set has nine commands
        /// and the cylinder set eight.
        /// </summary>
        public static RoutedUICommand VerwaltungSchluesselAbgang => myVerwaltungSchluesselAbgang;

        public static RoutedUICommand VerwaltungSchluesselAusgabe => myVerwaltungSchluesselAusgabe;

        /// <summary>
        /// This command has no cylinder partner to mirror, so code that handles key and cylinder
        /// commands side by side has to treat it separately.
        /// </summary>
        public static RoutedUICommand VerwaltungSchluesselAusgabeKasten => myVerwaltungSchluesselAusgabeKasten;

        public static RoutedUICommand VerwaltungSchluesselFreigeben => myVerwaltungSchluesselFreigeben;

        public static RoutedUICommand VerwaltungSchluesselRueckgabe => myVerwaltungSchluesselRueckgabe;

        public static RoutedUICommand VerwaltungSchluesselRueckgabedatum => myVerwaltungSchluesselRueckgabedatum;

        public static RoutedUICommand VerwaltungSchluesselSperren => myVerwaltungSchluesselSperren;

        public static RoutedUICommand VerwaltungSchluesselUmbuchen => myVerwaltungSchluesselUmbuchen;

        public static RoutedUICommand VerwaltungSchluesselZugang => myVerwaltungSchluesselZugang;

        /// <summary>
        /// The cylinder set follows the same alphabetical suffix order as the key set (Abgang,
        /// Ausgabe, Freigeben, Rueckgabe, Rueckgabedatum, Sperren, Umbuchen, Zugang), which makes a
        /// missing or extra pair easy to spot.
        /// </summary>
        public static RoutedUICommand VerwaltungZylinderAbgang => myVerwaltungZylinderAbgang;

        public static RoutedUICommand VerwaltungZylinderAusgabe => myVerwaltungZylinderAusgabe;

        public static RoutedUICommand VerwaltungZylinderFreigeben => myVerwaltungZylinderFreigeben;

        public static RoutedUICommand VerwaltungZylinderRueckgabe => myVerwaltungZylinderRueckgabe;

        public static RoutedUICommand VerwaltungZylinderRueckgabedatum => myVerwaltungZylinderRueckgabedatum;

        public static RoutedUICommand VerwaltungZylinderSperren => myVerwaltungZylinderSperren;

        public static RoutedUICommand VerwaltungZylinderUmbuchen => myVerwaltungZylinderUmbuchen;

        public static RoutedUICommand VerwaltungZylinderZugang => myVerwaltungZylinderZugang;

        /// <summary>
        /// The constructor arguments are text, name and owner type: the first string becomes
        /// Command.Text and the second Command.Name. Both hold the same identifier here, so a
        /// MenuItem or other control that falls back to Command.Text for its caption would show the
        /// identifier itself unless its caption is set explicitly. No InputGestureCollection is
        /// passed, so none of these commands carries a keyboard shortcut of its own.
        /// </summary>
        private static readonly RoutedUICommand myVerwaltungHakenSchluesselWerHat = new RoutedUICommand("VerwaltungHakenSchluesselWerHat",
            "VerwaltungHakenSchluesselWerHat", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungHakenSchluesselBearbeiten = new RoutedUICommand("VerwaltungHakenSchluesselBearbeiten",
            "VerwaltungHakenSchluesselBearbeiten", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungHakenSchluesselHistorie = new RoutedUICommand("VerwaltungHakenSchluesselHistorie",
            "VerwaltungHakenSchluesselHistorie", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungHakenSchluesselJournal = new RoutedUICommand("VerwaltungHakenSchluesselJournal",
            "VerwaltungHakenSchluesselJournal", typeof(CommandLibraryVerwaltung));

        /// <summary>
        /// Fields are declared in a different order from the properties above, which is harmless
        /// because each property names its field directly; the declarations differ only in how the
        /// constructor call is wrapped.
        /// </summary>
        private static readonly RoutedUICommand myVerwaltungHakenSchluesselAusgeben =
            new RoutedUICommand("VerwaltungHakenSchluesselAusgeben", "VerwaltungHakenSchluesselAusgeben", typeof(CommandLibraryVerwaltung));

        /// <summary>
        /// Each constructor call creates a separate object, so two fields built with equal
        /// arguments would still be distinct commands, and bindings, which match by reference,
        /// would not confuse them.
        /// </summary>
        private static readonly RoutedUICommand myVerwaltungBelegAusgabeSchluessel =
            new RoutedUICommand("VerwaltungBelegAusgabeSchluessel", "VerwaltungBelegAusgabeSchluessel", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungBelegAusgabeZylinder =
            new RoutedUICommand("VerwaltungBelegAusgabeZylinder", "VerwaltungBelegAusgabeZylinder", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungBelegRueckgabeSchluessel =
            new RoutedUICommand("VerwaltungBelegRueckgabeSchluessel", "VerwaltungBelegRueckgabeSchluessel", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungBelegRueckgabeZylinder =
            new RoutedUICommand("VerwaltungBelegRueckgabeZylinder", "VerwaltungBelegRueckgabeZylinder", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungRueckgabeAlleSchluessel =
            new RoutedUICommand("VerwaltungRueckgabeAlleSchluessel", "VerwaltungRueckgabeAlleSchluessel", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungRueckgabeAlleZylinder =
            new RoutedUICommand("VerwaltungRueckgabeAlleZylinder", "VerwaltungRueckgabeAlleZylinder", typeof(CommandLibraryVerwaltung));

        /// <summary>
        /// Key commands: each is its own instance, so a binding registered for the key variant
        /// never fires for the cylinder variant, even though both share the same owner type.
        /// </summary>
        private static readonly RoutedUICommand myVerwaltungSchluesselAbgang =
            new RoutedUICommand("VerwaltungSchluesselAbgang", "VerwaltungSchluesselAbgang", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungSchluesselAusgabe =
            new RoutedUICommand("VerwaltungSchluesselAusgabe", "VerwaltungSchluesselAusgabe", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungSchluesselAusgabeKasten =
            new RoutedUICommand("VerwaltungSchluesselAusgabeKasten", "VerwaltungSchluesselAusgabeKasten", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungSchluesselFreigeben = new RoutedUICommand("VerwaltungSchluesselFreigeben",
            "VerwaltungSchluesselFreigeben", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungSchluesselRueckgabe = new RoutedUICommand("VerwaltungSchluesselRueckgabe",
            "VerwaltungSchluesselRueckgabe", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungSchluesselRueckgabedatum =
            new RoutedUICommand("VerwaltungSchluesselRueckgabedatum", "VerwaltungSchluesselRueckgabedatum", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungSchluesselSperren =
            new RoutedUICommand("VerwaltungSchluesselSperren", "VerwaltungSchluesselSperren", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungSchluesselUmbuchen =
            new RoutedUICommand("VerwaltungSchluesselUmbuchen", "VerwaltungSchluesselUmbuchen", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungSchluesselZugang = new RoutedUICommand("VerwaltungSchluesselZugang",
            "VerwaltungSchluesselZugang", typeof(CommandLibraryVerwaltung));

        /// <summary>
        /// Cylinder commands are constructed the same way as the key commands, and all share
        /// typeof(CommandLibraryVerwaltung) as owner, so only the instance, not the owner type,
        /// tells key and cylinder commands apart.
        /// </summary>
        private static readonly RoutedUICommand myVerwaltungZylinderAbgang =
            new RoutedUICommand("VerwaltungZylinderAbgang", "VerwaltungZylinderAbgang", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungZylinderAusgabe =
            new RoutedUICommand("VerwaltungZylinderAusgabe", "VerwaltungZylinderAusgabe", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungZylinderFreigeben = new RoutedUICommand("VerwaltungZylinderFreigeben",
            "VerwaltungZylinderFreigeben", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungZylinderRueckgabe = new RoutedUICommand("VerwaltungZylinderRueckgabe",
            "VerwaltungZylinderRueckgabe", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungZylinderRueckgabedatum =
            new RoutedUICommand("VerwaltungZylinderRueckgabedatum", "VerwaltungZylinderRueckgabedatum", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungZylinderSperren =
            new RoutedUICommand("VerwaltungZylinderSperren", "VerwaltungZylinderSperren", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungZylinderUmbuchen =
            new RoutedUICommand("VerwaltungZylinderUmbuchen", "VerwaltungZylinderUmbuchen", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myVerwaltungZylinderZugang = new RoutedUICommand("VerwaltungZylinderZugang",
            "VerwaltungZylinderZugang", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myLageplanVerwaltungSchluesselAusgabe = new RoutedUICommand("VerwaltungZylinderZugang",
            "VerwaltungZylinderZugang", typeof(CommandLibraryVerwaltung));

        private static readonly RoutedUICommand myLageplanVerwaltungZylinderAusgabe = new RoutedUICommand("VerwaltungZylinderZugang", "VerwaltungZylinderZugang",
            typeof(CommandLibraryVerwaltung));
    }
}
