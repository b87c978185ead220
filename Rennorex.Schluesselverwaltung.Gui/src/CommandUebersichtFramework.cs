/*
 * Connects the routed commands of the overview menu to one internal FunktionenUebersicht instance,
 * for every WPF Window in the application. The constructor registers eleven class-level command
 * bindings on the Window type. Each binding pairs a command of CommandLibraryUebersicht with an
 * execute handler and a can-execute handler. The constructor then creates the FunktionenUebersicht
 * and forwards its errors. When WPF routes one of these commands to a window, the can-execute
 * handler copies a matching availability property from that instance, and the execute handler
 * calls the matching method on it.
 */
using System.Windows;
using System.Windows.Input;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Command Binding im FrameWork für Menü "Übersicht"
    /// </summary>
    public class CommandUebersichtFramework
    {
        /// <summary>
        /// Package FunktionenUebersicht
        /// </summary>
        private FunktionenUebersicht uebersicht;
        /// <summary>
        /// Constructor
        /// </summary>
        public CommandUebersichtFramework()
        {
            // One local is reused for all eleven bindings. Each binding only needs to exist long
            // enough to be registered, so reassigning the local does not remove the earlier
            // bindings. The arguments follow the CommandBinding constructor order: command, then
            // Executed handler, then CanExecute handler.
            CommandBinding commandBidningUebersicht = new CommandBinding(CommandLibraryUebersicht.UebersichtSchluesselSchluesselkasten, DoUebersichtSchluesselSchluesselkasten, CanUebersichtSchluesselSchluesselkasten);
            // Registering on typeof(Window) rather than on a single window makes the binding apply
            // to every Window and its subclasses. WPF keeps class bindings in a static list, so
            // each new CommandUebersichtFramework adds another set of bindings beside any
            // registered earlier.
            CommandManager.RegisterClassCommandBinding(typeof(Window), commandBidningUebersicht);

            commandBidningUebersicht = new CommandBinding(CommandLibraryUebersicht.UebersichtSchluesselZylinder, DoUebersichtSchluesselZylinder, CanUebersichtSchluesselZylinder);
            CommandManager.RegisterClassCommandBinding(typeof(Window), commandBidningUebersicht);

            commandBidningUebersicht = new CommandBinding(CommandLibraryUebersicht.UebersichtSchluesselSchliessanlage, DoUebersichtSchluesselSchliessanlage, CanUebersichtSchluesselSchliessanlage);
            CommandManager.RegisterClassCommandBinding(typeof(Window), commandBidningUebersicht);

            // The handler names mirror the command name, which keeps each command, Do and Can
            // triple easy to match when adding or removing an entry.
            commandBidningUebersicht = new CommandBinding(CommandLibraryUebersicht.UebersichtPersonenObjekt, DoUebersichtPersonenObjekt, CanUebersichtPersonenObjekt);
            CommandManager.RegisterClassCommandBinding(typeof(Window), commandBidningUebersicht);

            commandBidningUebersicht = new CommandBinding(CommandLibraryUebersicht.UebersichtTuerenObjekt, DoUebersichtTuerenObjekt, CanUebersichtTuerenObjekt);
            CommandManager.RegisterClassCommandBinding(typeof(Window), commandBidningUebersicht);

            commandBidningUebersicht = new CommandBinding(CommandLibraryUebersicht.UebersichtSchliessanlagenObjekt, DoUebersichtSchliessanlagenObjekt, CanUebersichtSchliessanlagenObjekt);
            CommandManager.RegisterClassCommandBinding(typeof(Window), commandBidningUebersicht);

            commandBidningUebersicht = new CommandBinding(CommandLibraryUebersicht.UebersichtSchluesselkastenObjekt, DoUebersichtSchluesselkastenObjekt, CanUebersichtSchluesselkastenObjekt);
            CommandManager.RegisterClassCommandBinding(typeof(Window), commandBidningUebersicht);

            commandBidningUebersicht = new CommandBinding(CommandLibraryUebersicht.UebersichtZylinderSchliessanlage, DoUebersichtZylinderSchliessanlage, CanUebersichtZylinderSchliessanlage);
            CommandManager.RegisterClassCommandBinding(typeof(Window), commandBidningUebersicht);

            commandBidningUebersicht = new CommandBinding(CommandLibraryUebersicht.UebersichtZylinderTuer, DoUebersichtZylinderTuer, CanUebersichtZylinderTuer);
            CommandManager.RegisterClassCommandBinding(typeof(Window), commandBidningUebersicht);

            commandBidningUebersicht = new CommandBinding(CommandLibraryUebersicht.UebersichtAnlagenLiegenschaft, DoUebersichtAnlagenLiegenschaft, CanUebersichtAnlagenLiegenschaft);
            CommandManager.RegisterClassCommandBinding(typeof(Window), commandBidningUebersicht);

            // The last of the eleven registrations. A new overview command needs an entry in
            // CommandLibraryUebersicht, a Can and a Do handler here, and its own registration in
            // this list.
            commandBidningUebersicht = new CommandBinding(CommandLibraryUebersicht.UebersichtObjekteAnlage, DoUebersichtObjekteAnlage, CanUebersichtObjekteAnlage);
            CommandManager.RegisterClassCommandBinding(typeof(Window), commandBidningUebersicht);

            // Every handler registered above dereferences this field, so it is created here,
            // before the constructor returns control to the code that built this object.
            uebersicht = new FunktionenUebersicht();
            // Outside code cannot reach the private field, so this lambda is how its errors reach
            // listeners of this class. The event args are handed on unchanged.
            uebersicht.ErrorFired += (sender, e) => ErrorFired(this, e);
        }

        /// <summary>
        /// Passes on the errors of the overviews, with this framework as the sender.
        /// </summary>
        public event System.EventHandler<Entitaeten.KeyErrorEventArg> ErrorFired;

        #region Methode ausführbar: Übersicht Anlagen->Liegenschaft

        private void CanUebersichtAnlagenLiegenschaft(object sender, CanExecuteRoutedEventArgs e)
        {
            // WPF calls this whenever it requeries command state. The value is read fresh from
            // uebersicht on every call rather than cached here, so changes in that object show up
            // at the next requery.
            e.CanExecute = uebersicht.CanUebersichtAnlagenLiegenschaft;
        }

        #endregion


        #region Methode ausführbar: Übersicht Schließanlage->Objekte

        private void CanUebersichtObjekteAnlage(object sender, CanExecuteRoutedEventArgs e)
        {
            // As in every can-execute handler here, sender is the window the command reached and
            // is not consulted, so the answer is the same in every window.
            e.CanExecute = uebersicht.CanUebersichtObjekteAnlage;
        }

        #endregion


        #region Methode ausführbar: Übersicht Personen->Objekte

        private void CanUebersichtPersonenObjekt(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = uebersicht.CanUebersichtPersonenObjekt;
        }

        #endregion


        #region Methode ausführbar: Übersicht Schliessanlagen->Objekte

        private void CanUebersichtSchliessanlagenObjekt(object sender, CanExecuteRoutedEventArgs e)
        {
            // The result enables or disables whatever command source, such as a menu item, is
            // bound to the Schliessanlagen->Objekte command.
            e.CanExecute = uebersicht.CanUebersichtSchliessanlagenObjekt;
        }

        #endregion


        #region Methode ausführbar: Übersicht Schluesselkasten->Objekte

        private void CanUebersichtSchluesselkastenObjekt(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = uebersicht.CanUebersichtSchluesselkastenObjekt;
        }

        #endregion


        #region Methode ausführbar: Übersicht Schlüssel->Schliessanlage

        private void CanUebersichtSchluesselSchliessanlage(object sender, CanExecuteRoutedEventArgs e)
        {
            // Availability is taken only from the matching property on the shared instance. No
            // state of this class takes part.
            e.CanExecute = uebersicht.CanUebersichtSchluesselSchliessanlage;
        }

        #endregion


        #region Methode ausführbar: Übersicht Schlüssel->Schlüsselkasten

        private void CanUebersichtSchluesselSchluesselkasten(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = uebersicht.CanUebersichtSchluesselSchluesselkasten;
        }

        #endregion


        #region Methode ausführbar: Übersicht Schlüssel->Zylinder

        private void CanUebersichtSchluesselZylinder(object sender, CanExecuteRoutedEventArgs e)
        {
            // e.Parameter is not read, so a CommandParameter on the command source does not change
            // the answer.
            e.CanExecute = uebersicht.CanUebersichtSchluesselZylinder;
        }

        #endregion


        #region Methode ausführbar: Übersicht Türen->Objekte

        private void CanUebersichtTuerenObjekt(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = uebersicht.CanUebersichtTuerenObjekt;
        }

        #endregion


        #region Methode ausführbar: Übersicht Zylinder->Schliessanlage

        private void CanUebersichtZylinderSchliessanlage(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = uebersicht.CanUebersichtZylinderSchliessanlage;
        }

        #endregion


        #region Methode ausführbar: Übersicht Zylinder->Tür

        private void CanUebersichtZylinderTuer(object sender, CanExecuteRoutedEventArgs e)
        {
            // Last of the can-execute handlers. Each of the eleven reads exactly one bool property
            // of the same name from uebersicht.
            e.CanExecute = uebersicht.CanUebersichtZylinderTuer;
        }

        #endregion



        #region Methode ausführen: Übersicht Liegenschaft-> Anlage

        private void DoUebersichtAnlagenLiegenschaft(object sender, ExecutedRoutedEventArgs e)
        {
            // Delegates directly to the shared instance. e.Parameter is not read, so any
            // CommandParameter set on the menu item has no effect on which overview runs.
            uebersicht.UebersichtAnlagenLiegenschaft();
        }

        #endregion //Übersicht Liegenschaft-> Anlage


        #region Methode ausführen: Übersicht Schließanlagen->Objekte

        private void DoUebersichtObjekteAnlage(object sender, ExecutedRoutedEventArgs e)
        {
            uebersicht.UebersichtObjekteAnlage();
        }

        #endregion


        #region Methode ausführen: Übersicht Personen->Objekte

        private void DoUebersichtPersonenObjekt(object sender, ExecutedRoutedEventArgs e)
        {
            // Errors raised inside this call reach listeners through the ErrorFired forwarding set
            // up in the constructor, not through this handler.
            uebersicht.UebersichtPersonenObjekt();
        }

        #endregion


        #region Methode ausführen: Übersicht Schliessanlagen->Objekte

        private void DoUebersichtSchliessanlagenObjekt(object sender, ExecutedRoutedEventArgs e)
        {
            uebersicht.UebersichtSchliessanlagenObjekt();
        }

        #endregion


        #region Methode ausführen: Übersicht Schluesselkasten->Objekte

        private void DoUebersichtSchluesselkastenObjekt(object sender, ExecutedRoutedEventArgs e)
        {
            // Like every execute handler here, it ignores sender, so the overview is triggered the
            // same way whichever window routed the command.
            uebersicht.UebersichtSchluesselkastenObjekt();
        }

        #endregion


        #region Methode ausführen: Übersicht Schlüssel-> Schliessanlage

        private void DoUebersichtSchluesselSchliessanlage(object sender, ExecutedRoutedEventArgs e)
        {
            uebersicht.UebersichtSchluesselSchliessanlage();
        }

        #endregion



        #region Methode ausführen: Übersicht Schlüssel->Schlüsselkasten

        private void DoUebersichtSchluesselSchluesselkasten(object sender, ExecutedRoutedEventArgs e)
        {
            // The handler name, the called method and the command share one suffix, so a rename in
            // FunktionenUebersicht must be repeated here and in the registration.
            uebersicht.UebersichtSchluesselSchluesselkasten();
        }

        #endregion //Übersicht Schlüssel->Schlüsselkasten


        #region Methode ausführen: Übersicht Schlüssel->Zylinder

        private void DoUebersichtSchluesselZylinder(object sender, ExecutedRoutedEventArgs e)
        {
            uebersicht.UebersichtSchluesselZylinder();
        }

        #endregion //Übersicht Schlüssel-> Zylinder

        #region Methode ausführen: Übersicht Türen->Objekte

        private void DoUebersichtTuerenObjekt(object sender, ExecutedRoutedEventArgs e)
        {
            // No return value or result is handled here. Whatever the overview shows or changes is
            // left entirely to FunktionenUebersicht.
            uebersicht.UebersichtTuerenObjekt();
        }

        #endregion



        #region Methode ausführen: Übersicht Zylinder -> Schließanlage

        private void DoUebersichtZylinderSchliessanlage(object sender, ExecutedRoutedEventArgs e)
        {
            uebersicht.UebersichtZylinderSchliessanlage();
        }

        #endregion //Übersicht Zylinder-> Schliessanlage

        #region Methode ausführen: Übersicht Zylinder->Tür

        private void DoUebersichtZylinderTuer(object sender, ExecutedRoutedEventArgs e)
        {
            // Last execute handler. Together with CanUebersichtZylinderTuer it completes the pair
            // registered for CommandLibraryUebersicht.UebersichtZylinderTuer in the constructor.
            uebersicht.UebersichtZylinderTuer();
        }

        #endregion


    }//Ende Klasse
}//Ende Namespace
