/*
 * Routes WPF commands for managing keys and cylinders to the business layer. The constructor
 * registers class-level command bindings on Window, so the commands work from any window. Each
 * command is paired with a Can handler and a Do handler. Most Can handlers only ask
 * BusinessFunktionen.UserHasRight with a fixed right identifier; some also read a state flag on
 * the shared FunktionenBewegung or check the command parameter. Most Do handlers forward to that
 * one FunktionenBewegung, while the receipt handlers create a fresh FunktionenBelege per call and
 * relay its errors through ErrorFired.
 */
namespace Rennorex.Schluesselverwaltung.Gui
{
    using System.Windows.Input;
    using Abfragen;
    using BusinessLayer;
    using Entitaeten;

    /// <summary>
    /// RegisterClassCommandBinding stores the bindings statically, and each binding holds delegates
    /// to this instance. The instance therefore stays reachable after construction, and
    /// constructing a second one adds a second set of handlers for the same commands.
    /// </summary>
    public class CommandVerwaltungFramework
    {
        /// <summary>
        /// One instance is shared by every Do handler that moves keys or cylinders and by the
        /// Freigeben and Sperren Can handlers, so its state decides whether those four commands are
        /// enabled.
        /// </summary>
        private FunktionenBewegung bewegung;

        /// <summary>
        /// Raised only with errors relayed from the FunktionenBelege objects that the four receipt
        /// handlers create; the sender seen by subscribers is this object.
        /// </summary>
        public event System.EventHandler<KeyErrorEventArg> ErrorFired;

        /// <summary>
        /// The delegate is copied to a local first so an unsubscribe between the null check and the
        /// call cannot cause a null reference. Errors are re-raised with this object as sender, so
        /// subscribers cannot tell which FunktionenBelege instance reported them.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e) { System.EventHandler<KeyErrorEventArg> handler = ErrorFired; if(handler != null) { handler(this, e); } }

