/*
 * Lets the user pick one record in a list dialog and then shows an overview graph for it, with one
 * action per kind of graph. Each action loads the dialog's list through a new BusinessDaten, takes
 * the first returned item and clears its own Can flag. It then starts the matching graph task on
 * the shared BusinessUebersicht. A continuation on the calling thread's synchronization context
 * sets the flag back to true and either logs an error or hands the graph to BasicLayout and
 * publishes its localized title through UpdateHub. Errors from the data layer are kept in the
 * static LastError and passed on through ErrorFired.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using static Rennorex.Schluesselverwaltung.Gui.DatenSingleton;

namespace Rennorex.Schluesselverwaltung.Gui
{
	/// <summary>
	/// Each Can flag raises PropertyChanged with a name written as a string literal, so renaming a
	/// property also means changing its literal, or listeners stop getting updates for it.
	/// </summary>
	internal class FunktionenUebersicht : INotifyPropertyChanged
	{
		#region Consts

		#endregion

		#region Construtors

		/// <summary>
		/// All flags start true, so every overview action is enabled at first. They are written to
		/// the fields rather than the properties, so no PropertyChanged is raised while the object
		/// is being built.
		/// </summary>
		internal FunktionenUebersicht()
		{
			// Used only by the Reset methods, which turn a graph's Title into a localized
			// subtitle. The actions build their own OwnTextResource for dialog texts.
			meineResourcen = new OwnTextResource();
			// A single instance serves every action, so several graph tasks for different actions
			// can run on it at the same time.
			uebersicht = new BusinessUebersicht();
			myCanUebersichtSchluesselSchluesselkasten = true;
			myCanUebersichtAnlagenLiegenschaft = true;
			myCanUebersichtObjekteAnlage = true;
			myCanUebersichtPersonenObjekt = true;
			myCanUebersichtSchliessanlagenObjekt = true;
			myCanUebersichtSchluesselkastenObjekt = true;
			myCanUebersichtSchluesselSchliessanlage = true;
			myCanUebersichtSchluesselSchluesselkasten = true;
			myCanUebersichtSchluesselZylinder = true;
			myCanUebersichtTuerenObjekt = true;
			myCanUebersichtZylinderSchliessanlage = true;
			myCanUebersichtZylinderTuer = true;
		}

		#endregion

		#region Delegates

		#endregion

		#region Events

		/// <summary>
		/// Starting with an empty delegate lets Daten_ErrorFired call Invoke directly without a
		/// null check, even when no one has subscribed.
		/// </summary>
		public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

		/// <summary>
		/// May be null while nothing is bound, which is why NotifyPropertyChanged uses the
		/// null-conditional call.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Enums

		#endregion

		#region Overrides

		#endregion

		#region Operators

		#endregion

		#region Properties

		/// <summary>
		/// Is false from the moment a graph task starts until its Reset method runs on the UI
		/// context. The setter raises PropertyChanged on every assignment, even when the value does
		/// not change.
		/// </summary>
		public bool CanUebersichtAnlagenLiegenschaft
		{
			get => myCanUebersichtAnlagenLiegenschaft;
			set
			{
				myCanUebersichtAnlagenLiegenschaft = value;
				NotifyPropertyChanged("CanUebersichtAnlagenLiegenschaft");
			}
		}

		public bool CanUebersichtObjekteAnlage
		{
			get => myCanUebersichtObjekteAnlage;
			set
			{
				myCanUebersichtObjekteAnlage = value;
				NotifyPropertyChanged("CanUebersichtObjekteAnlage");
			}
		}

		public bool CanUebersichtPersonenObjekt
		{
			get => myCanUebersichtPersonenObjekt;
			set
			{
				myCanUebersichtPersonenObjekt = value;
				NotifyPropertyChanged("CanUebersichtPersonenObjekt");
			}
		}

		public bool CanUebersichtSchliessanlagenObjekt
		{
			get => myCanUebersichtSchliessanlagenObjekt;
			set
			{
				myCanUebersichtSchliessanlagenObjekt = value;
				NotifyPropertyChanged("CanUebersichtSchliessanlagenObjekt");
			}
		}

		public bool CanUebersichtSchluesselkastenObjekt
		{
			get => myCanUebersichtSchluesselkastenObjekt;
			set
			{
				myCanUebersichtSchluesselkastenObjekt = value;
				NotifyPropertyChanged("CanUebersichtSchluesselkastenObjekt");
			}
		}

		public bool CanUebersichtSchluesselSchliessanlage
		{
			get => myCanUebersichtSchluesselSchliessanlage;
			set
			{
				myCanUebersichtSchluesselSchliessanlage = value;
				NotifyPropertyChanged("CanUebersichtSchluesselSchliessanlage");
			}
		}

		public bool CanUebersichtTuerenObjekt
		{
			get => myCanUebersichtTuerenObjekt;
			set
			{
				myCanUebersichtTuerenObjekt = value;
				NotifyPropertyChanged("CanUebersichtTuerenObjekt");
			}
		}

		public bool CanUebersichtZylinderSchliessanlage
		{
			get => myCanUebersichtZylinderSchliessanlage;
			set
			{
				myCanUebersichtZylinderSchliessanlage = value;
				NotifyPropertyChanged("CanUebersichtZylinderSchliessanlage");
			}
		}

		public bool CanUebersichtZylinderTuer
		{
			get => myCanUebersichtZylinderTuer;
			set
			{
				myCanUebersichtZylinderTuer = value;
				NotifyPropertyChanged("CanUebersichtZylinderTuer");
			}
		}

		/// <summary>
		/// Works exactly like the public flags; it is only reachable from inside this assembly.
		/// </summary>
		internal bool CanUebersichtSchluesselSchluesselkasten
		{
			get => myCanUebersichtSchluesselSchluesselkasten;
			set
			{
				myCanUebersichtSchluesselSchluesselkasten = value;
				NotifyPropertyChanged("CanUebersichtSchluesselSchluesselkasten");
			}
		}

		internal bool CanUebersichtSchluesselZylinder
		{
			get => myCanUebersichtSchluesselZylinder;
			set
			{
				myCanUebersichtSchluesselZylinder = value;
				NotifyPropertyChanged("CanUebersichtSchluesselZylinder");
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Static, so it is shared by all instances. It holds the most recent error from any of
		/// them and is overwritten by each new error. Until the first error arrives, it holds the
		/// value set here.
		/// </summary>
		public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);
		#endregion

		#region Fields
		/// <summary>Betrifft die lokalisierten Texte</summary>
		private OwnTextResource meineResourcen;

		/// <summary>Lokaler Zugriff auf die Eigenschaft CanUebersichtAnlagenLiegenschaft</summary>
		private bool myCanUebersichtAnlagenLiegenschaft;
		/// <summary>Lokaler Zugriff auf die Eigenschaft CanUebersichtObjekteAnlage</summary>
		private bool myCanUebersichtObjekteAnlage;
		/// <summary>Lokaler Zugriff auf die Eigenschaft CanUebersichtPersonenObjekt</summary>
		private bool myCanUebersichtPersonenObjekt;
		/// <summary>Lokaler Zugriff auf die Eigenschaft CanUebersichtSchliessanlagenObjekt</summary>
		private bool myCanUebersichtSchliessanlagenObjekt;

		/// <summary>Lokaler Zugriff auf die Eigenschaft CanUebersichtSchluesselkastenObjekt</summary>
		private bool myCanUebersichtSchluesselkastenObjekt;
		/// <summary>Lokaler Zugriff auf die Eigenschaft CanUebersichtSchluesselSchliessanlage</summary>
		private bool myCanUebersichtSchluesselSchliessanlage;
		/// <summary>Lokaler Zugriff auf die Eigenschaft CanUebersichtSchluesselSchluesselkasten</summary>
		private bool myCanUebersichtSchluesselSchluesselkasten;
		/// <summary>Lokaler Zugriff auf die Eigenschaft CanUebersichtSchluesselZylinder</summary>
		private bool myCanUebersichtSchluesselZylinder;
		/// <summary>Lokaler Zugriff auf die Eigenschaft CanUebersichtTuerenObjekt</summary>
		private bool myCanUebersichtTuerenObjekt;
		/// <summary>Lokaler Zugriff auf die Eigenschaft CanUebersichtZylinderSchliessanlage</summary>
		private bool myCanUebersichtZylinderSchliessanlage;
		/// <summary>Lokaler Zugriff auf die Eigenschaft CanUebersichtZylinderTuer</summary>
		private bool myCanUebersichtZylinderTuer;
		
		/// <summary>Businesslayer, welches für die Graphdarstellungen verantwortlich ist</summary>
		private BusinessUebersicht uebersicht;
		#endregion

		#region Delegate Methoden

		/// <summary>
		/// Shows the property list, then starts the plant graph for the chosen property. Control
		/// returns to the caller right after the task is started; the graph appears later through
		/// ResetUebersichtAnlagenLiegenschaft.
		/// </summary>
		internal void UebersichtAnlagenLiegenschaft()
		{
			var daten = new BusinessDaten();
			// The handler is attached to a fresh BusinessDaten on each call, so errors raised
			// while loading the list reach LastError and ErrorFired.
			daten.ErrorFired += Daten_ErrorFired;
			var resourcen = new OwnTextResource();
			var frm = new FrmListeLiegenschaften()
			{
				SortField = "Bezeichnung",
				ItemTemplate = "KeyLiegenschaftTemplate",
				WindowTitle = resourcen.LokalisierterText("ListeLiegenschaftBericht")
			};
			// The dialog gets the loading method as a delegate and calls it itself, so the data is
			// fetched by the dialog rather than here.
			frm.SetTask(daten.GetTaskDatenAlleLiegenschaften);
			frm.SetSelectionMode(false);
			frm.HelpMessage = resourcen.LokalisierterText("FrmRelationHelpMessageStandard");
			// Modal: the code below runs only after the dialog has closed, so Rueckgabe holds its
			// final value.
			frm.ShowDialog();
			// When Rueckgabe is null, the flag stays unchanged and no graph task is started.
			if (frm.Rueckgabe != null)
			{
				IList rueckgabe = frm.Rueckgabe;
				// Cast throws InvalidCastException once enumeration reaches an item that is not a
				// KeyLiegenschaft. FirstOrDefault enumerates only up to the first item, so only
				// that item is checked. An empty list gives null, and null is what reaches the
				// graph method.
				var rueckreferenz = rueckgabe.Cast<KeyLiegenschaft>();
				var liegenschaft = rueckreferenz.FirstOrDefault();
				// Cleared before the task starts, so bound controls can disable this action while
				// the graph is being built.
				CanUebersichtAnlagenLiegenschaft = false;

				Task<UebersichtTask> uebersichtFehler = uebersicht.GraphAnlagenLiegenschaft(liegenschaft);
				// FromCurrentSynchronizationContext ties the continuation to the thread that
				// called this method, so Reset can safely change bound properties and the layout.
				// If the calling thread has no synchronization context, this throws
				// InvalidOperationException.
				uebersichtFehler?.ContinueWith(t => ResetUebersichtAnlagenLiegenschaft(t.Result), TaskScheduler.FromCurrentSynchronizationContext());
				// A null task means no continuation was attached, so the flag must be restored
				// here or the action would stay disabled.
				if (uebersichtFehler == null)
				{
					CanUebersichtAnlagenLiegenschaft = true;
				}
			}
		}

		/// <summary>
		/// Follows the same path as UebersichtAnlagenLiegenschaft, but the list holds plants and
		/// the graph shows the objects of the chosen plant. It is one of the two actions whose
		/// dialog gets a localized window title.
		/// </summary>
		internal void UebersichtObjekteAnlage()
		{
			var daten = new BusinessDaten();
			daten.ErrorFired += Daten_ErrorFired;
			var resourcen = new OwnTextResource();
			var frm = new FrmListeAnlagen()
			{
				SortField = "Bezeichnung",
				ItemTemplate = "KeyAnlageTemplate",
				WindowTitle = resourcen.LokalisierterText("ListeAnlagenBericht")
			};
			frm.SetTask(daten.GetTaskDatenAlleAnlagendaten);
			frm.SetSelectionMode(false);
			frm.HelpMessage = resourcen.LokalisierterText("FrmRelationHelpMessageStandard");
			frm.ShowDialog();
			if (frm.Rueckgabe != null)
			{
				IList rueckgabe = frm.Rueckgabe;
				// Items must be KeyAnlage; only the first one is used, and null is passed on for
				// an empty list.
				var rueckreferenz = rueckgabe.Cast<KeyAnlage>();
				var anlage = rueckreferenz.FirstOrDefault();
				CanUebersichtObjekteAnlage = false;

				// When the task finishes, ResetUebersichtObjekteAnlage runs on the captured
				// context. If no task is returned, the flag is restored at once below.
				Task<UebersichtTask> uebersichtFehler = uebersicht.GraphObjekteAnlage(anlage);
				uebersichtFehler?.ContinueWith(t => ResetUebersichtObjekteAnlage(t.Result), TaskScheduler.FromCurrentSynchronizationContext());
				if (uebersichtFehler == null)
				{
					CanUebersichtObjekteAnlage = true;
				}
			}
		}

		/// <summary>
		/// Picks an object and builds the persons graph for it. From here on, the dialogs are not
		/// given a WindowTitle, so they show whatever the form sets by default.
		/// </summary>
		internal void UebersichtPersonenObjekt()
		{
			var daten = new BusinessDaten();
			daten.ErrorFired += Daten_ErrorFired;
			var frm = new FrmListeObjekte()
			{
				SortField = "Bezeichnung",
				ItemTemplate = "KeyObjektTemplate"
			};
			frm.SetTask(daten.GetTaskDatenAlleObjekte);
			frm.SetSelectionMode(false);
			// The text resource is created after SetTask here; that order has no effect, because
			// it is only read for HelpMessage.
			var resourcen = new OwnTextResource();
			frm.HelpMessage = resourcen.LokalisierterText("FrmRelationHelpMessageStandard");
			frm.ShowDialog();
			if (frm.Rueckgabe != null)
			{
				IList rueckgabe = frm.Rueckgabe;
				var rueckreferenz = rueckgabe.Cast<KeyObjekt>();
				var objekt = rueckreferenz.FirstOrDefault();
				CanUebersichtPersonenObjekt = false;

				// Same contract as the other actions: a returned task is finished by
				// ResetUebersichtPersonenObjekt on the captured context, and a null task
				// re-enables the action right away.
				Task<UebersichtTask> uebersichtFehler = uebersicht.GraphPersonenObjekt(objekt);
				uebersichtFehler?.ContinueWith(t => ResetUebersichtPersonenObjekt(t.Result), TaskScheduler.FromCurrentSynchronizationContext());
				if (uebersichtFehler == null)
				{
					CanUebersichtPersonenObjekt = true;
				}
			}
		}

		/// <summary>
		/// Uses the same object list and loader as UebersichtPersonenObjekt; only the graph method
		/// and the flag differ.
		/// </summary>
		internal void UebersichtSchliessanlagenObjekt()
		{
			var daten = new BusinessDaten();
			daten.ErrorFired += Daten_ErrorFired;
			var frm = new FrmListeObjekte()
			{
				SortField = "Bezeichnung",
				ItemTemplate = "KeyObjektTemplate"
			};
			frm.SetTask(daten.GetTaskDatenAlleObjekte);
			frm.SetSelectionMode(false);
			var resourcen = new OwnTextResource();
			frm.HelpMessage = resourcen.LokalisierterText("FrmRelationHelpMessageStandard");
			frm.ShowDialog();
			if (frm.Rueckgabe != null)
			{
				IList rueckgabe = frm.Rueckgabe;
				var rueckreferenz = rueckgabe.Cast<KeyObjekt>();
				var objekt = rueckreferenz.FirstOrDefault();
				CanUebersichtSchliessanlagenObjekt = false;

				// Graph of the locking systems for the chosen object. Its completion clears the
				// wait state through ResetUebersichtSchliessanlagenObjekt.
				Task<UebersichtTask> uebersichtFehler = uebersicht.GraphSchliessanlagenObjekt(objekt);
				uebersichtFehler?.ContinueWith(t => ResetUebersichtSchliessanlagenObjekt(t.Result), TaskScheduler.FromCurrentSynchronizationContext());
				if (uebersichtFehler == null)
				{
					CanUebersichtSchliessanlagenObjekt = true;
				}
			}
		}

		/// <summary>
		/// The third action on the object list, this time building the key cabinet graph for the
		/// chosen object.
		/// </summary>
		internal void UebersichtSchluesselkastenObjekt()
		{
			var daten = new BusinessDaten();
			daten.ErrorFired += Daten_ErrorFired;
			var frm = new FrmListeObjekte()
			{
				SortField = "Bezeichnung",
				ItemTemplate = "KeyObjektTemplate"
			};
			frm.SetTask(daten.GetTaskDatenAlleObjekte);
			frm.SetSelectionMode(false);
			var resourcen = new OwnTextResource();
			frm.HelpMessage = resourcen.LokalisierterText("FrmRelationHelpMessageStandard");
			frm.ShowDialog();
			if (frm.Rueckgabe != null)
			{
				IList rueckgabe = frm.Rueckgabe;
				var rueckreferenz = rueckgabe.Cast<KeyObjekt>();
				var objekt = rueckreferenz.FirstOrDefault();
				CanUebersichtSchluesselkastenObjekt = false;

				// ResetUebersichtSchluesselkastenObjekt re-enables this action once the task ends,
				// whether or not it succeeded.
				Task<UebersichtTask> uebersichtFehler = uebersicht.GraphSchluesselkastenObjekt(objekt);
				uebersichtFehler?.ContinueWith(t => ResetUebersichtSchluesselkastenObjekt(t.Result), TaskScheduler.FromCurrentSynchronizationContext());
				if (uebersichtFehler == null)
				{
					CanUebersichtSchluesselkastenObjekt = true;
				}
			}
		}

		/// <summary>
		/// Lists locking systems and builds the key graph for the first one chosen.
		/// UebersichtZylinderSchliessanlage uses the same dialog setup.
		/// </summary>
		internal void UebersichtSchluesselSchliessanlage()
		{
			var daten = new BusinessDaten();
			daten.ErrorFired += Daten_ErrorFired;
			var frm = new FrmListeSchliessanlagen()
			{
				SortField = "Bezeichnung",
				ItemTemplate = "KeySchliessanlageTemplate"
			};
			frm.SetTask(daten.GetTaskDatenAlleSchliessanlagen);
			frm.SetSelectionMode(false);
			var resourcen = new OwnTextResource();
			frm.HelpMessage = resourcen.LokalisierterText("FrmRelationHelpMessageStandard");
			frm.ShowDialog();
			if (frm.Rueckgabe != null)
			{
				IList rueckgabe = frm.Rueckgabe;
				var rueckreferenz = rueckgabe.Cast<KeySchliessanlage>();
				var schliessanlage = rueckreferenz.FirstOrDefault();
				CanUebersichtSchluesselSchliessanlage = false;

				// When the task completes, ResetUebersichtSchluesselSchliessanlage shows the graph
				// or logs the failure.
				Task<UebersichtTask> uebersichtFehler = uebersicht.GraphSchluesselSchliessanlage(schliessanlage);
				uebersichtFehler?.ContinueWith(t => ResetUebersichtSchluesselSchliessanlage(t.Result), TaskScheduler.FromCurrentSynchronizationContext());
				if (uebersichtFehler == null)
				{
					CanUebersichtSchluesselSchliessanlage = true;
				}
			}
		}

		/// <summary>
		/// Lists key cabinets and builds the graph of the keys held in the chosen cabinet.
		/// </summary>
		internal void UebersichtSchluesselSchluesselkasten()
		{
			var daten = new BusinessDaten();
			daten.ErrorFired += Daten_ErrorFired;
			var frm = new FrmListeSchluesselkasten()
			{
				SortField = "Bezeichnung",
				ItemTemplate = "KeySchluesselkastenTemplate"
			};
			frm.SetTask(daten.GetTaskDatenAlleSchluesselkasten);
			frm.SetSelectionMode(false);
			var resourcen = new OwnTextResource();
			frm.HelpMessage = resourcen.LokalisierterText("FrmRelationHelpMessageStandard");
			frm.ShowDialog();
			if (frm.Rueckgabe != null)
			{
				IList rueckgabe = frm.Rueckgabe;
				// Every item up to the first is cast to KeySchluesselkasten; an empty list sends
				// null on to the graph method.
				var rueckreferenz = rueckgabe.Cast<KeySchluesselkasten>();
				var schluesselkasten = rueckreferenz.FirstOrDefault();
				CanUebersichtSchluesselSchluesselkasten = false;

				// Finished by ResetUebersichtSchluesselSchluesselkasten, which drives the internal
				// CanUebersichtSchluesselSchluesselkasten flag.
				Task<UebersichtTask> uebersichtFehler = uebersicht.GraphSchluesselSchluesselkasten(schluesselkasten);
				uebersichtFehler?.ContinueWith(t => ResetUebersichtSchluesselSchluesselkasten(t.Result), TaskScheduler.FromCurrentSynchronizationContext());
				if (uebersichtFehler == null)
				{
					CanUebersichtSchluesselSchluesselkasten = true;
				}
			}
		}

		/// <summary>
		/// Lists cylinders and builds the key graph for the chosen cylinder.
		/// </summary>
		internal void UebersichtSchluesselZylinder()
		{
			var daten = new BusinessDaten();
			daten.ErrorFired += Daten_ErrorFired;
			var frm = new FrmListeZylinder()
			{
				SortField = "Bezeichnung",
				ItemTemplate = "KeyZylinderTemplate"
			};
			frm.SetTask(daten.GetTaskDatenAlleZylinder);
			frm.SetSelectionMode(false);
			var resourcen = new OwnTextResource();
			frm.HelpMessage = resourcen.LokalisierterText("FrmRelationHelpMessageStandard");
			frm.ShowDialog();
			if (frm.Rueckgabe != null)
			{
				IList rueckgabe = frm.Rueckgabe;
				var rueckreferenz = rueckgabe.Cast<KeyZylinder>();
				var zylinder = rueckreferenz.FirstOrDefault();
				CanUebersichtSchluesselZylinder = false;

				// Finished by ResetUebersichtSchluesselZylinder on the captured context.
				Task<UebersichtTask> uebersichtFehler = uebersicht.GraphSchluesselZylinder(zylinder);
				uebersichtFehler?.ContinueWith(t => ResetUebersichtSchluesselZylinder(t.Result), TaskScheduler.FromCurrentSynchronizationContext());
				if (uebersichtFehler == null)
				{
					CanUebersichtSchluesselZylinder = true;
				}
			}
		}

		/// <summary>
		/// The fourth action on the object list, building the door graph for the chosen object.
		/// </summary>
		internal void UebersichtTuerenObjekt()
		{
			var daten = new BusinessDaten();
			daten.ErrorFired += Daten_ErrorFired;
			var frm = new FrmListeObjekte()
			{
				SortField = "Bezeichnung",
				ItemTemplate = "KeyObjektTemplate"
			};
			frm.SetTask(daten.GetTaskDatenAlleObjekte);
			frm.SetSelectionMode(false);
			var resourcen = new OwnTextResource();
			frm.HelpMessage = resourcen.LokalisierterText("FrmRelationHelpMessageStandard");
			frm.ShowDialog();
			if (frm.Rueckgabe != null)
			{
				IList rueckgabe = frm.Rueckgabe;
				var rueckreferenz = rueckgabe.Cast<KeyObjekt>();
				var objekt = rueckreferenz.FirstOrDefault();
				CanUebersichtTuerenObjekt = false;

				// ResetUebersichtTuerenObjekt restores the flag and shows the graph when the task
				// finishes.
				Task<UebersichtTask> uebersichtFehler = uebersicht.GraphTuerenObjekt(objekt);
				uebersichtFehler?.ContinueWith(t => ResetUebersichtTuerenObjekt(t.Result), TaskScheduler.FromCurrentSynchronizationContext());
				if (uebersichtFehler == null)
				{
					CanUebersichtTuerenObjekt = true;
				}
			}
		}

		/// <summary>
		/// Uses the same locking system list as UebersichtSchluesselSchliessanlage, but starts the
		/// cylinder graph instead of the key graph.
		/// </summary>
		internal void UebersichtZylinderSchliessanlage()
		{
			var daten = new BusinessDaten();
			daten.ErrorFired += Daten_ErrorFired;
			var frm = new FrmListeSchliessanlagen()
			{
				SortField = "Bezeichnung",
				ItemTemplate = "KeySchliessanlageTemplate"
			};
			frm.SetTask(daten.GetTaskDatenAlleSchliessanlagen);
			frm.SetSelectionMode(false);
			var resourcen = new OwnTextResource();
			frm.HelpMessage = resourcen.LokalisierterText("FrmRelationHelpMessageStandard");
			frm.ShowDialog();
			if (frm.Rueckgabe != null)
			{
				IList rueckgabe = frm.Rueckgabe;
				var rueckreferenz = rueckgabe.Cast<KeySchliessanlage>();
				var schliessanlage = rueckreferenz.FirstOrDefault();
				CanUebersichtZylinderSchliessanlage = false;

				// Each action has its own flag, so this task can run while the key graph for a
				// locking system is still running.
				Task<UebersichtTask> uebersichtFehler = uebersicht.GraphZylinderSchliessanlage(schliessanlage);
				uebersichtFehler?.ContinueWith(t => ResetUebersichtZylinderSchliessanlage(t.Result), TaskScheduler.FromCurrentSynchronizationContext());
				if (uebersichtFehler == null)
				{
					CanUebersichtZylinderSchliessanlage = true;
				}
			}
		}

		/// <summary>
		/// Lists doors and builds the cylinder graph for the chosen door.
		/// </summary>
		internal void UebersichtZylinderTuer()
		{
			var daten = new BusinessDaten();
			daten.ErrorFired += Daten_ErrorFired;
			var frm = new FrmListeTueren()
			{
				SortField = "Bezeichnung",
				ItemTemplate = "KeyTuerTemplate"
			};
			frm.SetTask(daten.GetTaskDatenAlleTueren);
			frm.SetSelectionMode(false);
			var resourcen = new OwnTextResource();
			frm.HelpMessage = resourcen.LokalisierterText("FrmRelationHelpMessageStandard");
			frm.ShowDialog();
			if (frm.Rueckgabe != null)
			{
				IList rueckgabe = frm.Rueckgabe;
				// Items must be KeyTuer; only the first is used.
				var rueckreferenz = rueckgabe.Cast<KeyTuer>();
				var tuer = rueckreferenz.FirstOrDefault();
				CanUebersichtZylinderTuer = false;

				// Finished by ResetUebersichtZylinderTuer on the captured context.
				Task<UebersichtTask> uebersichtFehler = uebersicht.GraphZylinderTuer(tuer);
				uebersichtFehler?.ContinueWith(t => ResetUebersichtZylinderTuer(t.Result), TaskScheduler.FromCurrentSynchronizationContext());
				if (uebersichtFehler == null)
				{
					CanUebersichtZylinderTuer = true;
				}
			}
		}

		#endregion

		#region Interface implementations

		/// <summary>
		/// Raises nothing when no handler is attached. The sender is this instance and the argument
		/// carries the given property name unchanged.
		/// </summary>
		private void NotifyPropertyChanged(string info)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
		}
		#endregion

		#region helper
		public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

		/// <summary> Reset UebersichtAnlagenLiegenschaft</summary>
		/// <param name="result">haben wir ein Ergebnis und falls ja, welches?</param>
		private void ResetUebersichtAnlagenLiegenschaft(UebersichtTask result)
		{
			// Set back to true before the result is checked, so the action is enabled again
			// whether the graph succeeded or failed.
			CanUebersichtAnlagenLiegenschaft = true;
			// Result false means the graph could not be built; the error is then only logged, and
			// the shown graph and title stay as they were.
			if (!result.Result)
			{
				MessageHelper.FehlerMeldungLog();
			}
			else
			{
				// Hier wird der eine Graph aufbereitet
				BasicLayout.SetGraph(result.OwnGraph as BusinessLayer.Graph.BusinessGraph);
				// On success OwnGraph must be a BusinessGraph: the "as" cast otherwise yields
				// null, SetGraph receives null, and reading Title throws NullReferenceException.
				var untertitel = (result.OwnGraph as BusinessLayer.Graph.BusinessGraph).Title;
				// Title is used as a resource key, not as display text; its localized value is
				// published as a change message so subscribers can update the subtitle after the
				// new graph has been set.
				UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Change, meineResourcen.LokalisierterText(untertitel))));
			}
		}

		/// <summary> Reset UebersichtObjekteAnlage</summary>
		/// <param name="result">haben wir ein Ergebnis und falls ja, welches?</param>
		private void ResetUebersichtObjekteAnlage(UebersichtTask result)
		{
			// Re-enables the plant objects action first, then shows the result.
			CanUebersichtObjekteAnlage = true;
			if (!result.Result)
			{
				MessageHelper.FehlerMeldungLog();
			}
			else
			{
				// Hier wird der eine Graph aufbereitet
				BasicLayout.SetGraph(result.OwnGraph as BusinessLayer.Graph.BusinessGraph);
				// Same rule: the graph must be a BusinessGraph, and its Title is looked up in the
				// text resources before being published.
				var untertitel = (result.OwnGraph as BusinessLayer.Graph.BusinessGraph).Title;
				UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Change, meineResourcen.LokalisierterText(untertitel))));
			}
		}

		/// <summary> Reset UebersichtPersonenObjekt</summary>
		/// <param name="result">haben wir ein Ergebnis und falls ja, welches?</param>
		private void ResetUebersichtPersonenObjekt(UebersichtTask result)
		{
			// Re-enables the persons action before handling the result.
			CanUebersichtPersonenObjekt = true;
			if (!result.Result)
			{
				MessageHelper.FehlerMeldungLog();
			}
			else
			{
				// Hier wird der eine Graph aufbereitet
				BasicLayout.SetGraph(result.OwnGraph as BusinessLayer.Graph.BusinessGraph);
				// The subtitle is only published after SetGraph, so subscribers see the new title
				// once the layout already has the new graph.
				var untertitel = (result.OwnGraph as BusinessLayer.Graph.BusinessGraph).Title;
				UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Change, meineResourcen.LokalisierterText(untertitel))));
			}
		}

		/// <summary> Reset UebersichtSchliessanlagenObjekt</summary>
		/// <param name="result">haben wir ein Ergebnis und falls ja, welches?</param>
		private void ResetUebersichtSchliessanlagenObjekt(UebersichtTask result)
		{
			// Re-enables the locking systems per object action before handling the result.
			CanUebersichtSchliessanlagenObjekt = true;
			if (!result.Result)
			{
				MessageHelper.FehlerMeldungLog();
			}
			else
			{
				// Hier wird der eine Graph aufbereitet
				BasicLayout.SetGraph(result.OwnGraph as BusinessLayer.Graph.BusinessGraph);
				// Title is localized through the instance's own meineResourcen, which the
				// constructor created.
				var untertitel = (result.OwnGraph as BusinessLayer.Graph.BusinessGraph).Title;
				UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Change, meineResourcen.LokalisierterText(untertitel))));
			}
		}

		/// <summary> Reset UebersichtSchluesselkastenObjekt</summary>
		/// <param name="result">haben wir ein Ergebnis und falls ja, welches?</param>
		private void ResetUebersichtSchluesselkastenObjekt(UebersichtTask result)
		{
			// Re-enables the key cabinets per object action before handling the result.
			CanUebersichtSchluesselkastenObjekt = true;
			if (!result.Result)
			{
				MessageHelper.FehlerMeldungLog();
			}
			else
			{
				// Hier wird der eine Graph aufbereitet
				BasicLayout.SetGraph(result.OwnGraph as BusinessLayer.Graph.BusinessGraph);
				// A non-BusinessGraph result makes this line throw, and no subtitle is published
				// then.
				var untertitel = (result.OwnGraph as BusinessLayer.Graph.BusinessGraph).Title;
				UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Change, meineResourcen.LokalisierterText(untertitel))));
			}
		}

		/// <summary> Reset UebersichtSchluesselSchliessanlage</summary>
		/// <param name="result">haben wir ein Ergebnis und falls ja, welches?</param>
		private void ResetUebersichtSchluesselSchliessanlage(UebersichtTask result)
		{
			// Re-enables the keys per locking system action before handling the result.
			CanUebersichtSchluesselSchliessanlage = true;
			if (!result.Result)
			{
				MessageHelper.FehlerMeldungLog();
			}
			else
			{
				// Hier wird der eine Graph aufbereitet
				BasicLayout.SetGraph(result.OwnGraph as BusinessLayer.Graph.BusinessGraph);
				// The published message carries the localized Title of the graph that was just
				// set.
				var untertitel = (result.OwnGraph as BusinessLayer.Graph.BusinessGraph).Title;
				UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Change, meineResourcen.LokalisierterText(untertitel))));
			}
		}

		/// <summary> Reset UebersichtSchluesselSchluesselkasten</summary>
		/// <param name="result">haben wir ein Ergebnis und falls ja, welches?</param>
		private void ResetUebersichtSchluesselSchluesselkasten(UebersichtTask result)
		{
			// Sets the internal flag back before handling the result.
			CanUebersichtSchluesselSchluesselkasten = true;
			if (!result.Result)
			{
				MessageHelper.FehlerMeldungLog();
			}
			else
			{
				// Hier wird der eine Graph aufbereitet
				BasicLayout.SetGraph(result.OwnGraph as BusinessLayer.Graph.BusinessGraph);
				// Same title lookup and publish as in the other Reset methods.
				var untertitel = (result.OwnGraph as BusinessLayer.Graph.BusinessGraph).Title;
				UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Change, meineResourcen.LokalisierterText(untertitel))));
			}
		}

		/// <summary> Reset UebersichtSchluesselZylinder</summary>
		/// <param name="result">haben wir ein Ergebnis und falls ja, welches?</param>
		private void ResetUebersichtSchluesselZylinder(UebersichtTask result)
		{
			// Sets the internal keys per cylinder flag back before handling the result.
			CanUebersichtSchluesselZylinder = true;
			if (!result.Result)
			{
				MessageHelper.FehlerMeldungLog();
			}
			else
			{
				// Hier wird der eine Graph aufbereitet
				BasicLayout.SetGraph(result.OwnGraph as BusinessLayer.Graph.BusinessGraph);
				// The graph's Title must be a key known to the text resources; LokalisierterText
				// resolves it.
				var untertitel = (result.OwnGraph as BusinessLayer.Graph.BusinessGraph).Title;
				UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Change, meineResourcen.LokalisierterText(untertitel))));
			}
		}

		/// <summary> Reset UebersichtTuerenObjekt</summary>
		/// <param name="result">haben wir ein Ergebnis und falls ja, welches?</param>
		private void ResetUebersichtTuerenObjekt(UebersichtTask result)
		{
			// Re-enables the doors per object action before handling the result.
			CanUebersichtTuerenObjekt = true;
			if (!result.Result)
			{
				MessageHelper.FehlerMeldungLog();
			}
			else
			{
				// Hier wird der eine Graph aufbereitet
				BasicLayout.SetGraph(result.OwnGraph as BusinessLayer.Graph.BusinessGraph);
				// The subtitle comes from the graph that was just passed to BasicLayout.
				var untertitel = (result.OwnGraph as BusinessLayer.Graph.BusinessGraph).Title;
				UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Change, meineResourcen.LokalisierterText(untertitel))));
			}
		}

		/// <summary> Reset UebersichtZylinderSchliessanlage</summary>
		/// <param name="result">haben wir ein Ergebnis und falls ja, welches?</param>
		private void ResetUebersichtZylinderSchliessanlage(UebersichtTask result)
		{
			// Re-enables the cylinders per locking system action before handling the result.
			CanUebersichtZylinderSchliessanlage = true;
			if (!result.Result)
			{
				MessageHelper.FehlerMeldungLog();
			}
			else
			{
				// Hier wird der eine Graph aufbereitet
				BasicLayout.SetGraph(result.OwnGraph as BusinessLayer.Graph.BusinessGraph);
				// As in every Reset method, Title is read only when Result is true.
				var untertitel = (result.OwnGraph as BusinessLayer.Graph.BusinessGraph).Title;
				UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Change, meineResourcen.LokalisierterText(untertitel))));
			}
		}

		/// <summary> Reset UebersichtZylinderTuer</summary>
		/// <param name="result">haben wir ein Ergebnis und falls ja, welches?</param>
		private void ResetUebersichtZylinderTuer(UebersichtTask result)
		{
			// Re-enables the cylinders per door action before handling the result.
			CanUebersichtZylinderTuer = true;
			if (!result.Result)
			{
				MessageHelper.FehlerMeldungLog();
			}
			else
			{
				// Hier wird der eine Graph aufbereitet
				BasicLayout.SetGraph(result.OwnGraph as BusinessLayer.Graph.BusinessGraph);
				// The new subtitle is published after the graph has been handed to the layout.
				var untertitel = (result.OwnGraph as BusinessLayer.Graph.BusinessGraph).Title;
				UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage(1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.Change, meineResourcen.LokalisierterText(untertitel))));
			}
		}

		/// <summary> DatenFired</summary>
		/// <param name="sender">Absender</param>
		/// <param name="e">Message als KeyErrorEventArg</param>
		private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
		{
			// Stored before the event is raised, so handlers that read the static LastError
			// already see this error. The sender passed on is this instance, not the BusinessDaten
			// that raised the error.
			LastError = e;
			ErrorFired.Invoke(this, e);
		}
		#endregion
	}
}
