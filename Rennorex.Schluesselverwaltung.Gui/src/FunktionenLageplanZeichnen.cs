/*
 * Runs the site-plan editor's menu actions: adding entities as shapes, choosing a background file,
 * opening a plan and saving. Most actions follow one path. A fresh BusinessDaten is created and
 * its errors are forwarded. A list dialog gets a sort field, item template, loading method,
 * selection mode and localized help text, and is shown. The returned selection is then cast to the
 * entity type and handed to the shared DatenSingleton.EditorZeichnung. The dialog must be fully
 * configured before ShowDialog, and Rueckgabe is read only after it returns. Errors from every
 * instance end up in the static LastError.
 */
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;
using System.IO;

using SkiaSharp;

using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;

namespace Rennorex.Schluesselverwaltung.Gui
{
	internal class FunktionenLageplanZeichnen
	{
		public FunktionenLageplanZeichnen()
		{
		}

		/// <summary>
		/// Static, so it is shared by all instances and holds whichever error any instance's
		/// BusinessDaten reported most recently, until the next one overwrites it.
		/// </summary>
		public static KeyErrorEventArg LastError = new( 0, string.Empty);
		public delegate void ErrorEventHandler(object? sender, KeyErrorEventArg error);
		/// <summary>
		/// Re-raises errors from the short-lived BusinessDaten objects created inside each action,
		/// with this object as sender instead of the BusinessDaten.
		/// </summary>
		public event EventHandler<KeyErrorEventArg>? ErrorFired;

