/*
 * Connects the application's routed data and report commands to the business helper objects that
 * carry them out. The constructor builds one CommandBinding per command. Each binding pairs a Can
 * handler with a Do handler: the Can handler sets enablement from a user right id, sometimes
 * combined with a state value from a helper, and the Do handler calls the matching helper action.
 * Persons, installations, objects, keys, cylinders, the key box and the reports each keep one
 * long-lived helper in a field. Site plans, properties, locking systems, key groups, doors and the
 * key-box create, edit and delete actions build a new helper for each command instead. Every
 * helper, long-lived or per call, is subscribed to Daten_ErrorFired, which records the error in
 * the static LastError and raises it again from this instance.
 */
using System;
using System.Windows.Input;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using TinyMessenger;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Binds the data and report commands to permission checks and to the helper objects that run
    /// them. All errors from those helpers are passed on through ErrorFired and LastError.
    /// </summary>
    public class CommandDatenFramework
    {
        /// <summary>
        /// The delegate type matches the handler signature, while the event itself uses the generic
        /// EventHandler with the same argument type.
        /// </summary>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        /// <summary>
        /// Holds the most recent error from any helper, shared across all instances. It starts as
        /// code 0 with an empty text, so readers never see null before the first error arrives.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);
        /// <summary>
        /// Raised on the instance for every error forwarded from a helper. The sender is this
        /// framework, not the helper that raised the error.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;

        /// <summary>
        /// Installation helper shared by the installation commands.
        /// CanDatenAnlageZuordnungLiegenschaft also reads its CanAssignToRealEstate, so the state
        /// of this same object decides whether the property assignment is enabled.
        /// </summary>
        private FunktionenAnlage anlagen = new FunktionenAnlage();
        /// <summary>
        /// Report helper used only by DoBerichtVerwaltung to show the list of receipts.
        /// </summary>
        private FunktionenBelege bericht;
        /// <summary>
        /// Object helper shared by the object create, edit, delete and assignment commands. The
        /// object assignment Can handlers read its CanAssignTo values, so those commands follow
        /// what this instance currently allows.
        /// </summary>
        private FunktionenObjekt objekte = new FunktionenObjekt();
        /// <summary>
        /// Person helper for the create, edit and delete person commands. Enablement for those
        /// commands depends on rights alone, never on this helper's state.
        /// </summary>
        private FunktionenPerson personen = new FunktionenPerson();
        /// <summary>
        /// Key helper shared by the key commands, the hook-based key edit and the key selection in
        /// the graphical box assignment. Its CanAssignTo values also feed the key assignment Can
        /// handlers.
        /// </summary>
        private FunktionenSchluessel schluessel = new FunktionenSchluessel();
        /// <summary>
        /// Cylinder helper. Its state decides, together with the rights, whether the two cylinder
        /// assignment commands are enabled, and it also runs cylinder create, edit and delete.
        /// </summary>
        private FunktionenZylinder zylinder = new FunktionenZylinder();
        /// <summary>
        /// Key-box helper kept only for the hook assignment command. The create, edit and delete
        /// key-box commands build their own FunktionenSchluesselkasten per call instead of using
        /// this field.
        /// </summary>
        private FunktionenSchluesselkasten schluesselkasten = new FunktionenSchluesselkasten();

        /// <summary>
        /// Registers class-level bindings on Window, so the commands work in every window of the
        /// process. CommandManager keeps class bindings for the whole process, so each new instance
        /// adds another set of handlers.
        /// </summary>
        public CommandDatenFramework()
        {
            // DatenPersonNeu
            CommandBinding personNeu = new CommandBinding(CommandLibraryDaten.DatenPersonNeu, DoDatenPersonNeu, CanDatenPersonNeu);
            // Every binding follows the same pattern: the routed command, then the Executed
            // handler that runs the action, then the CanExecute handler that sets enablement.
            // Registering on Window makes the binding apply to Window and to every window type
            // derived from it, wherever the command bubbles up from.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), personNeu);

            // DatenPersonBearbeiten
            CommandBinding personBearbeiten = new CommandBinding(CommandLibraryDaten.DatenPersonBearbeiten, DoDatenPersonBearbeiten, CanDatenPersonBearbeiten);
            // Person edit and delete are enabled by rights alone. No parameter or selection is
            // checked here, so any check for a selected person has to happen in the helper.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), personBearbeiten);

            // DatenPersonLoeschen
            CommandBinding personLoeschen = new CommandBinding(CommandLibraryDaten.DatenPersonLoeschen, DoDatenPersonLoeschen, CanDatenPersonLoeschen);
            // Delete has its own right id, separate from edit. Each Can handler looks up its own
            // id, so a user can be granted one without the other.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), personLoeschen);

            // DatenSchluesselNeu
            CommandBinding schluesselNeu = new CommandBinding(CommandLibraryDaten.DatenSchluesselNeu, DoDatenSchluesselNeu, CanDatenSchluesselNeu);
            // Key commands call the shared schluessel field rather than a per-call helper. This is
            // the same object whose state the key assignment Can handlers read.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselNeu);

            // DatenSchluesselBearbeiten
            CommandBinding schluesselBearbeiten = new CommandBinding(CommandLibraryDaten.DatenSchluesselBearbeiten, DoDatenSchluesselBearbeiten, CanDatenSchluesselBearbeiten);
            // The key edit right id is checked again by CanHakenSchluesselBearbeiten. A user
            // therefore gets both the plain key edit and the hook-based key edit, or neither.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselBearbeiten);

            // DatenSchluesselLoeschen
            CommandBinding schluesselLoeschen = new CommandBinding(CommandLibraryDaten.DatenSchluesselLoeschen, DoDatenSchluesselLoeschen, CanDatenSchluesselLoeschen);
            // Key deletion runs on the shared key helper, so errors it raises arrive through the
            // subscription made at the end of the constructor.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselLoeschen);

            // DatenSchluesselkastenNeu
            CommandBinding schluesselkastenNeu = new CommandBinding(CommandLibraryDaten.DatenSchluesselkastenNeu, DoDatenSchluesselkastenNeu, CanDatenSchluesselkastenNeu);
            // Unlike the key commands, the key-box create, edit and delete handlers construct a
            // new FunktionenSchluesselkasten each time they execute.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselkastenNeu);

            // DatenSchluesselkastenBearbeiten
            CommandBinding schluesselkastenBearbeiten = new CommandBinding(CommandLibraryDaten.DatenSchluesselkastenBearbeiten, DoDatenSchluesselkastenBearbeiten, CanDatenSchluesselkastenBearbeiten);
            // The key-box edit right id is also the one checked by
            // CanDatenSchluesselkastenZuordnen for the hook assignment.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselkastenBearbeiten);

            // DatenSchluesselkastenBearbeiten
            schluesselkastenBearbeiten = new CommandBinding(CommandLibraryDaten.DatenSchluesselkastenBearbeiten, DoDatenSchluesselkastenBearbeiten, CanDatenSchluesselkastenBearbeiten);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselkastenBearbeiten);

            // DatenSchluesselZuordnungSchluesselkasten
            CommandBinding schluesselZuordnungSchluesselkasten = new CommandBinding(CommandLibraryDaten.DatenSchluesselZuordnungSchluesselkasten, DoSchluesselZuordnungSchluesselkasten, CanSchluesselZuordnungSchluesselkasten);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselZuordnungSchluesselkasten);


            // DatenSchluesselkastenLoeschen
            CommandBinding schluesselkastenLoeschen = new CommandBinding(CommandLibraryDaten.DatenSchluesselkastenLoeschen, DoDatenSchluesselkastenLoeschen, CanDatenSchluesselkastenLoeschen);
            // Key-box deletion also uses a per-call helper, which is subscribed to the error sink
            // before its action runs.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselkastenLoeschen);

            // DatenSchluesselgruppeNeu
            CommandBinding schluesselgruppeNeu = new CommandBinding(CommandLibraryDaten.DatenSchluesselgruppeNeu, DoDatenSchluesselgruppeNeu, CanDatenSchluesselgruppeNeu);
            // Key groups have no helper field. Each of the three key-group commands creates a
            // FunktionenSchluesselgruppe only when it is executed.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselgruppeNeu);

            // DatenSchluesselgruppeBearbeiten
            CommandBinding schluesselgruppeBearbeiten = new CommandBinding(CommandLibraryDaten.DatenSchluesselgruppeBearbeiten, DoDatenSchluesselgruppeBearbeiten, CanDatenSchluesselgruppeBearbeiten);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselgruppeBearbeiten);

            // DatenSchluesselgruppeLoeschen
            CommandBinding schluesselgruppeLoeschen = new CommandBinding(CommandLibraryDaten.DatenSchluesselgruppeLoeschen, DoDatenSchluesselgruppeLoeschen, CanDatenSchluesselgruppeLoeschen);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselgruppeLoeschen);

            // DatenZylinderNeu
            CommandBinding zylinderNeu = new CommandBinding(CommandLibraryDaten.DatenZylinderNeu, DoDatenZylinderNeu, CanDatenZylinderNeu);
            // Cylinder create, edit and delete share the zylinder field, which is also read by the
            // cylinder assignment checks.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), zylinderNeu);

            // DatenZylinderBearbeiten
            CommandBinding zylinderBearbeiten = new CommandBinding(CommandLibraryDaten.DatenZylinderBearbeiten, DoDatenZylinderBearbeiten, CanDatenZylinderBearbeiten);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), zylinderBearbeiten);

            // DatenZylinderLoeschen
            CommandBinding zylinderLoeschen = new CommandBinding(CommandLibraryDaten.DatenZylinderLoeschen, DoDatenZylinderLoeschen, CanDatenZylinderLoeschen);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), zylinderLoeschen);


            // DatenSchliessanlageNeu
            CommandBinding schliessanlageNeu = new CommandBinding(CommandLibraryDaten.DatenSchliessanlageNeu, DoDatenSchliessanlageNeu, CanDatenSchliessanlageNeu);
            // Locking-system commands create their helper per call. The key-plan edit bound
            // further down reuses this area's edit right.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schliessanlageNeu);

            // DatenSchliessanlageBearbeiten
            CommandBinding schliessanlageBearbeiten = new CommandBinding(CommandLibraryDaten.DatenSchliessanlageBearbeiten, DoDatenSchliessanlageBearbeiten, CanDatenSchliessanlageBearbeiten);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schliessanlageBearbeiten);

            // DatenSchliessanlageLoeschen
            CommandBinding schliessanlageLoeschen = new CommandBinding(CommandLibraryDaten.DatenSchliessanlageLoeschen, DoDatenSchliessanlageLoeschen, CanDatenSchliessanlageLoeschen);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schliessanlageLoeschen);




            // DatenLageplanNeu
            CommandBinding lageplanNeu = new CommandBinding(CommandLibraryDaten.DatenLageplanNeu, DoDatenLageplanNeu, CanDatenLageplanNeu);
            // All site-plan commands construct a FunktionenLageplan on execution. Because no such
            // helper exists beforehand, none of their Can handlers can consult helper state.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), lageplanNeu);

            // DatenLageplanBearbeiten
            CommandBinding lageplanBearbeiten = new CommandBinding(CommandLibraryDaten.DatenLageplanBearbeiten, DoDatenLageplanBearbeiten, CanDatenLageplanBearbeiten);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), lageplanBearbeiten);

            // DatenLageplanLoeschen
            CommandBinding lageplanLoeschen = new CommandBinding(CommandLibraryDaten.DatenLageplanLoeschen, DoDatenLageplanLoeschen, CanDatenLageplanLoeschen);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), lageplanLoeschen);

            // DatenLageplanAnzeigen
            CommandBinding lageplanAnzeigen = new CommandBinding(CommandLibraryDaten.DatenLageplanAnzeigen, DoDatenLageplanAnzeigen, CanDatenLageplanAnzeigen);
            // Shows site plans through the parameterless Anzeigen of a fresh helper.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), lageplanAnzeigen);

            // LageplanzeichnenLageplanAnzeigen
            CommandBinding lageplanAnzeigenById = new CommandBinding(CommandLibraryDaten.LageplanzeichnenLageplanAnzeigen, DoDatenLageplanAnzeigenId, CanDatenLageplanAnzeigen);
            // A separate routed command, LageplanzeichnenLageplanAnzeigen, gets the same Can
            // handler as DatenLageplanAnzeigen, so one right enables both. Only the Executed
            // handler differs: it reads a string id from the command parameter.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), lageplanAnzeigenById);

            // DatenLageplanZeichnen
            CommandBinding lageplanZeichnen = new CommandBinding(CommandLibraryDaten.DatenLageplanZeichnen, DoDatenLageplanZeichnen, CanDatenLageplanZeichnen);
            // Drawing a site plan has its own right id, separate from editing, and runs Zeichnen
            // on a per-call helper.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), lageplanZeichnen);

            // DatenTuerNeu
            CommandBinding tuerNeu = new CommandBinding(CommandLibraryDaten.DatenTuerNeu, DoDatenTuerNeu, CanDatenTuerNeu);
            // Door commands follow the per-call helper pattern, so door enablement is decided by
            // rights alone.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), tuerNeu);

            // DatenTuerBearbeiten
            CommandBinding tuerBearbeiten = new CommandBinding(CommandLibraryDaten.DatenTuerBearbeiten, DoDatenTuerBearbeiten, CanDatenTuerBearbeiten);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), tuerBearbeiten);

            // DatenTuerLoeschen
            CommandBinding tuerLoeschen = new CommandBinding(CommandLibraryDaten.DatenTuerLoeschen, DoDatenTuerLoeschen, CanDatenTuerLoeschen);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), tuerLoeschen);



            // DatenObjektNeu
            CommandBinding objektgruppeNeu = new CommandBinding(CommandLibraryDaten.DatenObjektNeu, DoDatenObjektNeu, CanDatenObjektNeu);
            // Object create, edit and delete run on the shared objekte helper but are enabled by
            // rights alone. Only the object assignment commands read the helper's state.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), objektgruppeNeu);

            // DatenObjektBearbeiten
            CommandBinding objektgruppeBearbeiten = new CommandBinding(CommandLibraryDaten.DatenObjektBearbeiten, DoDatenObjektBearbeiten, CanDatenObjektBearbeiten);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), objektgruppeBearbeiten);

            // DatenObjektLoeschen
            CommandBinding objektgruppeLoeschen = new CommandBinding(CommandLibraryDaten.DatenObjektLoeschen, DoDatenObjektLoeschen, CanDatenObjektLoeschen);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), objektgruppeLoeschen);

            // DatenAnlageNeu
            CommandBinding anlageNeu = new CommandBinding(CommandLibraryDaten.DatenAnlageNeu, DoDatenAnlageNeu, CanDatenAnlageNeu);
            // Installation create, edit and delete call the shared anlagen helper.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), anlageNeu);

            // DatenAnlageBearbeiten
            CommandBinding anlageBearbeiten = new CommandBinding(CommandLibraryDaten.DatenAnlageBearbeiten, DoDatenAnlageBearbeiten, CanDatenAnlageBearbeiten);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), anlageBearbeiten);

            // DatenAnlageLoeschen
            CommandBinding anlageLoeschen = new CommandBinding(CommandLibraryDaten.DatenAnlageLoeschen, DoDatenAnlageLoeschen, CanDatenAnlageLoeschen);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), anlageLoeschen);



            // DatenLiegenschaftNeu
            CommandBinding liegenschaftNeu = new CommandBinding(CommandLibraryDaten.DatenLiegenschaftNeu, DoDatenLiegenschaftNeu, CanDatenLiegenschaftNeu);
            // Property commands build a FunktionenLiegenschaft per call, the same way as site
            // plans.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), liegenschaftNeu);

            // DatenLiegenschaftBearbeiten
            CommandBinding liegenschaftBearbeiten = new CommandBinding(CommandLibraryDaten.DatenLiegenschaftBearbeiten, DoDatenLiegenschaftBearbeiten, CanDatenLiegenschaftBearbeiten);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), liegenschaftBearbeiten);

            // DatenLiegenschaftLoeschen
            CommandBinding liegenschaftLoeschen = new CommandBinding(CommandLibraryDaten.DatenLiegenschaftLoeschen, DoDatenLiegenschaftLoeschen, CanDatenLiegenschaftLoeschen);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), liegenschaftLoeschen);


            // DatenSchluesselZuordnungZylinder
            CommandBinding schluesselZuordnungZylinder = new CommandBinding(CommandLibraryDaten.DatenSchluesselZuordnungZylinder, DoDatenSchluesselZuordnungZylinder, CanDatenSchluesselZuordnungZylinder);
            // The key assignment bindings pair the key helper's state checks with rights. A user
            // who holds the right may still see them disabled while the helper reports that the
            // assignment is not possible.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselZuordnungZylinder);

            // DatenSchluesselZuordnungSchluesselkastenGrafisch
            CommandBinding schluesselZuordnungSchluesselkastenGrafisch = new CommandBinding(CommandLibraryDaten.DatenSchluesselZuordnungSchluesselkastenGrafisch, DoDatenSchluesselZuordnungSchluesselkastenGrafisch, CanDatenSchluesselZuordnungSchluesselkastenGrafisch);
            // The graphical variant reads the clicked hook from the command parameter. The
            // invoking element supplies that parameter; the binding adds none of its own.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselZuordnungSchluesselkastenGrafisch);

            // DatenSchluesselZuordnungSchluesselkasten
            CommandBinding schluesselZuordnungSchluesselkasten2 = new CommandBinding(CommandLibraryDaten.DatenSchluesselZuordnungSchluesselkasten, DoDatenSchluesselZuordnungSchluesselkasten, CanDatenSchluesselZuordnungSchluesselkasten);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselZuordnungSchluesselkasten2);

            // DatenSchluesselZuordnungSchliessanlage
            CommandBinding schluesselZuordnungSchliessanlage = new CommandBinding(CommandLibraryDaten.DatenSchluesselZuordnungSchliessanlage, DoDatenSchluesselZuordnungSchliessanlage, CanDatenSchluesselZuordnungSchliessanlage);
            // Assigning a key to a locking system calls SchliessanlageZuordnen on the shared key
            // helper once CanAssignToMasterKeySystem and the right allow it.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselZuordnungSchliessanlage);


            // DatenZylinderZuordnungSchliessanlage
            CommandBinding zylinderZuordnungSchliessanlage = new CommandBinding(CommandLibraryDaten.DatenZylinderZuordnungSchliessanlage, DoDatenZylinderZuordnungSchliessanlage, CanDatenZylinderZuordnungSchliessanlage);
            // The cylinder assignment bindings read the zylinder helper's state through their Can
            // handlers, so the same instance decides enablement and runs the action.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), zylinderZuordnungSchliessanlage);

            // DatenZylinderZuordnungTuer
            CommandBinding zylinderZuordnungTuer = new CommandBinding(CommandLibraryDaten.DatenZylinderZuordnungTuer, DoDatenZylinderZuordnungTuer, CanDatenZylinderZuordnungTuer);
            // Assigning a cylinder to a door has its own state check, CanAssignToDoor, separate
            // from the locking-system assignment.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), zylinderZuordnungTuer);




            // DatenObjektZuordnungPerson
            CommandBinding objektgruppeZuordnungPerson = new CommandBinding(CommandLibraryDaten.DatenObjektZuordnungPerson, DoDatenObjektZuordnungPerson, CanDatenDatenObjektZuordnungPerson);
            // All six object assignment commands below check a value on the objekte helper
            // together with a right id, unlike the object create, edit and delete commands.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), objektgruppeZuordnungPerson);

            // DatenObjektZuordnungSchluessel
            CommandBinding objektgruppeZuordnungSchluessel = new CommandBinding(CommandLibraryDaten.DatenObjektZuordnungSchluessel, DoDatenObjektZuordnungSchluessel, CanDatenDatenObjektZuordnungSchluessel);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), objektgruppeZuordnungSchluessel);

            // DatenObjektZuordnungSchluesselkasten
            CommandBinding objektgruppeZuordnungSchluesselkasten = new CommandBinding(CommandLibraryDaten.DatenObjektZuordnungSchluesselkasten, DoDatenObjektZuordnungSchluesselkasten, CanDatenDatenObjektZuordnungSchluesselkasten);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), objektgruppeZuordnungSchluesselkasten);

            // DatenObjektZuordnungSchliessanlage
            CommandBinding objektgruppeZuordnungSchliessanlage = new CommandBinding(CommandLibraryDaten.DatenObjektZuordnungSchliessanlage, DoDatenObjektZuordnungSchliessanlage, CanDatenDatenObjektZuordnungSchliessanlage);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), objektgruppeZuordnungSchliessanlage);

            // DatenObjektZuordnungAnlage
            CommandBinding objektgruppeZuordnungAnlage = new CommandBinding(CommandLibraryDaten.DatenObjektZuordnungAnlage, DoDatenObjektZuordnungAnlage, CanDatenDatenObjektZuordnungAnlage);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), objektgruppeZuordnungAnlage);

            // DatenObjektZuordnungTuer
            CommandBinding objektgruppeZuordnungTuer = new CommandBinding(CommandLibraryDaten.DatenObjektZuordnungTuer, DoDatenObjektZuordnungTuer, CanDatenDatenObjektZuordnungTuer);
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), objektgruppeZuordnungTuer);




            // DatenAnlageZuordnungLiegenschaft
            CommandBinding anlageZuordnungLiegenschaft = new CommandBinding(CommandLibraryDaten.DatenAnlageZuordnungLiegenschaft, DoDatenAnlageZuordnungLiegenschaft, CanDatenAnlageZuordnungLiegenschaft);
            // This is the only installation command gated by helper state as well as by a right.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), anlageZuordnungLiegenschaft);

            // SchliessPlanBearbeiten
            CommandBinding schliessPlanEdit = new CommandBinding(CommandLibraryDaten.SchliessPlanBearbeiten, DoSchliessPlanBearbeiten, CanSchliessPlanBearbeiten);
            // Bound to a per-call FunktionenSchliessanlage whose EditKeyPlan is called. Enablement
            // is handled by CanSchliessPlanBearbeiten.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schliessPlanEdit);


            // BerichtVerwaltung
            CommandBinding berichtAnzeigen = new CommandBinding(CommandLibraryBericht.BerichtVerwaltung, DoBerichtVerwaltung, CanBerichtVerwaltung);
            // The report command comes from CommandLibraryBericht instead of CommandLibraryDaten
            // but is registered on Window in the same way.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), berichtAnzeigen);

            // HakenSchluesselBearbeiten
            CommandBinding hakenSchluesselBearbeiten = new CommandBinding(CommandLibraryVerwaltung.HakenSchluesselBearbeiten, DoHakenSchluesselBearbeiten, CanHakenSchluesselBearbeiten);
            // The hook key edit command comes from CommandLibraryVerwaltung. Its Can handler needs
            // a SchluesselkastenElement parameter whose hook holds a key.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), hakenSchluesselBearbeiten);

            // DatenSchluesselkastenZuordnen
            CommandBinding schluesselkastenZuordnen = new CommandBinding(CommandLibraryDaten.DatenSchluesselkastenZuordnen, DoDatenSchluesselkastenZuordnen, CanDatenSchluesselkastenZuordnen);
            // Runs the hook editing of the shared schluesselkasten helper. Enablement uses the
            // key-box edit right id.
            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), schluesselkastenZuordnen);



            //Fehlerbehandlungen initen
            personen = new FunktionenPerson();
            // The Do handlers read these fields when they run, not when they are bound. They
            // therefore act on the instances assigned and subscribed here, even though the
            // bindings were registered first.
            personen.ErrorFired += Daten_ErrorFired;

            // The installation helper is assigned before subscribing, so the subscription belongs
            // to the instance the installation handlers later call.
            anlagen = new FunktionenAnlage();
            // From here on, installation errors set LastError and are raised again on this
            // instance's ErrorFired.
            anlagen.ErrorFired += Daten_ErrorFired;

            // The key helper gets the same treatment. Errors from the hook edit and from the
            // graphical selection also come through this subscription.
            schluessel = new FunktionenSchluessel();
            // Key errors go to the shared sink, the same as errors from the other helpers.
            schluessel.ErrorFired += Daten_ErrorFired;

            // The cylinder helper is created and then subscribed, in the same order as the others.
            zylinder = new FunktionenZylinder();
            // Cylinder errors, including those from the two assignment actions, reach the sink.
            zylinder.ErrorFired += Daten_ErrorFired;

            // The object helper serves nine commands, so this single subscription covers errors
            // from all of them.
            objekte = new FunktionenObjekt();
            // Each framework instance subscribes its own helpers, so errors reach the instance
            // that owns the helper that raised them.
            objekte.ErrorFired += Daten_ErrorFired;

            // bericht has no field initializer, so this assignment is the only place it is set.
            // DoBerichtVerwaltung relies on the constructor having run.
            bericht = new FunktionenBelege();
            // Report errors reach LastError and ErrorFired in the same way as data errors.
            bericht.ErrorFired += Daten_ErrorFired;

            // The key-box helper is created last. Of all the Do handlers, only
            // DoDatenSchluesselkastenZuordnen uses it.
            schluesselkasten = new FunktionenSchluesselkasten();
            // Errors from the hook assignment on the key box reach the sink through this
            // subscription.
            schluesselkasten.ErrorFired += Daten_ErrorFired;
        }

        #region Command handlers
        //DatenSchluesselkastenZuordnen
        private void CanDatenSchluesselkastenZuordnen(object sender, CanExecuteRoutedEventArgs e)
        {
            // Opening the hook assignment is guarded by the same right id as editing a key box.
            e.CanExecute = BusinessFunktionen.UserHasRight("{1574d1fd-8010-4f24-a728-1da343f09a88}");
        }

        /// <summary>
        /// Decides whether the key held by a clicked hook may be edited, from the parameter first
        /// and the right second.
        /// </summary>
        private void CanHakenSchluesselBearbeiten(object sender, CanExecuteRoutedEventArgs e)
        {
            // The hook-edit command is enabled only for a hook that holds a key. An empty hook or
            // a missing parameter disables it before the rights check runs.
            var haken = e.Parameter as SchluesselkastenElement;
            if (haken == null || string.IsNullOrEmpty(haken.SchluesselId))
            {
                // Setting false explicitly and returning early skips the rights lookup for an
                // empty hook or an absent parameter.
                e.CanExecute = false;
                return;
            }
            // Editing a key from its hook needs the same right as the plain key edit command, so
            // both stay enabled or disabled together.
            e.CanExecute = BusinessFunktionen.UserHasRight("{960917ea-f637-43af-817b-43deffaa3ce0}");
        }

        /// <summary>
        /// Enables the binding that runs DoSchluesselZuordnungSchluesselkasten from the right
        /// alone. CanDatenSchluesselZuordnungSchluesselkasten checks the same right id together
        /// with the key helper's state.
        /// </summary>
        private void CanSchluesselZuordnungSchluesselkasten(object sender, CanExecuteRoutedEventArgs e)
        {
            // WPF asks CanExecute handlers again whenever the command manager suggests a requery,
            // for example after input or focus changes. This lookup can therefore run often.
            e.CanExecute = BusinessFunktionen.UserHasRight("{4c3dedbf-f695-4312-86cc-367b732070d6}");
        }

        /// <summary>
        /// The receipt list opens for any user holding this right. No helper state is involved.
        /// </summary>
        private void CanBerichtVerwaltung(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{485644DF-DEC6-49A8-ADCC-6D8D8F59B2AA}");
        }

        /// <summary>
        /// Installation edit, create and delete each check a distinct right id and no selection, so
        /// the three can be granted independently.
        /// </summary>
        private void CanDatenAnlageBearbeiten(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{aef4e159-c6ff-401b-93cf-7b4106b62868}");
        }

        /// <summary>
        /// Deleting an installation is gated only by its own right id.
        /// </summary>
        private void CanDatenAnlageLoeschen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{20b026ab-c7d2-470a-ab14-7d85ffbf4823}");
        }

        /// <summary>
        /// Creating an installation is gated only by its own right id.
        /// </summary>
        private void CanDatenAnlageNeu(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{1ff2c53c-1b48-4697-8602-28064ea84da6}");
        }

        private void CanDatenAnlageZuordnungLiegenschaft(object sender, CanExecuteRoutedEventArgs e)
        {
            // This overload combines a state check on the helper with the user right. The command
            // is enabled only when the helper allows the assignment and the user holds the right.
            e.CanExecute = BusinessFunktionen.UserHasRight(anlagen.CanAssignToRealEstate, "{ac787676-d751-42d1-b103-5efea7bb8113}");
        }

        private void CanDatenDatenObjektZuordnungAnlage(object sender, CanExecuteRoutedEventArgs e)
        {
            // The assignment commands for objects combine the helper's state with a user right, in
            // the same way as for installations.
            e.CanExecute = BusinessFunktionen.UserHasRight(objekte.CanAssignToProperty, "{3495ed8c-22e8-45b9-ad69-4d9654764fd3}");
        }

        /// <summary>
        /// The person assignment for objects depends on objekte.CanAssignToPerson, so it can be
        /// disabled even for a user who holds the right.
        /// </summary>
        private void CanDatenDatenObjektZuordnungPerson(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight(objekte.CanAssignToPerson, "{49ff3fb6-e620-4c0d-b145-9361b16ce14a}");
        }

        private void CanDatenDatenObjektZuordnungSchluessel(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight(objekte.CanAssignToPerson, "{9C9BFE9A-BF43-4035-A0E4-3A87BD14B517}");
        }

        /// <summary>
        /// Assigning objects to a locking system reads a separate helper value,
        /// CanAssignToMasterKeySystem, next to its own right id.
        /// </summary>
        private void CanDatenDatenObjektZuordnungSchliessanlage(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight(objekte.CanAssignToMasterKeySystem, "{c74a0772-e2c0-4fbc-bc86-78c09157c11c}");
        }

        /// <summary>
        /// The key-box assignment for objects reads CanAssignToKeyBox on the object helper. This is
        /// distinct from the key helper's value of the same name.
        /// </summary>
        private void CanDatenDatenObjektZuordnungSchluesselkasten(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight(objekte.CanAssignToKeyBox, "{0ca7ea42-800d-4ebb-8d6e-84e4f3c4b7b9}");
        }

        /// <summary>
        /// The door assignment for objects reads CanAssignToDoor on the object helper together with
        /// its right id.
        /// </summary>
        private void CanDatenDatenObjektZuordnungTuer(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight(objekte.CanAssignToDoor, "{4a062952-39d7-40be-a1e6-314a0c8f2199}");
        }

        /// <summary>
        /// This handler also serves the show-by-id command, so this one right covers both ways of
        /// opening a site plan.
        /// </summary>
        private void CanDatenLageplanAnzeigen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{36d3d744-cc94-4340-9e1e-5a20cd34a26f}");
        }

        /// <summary>
        /// There is no long-lived site-plan helper whose state could be consulted, so enablement is
        /// the right alone.
        /// </summary>
        private void CanDatenLageplanBearbeiten(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{2df144d5-00b2-4e82-a221-99d2a2e71858}");
        }

        /// <summary>
        /// Deleting a site plan has its own right id, separate from editing.
        /// </summary>
        private void CanDatenLageplanLoeschen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{5c0dcb14-cd63-45bd-a436-879162fe73e7}");
        }

        /// <summary>
        /// Creating a site plan has its own right id.
        /// </summary>
        private void CanDatenLageplanNeu(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{dcd6e68a-7cbb-4537-b013-27f83d3194f9}");
        }

        /// <summary>
        /// Drawing is gated separately from editing. Each check looks up its own id, so a user may
        /// hold one right without the other.
        /// </summary>
        private void CanDatenLageplanZeichnen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{d98c9e63-e1bb-41d5-9bba-fac212341c96}");
        }

        /// <summary>
        /// Property helpers exist only while a command runs, so the property Can handlers check
        /// rights and nothing else.
        /// </summary>
        private void CanDatenLiegenschaftBearbeiten(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{d3c99f00-83e1-4df2-9e25-f8b1f1e5406b}");
        }

        /// <summary>
        /// Deleting a property is gated only by its own right id.
        /// </summary>
        private void CanDatenLiegenschaftLoeschen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{b564063a-0046-486a-abb8-cd1f48ec46e9}");
        }

        /// <summary>
        /// Creating a property is gated only by its own right id.
        /// </summary>
        private void CanDatenLiegenschaftNeu(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{29577763-e6c7-47f5-bd39-22f6a13813b5}");
        }

        /// <summary>
        /// Object edit is enabled by right only, although objekte is long-lived; its state is
        /// consulted only by the assignment checks.
        /// </summary>
        private void CanDatenObjektBearbeiten(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{f27cf7bc-9313-488e-a1a2-3e61b8332081}");
        }

        /// <summary>
        /// Deleting an object is gated only by its own right id.
        /// </summary>
        private void CanDatenObjektLoeschen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{ceeb7566-f839-49ad-9ee1-fb497306af0b}");
        }

        /// <summary>
        /// Creating an object is gated only by its own right id.
        /// </summary>
        private void CanDatenObjektNeu(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{c2c1a510-93d8-45e6-bf96-1014cc88db7c}");
        }

        /// <summary>
        /// Person commands never read the personen helper, so enablement here depends on the right
        /// alone.
        /// </summary>
        private void CanDatenPersonBearbeiten(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{dd59eab5-83de-4616-b53d-69c30e1eb38a}");
        }

        /// <summary>
        /// Deleting a person is gated only by its own right id.
        /// </summary>
        private void CanDatenPersonLoeschen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{76342c23-5412-41c0-8c4a-19ecd97f2c93}");
        }

        /// <summary>
        /// Creating a person is gated only by its own right id.
        /// </summary>
        private void CanDatenPersonNeu(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{baa59b8e-a952-4857-acb7-7be7dd7fb5f2}");
        }

        private void CanDatenSchliessanlageBearbeiten(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{96614cf7-9df4-4a83-a666-018051a34fa4}");
        }

        /// <summary>
        /// Editing the key plan is guarded by the same right id as editing a locking system.
        /// </summary>
        private void CanSchliessPlanBearbeiten(object sender, CanExecuteRoutedEventArgs e)
        {
            // Because this id matches the locking-system edit right, granting or withdrawing that
            // right changes both commands at once.
            e.CanExecute = BusinessFunktionen.UserHasRight("{96614cf7-9df4-4a83-a666-018051a34fa4}");
        }

        /// <summary>
        /// Deleting a locking system is gated only by its own right id.
        /// </summary>
        private void CanDatenSchliessanlageLoeschen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{045121a6-8513-49a1-a36c-ecae9a2ac69e}");
        }

        /// <summary>
        /// Creating a locking system is gated only by its own right id.
        /// </summary>
        private void CanDatenSchliessanlageNeu(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{c45aeb54-8d8f-4f3e-bef9-29625a25ae94}");
        }

        private void CanDatenSchluesselBearbeiten(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{960917ea-f637-43af-817b-43deffaa3ce0}");
        }

        /// <summary>
        /// Key groups have no shared helper, so only the right decides enablement of the key-group
        /// commands.
        /// </summary>
        private void CanDatenSchluesselgruppeBearbeiten(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{85A5A163-E770-4C64-B989-222BFCAB8E9C}");
        }

        private void CanDatenSchluesselgruppeLoeschen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{DD5ACE8C-5B17-46DA-BD19-3B8C0BE673B6}");
        }

        private void CanDatenSchluesselgruppeNeu(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{8489C8C7-3EB7-417A-97CF-F1774EBEF80F}");
        }

        private void CanDatenSchluesselkastenBearbeiten(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{1574d1fd-8010-4f24-a728-1da343f09a88}");
        }

        /// <summary>
        /// Deleting a key box is gated only by its own right id, separate from editing and from the
        /// hook assignment.
        /// </summary>
        private void CanDatenSchluesselkastenLoeschen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{af1f18e3-6cc6-4f42-81a5-f0cdbce7c060}");
        }

        /// <summary>
        /// Creating a key box is gated only by its own right id.
        /// </summary>
        private void CanDatenSchluesselkastenNeu(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{619c261a-9478-4699-9d04-0d024b72b14e}");
        }

        /// <summary>
        /// Creating and deleting keys are enabled by rights only, unlike the key assignment
        /// commands, which also ask the helper.
        /// </summary>
        private void CanDatenSchluesselLoeschen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{233dc149-7750-4e20-97a2-6f664b8845eb}");
        }

        private void CanDatenSchluesselNeu(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{2377f84c-365e-43a5-95e4-7c28fac9fab7}");
        }

        private void CanDatenSchluesselZuordnungSchliessanlage(object sender, CanExecuteRoutedEventArgs e)
        {
            // The assignments for keys depend on the key helper's state as well as on the right.
            e.CanExecute = BusinessFunktionen.UserHasRight(schluessel.CanAssignToMasterKeySystem, "{458c18dc-d114-46b3-8bd6-ba446a516e87}");
        }

        /// <summary>
        /// The list-based key-box assignment shares its right id with the graphical variant and
        /// with CanSchluesselZuordnungSchluesselkasten.
        /// </summary>
        private void CanDatenSchluesselZuordnungSchluesselkasten(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight(schluessel.CanAssignToKeyBox, "{4c3dedbf-f695-4312-86cc-367b732070d6}");
        }

        /// <summary>
        /// The graphical and list-based key-box assignments use the same state check and the same
        /// right, so both are enabled together.
        /// </summary>
        private void CanDatenSchluesselZuordnungSchluesselkastenGrafisch(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight(schluessel.CanAssignToKeyBox, "{4c3dedbf-f695-4312-86cc-367b732070d6}");
        }

        /// <summary>
        /// Assigning keys to cylinders reads CanAssignToCylinder from the shared key helper
        /// together with its right id.
        /// </summary>
        private void CanDatenSchluesselZuordnungZylinder(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight(schluessel.CanAssignToCylinder, "{a4109679-634c-4d1a-8e49-c58f8264388b}");
        }

        /// <summary>
        /// Door helpers are created per call, so door enablement is decided by rights only.
        /// </summary>
        private void CanDatenTuerBearbeiten(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{1ed9a58f-ce94-4de8-8674-1ba2c762785e}");
        }

        private void CanDatenTuerLoeschen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{b8071d06-40ef-4840-8c02-5def047da2ca}");
        }

        private void CanDatenTuerNeu(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{1e444c1c-c2ff-408f-9edd-7accc9d26c3b}");
        }

        /// <summary>
        /// Cylinder create, edit and delete ignore helper state even though zylinder is long-lived.
        /// </summary>
        private void CanDatenZylinderBearbeiten(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{d81e6a03-e8d5-47f4-8da5-3f770b8d00c3}");
        }

        private void CanDatenZylinderLoeschen(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{78a6983a-6ecc-4b1a-99ab-d9a6874640a4}");
        }

        private void CanDatenZylinderNeu(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight("{6ca7bac8-73a0-4d70-8c76-90d9e69dee92}");
        }

        /// <summary>
        /// The assignments for cylinders depend on the cylinder helper's state as well as on the
        /// right.
        /// </summary>
        private void CanDatenZylinderZuordnungSchliessanlage(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight(zylinder.CanAssignToMasterKeySystem, "{008cc77c-6fd2-4a18-8aca-601574fd566f}");
        }

        /// <summary>
        /// The door assignment for cylinders uses CanAssignToDoor, a different state check from the
        /// locking-system assignment above.
        /// </summary>
        private void CanDatenZylinderZuordnungTuer(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = BusinessFunktionen.UserHasRight(zylinder.CanAssignToDoor, "{601be9bd-117b-48c1-b694-351acfa1afcb}");
        }

        /// <summary>
        /// Runs the hook assignment for key boxes. Its CanExecute uses the key-box edit right id.
        /// </summary>
        private void DoDatenSchluesselkastenZuordnen(object sender, ExecutedRoutedEventArgs e)
        {
            // Uses the shared key-box helper, whose errors reach the sink through the constructor
            // subscription.
            schluesselkasten.SchluesselkastenHakenBearbeiten();
        }

        /// <summary>
        /// Assigns a chosen key to the hook passed as parameter and tells listening views to
        /// refresh. The steps are: cast the parameter, let the user pick a key limited to the
        /// hook's box, store the assignment, then publish the update messages.
        /// </summary>
        private void DoDatenSchluesselZuordnungSchluesselkastenGrafisch(object sender, ExecutedRoutedEventArgs e)
        {
            // The graphical assignment needs the clicked hook. Without a SchluesselkastenElement
            // as parameter the command does nothing.
            SchluesselkastenElement haken = e.Parameter as SchluesselkastenElement;
            if (haken != null)
            {
                // Only keys that fit the hook's box are offered. A null result means the user
                // cancelled the choice, and then nothing is written or published.
                KeySchluessel schluessel = this.schluessel.SchluesselAuswaehlen(haken.Kasten);
                // Inside this block the local schluessel shadows the field of the same name. The
                // field is reached only through this.schluessel, as in the selection call just
                // before.
                if (schluessel != null)
                {
                    // The assignment is stored before any update is published, so views that
                    // reload on the messages already read the new hook content.
                    BusinessSchluesselkasten.AssignSchluesselToHaken(haken.SchluesselkastenId, schluessel.Id, haken.Id);
                    // Two messages go out: one redraws the hook display and one refreshes the
                    // single key by its id. Both views show the changed assignment, so dropping
                    // either leaves one of them stale.
                    DatenSingleton.UpdateHub.Publish(new TinyUpdateMessage(1, new TinyUpdateDefaultMessage(TinyUpdateMode.UpdateHakendarstellung)));
                    // The key refresh carries the Id of the local chosen key, not anything from
                    // the hook. For a key with Id "K1" placed on a hook, the message names "K1".
                    DatenSingleton.UpdateHub.Publish(new TinyUpdateMessage(1, new TinyUpdateDefaultMessage(TinyUpdateMode.UpdateSchluessel, schluessel.Id)));
                }
            }
        }

        /// <summary>
        /// Calls the shared key helper's Bearbeiten with the key id stored on the passed hook.
        /// </summary>
        private void DoHakenSchluesselBearbeiten(object sender, ExecutedRoutedEventArgs e)
        {
            // A parameter of any other type gives null from the as-cast, and the method then does
            // nothing.
            SchluesselkastenElement haken = e.Parameter as SchluesselkastenElement;
            if (haken != null)
            {
                // Matches the CanExecute check. The command can still be invoked directly, so an
                // empty hook is ignored here too.
                if (!string.IsNullOrEmpty(haken.SchluesselId))
                {
                    // Bearbeiten takes the key id directly, unlike the parameterless Edit used by
                    // DoDatenSchluesselBearbeiten.
                    schluessel.Bearbeiten(haken.SchluesselId);
                }
            }
        }

        /// <summary>
        /// Executed handler for the binding whose Can check is
        /// CanSchluesselZuordnungSchluesselkasten.
        /// </summary>
        private void DoSchluesselZuordnungSchluesselkasten(object sender, ExecutedRoutedEventArgs e)
        {
            // Runs the key helper's key-box assignment. The same action also backs the
            // DatenSchluesselZuordnungSchluesselkasten command.
            this.schluessel.SchluesselkastenZuordnen();
        }

        private void DoBerichtVerwaltung(object sender, ExecutedRoutedEventArgs e)
        {
            // Requires the constructor to have set bericht, because there is no field initializer
            // for it.
            bericht.ZeigeListeBelege();
        }

        /// <summary>
        /// Installation actions run on the long-lived anlagen helper, the same instance whose
        /// CanAssignToRealEstate drives the property assignment command.
        /// </summary>
        private void DoDatenAnlageBearbeiten(object sender, ExecutedRoutedEventArgs e)
        {
            anlagen.Edit();
        }

        /// <summary>
        /// Deletion runs on the shared installation helper; errors arrive through its constructor
        /// subscription.
        /// </summary>
        private void DoDatenAnlageLoeschen(object sender, ExecutedRoutedEventArgs e)
        {
            anlagen.Loeschen();
        }

        /// <summary>
        /// Creation runs on the shared installation helper.
        /// </summary>
        private void DoDatenAnlageNeu(object sender, ExecutedRoutedEventArgs e)
        {
            anlagen.Neu();
        }

        /// <summary>
        /// AnlagenZuordnen is the action behind the installation-to-property command, which is
        /// enabled only when anlagen.CanAssignToRealEstate and the right both allow it.
        /// </summary>
        private void DoDatenAnlageZuordnungLiegenschaft(object sender, ExecutedRoutedEventArgs e)
        {
            anlagen.AnlagenZuordnen();
        }

        private void DoDatenLageplanAnzeigen(object sender, ExecutedRoutedEventArgs e)
        {
            // Site plans have no long-lived helper. Each call creates a fresh one and subscribes
            // it to the error sink before running the action, so errors raised during the action
            // are not lost.
            var datenLageplan = new FunktionenLageplan();
            datenLageplan.ErrorFired += Daten_ErrorFired;
            // Anzeigen without arguments, in contrast to the id overload used by
            // DoDatenLageplanAnzeigenId.
            datenLageplan.Anzeigen();
        }

        private void DoDatenLageplanAnzeigenId(object sender, ExecutedRoutedEventArgs e)
        {
            // The plan to show comes as a string id in the command parameter. A null, non-string
            // or empty parameter returns without opening anything.
            string id = e.Parameter as string;
            // IsNullOrEmpty covers both a failed cast and an empty string. For example, a
            // parameter of 42 casts to null and the method returns here.
            if (string.IsNullOrEmpty(id)) return;
            // The helper is created only after the id check, so an invalid parameter creates and
            // subscribes nothing.
            var datenLageplan = new FunktionenLageplan();
            datenLageplan.ErrorFired += Daten_ErrorFired;
            datenLageplan.Anzeigen(id);
        }

        private void DoDatenLageplanBearbeiten(object sender, ExecutedRoutedEventArgs e)
        {
            var datenLageplan = new FunktionenLageplan();
            datenLageplan.ErrorFired += Daten_ErrorFired;
            // The helper is held only in a local. Its subscription references this instance, not
            // the other way round, so nothing here keeps the helper after the handler returns.
            datenLageplan.Edit();
        }

        private void DoDatenLageplanLoeschen(object sender, ExecutedRoutedEventArgs e)
        {
            var datenLageplan = new FunktionenLageplan();
            datenLageplan.ErrorFired += Daten_ErrorFired;
            // Deletion uses a fresh site-plan helper, subscribed before Loeschen runs.
            datenLageplan.Loeschen();
        }

        private void DoDatenLageplanNeu(object sender, ExecutedRoutedEventArgs e)
        {
            var datenLageplan = new FunktionenLageplan();
            datenLageplan.ErrorFired += Daten_ErrorFired;
            // Creation uses a fresh site-plan helper, subscribed before Neu runs.
            datenLageplan.Neu();
        }

        private void DoDatenLageplanZeichnen(object sender, ExecutedRoutedEventArgs e)
        {
            var datenLageplan = new FunktionenLageplan();
            datenLageplan.ErrorFired += Daten_ErrorFired;
            // Drawing uses a fresh site-plan helper, subscribed before Zeichnen runs.
            datenLageplan.Zeichnen();
        }

        private void DoDatenLiegenschaftBearbeiten(object sender, ExecutedRoutedEventArgs e)
        {
            // Properties also use a fresh helper per command, subscribed before the call for the
            // same reason.
            var datenLiegenschaft = new FunktionenLiegenschaft();
            datenLiegenschaft.ErrorFired += Daten_ErrorFired;
            // Edit runs on a helper that exists only for this call.
            datenLiegenschaft.Edit();
        }

        private void DoDatenLiegenschaftLoeschen(object sender, ExecutedRoutedEventArgs e)
        {
            var datenLiegenschaft = new FunktionenLiegenschaft();
            datenLiegenschaft.ErrorFired += Daten_ErrorFired;
            // Delete runs on a fresh property helper.
            datenLiegenschaft.Loeschen();
        }

        private void DoDatenLiegenschaftNeu(object sender, ExecutedRoutedEventArgs e)
        {
            var datenLiegenschaft = new FunktionenLiegenschaft();
            datenLiegenschaft.ErrorFired += Daten_ErrorFired;
            // Create runs on a fresh property helper.
            datenLiegenschaft.Neu();
        }

        private void DoDatenObjektBearbeiten(object sender, ExecutedRoutedEventArgs e)
        {
            // The object commands call the shared objekte field, which the object assignment
            // checks also read.
            this.objekte.Edit();
        }

        private void DoDatenObjektLoeschen(object sender, ExecutedRoutedEventArgs e)
        {
            // Deletion runs on the shared object helper.
            this.objekte.Loeschen();
        }

        private void DoDatenObjektNeu(object sender, ExecutedRoutedEventArgs e)
        {
            // Creation runs on the shared object helper.
            this.objekte.Neu();
        }

        private void DoDatenObjektZuordnungAnlage(object sender, ExecutedRoutedEventArgs e)
        {
            // This action is behind the object-to-installation command, whose enablement comes
            // from objekte.CanAssignToProperty.
            this.objekte.AnlageZuordnen();
        }

        private void DoDatenObjektZuordnungPerson(object sender, ExecutedRoutedEventArgs e)
        {
            // This action is behind the object-to-person command, enabled by
            // objekte.CanAssignToPerson and its right.
            this.objekte.PersonenZuordnen();
        }

        private void DoDatenObjektZuordnungSchluessel(object sender, ExecutedRoutedEventArgs e)
        {
            this.objekte.SchluesselZuordnen();
        }

        private void DoDatenObjektZuordnungSchliessanlage(object sender, ExecutedRoutedEventArgs e)
        {
            // The locking-system assignment for objects runs on the same helper instance whose
            // CanAssignToMasterKeySystem enabled it.
            this.objekte.SchliessanlagenZuordnen();
        }

        private void DoDatenObjektZuordnungSchluesselkasten(object sender, ExecutedRoutedEventArgs e)
        {
            // The key-box assignment for objects runs on the same helper whose CanAssignToKeyBox
            // enabled it.
            this.objekte.SchluesselkastenZuordnen();
        }

        private void DoDatenObjektZuordnungTuer(object sender, ExecutedRoutedEventArgs e)
        {
            // The door assignment for objects runs on the same helper whose CanAssignToDoor
            // enabled it.
            this.objekte.TuerenZuordnen();
        }

        private void DoDatenPersonBearbeiten(object sender, ExecutedRoutedEventArgs e)
        {
            // Person actions run on the shared personen helper.
            personen.Edit();
        }

        private void DoDatenPersonLoeschen(object sender, ExecutedRoutedEventArgs e)
        {
            personen.Loeschen();
        }

        private void DoDatenPersonNeu(object sender, ExecutedRoutedEventArgs e)
        {
            personen.Neu();
        }

        private void DoDatenSchliessanlageBearbeiten(object sender, ExecutedRoutedEventArgs e)
        {
            // Locking-system commands create their helper per call and subscribe it before the
            // action runs.
            var datenSchliessanlage = new FunktionenSchliessanlage();
            datenSchliessanlage.ErrorFired += Daten_ErrorFired;
            // Edit runs on a locking-system helper that lives only for this call.
            datenSchliessanlage.Edit();
        }

        private void DoSchliessPlanBearbeiten(object sender, ExecutedRoutedEventArgs e)
        {
            var datenSchliessanlage = new FunktionenSchliessanlage();
            datenSchliessanlage.ErrorFired += Daten_ErrorFired;
            // EditKeyPlan is called on a fresh helper; its enablement shares the locking-system
            // edit right id.
            datenSchliessanlage.EditKeyPlan();
        }

        private void DoDatenSchliessanlageLoeschen(object sender, ExecutedRoutedEventArgs e)
        {
            var datenSchliessanlage = new FunktionenSchliessanlage();
            datenSchliessanlage.ErrorFired += Daten_ErrorFired;
            // Deletion uses a fresh locking-system helper.
            datenSchliessanlage.Loeschen();
        }

        private void DoDatenSchliessanlageNeu(object sender, ExecutedRoutedEventArgs e)
        {
            var datenSchliessanlage = new FunktionenSchliessanlage();
            datenSchliessanlage.ErrorFired += Daten_ErrorFired;
            // Creation uses a fresh locking-system helper.
            datenSchliessanlage.Neu();
        }

        private void DoDatenSchluesselBearbeiten(object sender, ExecutedRoutedEventArgs e)
        {
            // Parameterless Edit; the hook path uses Bearbeiten with an explicit id instead.
            this.schluessel.Edit();
        }


        private void DoDatenSchluesselgruppeBearbeiten(object sender, ExecutedRoutedEventArgs e)
        {
            // Key-group commands create their helper per call and subscribe it before the action
            // runs.
            var datenSchluesselgruppe = new FunktionenSchluesselgruppe();
            datenSchluesselgruppe.ErrorFired += Daten_ErrorFired;
            // Edit runs on a key-group helper created for this call only.
            datenSchluesselgruppe.Edit();
        }

        private void DoDatenSchluesselgruppeLoeschen(object sender, ExecutedRoutedEventArgs e)
        {
            var datenSchluesselgruppe = new FunktionenSchluesselgruppe();
            datenSchluesselgruppe.ErrorFired += Daten_ErrorFired;
            datenSchluesselgruppe.Loeschen();
        }

        private void DoDatenSchluesselgruppeNeu(object sender, ExecutedRoutedEventArgs e)
        {
            var datenSchluesselgruppe = new FunktionenSchluesselgruppe();
            datenSchluesselgruppe.ErrorFired += Daten_ErrorFired;
            datenSchluesselgruppe.Neu();
        }

        private void DoDatenSchluesselkastenBearbeiten(object sender, ExecutedRoutedEventArgs e)
        {
            // Key-box commands use a new helper per call here, not the shared schluesselkasten
            // field, and subscribe it in the same way.
            var datenSchluesselkasten = new FunktionenSchluesselkasten();
            datenSchluesselkasten.ErrorFired += Daten_ErrorFired;
            // Edit is called on the per-call key-box helper, not on the schluesselkasten field.
            datenSchluesselkasten.Edit();
        }

        private void DoDatenSchluesselkastenLoeschen(object sender, ExecutedRoutedEventArgs e)
        {
            var datenSchluesselkasten = new FunktionenSchluesselkasten();
            datenSchluesselkasten.ErrorFired += Daten_ErrorFired;
            // Deletion uses a fresh key-box helper.
            datenSchluesselkasten.Loeschen();
        }

        private void DoDatenSchluesselkastenNeu(object sender, ExecutedRoutedEventArgs e)
        {
            var datenSchluesselkasten = new FunktionenSchluesselkasten();
            datenSchluesselkasten.ErrorFired += Daten_ErrorFired;
            // Creation uses a fresh key-box helper.
            datenSchluesselkasten.Neu();
        }

        private void DoDatenSchluesselLoeschen(object sender, ExecutedRoutedEventArgs e)
        {
            // Key deletion runs on the shared key helper.
            this.schluessel.Loeschen();
        }

        private void DoDatenSchluesselNeu(object sender, ExecutedRoutedEventArgs e)
        {
            this.schluessel.Neu();
        }

        private void DoDatenSchluesselZuordnungSchliessanlage(object sender, ExecutedRoutedEventArgs e)
        {
            // Runs the locking-system assignment on the key helper whose
            // CanAssignToMasterKeySystem enabled the command.
            this.schluessel.SchliessanlageZuordnen();
        }

        private void DoDatenSchluesselZuordnungSchluesselkasten(object sender, ExecutedRoutedEventArgs e)
        {
            // Same action as DoSchluesselZuordnungSchluesselkasten: both call
            // SchluesselkastenZuordnen on the shared key helper.
            this.schluessel.SchluesselkastenZuordnen();
        }

        private void DoDatenSchluesselZuordnungZylinder(object sender, ExecutedRoutedEventArgs e)
        {
            // Runs the cylinder assignment on the key helper whose CanAssignToCylinder enabled the
            // command.
            this.schluessel.ZylinderZuordnen();
        }

        private void DoDatenTuerBearbeiten(object sender, ExecutedRoutedEventArgs e)
        {
            // Door commands create their helper per call and subscribe it before the action runs.
            var datenTuer = new FunktionenTuer();
            datenTuer.ErrorFired += Daten_ErrorFired;
            // Edit runs on a door helper created for this call only.
            datenTuer.Edit();
        }

        private void DoDatenTuerLoeschen(object sender, ExecutedRoutedEventArgs e)
        {
            var datenTuer = new FunktionenTuer();
            datenTuer.ErrorFired += Daten_ErrorFired;
            // Deletion uses a fresh door helper.
            datenTuer.Loeschen();
        }

        private void DoDatenTuerNeu(object sender, ExecutedRoutedEventArgs e)
        {
            var datenTuer = new FunktionenTuer();
            datenTuer.ErrorFired += Daten_ErrorFired;
            // Creation uses a fresh door helper.
            datenTuer.Neu();
        }

        private void DoDatenZylinderBearbeiten(object sender, ExecutedRoutedEventArgs e)
        {
            // Cylinder actions run on the shared zylinder helper.
            this.zylinder.Edit();
        }

        private void DoDatenZylinderLoeschen(object sender, ExecutedRoutedEventArgs e)
        {
            this.zylinder.Loeschen();
        }

        private void DoDatenZylinderNeu(object sender, ExecutedRoutedEventArgs e)
        {
            this.zylinder.Neu();
        }

        private void DoDatenZylinderZuordnungSchliessanlage(object sender, ExecutedRoutedEventArgs e)
        {
            // Runs the locking-system assignment on the cylinder helper whose
            // CanAssignToMasterKeySystem enabled it.
            this.zylinder.SchliessanlageZuordnen();
        }

        private void DoDatenZylinderZuordnungTuer(object sender, ExecutedRoutedEventArgs e)
        {
            // Runs the door assignment on the cylinder helper whose CanAssignToDoor enabled it.
            this.zylinder.TuerZuordnen();
        }
        /// <summary>
        /// Single sink for the error events of every helper object. It stores the error in the
        /// static LastError before raising ErrorFired, so code that polls LastError sees the same
        /// error a subscriber receives, even when no one has subscribed to ErrorFired. The
        /// null-conditional call keeps an unsubscribed instance from throwing.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // Only the latest error is kept. If a person error arrives and then a key error,
            // LastError holds just the key error, whichever instance's helpers raised them.
            LastError = e;
            // The ?. operator reads ErrorFired once before calling it, so a handler that
            // unsubscribes between the check and the call cannot cause a null reference here.
            ErrorFired?.Invoke(this, e);
        }
        #endregion
    }

}
