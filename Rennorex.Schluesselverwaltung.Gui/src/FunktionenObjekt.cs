/*
 * Drives the user dialogs for KeyObjekt records: picking objects from a list window, editing,
 * creating and deleting them, and assigning persons, keys, key boxes, doors, Schliessanlagen and
 * Anlagen. Most operations open a modal list window whose SetTask receives a loader from the
 * shared BusinessDaten instance, read the window's Rueckgabe after ShowDialog returns, and then
 * call BusinessObjekt for record writes or BusinessFunktionen for assignments. Creations, edits
 * and deletions write a history entry only after the record change itself succeeds. The assignment
 * methods clear a CanAssignTo... flag before starting their Task<bool> and set it back in a
 * continuation on the captured synchronization context, raising PropertyChanged each time. Errors
 * from the BusinessDaten instance are stored in the static LastError and re-raised through
 * ErrorFired.
 */
namespace Rennorex.Schluesselverwaltung.Gui
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Threading.Tasks;
    using Rennorex.Schluesselverwaltung.BusinessLayer;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Texte;
    using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
    using Xceed.Wpf.Toolkit;

    /// <summary>
    /// Klasse zum Laden der Funktionen.
    /// </summary>
    internal class FunktionenObjekt : INotifyPropertyChanged
    {
        /// <summary>
        /// Business component whose List...Zuordnen methods return the Task&lt;bool&gt; that each
        /// assignment method watches through a continuation; one instance serves every call made on
        /// this object.
        /// </summary>
        private BusinessFunktionen funktionen;
        /// <summary>
        /// Text source for window help messages and the Anlagen window title; Loeschen takes its
        /// confirmation texts from its own Laden instance instead.
        /// </summary>
        private OwnTextResource laden;
        /// <summary>
        /// Supplies the loader tasks handed to every list window's SetTask; its ErrorFired event is
        /// subscribed in the constructor, so load errors reach Daten_ErrorFired.
        /// </summary>
        private BusinessDaten myBusinessData;
        /// <summary>
        /// Backing fields of the CanAssignTo... properties. The constructor sets five of them to
        /// true; myCanAssignToSchluessel keeps the bool default false until its setter is used.
        /// </summary>
        private bool myCanAssignToDoor;
        private bool myCanAssignToKeyBox;
        private bool myCanAssignToMasterKeySystem;
        private bool myCanAssignToPerson;
        private bool myCanAssignToProperty;
        private bool myCanAssignToSchluessel;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="FunktionenObjekt" /> Klasse.
		/// initializes new instance of FunktionenObjekt class
        /// </summary>
        public FunktionenObjekt()
        {
            this.laden = new OwnTextResource();
            this.funktionen = new BusinessFunktionen();
            this.myBusinessData = new BusinessDaten();
            // Subscribed before any window is given a loader from this instance, so errors raised
            // by the very first load are already forwarded.
            this.myBusinessData.ErrorFired += new EventHandler<KeyErrorEventArg>(this.Daten_ErrorFired);

            // The fields are written directly rather than through the properties, so no
            // PropertyChanged is raised during construction.
            this.myCanAssignToPerson = true;
            this.myCanAssignToDoor = true;
            this.myCanAssignToKeyBox = true;
            this.myCanAssignToMasterKeySystem = true;
            this.myCanAssignToProperty = true;
        }

        /// <summary>
        /// The event  error fired.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Delegate Errorhandling
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="error">
        /// The key error Eventarg.
        /// </param>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Gets or sets the last error.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets a value indicating whether can assign to door.
        /// </summary>
        internal bool CanAssignToDoor
        {
            get { return this.myCanAssignToDoor; }
            set
            {
                // The setter raises PropertyChanged on every assignment, even when the value is
                // unchanged; the other CanAssignTo... setters behave the same way.
                this.myCanAssignToDoor = value;
                this.NotifyPropertyChanged("CanAssignToDoor");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether can assign to key box.
        /// </summary>
        internal bool CanAssignToKeyBox
        {
            get { return this.myCanAssignToKeyBox; }
            set
            {
                this.myCanAssignToKeyBox = value;
                this.NotifyPropertyChanged("CanAssignToKeyBox");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether can assign to master key system.
        /// </summary>
        internal bool CanAssignToMasterKeySystem
        {
            get { return this.myCanAssignToMasterKeySystem; }
            set
            {
                this.myCanAssignToMasterKeySystem = value;
                this.NotifyPropertyChanged("CanAssignToMasterKeySystem");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether can assign to person.
        /// </summary>
        internal bool CanAssignToPerson
        {
            get { return this.myCanAssignToPerson; }
            set
            {
                this.myCanAssignToPerson = value;
                this.NotifyPropertyChanged("CanAssignToPerson");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether can assign to Schluessel.
        /// </summary>
        internal bool CanAssignToSchluessel
        {
            get { return this.myCanAssignToSchluessel; }
            set
            {
                this.myCanAssignToSchluessel = value;
                this.NotifyPropertyChanged("CanAssignToSchluessel");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether can assign to property.
        /// </summary>
        internal bool CanAssignToProperty
        {
            get { return this.myCanAssignToProperty; }
            set
            {
                this.myCanAssignToProperty = value;
                this.NotifyPropertyChanged("CanAssignToProperty");
            }
        }

        /// <summary>
        /// Editiert einen Datensatz
        /// </summary>
        internal void Edit()
        {
            // Lists all objects sorted by Bezeichnung; the window runs the loader passed to
            // SetTask, and the selection is read from Rueckgabe once the modal ShowDialog returns.
            FrmListeObjekte fenster = new FrmListeObjekte
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyObjektTemplate"
            };
            fenster.SetTask(this.myBusinessData.GetTaskDatenAlleObjekte);
            fenster.SetSelectionMode(true);
            fenster.HelpMessage = this.laden.LokalisierterText("FrmRelationHelpMessageStandard");
            fenster.ShowDialog();

            // A null Rueckgabe means no selection came back, so no edit dialog is opened.
            if (fenster.Rueckgabe != null)
            {
                // Rueckgabe is loosely typed, so it is cast to IList and each element to
                // KeyObjekt; Cast throws InvalidCastException when it reaches an element of
                // another type.
                var resultlist = ((IList)fenster.Rueckgabe).Cast<KeyObjekt>();

                foreach (KeyObjekt objekt in resultlist)
                {
                    // Objects are edited one after another and the loop stops at the first false
                    // result, so a cancelled dialog or a failed save skips every later object.
                    // Example: with A, B and C selected and B's dialog cancelled, A is saved and C
                    // is never opened.
                    if (!this.DatensatzBearbeiten(objekt, false))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Löscht einen Datensatz
        /// </summary>
        internal void Loeschen()
        {
            // Confirmation question and caption come from this separate Laden instance, not from
            // the laden field.
            Laden lo = new Laden();
            FrmListeObjekte fenster = new FrmListeObjekte
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyObjektTemplate"
            };
            fenster.SetTask(this.myBusinessData.GetTaskDatenAlleObjekte);
            fenster.SetSelectionMode(true);
            fenster.HelpMessage = this.laden.LokalisierterText("FrmRelationHelpMessageStandard");
            fenster.ShowDialog();

            if (fenster.Rueckgabe != null)
            {
                var resultlist = ((IList)fenster.Rueckgabe).Cast<KeyObjekt>();

                foreach (KeyObjekt objekt in resultlist)
                {
                    // Asks once per object, with its Bezeichnung inserted into the localized
                    // question; Yes deletes, No moves on to the next object, Cancel ends the whole
                    // run.
                    var erg = Xceed.Wpf.Toolkit.MessageBox.Show(
                                                                string.Format(CultureInfo.CurrentCulture, lo.LokalisierterText("DatensatzLoeschenFrage"), objekt.Bezeichnung),
                                                                lo.LokalisierterText("DatenLoeschenCaption"),
                                                                System.Windows.MessageBoxButton.YesNoCancel,
                                                                System.Windows.MessageBoxImage.Question);

                    if (erg == System.Windows.MessageBoxResult.Yes)
                    {
                        // A failed delete is reported and ends the loop, so no history entry is
                        // written for a record that was not removed.
                        if (!BusinessObjekt.LoescheDatensatz(objekt))
                        {
                            MessageHelper.FehlerMeldungLog();

                            break;
                        }
                    }

                    // Reached with a history write only after a successful delete; the entry gets
                    // the deleted object, null as second argument and EintragstypLoeschung.
                    // Example: answering No, Yes, Cancel for A, B, C leaves A, deletes and logs B,
                    // and stops at C without touching it.
                    if (erg == System.Windows.MessageBoxResult.Yes && !BusinessObjekt.ErstelleDatensatzHistorie(objekt, null, KeyEintragstyp.EintragstypLoeschung))
                    {
                        MessageHelper.FehlerMeldungLog();
                        break;
                    }

                    // No has no branch of its own: it falls through all three checks and the loop
                    // continues with the next object.
                    if (erg == System.Windows.MessageBoxResult.Cancel)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Neuer Eintrag
        /// </summary>
        internal void Neu()
        {
            // The new object from BusinessObjekt.NeueObjekt goes through the same dialog, save and
            // history path as an edit, with neu = true selecting EintragstypNeuAnlage; the bool
            // result is discarded since there is no loop to stop.
            this.DatensatzBearbeiten(BusinessObjekt.NeueObjekt(), true);
        }

        /// <summary>
        /// Weist Personen einem Objekt zu.
        /// </summary>
        internal void PersonenZuordnen()
        {
            // First of two windows: choose the base object here, then tick the persons to assign
            // to it.
            FrmListeObjekte fensterBasis = new FrmListeObjekte
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyObjektTemplate"
            };
            fensterBasis.SetTask(this.myBusinessData.GetTaskDatenAlleObjekte);
            fensterBasis.SetSelectionMode(false);
            fensterBasis.HelpMessage = this.laden.LokalisierterText("FrmRelationHelpMessagePersonObjektZuordnung");
            fensterBasis.ShowDialog();

            // With no selection the method ends before the second window opens.
            if (fensterBasis.Rueckgabe == null)
            {
                return;
            }
            else
            {
                var resultlist = ((IList)fensterBasis.Rueckgabe).Cast<KeyObjekt>();

                // Only the first returned object becomes the base; further entries in Rueckgabe
                // are ignored.
                KeyObjekt basisobjekte = resultlist.FirstOrDefault();

                FrmListePersonChecked zuordnung = new FrmListePersonChecked
                {
                    SortField = "Adresse.Name1",
                    ItemTemplate = "KeyPersonCheckedTemplate"
                };
                // The second window loads the persons together with their current assignment to
                // the chosen object, and its help text names the object through Bezeichnung.
                zuordnung.SetTask(this.myBusinessData.GetTaskDatenAlleZuordnungenPersonenEinesObjekts(basisobjekte));
                zuordnung.HelpMessage = string.Format(CultureInfo.CurrentCulture, this.laden.LokalisierterText("FrmRelationHelpAssignPersonToObject"), basisobjekte.Bezeichnung);
                zuordnung.ShowDialog();

                if (zuordnung.Rueckgabe != null)
                {
                    var zresultlist = zuordnung.Rueckgabe;

                    IEnumerable<KeyPersonChecked> personen = ((IList)zresultlist).Cast<KeyPersonChecked>();

                    // Clearing the flag raises PropertyChanged before the assignment task starts,
                    // so bound controls see an assignment in progress until a reset sets it back.
                    this.CanAssignToPerson = false;

                    // A null task is treated as no work started: the else branch restores the flag
                    // at once and no error is reported.
                    Task<bool> resultT = this.funktionen.ListePersonenEinemObjektZuordnen(personen, basisobjekte);

                    if (resultT != null)
                    {
                        // The continuation is scheduled on the synchronization context current at
                        // this point; TaskScheduler.FromCurrentSynchronizationContext throws
                        // InvalidOperationException if there is none. Success needs no exception,
                        // no cancellation and a true result, and the && order reads t.Result only
                        // for a completed task, since reading it on a faulted or cancelled task
                        // would throw. Example: a faulted task yields false, so the flag is reset
                        // and an error message is logged.
                        resultT.ContinueWith(t => this.ResetCanAssignToPerson(t.Exception == null && !t.IsCanceled && t.Result), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    else
                    {
                        this.CanAssignToPerson = true;
                    }
                }
            }
        }

        /// <summary>
        /// Ordnet Schlüssel einem Objekt zu.
        /// </summary>
        internal void SchluesselZuordnen()
        {
            // Same two-window flow as PersonenZuordnen, with keys ticked for the chosen object.
            FrmListeObjekte fensterBasis = new FrmListeObjekte
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyObjektTemplate"
            };
            fensterBasis.SetTask(this.myBusinessData.GetTaskDatenAlleObjekte);
            fensterBasis.SetSelectionMode(false);
            fensterBasis.HelpMessage = this.laden.LokalisierterText("FrmRelationHelpMessagePersonObjektZuordnung");
            fensterBasis.ShowDialog();

            if (fensterBasis.Rueckgabe == null)
            {
                return;
            }
            else
            {
                var resultlist = ((IList)fensterBasis.Rueckgabe).Cast<KeyObjekt>();

                KeyObjekt basisobjekte = resultlist.FirstOrDefault();

                FrmListeSchluesselChecked zuordnung = new FrmListeSchluesselChecked
                {
                    SortField = "Bezeichnung",
                    ItemTemplate = "KeySchluesselCheckedTemplate"
                };
                zuordnung.SetTask(this.myBusinessData.GetTaskDatenAlleZuordnungenSchluesselEinesObjekts(basisobjekte));
                zuordnung.HelpMessage = string.Format(CultureInfo.CurrentCulture, this.laden.LokalisierterText("FrmRelationHelpAssignKeysToMasterKeySystem"), basisobjekte.Bezeichnung);
                zuordnung.ShowDialog();

                if (zuordnung.Rueckgabe != null)
                {
                    var zresultlist = zuordnung.Rueckgabe;

                    IEnumerable<KeySchluesselChecked> keys = ((IList)zresultlist).Cast<KeySchluesselChecked>();

                    // This assignment is tracked by CanAssignToMasterKeySystem, the same flag
                    // SchliessanlagenZuordnen uses.
                    this.CanAssignToMasterKeySystem = false;

                    Task<bool> resultT = this.funktionen.ListeSchluesselEinemObjektZuordnen(keys, basisobjekte);

                    if (resultT != null)
                    {
                        resultT.ContinueWith(t => this.ResetCanAssignToMasterKeySystem(t.Exception == null && !t.IsCanceled && t.Result), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    else
                    {
                        this.CanAssignToMasterKeySystem = true;
                    }
                }
            }
        }

        /// <summary>
        /// Ordnet Objekte einer Anlage zu.
        /// </summary>
        internal void AnlageZuordnen()
        {
            // The direction is reversed here: an Anlage is chosen first and objects are ticked for
            // it; WindowTitle is set only on this base window.
            FrmListeAnlagen fensterBasis = new FrmListeAnlagen
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyAnlageTemplate",
                WindowTitle = this.laden.LokalisierterText("ListeAnlagenAssign")
            };
            fensterBasis.SetTask(this.myBusinessData.GetTaskDatenAlleAnlagendaten);
            fensterBasis.SetSelectionMode(false);
            fensterBasis.HelpMessage = this.laden.LokalisierterText("FrmRelationHelpMessageAnlageObjektZuordnung");
            fensterBasis.ShowDialog();

            if (fensterBasis.Rueckgabe == null)
            {
                return;
            }
            else
            {
                var resultlist = ((IList)fensterBasis.Rueckgabe).Cast<KeyAnlage>();

                // Only the first returned Anlage is used as the base.
                KeyAnlage basisobjekte = resultlist.FirstOrDefault();

                FrmListeObjektChecked zuordnung = new FrmListeObjektChecked
                {
                    SortField = "Bezeichnung",
                    ItemTemplate = "KeyObjektCheckedTemplate"
                };
                zuordnung.SetTask(this.myBusinessData.GetTaskDatenAlleZuordnungenObjekteEinerAnlage(basisobjekte));
                zuordnung.HelpMessage = string.Format(CultureInfo.CurrentCulture, this.laden.LokalisierterText("FrmRelationHelpAssignPropertyToObject"), basisobjekte.Bezeichnung);
                zuordnung.ShowDialog();

                if (zuordnung.Rueckgabe != null)
                {
                    var zresultlist = zuordnung.Rueckgabe;

                    IEnumerable<KeyObjektChecked> objekte = ((IList)zresultlist).Cast<KeyObjektChecked>();

                    // Tracked by CanAssignToProperty and restored through
                    // ResetCanAssignToProperty.
                    this.CanAssignToProperty = false;

                    Task<bool> resultT = this.funktionen.ListeObjekteEinerAnlageZuordnen(objekte, basisobjekte);

                    if (resultT != null)
                    {
                        resultT.ContinueWith(t => this.ResetCanAssignToProperty(t.Exception == null && !t.IsCanceled && t.Result), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    else
                    {
                        this.CanAssignToProperty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Ordnet Schliessanlagen einem Objekt zu.
        /// </summary>
        internal void SchliessanlagenZuordnen()
        {
            // Base object first, then Schliessanlagen ticked for it, with the same flag handling
            // as the other assignment methods.
            FrmListeObjekte fensterBasis = new FrmListeObjekte
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyObjektTemplate"
            };
            fensterBasis.SetTask(this.myBusinessData.GetTaskDatenAlleObjekte);
            fensterBasis.SetSelectionMode(false);
            fensterBasis.HelpMessage = this.laden.LokalisierterText("FrmRelationHelpMessageSchliessanlageObjektZuordnung");
            fensterBasis.ShowDialog();

            if (fensterBasis.Rueckgabe == null)
            {
                return;
            }
            else
            {
                var resultlist = ((IList)fensterBasis.Rueckgabe).Cast<KeyObjekt>();

                KeyObjekt basisobjekte = resultlist.FirstOrDefault();

                FrmListeSchliessanlageChecked zuordnung = new FrmListeSchliessanlageChecked
                {
                    SortField = "Bezeichnung",
                    ItemTemplate = "KeySchliessanlageCheckedTemplate"
                };
                zuordnung.SetTask(this.myBusinessData.GetTaskDatenAlleZuordnungenSchliessanlagenEinesObjekts(basisobjekte));
                zuordnung.HelpMessage = string.Format(CultureInfo.CurrentCulture, this.laden.LokalisierterText("FrmRelationHelpAssignSchliessanlageToObject"), basisobjekte.Bezeichnung);
                zuordnung.ShowDialog();

                if (zuordnung.Rueckgabe != null)
                {
                    var zresultlist = zuordnung.Rueckgabe;

                    IEnumerable<KeySchliessanlageChecked> schliessanlagen = ((IList)zresultlist).Cast<KeySchliessanlageChecked>();

                    // Shares CanAssignToMasterKeySystem with SchluesselZuordnen, so whichever of
                    // the two running assignments completes first sets the flag back to true.
                    this.CanAssignToMasterKeySystem = false;

                    Task<bool> resultT = this.funktionen.ListeSchliessanlagenEinemObjektZuordnen(schliessanlagen, basisobjekte);

                    if (resultT != null)
                    {
                        resultT.ContinueWith(t => this.ResetCanAssignToMasterKeySystem(t.Exception == null && !t.IsCanceled && t.Result), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    else
                    {
                        this.CanAssignToMasterKeySystem = true;
                    }
                }
            }
        }

        /// <summary>
        /// Ordnet Schluesselkaesten einem Objekt zu.
        /// </summary>
        internal void SchluesselkastenZuordnen()
        {
            // Base object first, then key boxes ticked for it; CanAssignToKeyBox tracks the
            // running assignment.
            FrmListeObjekte fensterBasis = new FrmListeObjekte
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyObjektTemplate"
            };
            fensterBasis.SetTask(this.myBusinessData.GetTaskDatenAlleObjekte);
            fensterBasis.SetSelectionMode(false);
            fensterBasis.HelpMessage = this.laden.LokalisierterText("FrmRelationHelpMessageSchluesselkastenObjektZuordnung");
            fensterBasis.ShowDialog();

            if (fensterBasis.Rueckgabe == null)
            {
                return;
            }
            else
            {
                var resultlist = ((IList)fensterBasis.Rueckgabe).Cast<KeyObjekt>();

                KeyObjekt basisobjekte = resultlist.FirstOrDefault();

                FrmListeSchluesselkastenChecked zuordnung = new FrmListeSchluesselkastenChecked
                {
                    SortField = "Bezeichnung",
                    ItemTemplate = "KeySchluesselkastenCheckedTemplate"
                };

                zuordnung.SetTask(this.myBusinessData.GetTaskDatenAlleZuordnungenSchluesselkastenEinesObjekts(basisobjekte));
                zuordnung.HelpMessage = string.Format(CultureInfo.CurrentCulture, this.laden.LokalisierterText("FrmRelationHelpAssignSchluesselkastenToObject"), basisobjekte.Bezeichnung);
                zuordnung.ShowDialog();

                if (zuordnung.Rueckgabe != null)
                {
                    var zresultlist = zuordnung.Rueckgabe;

                    IEnumerable<KeySchluesselkastenChecked> schluesselkaesten = ((IList)zresultlist).Cast<KeySchluesselkastenChecked>();

                    this.CanAssignToKeyBox = false;

                    Task<bool> resultT = this.funktionen.ListeSchluesselkastenEinemObjektZuordnen(schluesselkaesten, basisobjekte);


                    // As in the other assignment methods, a null task restores the flag
                    // immediately without an error message.
                    if (resultT != null)
                    {
                        resultT.ContinueWith(t => this.ResetCanAssignToKeyBox(t.Exception == null && !t.IsCanceled && t.Result), TaskScheduler.FromCurrentSynchronizationContext());

                    }
                    else
                    {
                        this.CanAssignToKeyBox = true;
                    }
                }
            }
        }

        /// <summary>
        /// Ordnet Türen einem Objekt zu.
        /// </summary>
        internal void TuerenZuordnen()
        {
            // Base object first, then doors ticked for it; CanAssignToDoor tracks the running
            // assignment.
            FrmListeObjekte fensterBasis = new FrmListeObjekte
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyObjektTemplate"
            };
            fensterBasis.SetTask(this.myBusinessData.GetTaskDatenAlleObjekte);
            fensterBasis.SetSelectionMode(false);
            fensterBasis.HelpMessage = this.laden.LokalisierterText("FrmRelationHelpMessageTuerenObjektZuordnung");
            fensterBasis.ShowDialog();

            if (fensterBasis.Rueckgabe == null)
            {
                return;
            }
            else
            {
                var resultlist = ((IList)fensterBasis.Rueckgabe).Cast<KeyObjekt>();

                KeyObjekt basisobjekte = resultlist.FirstOrDefault();

                FrmListeTuerChecked zuordnung = new FrmListeTuerChecked
                {
                    SortField = "Bezeichnung",
                    ItemTemplate = "KeyTuerCheckedTemplate"
                };
                zuordnung.SetTask(this.myBusinessData.GetTaskDatenAlleZuordnungenTuerenEinesObjekts(basisobjekte));
                zuordnung.HelpMessage = string.Format(CultureInfo.CurrentCulture, this.laden.LokalisierterText("FrmRelationHelpAssignDoorsToObject"), basisobjekte.Bezeichnung);
                zuordnung.ShowDialog();

                if (zuordnung.Rueckgabe != null)
                {
                    var zresultlist = zuordnung.Rueckgabe;

                    IEnumerable<KeyTuerChecked> tueren = ((IList)zresultlist).Cast<KeyTuerChecked>();

                    this.CanAssignToDoor = false;

                    Task<bool> resultT = this.funktionen.ListeTuerenEinemObjektZuordnen(tueren, basisobjekte);

                    if (resultT != null)
                    {
                        resultT.ContinueWith(t => this.ResetCanAssignToDoor(t.Exception == null && !t.IsCanceled && t.Result), TaskScheduler.FromCurrentSynchronizationContext());

                    }
                    else
                    {
                        this.CanAssignToDoor = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the modal FrmObjekt for one object and persists its result. Returns false when the
        /// dialog leaves AusgabeObjekt null, when SchreibeDatensatz fails or when the history entry
        /// fails, the last two also logging an error message; true means both record and history
        /// were written. Edit uses the result to stop its loop.
        /// </summary>
        private bool DatensatzBearbeiten(KeyObjekt objekt, bool neu)
        {
            FrmObjekt objektbearbeiten = new FrmObjekt(objekt, neu);
            objektbearbeiten.ShowDialog();

            if (objektbearbeiten.AusgabeObjekt == null)
            {
                return false;
            }

            // The same false second argument is passed to SchreibeDatensatz for new and edited
            // records alike.
            if (!BusinessObjekt.SchreibeDatensatz(objektbearbeiten.AusgabeObjekt, false))
            {
                MessageHelper.FehlerMeldungLog();

                return false;
            }
            else
            {
                // The history type defaults to EintragstypVeraenderung and becomes
                // EintragstypNeuAnlage when neu is true.
                KeyEintragstyp typ = KeyEintragstyp.EintragstypVeraenderung;
                if (neu)
                {
                    typ = KeyEintragstyp.EintragstypNeuAnlage;
                }

                // The entry receives the object as passed in and the dialog's AusgabeObjekt; it is
                // written only after a successful save, so a failure here returns false with the
                // record already stored.
                if (!BusinessObjekt.ErstelleDatensatzHistorie(objekt, objektbearbeiten.AusgabeObjekt, typ))
                {
                    MessageHelper.FehlerMeldungLog();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the notify property changed.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        private void NotifyPropertyChanged(string info)
        {
            // The null-conditional call skips raising the event when no handler is attached.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// The reset can assign to Door.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        private void ResetCanAssignToDoor(bool result)
        {
            // The flag is restored before the result is checked, so it returns to true after
            // failure as well as success; only a false result logs an error message.
            this.CanAssignToDoor = true;

            if (!result)
            {
                MessageHelper.FehlerMeldungLog();
            }
        }

        /// <summary>
        /// The reset can assign to property.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        private void ResetCanAssignToProperty(bool result)
        {
            this.CanAssignToProperty = true;

            if (!result)
            {
                MessageHelper.FehlerMeldungLog();
            }
        }

        /// <summary>
        /// The reset can key box.
        /// </summary>
        /// <param name="result">
        /// The result.
        /// </param>
        private void ResetCanAssignToKeyBox(bool result)
        {
            this.CanAssignToKeyBox = true;

            if (!result)
            {
                MessageHelper.FehlerMeldungLog();
            }
        }

        /// <summary>
        /// Used by the continuations of both SchluesselZuordnen and SchliessanlagenZuordnen.
        /// </summary>
        private void ResetCanAssignToMasterKeySystem(bool result)
        {
            this.CanAssignToMasterKeySystem = true;

            if (!result)
            {
                MessageHelper.FehlerMeldungLog();
            }
        }

        /// <summary>
        /// Runs in PersonenZuordnen's continuation on the captured synchronization context.
        /// </summary>
        private void ResetCanAssignToPerson(bool result)
        {
            this.CanAssignToPerson = true;

            if (!result)
            {
                MessageHelper.FehlerMeldungLog();
            }
        }

        /// <summary>
        /// The routing event error fired.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The <see cref="KeyErrorEventArg"/> instance containing the event data.
        /// </param>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // LastError is static, so it holds the most recent error from any instance; it is set
            // before re-raising so handlers can already read it.
            LastError = e;
            // ErrorFired starts out as an empty delegate, so this call needs no null check even
            // when nothing has subscribed.
            this.ErrorFired(this, e);
        }
    }
}
