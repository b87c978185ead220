/*
 * Holds the WPF routed UI commands for the data views as shared singletons, each built once in a
 * static readonly field and handed out by a get-only static property. A RoutedUICommand does no
 * work by itself: invoking it raises routed CanExecute and Executed events that travel up the
 * element tree until a CommandBinding registered for that same instance handles them. Binding
 * lookup compares command objects, not strings, so callers must always use these properties; a
 * newly constructed command with identical strings would match no existing binding. Fields are
 * created during type initialization and never reassigned.
 */
using System.Windows.Input;


namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Static, so it holds no per-window state; every window that references a property gets the
    /// same object, which lets a binding on a parent element answer a command raised by any control
    /// beneath it.
    /// </summary>
    public static class CommandLibraryDaten
    {
        /// <summary>
        /// The first constructor argument becomes Text, which a MenuItem shows as its header when
        /// no Header is set; the second becomes Name; the owner type records where the command is
        /// declared. This field and the ReportSelect field are public, so code may read them
        /// directly or through their properties and receive the same instance either way.
        /// </summary>
        public static readonly RoutedUICommand MyDisabledCommand = new RoutedUICommand("disabled", "disabled", typeof(CommandLibraryDaten));
        /// <summary>
        /// When no CommandBinding for this instance exists on the route from the focused element to
        /// the root, CanExecute reports false and a Button or MenuItem using the command is shown
        /// disabled; this applies to every command in the class.
        /// </summary>
        public static RoutedUICommand DisabledCommand
        {
            get { return MyDisabledCommand; }
        }
        
        /// <summary>
        /// The owner type only records where the command is declared; it does not limit which
        /// elements may bind or raise it, so views other than this class's callers can handle
        /// ReportSelect too.
        /// </summary>
        public static readonly RoutedUICommand MyReportSelect = new RoutedUICommand("ReportSelect", "ReportSelect", typeof(CommandLibraryDaten));
        public static RoutedUICommand ReportSelect
        {
            get { return MyReportSelect; }
        }
        
        /// <summary>
        /// From here each command follows one pattern: a private static readonly field and a public
        /// get-only property returning it. No initializer reads another field, so reordering the
        /// pairs changes no value, and a new command needs only one more pair with its own strings.
        /// </summary>
        private static readonly RoutedUICommand MyDatenAnlageBearbeiten = new RoutedUICommand("DatenAnlageBearbeiten", "DatenAnlageBearbeiten", typeof(CommandLibraryDaten));
        /// <summary>
        /// Get-only, so both XAML such as Command="{x:Static
        /// local:CommandLibraryDaten.DatenAnlageBearbeiten}" and code-behind receive the field's
        /// instance, and nothing can replace it after bindings have been registered against it.
        /// </summary>
        public static RoutedUICommand DatenAnlageBearbeiten
        {
            get { return MyDatenAnlageBearbeiten; }
        }

        /// <summary>
        /// Separate instances for the Bearbeiten, Loeschen and Neu variants let one window register
        /// a different Executed and CanExecute handler for each, even though all share the same
        /// owner type.
        /// </summary>
        private static readonly RoutedUICommand MyDatenAnlageLoeschen = new RoutedUICommand("DatenAnlageLoeschen", "DatenAnlageLoeschen", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenAnlageLoeschen
        {
            get { return MyDatenAnlageLoeschen; }
        }

        /// <summary>
        /// Built with the three-argument constructor, so its InputGestures collection starts empty
        /// and no key press triggers it until an InputBinding is added or a gesture is added to
        /// that collection.
        /// </summary>
        private static readonly RoutedUICommand MyDatenAnlageNeu = new RoutedUICommand("DatenAnlageNeu", "DatenAnlageNeu", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenAnlageNeu
        {
            get { return MyDatenAnlageNeu; }
        }

        /// <summary>
        /// Text and Name receive the same string here; WPF keeps them as separate properties, and
        /// because Text has a setter, changing the displayed text at run time leaves Name
        /// untouched.
        /// </summary>
        private static readonly RoutedUICommand MyDatenAnlageZuordnungLiegenschaft = new RoutedUICommand("DatenAnlageZuordnungLiegenschaft", "DatenAnlageZuordnungLiegenschaft", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenAnlageZuordnungLiegenschaft
        {
            get { return MyDatenAnlageZuordnungLiegenschaft; }
        }

        /// <summary>
        /// Like every other command here, it carries no reference to a window or data object;
        /// whatever the handler acts on must come from the command parameter or from the element
        /// that handles it.
        /// </summary>
        private static readonly RoutedUICommand MyDatenLageplanAnzeigen = new RoutedUICommand("DatenLageplanAnzeigen", "DatenLageplanAnzeigen", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenLageplanAnzeigen
        {
            get { return MyDatenLageplanAnzeigen; }
        }

        private static readonly RoutedUICommand MyDatenLageplanBearbeiten = new RoutedUICommand("DatenLageplanBearbeiten", "DatenLageplanBearbeiten", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenLageplanBearbeiten
        {
            get { return MyDatenLageplanBearbeiten; }
        }

        private static readonly RoutedUICommand MyDatenLageplanLoeschen = new RoutedUICommand("DatenLageplanLoeschen", "DatenLageplanLoeschen", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenLageplanLoeschen
        {
            get { return MyDatenLageplanLoeschen; }
        }

        /// <summary>
        /// Registering a binding for this command on a window's CommandBindings handles it for that
        /// window's whole subtree; a binding on a child element only answers while focus lies
        /// inside that child.
        /// </summary>
        private static readonly RoutedUICommand MyDatenLageplanNeu = new RoutedUICommand("DatenLageplanNeu", "DatenLageplanNeu", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenLageplanNeu
        {
            get { return MyDatenLageplanNeu; }
        }

        private static readonly RoutedUICommand MyDatenLageplanZeichnen = new RoutedUICommand("DatenLageplanZeichnen", "DatenLageplanZeichnen", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenLageplanZeichnen
        {
            get { return MyDatenLageplanZeichnen; }
        }

        private static readonly RoutedUICommand MyDatenLiegenschaftBearbeiten = new RoutedUICommand("DatenLiegenschaftBearbeiten", "DatenLiegenschaftBearbeiten", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenLiegenschaftBearbeiten
        {
            get { return MyDatenLiegenschaftBearbeiten; }
        }

        private static readonly RoutedUICommand MyDatenLiegenschaftLoeschen = new RoutedUICommand("DatenLiegenschaftLoeschen", "DatenLiegenschaftLoeschen", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenLiegenschaftLoeschen
        {
            get { return MyDatenLiegenschaftLoeschen; }
        }

        /// <summary>
        /// The property and field pair keeps the instance private to the class while the getter
        /// offers read-only access, so the reference seen by bindings stays constant for the
        /// process lifetime.
        /// </summary>
        private static readonly RoutedUICommand MyDatenLiegenschaftNeu = new RoutedUICommand("DatenLiegenschaftNeu", "DatenLiegenschaftNeu", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenLiegenschaftNeu
        {
            get { return MyDatenLiegenschaftNeu; }
        }

        private static readonly RoutedUICommand MyDatenObjektBearbeiten = new RoutedUICommand("DatenObjektBearbeiten", "DatenObjektBearbeiten", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenObjektBearbeiten
        {
            get { return MyDatenObjektBearbeiten; }
        }

        private static readonly RoutedUICommand MyDatenObjektLoeschen = new RoutedUICommand("DatenObjektLoeschen", "DatenObjektLoeschen", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenObjektLoeschen
        {
            get { return MyDatenObjektLoeschen; }
        }

        private static readonly RoutedUICommand MyDatenObjektNeu = new RoutedUICommand("DatenObjektNeu", "DatenObjektNeu", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenObjektNeu
        {
            get { return MyDatenObjektNeu; }
        }

        /// <summary>
        /// Handlers must be registered against the instance this property returns; the strings
        /// passed to the constructor play no part in matching a CommandBinding to the command.
        /// </summary>
        private static readonly RoutedUICommand MyDatenObjektZuordnungAnlage = new RoutedUICommand("ObjektZuordnungAnlage", "ObjektZuordnungAnlage", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenObjektZuordnungAnlage
        {
            get { return MyDatenObjektZuordnungAnlage; }
        }

        private static readonly RoutedUICommand MyDatenObjektZuordnungPerson = new RoutedUICommand("ObjektZuordnungPerson", "ObjektZuordnungPerson", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenObjektZuordnungPerson
        {
            get { return MyDatenObjektZuordnungPerson; }
        }

        private static readonly RoutedUICommand MyDatenObjektZuordnungSchluessel = new RoutedUICommand("ObjektZuordnungSchluessel", "ObjektZuordnungSchluessel", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenObjektZuordnungSchluessel
        {
            get { return MyDatenObjektZuordnungSchluessel; }
        }

        private static readonly RoutedUICommand MyDatenObjektZuordnungSchliessanlage = new RoutedUICommand("ObjektZuordnungSchliessanlage", "ObjektZuordnungSchliessanlage", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenObjektZuordnungSchliessanlage
        {
            get { return MyDatenObjektZuordnungSchliessanlage; }
        }

        private static readonly RoutedUICommand MyDatenObjektZuordnungSchluesselkasten = new RoutedUICommand("ObjektZuordnungSchluesselkasten", "ObjektZuordnungSchluesselkasten", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenObjektZuordnungSchluesselkasten
        {
            get { return MyDatenObjektZuordnungSchluesselkasten; }
        }

        private static readonly RoutedUICommand MyDatenObjektZuordnungTuer = new RoutedUICommand("ObjektZuordnungTuer", "ObjektZuordnungTuer", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenObjektZuordnungTuer
        {
            get { return MyDatenObjektZuordnungTuer; }
        }

        /// <summary>
        /// A CommandBinding's CanExecute handler sets e.CanExecute; if a binding supplies only an
        /// Executed handler, WPF treats the command as executable whenever that binding is reached.
        /// </summary>
        private static readonly RoutedUICommand MyDatenPersonBearbeiten = new RoutedUICommand("DatenPersonBearbeiten", "DatenPersonBearbeiten", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenPersonBearbeiten
        {
            get { return MyDatenPersonBearbeiten; }
        }

        private static readonly RoutedUICommand MyDatenPersonLoeschen = new RoutedUICommand("DatenPersonLoeschen", "DatenPersonLoeschen", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenPersonLoeschen
        {
            get { return MyDatenPersonLoeschen; }
        }

        private static readonly RoutedUICommand MyDatenPersonNeu = new RoutedUICommand("DatenPersonNeu", "DatenPersonNeu", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenPersonNeu
        {
            get { return MyDatenPersonNeu; }
        }

        private static readonly RoutedUICommand MyDatenSchliessanlageBearbeiten = new RoutedUICommand("DateSchliessanlageBearbeiten", "DatenSchliessanlageBearbeiten", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchliessanlageBearbeiten
        {
            get { return MyDatenSchliessanlageBearbeiten; }
        }

        private static readonly RoutedUICommand MyDatenSchliessanlageLoeschen = new RoutedUICommand("DatenSchliessanlageLoeschen", "DatenSchliessanlageLoeschen", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchliessanlageLoeschen
        {
            get { return MyDatenSchliessanlageLoeschen; }
        }

        private static readonly RoutedUICommand MyDatenSchliessanlageNeu = new RoutedUICommand("DatenSchliessanlageNeu", "DatenSchliessanlageNeu", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchliessanlageNeu
        {
            get { return MyDatenSchliessanlageNeu; }
        }

        /// <summary>
        /// Raising the command with Execute(parameter, target) starts the routed search at the
        /// given target element instead of the focused one, which lets code reach a binding outside
        /// the focus route.
        /// </summary>
        private static readonly RoutedUICommand MyDatenSchluesselBearbeiten = new RoutedUICommand("DatenSchluesselBearbeiten", "DatenSchluesselBearbeiten", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchluesselBearbeiten
        {
            get { return MyDatenSchluesselBearbeiten; }
        }

        private static readonly RoutedUICommand MyDatenSchluesselgruppeBearbeiten = new RoutedUICommand("DatenSchluesselgruppeBearbeiten", "DatenSchluesselgruppeBearbeiten", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchluesselgruppeBearbeiten
        {
            get { return MyDatenSchluesselgruppeBearbeiten; }
        }

        private static readonly RoutedUICommand MyDatenSchluesselgruppeLoeschen = new RoutedUICommand("DatenSchluesselgruppeLoeschen", "DatenSchluesselgruppeLoeschen", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchluesselgruppeLoeschen
        {
            get { return MyDatenSchluesselgruppeLoeschen; }
        }

        private static readonly RoutedUICommand MyDatenSchluesselgruppeNeu = new RoutedUICommand("DatenSchluesselgruppeNeu", "DatenSchluesselgruppeNeu", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchluesselgruppeNeu
        {
            get { return MyDatenSchluesselgruppeNeu; }
        }

        private static readonly RoutedUICommand MyDatenSchluesselkastenBearbeiten = new RoutedUICommand("DatenSchluesselkastenBearbeiten", "DatenSchluesselkastenBearbeiten", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchluesselkastenBearbeiten
        {
            get { return MyDatenSchluesselkastenBearbeiten; }
        }

        private static readonly RoutedUICommand MyDatenSchluesselkastenLoeschen = new RoutedUICommand("DatenSchluesselkastenLoeschen", "DatenSchluesselkastenLoeschen", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchluesselkastenLoeschen
        {
            get { return MyDatenSchluesselkastenLoeschen; }
        }

        private static readonly RoutedUICommand MyDatenSchluesselkastenNeu = new RoutedUICommand("DatenSchluesselkastenNeu", "DatenSchluesselkastenNeu", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchluesselkastenNeu
        {
            get { return MyDatenSchluesselkastenNeu; }
        }

        /// <summary>
        /// CommandManager requery, for example after focus or input changes, calls CanExecute again
        /// for controls using this command, so a handler's answer can change without explicit
        /// refresh calls.
        /// </summary>
        private static readonly RoutedUICommand MyDatenSchluesselkastenZuordnen = new RoutedUICommand("DatenSchluesselkastenZuordnen", "DatenSchluesselkastenZuordnen", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchluesselkastenZuordnen
        {
            get { return MyDatenSchluesselkastenZuordnen; }
        }

        private static readonly RoutedUICommand MyDatenSchluesselLoeschen = new RoutedUICommand("DatenSchluesselLoeschen", "DatenSchluesselLoeschen", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchluesselLoeschen
        {
            get { return MyDatenSchluesselLoeschen; }
        }

        private static readonly RoutedUICommand MyDatenSchluesselNeu = new RoutedUICommand("DatenSchluesselNeu", "DatenSchluesselNeu", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchluesselNeu
        {
            get { return MyDatenSchluesselNeu; }
        }

        private static readonly RoutedUICommand MyDatenSchluesselZuordnungSchliessanlage = new RoutedUICommand("DatenSchluesselZuordnungSchliessanlage", "DatenSchluesselZuordnungSchliessanlage", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchluesselZuordnungSchliessanlage
        {
            get { return MyDatenSchluesselZuordnungSchliessanlage; }
        }

        private static readonly RoutedUICommand MyDatenSchluesselZuordnungSchluesselkasten = new RoutedUICommand("DatenSchluesselZuordnungSchluesselkasten", "DatenSchluesselZuordnungSchluesselkasten", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchluesselZuordnungSchluesselkasten
        {
            get { return MyDatenSchluesselZuordnungSchluesselkasten; }
        }

        /// <summary>
        /// A distinct object from DatenSchluesselZuordnungSchluesselkasten, so the two can be bound
        /// to different handlers and enabled or disabled independently through their own CanExecute
        /// handlers.
        /// </summary>
        private static readonly RoutedUICommand MyDatenSchluesselZuordnungSchluesselkastenGrafisch = new RoutedUICommand("DatenSchluesselZuordnungSchluesselkastenGrafisch", "DatenSchluesselZuordnungSchluesselkastenGrafisch", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchluesselZuordnungSchluesselkastenGrafisch
        {
            get { return MyDatenSchluesselZuordnungSchluesselkastenGrafisch; }
        }

        private static readonly RoutedUICommand MyDatenSchluesselZuordnungZylinder = new RoutedUICommand("DatenSchluesselZuordnungZylinder", "DatenSchluesselZuordnungZylinder", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenSchluesselZuordnungZylinder
        {
            get { return MyDatenSchluesselZuordnungZylinder; }
        }

        private static readonly RoutedUICommand MyDatenTuerBearbeiten = new RoutedUICommand("DatenTuerBearbeiten", "DatenTuerBearbeiten", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenTuerBearbeiten
        {
            get { return MyDatenTuerBearbeiten; }
        }

        private static readonly RoutedUICommand MyDatenTuerLoeschen = new RoutedUICommand("DatenTuerLoeschen", "DatenTuerLoeschen", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenTuerLoeschen
        {
            get { return MyDatenTuerLoeschen; }
        }

        private static readonly RoutedUICommand MyDatenTuerNeu = new RoutedUICommand("DatenTuerNeu", "DatenTuerNeu", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenTuerNeu
        {
            get { return MyDatenTuerNeu; }
        }

        /// <summary>
        /// Once a handler sets e.Handled on the Executed event, routing stops at that binding, so
        /// only the nearest handling element on the route runs for each invocation.
        /// </summary>
        private static readonly RoutedUICommand MyDatenZylinderBearbeiten = new RoutedUICommand("DatenZylinderBearbeiten", "DatenZylinderBearbeiten", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenZylinderBearbeiten
        {
            get { return MyDatenZylinderBearbeiten; }
        }

        private static readonly RoutedUICommand MyDatenZylinderLoeschen = new RoutedUICommand("DatenZylinderLoeschen", "DatenZylinderLoeschen", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenZylinderLoeschen
        {
            get { return MyDatenZylinderLoeschen; }
        }

        private static readonly RoutedUICommand MyDatenZylinderNeu = new RoutedUICommand("DatenZylinderNeu", "DatenZylinderNeu", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenZylinderNeu
        {
            get { return MyDatenZylinderNeu; }
        }

        private static readonly RoutedUICommand MyDatenZylinderZuordnungSchliessanlage = new RoutedUICommand("ZylinderZuordnungSchluesselkasten", "ZylinderZuordnungSchluesselkasten", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenZylinderZuordnungSchliessanlage
        {
            get { return MyDatenZylinderZuordnungSchliessanlage; }
        }

        /// <summary>
        /// Owned by the same type as the Daten commands; the identifier prefix of a property has no
        /// effect on routing or on which bindings receive the command.
        /// </summary>
        private static readonly RoutedUICommand MySchliessPlanBearbeiten = new RoutedUICommand("SchliessPlanBearbeiten", "SchliessPlanBearbeiten", typeof(CommandLibraryDaten));
        public static RoutedUICommand SchliessPlanBearbeiten
        {
            get { return MySchliessPlanBearbeiten; }
        }

        private static readonly RoutedUICommand MyDatenZylinderZuordnungTuer = new RoutedUICommand("ZylinderZuordnungTuer", "ZylinderZuordnungTuer", typeof(CommandLibraryDaten));
        public static RoutedUICommand DatenZylinderZuordnungTuer
        {
            get { return MyDatenZylinderZuordnungTuer; }
        }

        /// <summary>
        /// The Lageplan commands below are ordinary routed commands like those above; they are
        /// grouped by identifier only, and the class imposes no link between them and the Lageplan
        /// entries earlier in the file.
        /// </summary>
        private static readonly RoutedUICommand MyLageplanShowSchluesselSchluesselkasten = new RoutedUICommand("SchluesselSchluesselkasten", "SchluesselSchluesselkasten", typeof(CommandLibraryDaten));
        public static RoutedUICommand LageplanShowSchluesselSchluesselkasten
        {
            get { return MyLageplanShowSchluesselSchluesselkasten; }
        }

        private static readonly RoutedUICommand MyLageplanShowHistorySchluessel = new RoutedUICommand("ShowHistorySchluessel", "ShowHistorySchluessel", typeof(CommandLibraryDaten));
        public static RoutedUICommand LageplanShowHistorySchluessel
        {
            get { return MyLageplanShowHistorySchluessel; }
        }

        private static readonly RoutedUICommand MyLageplanShowJournalSchluessel = new RoutedUICommand("ShowJournalSchluessel", "ShowJournalSchluessel", typeof(CommandLibraryDaten));
        public static RoutedUICommand LageplanShowJournalSchluessel
        {
            get { return MyLageplanShowJournalSchluessel; }
        }


        /// <summary>
        /// Each field here builds its own instance, so a binding registered for one of these
        /// Lageplan commands answers only the command its own property returns.
        /// </summary>
        private static readonly RoutedUICommand MyLageplanShowHistoryZylinder = new RoutedUICommand("ShowHistorySchluessel", "ShowHistorySchluessel", typeof(CommandLibraryDaten));
        public static RoutedUICommand LageplanShowHistoryZylinder
        {
            get { return MyLageplanShowHistoryZylinder; }
        }

        private static readonly RoutedUICommand MyLageplanShowJournalZylinder = new RoutedUICommand("ShowJournalSchluessel", "ShowJournalSchluessel", typeof(CommandLibraryDaten));
        public static RoutedUICommand LageplanShowJournalZylinder
        {
            get { return MyLageplanShowJournalZylinder; }
        }

        private static readonly RoutedUICommand MyLageplanShowWerHatSchluesselX = new RoutedUICommand("ShowHistorySchluessel", "ShowHistorySchluessel", typeof(CommandLibraryDaten));
        public static RoutedUICommand LageplanShowWerHatSchluesselX
        {
            get { return MyLageplanShowWerHatSchluesselX; }
        }

        private static readonly RoutedUICommand MyLageplanShowWerHatZylinderX = new RoutedUICommand("ShowJournalSchluessel", "ShowJournalSchluessel", typeof(CommandLibraryDaten));
        public static RoutedUICommand LageplanShowWerHatZylinderX
        {
            get { return MyLageplanShowWerHatZylinderX; }
        }

        private static readonly RoutedUICommand MyLageplanzeichnenLageplanAnzeigen = new RoutedUICommand("ShowJournalSchluessel", "ShowJournalSchluessel", typeof(CommandLibraryDaten));
        public static RoutedUICommand LageplanzeichnenLageplanAnzeigen
        {
            get { return MyLageplanzeichnenLageplanAnzeigen; }
        }

        /// <summary>
        /// Last pair of the class; like every field above it is readonly, so existing bindings keep
        /// pointing at the instance created during type initialization for as long as the process
        /// runs.
        /// </summary>
        private static readonly RoutedUICommand MyLageplanShowSchliessplan = new RoutedUICommand("ShowJournalSchluessel", "ShowJournalSchluessel", typeof(CommandLibraryDaten));
        public static RoutedUICommand LageplanShowSchliessplan
        {
            get { return MyLageplanShowSchliessplan; }
        }

    }
}