        public CommandVerwaltungFramework()
        {
            // One variable is reused for every binding; each value is handed to CommandManager
            // before being overwritten, so nothing is lost.
            CommandBinding binding = null;

            // Rückgabe alle Schlüssel und Zylinder
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungRueckgabeAlleSchluessel, DoVerwaltungRueckgabeAlleSchluessel, CanVerwaltungRueckgabeAlleSchluessel); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);
            // Binding against typeof(Window) means any Window or subclass routing this command
            // reaches these handlers without declaring its own CommandBindings.
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungRueckgabeAlleZylinder, DoVerwaltungRueckgabeAlleZylinder, CanVerwaltungRueckgabeAlleZylinder); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);

            // Barcodeausgabe von Formularen und Belegen
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungBelegAusgabeSchluessel, DoVerwaltungBelegAusgabeSchluessel, CanVerwaltungBelegAusgabeSchluessel); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);
            // The receipt output commands use Do handlers that build a new FunktionenBelege for
            // each execution instead of using the shared bewegung.
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungBelegAusgabeZylinder, DoVerwaltungBelegAusgabeZylinder, CanVerwaltungBelegAusgabeZylinder); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);

            // Barcodeaussnahme von Belegen
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungBelegRueckgabeSchluessel, DoVerwaltungBelegRueckgabeSchluessel, CanVerwaltungBelegRueckgabeSchluessel); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);
            // Receipt return commands follow the same per-call FunktionenBelege pattern as the
            // output commands above.
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungBelegRueckgabeZylinder, DoVerwaltungBelegRueckgabeZylinder, CanVerwaltungBelegRueckgabeZylinder); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);


            // Funktionen Rückgabe ALLE
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungRueckgabeAlleSchluessel, DoVerwaltungRueckgabeAlleSchluessel, CanVerwaltungRueckgabeAlleSchluessel); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);

            // Funktionen Ausgabe/Rückgabedatum
            binding = new CommandBinding(CommandLibraryVerwaltung.LageplanVerwaltungSchluesselAusgabe, DoLageplanVerwaltungSchluesselAusgabe, CanVerwaltungSchluesselAusgabe);             CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);
            // The hook command is served by the KastenElement handlers, whose Can check needs a
            // SchluesselkastenElement parameter with a key id as well as the issue right.
            binding = new CommandBinding(CommandLibraryVerwaltung.HakenSchluesselAusgeben, DoVerwaltungSchluesselAusgabeKastenElement, CanVerwaltungSchluesselAusgabeKastenElement); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);
            // This command and the Lageplan issue command share CanVerwaltungSchluesselAusgabe;
            // they differ only in that the Lageplan Do handler passes a preloaded key to
            // SchluesselAusgeben.
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungSchluesselAusgabe, DoVerwaltungSchluesselAusgabe, CanVerwaltungSchluesselAusgabe);             CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungSchluesselRueckgabedatum, DoVerwaltungSchluesselRueckgabedatum, CanVerwaltungSchluesselRueckgabedatum); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);

            // Funktionen Freigeben.Sperren/Reservieren/Rückgabe
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungSchluesselFreigeben, DoVerwaltungSchluesselFreigeben, CanVerwaltungSchluesselFreigeben);           CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);
            // Only Freigeben and Sperren combine the right check with a bewegung flag; Rueckgabe
            // depends on the right alone.
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungSchluesselRueckgabe, DoVerwaltungSchluesselRueckgabe, CanVerwaltungSchluesselRueckgabe);       CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);
            // Enabled only while bewegung.CanLockKey is true, so the flag on the shared instance
            // can disable it even for users who have the right.
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungSchluesselSperren, DoVerwaltungSchluesselSperren, CanVerwaltungSchluesselSperren);             CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);

            // Funktionen Zugang/Abgang
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungSchluesselAbgang, DoVerwaltungSchluesselAbgang, CanVerwaltungSchluesselAbgang);             CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);
            // Zugang and Abgang each check their own right identifier and call the matching
            // bewegung method without parameters.
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungSchluesselZugang, DoVerwaltungSchluesselZugang, CanVerwaltungSchluesselZugang);             CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);

            // Funktionen Umbuchung
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungSchluesselUmbuchen, DoVerwaltungSchluesselUmbuchen, CanVerwaltungSchluesselUmbuchen);            CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);

            // Funktionen Schlusskasten
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungSchluesselAusgabeKasten, DoVerwaltungSchluesselAusgabeKasten, CanVerwaltungSchluesselAusgabeKasten);  CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);


            // Zylinderbehandlung ---------------------
            // ---------------------------------------
            // Funktionen Ausgabe/Rückgabedatum
            binding = new CommandBinding(CommandLibraryVerwaltung.LageplanVerwaltungZylinderAusgabe, DoLageplanVerwaltungZylinderAusgabe, CanVerwaltungZylinderAusgabe); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);
            // The plain cylinder issue passes no cylinder, while the Lageplan variant registered
            // above loads one from the parameter; both use CanVerwaltungZylinderAusgabe.
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungZylinderAusgabe         , DoVerwaltungZylinderAusgabe           , CanVerwaltungZylinderAusgabe         ); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);
            // The return date command uses its own right identifier, separate from the one for
            // issuing cylinders.
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungZylinderRueckgabedatum  , DoVerwaltungZylinderRueckgabedatum   , CanVerwaltungZylinderRueckgabedatum  ); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);

            // Funktionen Freigeben/Sperren/Rückgabe
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungZylinderFreigeben       , DoVerwaltungZylinderFreigeben         , CanVerwaltungZylinderFreigeben       ); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);
            // Cylinder return depends on its right only, unlike Freigeben and Sperren next to it.
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungZylinderRueckgabe       , DoVerwaltungZylinderRueckgabe         , CanVerwaltungZylinderRueckgabe       ); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);
            // Cylinder Sperren and Freigeben read CanLockCylinder and CanUnlockCylinder on
            // bewegung, the cylinder counterparts of the key flags.
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungZylinderSperren         , DoVerwaltungZylinderSperren           , CanVerwaltungZylinderSperren         ); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);

            // Funktionen Zugang/Abgang
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungZylinderAbgang          , DoVerwaltungZylinderAbgang            , CanVerwaltungZylinderAbgang          ); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);
            // Cylinder Zugang and Abgang mirror the key versions, each with its own right
            // identifier.
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungZylinderZugang          , DoVerwaltungZylinderZugang            , CanVerwaltungZylinderZugang          ); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);

            // Funktionen Umbuchung
            binding = new CommandBinding(CommandLibraryVerwaltung.VerwaltungZylinderUmbuchen        , DoVerwaltungZylinderUmbuchen          , CanVerwaltungZylinderUmbuchen        ); CommandManager.RegisterClassCommandBinding(typeof(System.Windows.Window), binding);

            // The handlers read this field only when a command is queried or executed, not when it
            // is registered.
            this.bewegung = new FunktionenBewegung();
        }

        /// <summary>
        /// Uses the same right string as CanVerwaltungSchluesselAusgabe and the hook check.
        /// Granting that one right enables issuing from the key cabinet, from the plain issue
        /// dialog and from a hook together.
        /// </summary>
        private void CanVerwaltungSchluesselAusgabeKasten(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{723faff2-9255-4fb3-bf2e-b2ab00d42639}"); }
        /// <summary>
        /// Each one-line Can handler sets e.CanExecute directly from UserHasRight, so the command's
        /// enabled state follows whatever that call returns for the string given.
        /// </summary>
        private void CanVerwaltungBelegAusgabeSchluessel(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{7adf3b72-f9df-4548-ba60-ec31209357ea}"); }
        private void CanVerwaltungBelegAusgabeZylinder(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{320ad7d2-a4b8-463b-a89d-d04a2f0220f3}"); }
        private void CanVerwaltungBelegRueckgabeSchluessel(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{0b02440c-606e-44dd-a7d0-3703b1b11481}"); }
        private void CanVerwaltungBelegRueckgabeZylinder(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{ec0d5f97-6745-4fe0-a48b-14ae6586e15c}"); }
        /// <summary>
        /// The Rueckgabe-all checks for keys and cylinders use different right identifiers, so a
        /// user can hold one without the other.
        /// </summary>
        private void CanVerwaltungRueckgabeAlleSchluessel(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{0e2ff0ec-bd29-40d0-8f5a-096a2d3a9323}"); }
        private void CanVerwaltungRueckgabeAlleZylinder(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{d3a21486-4a4e-43a2-b9e2-bb50487cfd44}"); }
        private void CanVerwaltungSchluesselAbgang(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{e6519318-86b8-4cc5-90cc-6a1c6930131a}"); }
        private void CanVerwaltungSchluesselAusgabe(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{723faff2-9255-4fb3-bf2e-b2ab00d42639}"); }

        /// <summary>
        /// Enablement depends on the parameter before any right is checked. An element with
        /// SchluesselId "" gives false without querying rights, while an element with a non-empty
        /// id falls through to the issue right check.
        /// </summary>
        private void CanVerwaltungSchluesselAusgabeKastenElement(object sender, CanExecuteRoutedEventArgs e)
        {
            SchluesselkastenElement k = e.Parameter as SchluesselkastenElement;

            // The as cast yields null both for a missing parameter and for a parameter of another
            // type, such as a plain id string, so both disable the command.
            if(k == null)
            {
                e.CanExecute = false;
                return;
            }
            // An empty hook, one whose SchluesselId is null or empty, cannot be issued from.
            if(string.IsNullOrEmpty(k.SchluesselId))
            {
                e.CanExecute = false;
                return;
            }
            e.CanExecute = BusinessFunktionen.UserHasRight("{723faff2-9255-4fb3-bf2e-b2ab00d42639}");
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so bewegung.CanUnlockKey is read only when the user has
        /// the Freigeben right; both must be true.
        /// </summary>
        private void CanVerwaltungSchluesselFreigeben(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{bc8de58f-bfc6-4b9f-938c-7f8abcedad03}") && bewegung.CanUnlockKey; }
        private void CanVerwaltungSchluesselRueckgabe(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{0f3565b5-ad5e-4493-8e1f-c7d1cb376b20}"); }
        private void CanVerwaltungSchluesselRueckgabedatum(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{c915d270-c40e-4de2-9e51-d05802d715d8}"); }
        /// <summary>
        /// Both the Sperren right and bewegung.CanLockKey must be true; the flag is read only after
        /// the right check passes.
        /// </summary>
        private void CanVerwaltungSchluesselSperren(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{6e9f4689-c76d-441f-9244-ad2735930904}") && bewegung.CanLockKey; }
        private void CanVerwaltungSchluesselUmbuchen(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{c2553c7c-6ed0-4f68-ac8f-8fab77fb7c4b}"); }
        private void CanVerwaltungSchluesselZugang(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{de35efeb-487b-4a49-a5db-f05e250ddaf7}"); }
        private void CanVerwaltungZylinderAbgang(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{3d1138ea-9935-4ab8-81e0-bfeca6d8ad65}"); }
        private void CanVerwaltungZylinderAusgabe(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{490b42df-a133-4bb4-9d60-40593453f3bd}"); }
        /// <summary>
        /// Both the cylinder Freigeben right and bewegung.CanUnlockCylinder must be true; the flag
        /// is read only after the right check passes.
        /// </summary>
        private void CanVerwaltungZylinderFreigeben(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{27197f1f-a39f-4f39-8df1-d8e0b07e5c7a}") && bewegung.CanUnlockCylinder; }
        private void CanVerwaltungZylinderRueckgabe(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{ac7eb273-0da9-4109-a4eb-0d5acc418dbd}"); }
        private void CanVerwaltungZylinderRueckgabedatum(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{f0fecb81-b112-4633-8d09-8d13cf581912}"); }
        /// <summary>
        /// Both the cylinder Sperren right and bewegung.CanLockCylinder must be true; the flag is
        /// read only after the right check passes.
        /// </summary>
        private void CanVerwaltungZylinderSperren(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{e0966533-6fe0-4993-a4a7-f07f7263a8a0}") && bewegung.CanLockCylinder; }
        private void CanVerwaltungZylinderUmbuchen(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{e3aaad2a-f8ef-4350-8248-4ba1b2b2ce38}"); }
        private void CanVerwaltungZylinderZugang(object sender, CanExecuteRoutedEventArgs e) { e.CanExecute = BusinessFunktionen.UserHasRight("{5a243e61-8f26-46fe-bc58-9757f3680870}"); }


        /// <summary>
        /// Subscribes before calling AusgabeBelegSchluessel so that errors raised during the call
        /// reach ErrorFired. The FunktionenBelege object is local to this call, so nothing is kept
        /// between executions.
        /// </summary>
        private void DoVerwaltungBelegAusgabeSchluessel(object sender, ExecutedRoutedEventArgs e) { FunktionenBelege belege = new FunktionenBelege(); belege.ErrorFired += Daten_ErrorFired; belege.AusgabeBelegSchluessel(); }
        private void DoVerwaltungBelegAusgabeZylinder(object sender, ExecutedRoutedEventArgs e) { FunktionenBelege belege = new FunktionenBelege(); belege.ErrorFired += Daten_ErrorFired; belege.AusgabeBelegZylinder(); }
        private void DoVerwaltungBelegRueckgabeSchluessel(object sender, ExecutedRoutedEventArgs e) { FunktionenBelege belege = new FunktionenBelege(); belege.ErrorFired += Daten_ErrorFired; belege.RueckgabeBelegSchluessel(); }
        private void DoVerwaltungBelegRueckgabeZylinder(object sender, ExecutedRoutedEventArgs e) { FunktionenBelege belege = new FunktionenBelege(); belege.ErrorFired += Daten_ErrorFired; belege.RueckgabeBelegZylinder(); }
        /// <summary>
        /// The Kasten, Rueckgabe-all, Abgang and similar one-line handlers ignore e.Parameter and
        /// work only through the shared bewegung.
        /// </summary>
        private void DoVerwaltungSchluesselAusgabeKasten(object sender, ExecutedRoutedEventArgs e) { bewegung.SchluesselAusSchluesselkastenAusgeben(); }
        private void DoVerwaltungRueckgabeAlleSchluessel(object sender, ExecutedRoutedEventArgs e) { bewegung.RueckgabeAlleSchluessel(); }
        private void DoVerwaltungRueckgabeAlleZylinder(object sender, ExecutedRoutedEventArgs e) { bewegung.RueckgabeAlleZylinder(); }
        private void DoVerwaltungSchluesselAbgang(object sender, ExecutedRoutedEventArgs e) { bewegung.SchluesselAbgang(); }
        /// <summary>
        /// Passes null for both arguments, so no key is preselected, unlike the Lageplan and hook
        /// handlers, which supply a loaded key as the second argument.
        /// </summary>
        private void DoVerwaltungSchluesselAusgabe(object sender, ExecutedRoutedEventArgs e) { bewegung.SchluesselAusgeben(null, null); }

        /// <summary>
        /// Turns a key id sent as the command parameter into a loaded record and issues that key.
        /// It returns without action when the id is missing or empty, or when no record is found.
        /// </summary>
        private void DoLageplanVerwaltungSchluesselAusgabe(object sender, ExecutedRoutedEventArgs e)
        {
            // A parameter that is not a string becomes null through the as cast and is treated
            // like a missing id.
            string schluesselId = e.Parameter as string;

            if(string.IsNullOrEmpty(schluesselId))
            {
                return;
            }

            // For an id with no matching record, LadeDatensatz returning null ends the handler
            // silently; no error is raised through ErrorFired.
            KeySchluessel schluessel = BusinessSchluessel.LadeDatensatz(schluesselId);

            if(schluessel == null)
            {
                return;
            }
            bewegung.SchluesselAusgeben(null, schluessel);
        }

        /// <summary>
        /// Repeats the parameter checks of its Can handler but not the right check, and adds a
        /// record lookup. A missing element, an empty id or an unknown id each return without
        /// effect.
        /// </summary>
        private void DoVerwaltungSchluesselAusgabeKastenElement(object sender, ExecutedRoutedEventArgs e)
        {
            SchluesselkastenElement k = e.Parameter as SchluesselkastenElement;

            if(k == null)
            {
                return;
            }

            if(string.IsNullOrEmpty(k.SchluesselId))
            {
                return;
            }

            // The id comes from the hook element here, unlike the Lageplan handler, which takes it
            // from a string parameter.
            KeySchluessel schluessel = BusinessSchluessel.LadeDatensatz(k.SchluesselId);

            if(schluessel == null)
            {
                return;
            }

            // From this point the flow matches the Lageplan key issue: the loaded key goes as the
            // second argument with null as the first.
            bewegung.SchluesselAusgeben(null, schluessel);
        }

        private void DoVerwaltungSchluesselFreigeben(object sender, ExecutedRoutedEventArgs e) { bewegung.SchluesselFreigeben(); }
        private void DoVerwaltungSchluesselRueckgabe(object sender, ExecutedRoutedEventArgs e) { bewegung.RueckgabeSchluessel(); }
        private void DoVerwaltungSchluesselRueckgabedatum(object sender, ExecutedRoutedEventArgs e) { bewegung.SchluesselRueckgabedatum(); }
        private void DoVerwaltungSchluesselSperren(object sender, ExecutedRoutedEventArgs e) { bewegung.SchluesselSperren(); }
        private void DoVerwaltungSchluesselUmbuchen(object sender, ExecutedRoutedEventArgs e) { bewegung.UmbuchungSchluessel(); }
        private void DoVerwaltungSchluesselZugang(object sender, ExecutedRoutedEventArgs e) { bewegung.SchluesselZugang(); }
        private void DoVerwaltungZylinderAbgang(object sender, ExecutedRoutedEventArgs e) { bewegung.ZylinderAbgang(); }
        /// <summary>
        /// Cylinder counterpart of the plain key issue; no cylinder is preselected.
        /// </summary>
        private void DoVerwaltungZylinderAusgabe(object sender, ExecutedRoutedEventArgs e) { bewegung.ZylinderAusgeben(null, null); }
        /// <summary>
        /// Loads a cylinder from an id string in the command parameter and issues it. A missing,
        /// empty or non-string parameter, or an id without a record, ends the handler without
        /// action.
        /// </summary>
        private void DoLageplanVerwaltungZylinderAusgabe(object sender, ExecutedRoutedEventArgs e)
        {
            string zylinderId = e.Parameter as string;

            if(string.IsNullOrEmpty(zylinderId))
            {
                return;
            }
            // LadeDatensatz returning null for an unknown id ends the handler silently.
            KeyZylinder zylinder = BusinessZylinder.LadeDatensatz(zylinderId);

            if(zylinder == null)
            {
                return;
            }
            bewegung.ZylinderAusgeben(null, zylinder);

        }
        /// <summary>
        /// The remaining cylinder handlers call bewegung without parameters, as their key
        /// counterparts do.
        /// </summary>
        private void DoVerwaltungZylinderFreigeben(object sender, ExecutedRoutedEventArgs e) { bewegung.ZylinderFreigeben(); }
        private void DoVerwaltungZylinderRueckgabe(object sender, ExecutedRoutedEventArgs e) { bewegung.RueckgabeZylinder(); }
        private void DoVerwaltungZylinderRueckgabedatum(object sender, ExecutedRoutedEventArgs e) { bewegung.ZylinderRueckgabedatum(); }
        private void DoVerwaltungZylinderSperren(object sender, ExecutedRoutedEventArgs e) { bewegung.ZylinderSperren(); }
        private void DoVerwaltungZylinderUmbuchen(object sender, ExecutedRoutedEventArgs e) { bewegung.UmbuchungZylinder(); }
        private void DoVerwaltungZylinderZugang(object sender, ExecutedRoutedEventArgs e) { bewegung.ZylinderZugang(); }

        /// <summary>
        /// Has the same parameter shape as EventHandler&lt;KeyErrorEventArg&gt;, which is the type
        /// ErrorFired is declared with.
        /// </summary>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
    }
}