		/// <summary>
		/// Lets the user pick Anlagen and adds each one to the open drawing via AddPolygon; the
		/// insert actions pass true to SetSelectionMode, while the open and background actions pass
		/// false.
		/// </summary>
		internal void AnlageHinzufuegen()
		{
			BusinessDaten Daten = new BusinessDaten();
			// Subscribing before SetTask means errors raised while the dialog runs the loading
			// method reach LastError and ErrorFired; the BusinessDaten is local, so the
			// subscription lives only as long as this call's objects.
			Daten.ErrorFired += Daten_ErrorFired;

			OwnTextResource resourceManager = new();

			FrmListeAnlagen Dialog = new()
			{
				SortField = "Bezeichnung",
				ItemTemplate = "KeyAnlageTemplate",
				WindowTitle = resourceManager.LokalisierterText("ListeAddAnlagen")
			};

			// A method group is passed, not data, so the dialog decides when the fetch runs.
			Dialog.SetTask(Daten.GetTaskDatenAlleAnlagendaten);
			Dialog.SetSelectionMode(true);
			Dialog.HelpMessage = resourceManager.LokalisierterText("FrmRelationHelpMessageInsertPropertiesLageplan");

			// ShowDialog returns only after the dialog closes, which is why Rueckgabe can be read
			// directly afterwards.
			Dialog.ShowDialog();

			// A null result adds nothing; an empty list just makes the loop run zero times.
			if (Dialog.Rueckgabe != null)
			{
				IList AnlagenListe = Dialog.Rueckgabe;
				// Cast is lazy: an element that is not a KeyAnlage throws InvalidCastException
				// only when the foreach reaches it, after earlier items were already added.
				IEnumerable<KeyAnlage> AnlagenListeShadow = AnlagenListe.Cast<KeyAnlage>();

				foreach (KeyAnlage Anlage in AnlagenListeShadow)
				{
					// Checked per item, so with no editor present the whole selection is silently
					// dropped instead of throwing.
					if (DatenSingleton.EditorZeichnung != null)
					{
						DatenSingleton.EditorZeichnung.AddPolygon(Anlage);
					}
				}
			}
		}
		/// <summary>
		/// Replaces the background of the plan currently being edited with a file picked from the
		/// stored files.
		/// </summary>
		internal void BackgroundHinzufuegen()
		{ 
			BusinessDaten Daten = new BusinessDaten();
			Daten.ErrorFired += Daten_ErrorFired;

			OwnTextResource resourceManager = new();

			FrmListeDateien Dialog = new()
			{
				SortField = "FileName",
				ItemTemplate = "KeyDateiTemplate",
				WindowTitle = resourceManager.LokalisierterText("ListeDateiAlsHintergrund")
			};

			Dialog.SetTask(Daten.GetTaskDatenAlleDateien);
			Dialog.SetSelectionMode(false);
			Dialog.HelpMessage = resourceManager.LokalisierterText("FrmRelationHelpMessageDeleteFiles");

			Dialog.ShowDialog();

			if (Dialog.Rueckgabe != null)
			{
				IList DateiList = Dialog.Rueckgabe;
				IEnumerable<KeyFileInfo> DateiListShadow = DateiList.Cast<KeyFileInfo>();
				// Only the first selected entry is used, even if the list holds more.
				KeyFileInfo Datei = DateiListShadow.FirstOrDefault();
				// The plan stores the file's FileId, not its FileName, as Dateiname.
				DatenSingleton.EditorZeichnung.Current.Dateiname = Datei.FileId;
				// Reloads the same Current plan object so the editor picks up the changed
				// Dateiname.
				DatenSingleton.EditorZeichnung.LadeLageplan(DatenSingleton.EditorZeichnung.Current);
			}
		}
		/// <summary>
		/// Inserts other site plans as shapes into the open drawing; uses the same dialog type and
		/// loading method as Oeffnen but with SetSelectionMode(true) and insert-specific title and
		/// help text.
		/// </summary>
		internal void LageplanHinzufuegen()
		{
			BusinessDaten Daten = new BusinessDaten();
			Daten.ErrorFired += Daten_ErrorFired;

			OwnTextResource resourceManager = new();

			FrmListeLageplan Dialog = new() { 
				SortField = "Bezeichnung",
				ItemTemplate = "KeyLageplanTemplate",
				WindowTitle = resourceManager.LokalisierterText("ListeLageplanAdd") 
			};
			
			Dialog.SetTask(Daten.GetTaskDatenAlleLageplaene);
			Dialog.SetSelectionMode(true);
			Dialog.HelpMessage = resourceManager.LokalisierterText("FrmRelationHelpMessageInsertFloorplanLageplan");

			Dialog.ShowDialog();

			if (Dialog.Rueckgabe != null)
			{
				IList LageplanListe = Dialog.Rueckgabe;
				IEnumerable<KeyLageplan> LageplanListeShadow = LageplanListe.Cast<KeyLageplan>();

				foreach (KeyLageplan Lageplan in LageplanListeShadow)
				{
					if (DatenSingleton.EditorZeichnung != null)
					{
						DatenSingleton.EditorZeichnung.AddPolygon(Lageplan);
					}
				}
			}
		}
		/// <summary>
		/// Same insert flow for Liegenschaften; each selected item becomes one AddPolygon call, in
		/// the order the dialog returns them.
		/// </summary>
		internal void LiegenschaftHinzufuegen()
		{
			BusinessDaten Daten = new BusinessDaten();
			Daten.ErrorFired += Daten_ErrorFired;

			OwnTextResource resourceManager = new();

			FrmListeLiegenschaften Dialog = new() { 
				SortField = "Bezeichnung", 
				ItemTemplate = "KeyLiegenschaftTemplate", 
				WindowTitle = resourceManager.LokalisierterText("ListeLiegenschaftAdd") };
			
			Dialog.SetTask(Daten.GetTaskDatenAlleLiegenschaften);
			Dialog.SetSelectionMode(true);
			Dialog.HelpMessage = resourceManager.LokalisierterText("FrmRelationHelpMessageInsertRealEstateLageplan");

			Dialog.ShowDialog();

			if (Dialog.Rueckgabe != null)
			{
				IList LiegenschaftListe = Dialog.Rueckgabe;
				IEnumerable<KeyLiegenschaft> LiegenschaftListeShadow = LiegenschaftListe.Cast<KeyLiegenschaft>();

				foreach (KeyLiegenschaft Liegenschaft in LiegenschaftListeShadow)
				{
					if (DatenSingleton.EditorZeichnung != null)
					{
						DatenSingleton.EditorZeichnung.AddPolygon(Liegenschaft);
					}
				}
			}
		}
		/// <summary>
		/// Same insert flow for Objekte; no WindowTitle is assigned, so the dialog keeps its own
		/// default title.
		/// </summary>
		internal void ObjektHinzufuegen()
		{
			BusinessDaten Daten = new BusinessDaten();
			Daten.ErrorFired += Daten_ErrorFired;

			FrmListeObjekte Dialog = new() {
				SortField = "Bezeichnung",
				ItemTemplate = "KeyObjektTemplate" };

			Dialog.SetTask(Daten.GetTaskDatenAlleObjekte);
			Dialog.SetSelectionMode(true);
			OwnTextResource resourceManager = new();
			Dialog.HelpMessage = resourceManager.LokalisierterText("FrmRelationHelpMessageInsertObjectLageplan");

			Dialog.ShowDialog();

			if (Dialog.Rueckgabe != null)
			{
				IList listObjekte = Dialog.Rueckgabe;
				IEnumerable<KeyObjekt> objekte = listObjekte.Cast<KeyObjekt>();

				foreach (KeyObjekt objekt in objekte)
				{
					if (DatenSingleton.EditorZeichnung != null)
					{
						DatenSingleton.EditorZeichnung.AddPolygon(objekt);
					}
				}
			}
		}
		/// <summary>
		/// Picks stored site plans and passes each returned one to LadeLageplan in list order, with
		/// SetSelectionMode(false) as in BackgroundHinzufuegen.
		/// </summary>
		internal void Oeffnen()
		{
			BusinessDaten Daten = new BusinessDaten();
			Daten.ErrorFired += Daten_ErrorFired;

			OwnTextResource resourceManager = new();

			FrmListeLageplan Dialog = new()
			{
				SortField = "Bezeichnung",
				ItemTemplate = "KeyLageplanTemplate",
				WindowTitle = resourceManager.LokalisierterText("ListeLageplanEdit")
			};
			
			Dialog.SetTask(Daten.GetTaskDatenAlleLageplaene);
			Dialog.SetSelectionMode(false);
			Dialog.HelpMessage = resourceManager.LokalisierterText("FrmRelationHelpMessageStandard");

			Dialog.ShowDialog();

			if (Dialog.Rueckgabe != null)
			{
				IList LageplanListe = Dialog.Rueckgabe;
				IEnumerable<KeyLageplan> LageplanListeShadow = LageplanListe.Cast<KeyLageplan>();

				foreach (KeyLageplan Lageplan in LageplanListeShadow)
				{
					if (DatenSingleton.EditorZeichnung != null)
					{
						DatenSingleton.EditorZeichnung.LadeLageplan(Lageplan);
					}
				}
			}
		}
		/// <summary>
		/// Same insert flow for Schliessanlagen, again without a WindowTitle.
		/// </summary>
		internal void SchliessanlageHinzufuegen()
		{
			BusinessDaten Daten = new BusinessDaten();
			Daten.ErrorFired += Daten_ErrorFired;

			FrmListeSchliessanlagen Dialog = new() {
				SortField = "Bezeichnung",
				ItemTemplate = "KeySchliessanlageTemplate" };

			Dialog.SetTask(Daten.GetTaskDatenAlleSchliessanlagen);
			Dialog.SetSelectionMode(true);
			OwnTextResource resourceManager = new();
			Dialog.HelpMessage = resourceManager.LokalisierterText("FrmRelationHelpMessageInsertMasterKeyLageplan");

			Dialog.ShowDialog();

			if (Dialog.Rueckgabe != null)
			{
				IList listSchliessanlagen = Dialog.Rueckgabe;
				IEnumerable<KeySchliessanlage> schliessanlagen = listSchliessanlagen.Cast<KeySchliessanlage>();

				foreach (KeySchliessanlage schliessanlage in schliessanlagen)
				{
					if (DatenSingleton.EditorZeichnung != null)
					{
						DatenSingleton.EditorZeichnung.AddPolygon(schliessanlage);
					}
				}
			}
		}
		/// <summary>
		/// Same insert flow for Schluesselgruppen; the help text is the only localized string set.
		/// </summary>
		internal void SchluesselgruppeHinzufuegen()
		{
			BusinessDaten Daten = new BusinessDaten();
			Daten.ErrorFired += Daten_ErrorFired;

			FrmListeSchluesselgruppen Dialog = new() {
				SortField = "Bezeichnung",
				ItemTemplate = "KeySchluesselgruppeTemplate" };

			Dialog.SetTask(Daten.GetTaskDatenAlleSchluesselgruppen);
			Dialog.SetSelectionMode(true);
			OwnTextResource resourceManager = new();
			Dialog.HelpMessage = resourceManager.LokalisierterText("FrmRelationHelpMessageInsertKeyGroupLageplan");

			Dialog.ShowDialog();

			if (Dialog.Rueckgabe != null)
			{
				IList listSchluesselgruppen = Dialog.Rueckgabe;
				IEnumerable<KeySchluesselgruppe> schluesselgruppen = listSchluesselgruppen.Cast<KeySchluesselgruppe>();

				foreach (KeySchluesselgruppe schluesselgruppe in schluesselgruppen)
				{
					if (DatenSingleton.EditorZeichnung != null)
					{
						DatenSingleton.EditorZeichnung.AddPolygon(schluesselgruppe);
					}
				}
			}
		}
		/// <summary>
		/// Same insert flow for individual Schluessel.
		/// </summary>
		internal void SchluesselHinzufuegen()
		{
			BusinessDaten Daten = new BusinessDaten();
			Daten.ErrorFired += Daten_ErrorFired;

			FrmListeSchluessel Dialog = new() {
				SortField = "Bezeichnung",
				ItemTemplate = "KeySchluesselTemplate"
			};

			Dialog.SetTask(Daten.GetTaskDatenAlleSchluessel);
			Dialog.SetSelectionMode(true);
			OwnTextResource resourceManager = new();
			Dialog.HelpMessage = resourceManager.LokalisierterText("FrmRelationHelpMessageInsertKeyLageplan");
			
			Dialog.ShowDialog();

			if (Dialog.Rueckgabe != null)
			{
				IList listSchluessel = Dialog.Rueckgabe;
				IEnumerable<KeySchluessel> schluessel = listSchluessel.Cast<KeySchluessel>();

				foreach (KeySchluessel schl in schluessel)
				{
					if (DatenSingleton.EditorZeichnung != null)
					{
						DatenSingleton.EditorZeichnung.AddPolygon(schl);
					}
				}
			}
		}
		/// <summary>
		/// Same insert flow for Schluesselkasten.
		/// </summary>
		internal void SchluesselkastenHinzufuegen()
		{
			BusinessDaten Daten = new BusinessDaten();
			Daten.ErrorFired += Daten_ErrorFired;

			FrmListeSchluesselkasten Dialog = new() { 
				SortField = "Bezeichnung", 
				ItemTemplate = "KeySchluesselkastenTemplate" };
			
			Dialog.SetTask(Daten.GetTaskDatenAlleSchluesselkasten);
			Dialog.SetSelectionMode(true);
			OwnTextResource resourceManager = new();
			Dialog.HelpMessage = resourceManager.LokalisierterText("FrmRelationHelpMessageInsertKeyBoxLageplan");

			Dialog.ShowDialog();

			if (Dialog.Rueckgabe != null)
			{
				IList listSchluesselKasten = Dialog.Rueckgabe;
				IEnumerable<KeySchluesselkasten> schluesselkasten = listSchluesselKasten.Cast<KeySchluesselkasten>();

				foreach (KeySchluesselkasten schluelkasten in schluesselkasten)
				{
					if (DatenSingleton.EditorZeichnung != null)
					{
						DatenSingleton.EditorZeichnung.AddPolygon(schluelkasten);
					}
				}
			}
		}
		/// <summary>
		/// Creates no BusinessDaten, so a failed save does not pass through ErrorFired or
		/// LastError; a false result from the editor's Speichern instead triggers
		/// MessageHelper.FehlerMeldungLog.
		/// </summary>
		internal void Speichern()
		{
			if(!DatenSingleton.EditorZeichnung.Speichern())
            {
				MessageHelper.FehlerMeldungLog();
            }
		}
		/// <summary>
		/// Same insert flow for Tueren.
		/// </summary>
		internal void TuerHinzufuegen()
		{
			BusinessDaten Daten = new BusinessDaten();
			Daten.ErrorFired += Daten_ErrorFired;

			FrmListeTueren Dialog = new() { 
				SortField = "Bezeichnung", 
				ItemTemplate = "KeyTuerTemplate" };

			Dialog.SetTask(Daten.GetTaskDatenAlleTueren);
			Dialog.SetSelectionMode(true);
			OwnTextResource resourceManager = new();
			Dialog.HelpMessage = resourceManager.LokalisierterText("FrmRelationHelpMessageInsertDoorLageplan");

			Dialog.ShowDialog();

			if (Dialog.Rueckgabe != null)
			{
				IList listTueren = Dialog.Rueckgabe;
				IEnumerable<KeyTuer> tueren = listTueren.Cast<KeyTuer>();

				foreach (KeyTuer tuer in tueren)
				{
					if (DatenSingleton.EditorZeichnung != null)
					{
						DatenSingleton.EditorZeichnung.AddPolygon(tuer);
					}
				}
			}
		}
		/// <summary>
		/// Same insert flow for Zylinder, the last of the entity types the editor can add.
		/// </summary>
		internal void ZylinderHinzufuegen()
		{
			BusinessDaten Daten = new BusinessDaten();
			Daten.ErrorFired += Daten_ErrorFired;

			FrmListeZylinder Dialog = new() { 
				SortField = "Bezeichnung", 
				ItemTemplate = "KeyZylinderTemplate" };

			Dialog.SetTask(Daten.GetTaskDatenAlleZylinder);
			Dialog.SetSelectionMode(true);
			OwnTextResource resourceManager = new();
			Dialog.HelpMessage = resourceManager.LokalisierterText("FrmRelationHelpMessageInsertCylinderLageplan");

			Dialog.ShowDialog();

			if (Dialog.Rueckgabe != null)
			{
				IList listZylinder = Dialog.Rueckgabe;
				IEnumerable<KeyZylinder> zylinder = listZylinder.Cast<KeyZylinder>();

				foreach (KeyZylinder zyl in zylinder)
				{
					if (DatenSingleton.EditorZeichnung != null)
					{
						DatenSingleton.EditorZeichnung.AddPolygon(zyl);
					}
				}
			}
		}

		/// <summary>
		/// Shared handler for every BusinessDaten created by the actions above.
		/// </summary>
		private void Daten_ErrorFired(object? sender, KeyErrorEventArg e)
		{
			// LastError is set before subscribers run, so a handler that reads LastError sees this
			// same error; with no subscribers the null-conditional Invoke does nothing and only
			// LastError changes.
			LastError = e;
			ErrorFired?.Invoke(this, e);
		}
	}
}
