/*
 * Opens modal selection lists for stored documents and for key and cylinder loans and returns,
 * then acts on what the user picked: it downloads and shows chosen documents, or builds issue or
 * return documents from the chosen entries. Each list is given a data-loading method from
 * BusinessDaten and filled by the dialog itself. Each method creates its own business objects and
 * text resource, so no state is kept between calls except the static LastError. Errors raised by
 * the subscribed business objects pass through Daten_ErrorFired, which records them and re-raises
 * them to this class's subscribers.
 */
using System;
using System.Collections;
using System.Linq;

namespace Rennorex.Schluesselverwaltung.Gui
{
	public class FunktionenBelege
	{
		#region Events

		/// <summary>
		/// Subscribers receive errors forwarded from the business objects created inside each
		/// method.
		/// </summary>
		public event EventHandler<Entitaeten.KeyErrorEventArg> ErrorFired = delegate { };

		#endregion Events

		#region Methoden / Funktionen
		
		/// <summary>
		/// Lists all stored documents sorted by FileName with multiple selection enabled, then
		/// downloads and opens each selected document by its UploadId, one after another in
		/// selection order.
		/// </summary>
		internal void ZeigeListeBelege()
				{
					BusinessLayer.BusinessDaten daten = new BusinessLayer.BusinessDaten();
		daten.ErrorFired += Daten_ErrorFired;
		BusinessLayer.BusinessFunktionen funktionen = new BusinessLayer.BusinessFunktionen();
		// Both objects report to the same handler, so failures while loading the list and while
		// downloading reports both reach ErrorFired.
		funktionen.ErrorFired += Daten_ErrorFired;

		Windows.Forms.Dialogs.OwnTextResource laden = new Windows.Forms.Dialogs.OwnTextResource();

		Windows.Forms.Dialogs.FrmListeBelege frm = new Windows.Forms.Dialogs.FrmListeBelege
							    {
							SortField = "FileName",
							ItemTemplate = "KeyDocumentReadableTemplate",
							WindowTitle = laden.LokalisierterText("ListeBerichte")
							    };
		// The method is passed as a delegate rather than called, so the dialog decides when the
		// data is loaded.
		frm.SetTask(daten.GetTaskDatenAlleBelegDokumente);
		frm.SetSelectionMode(true);
		frm.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageSucheBeleg");

		//ein Rueckgabeobject fuer pruefungen entfernen oder hinzufuegen von Relationen
		frm.ShowDialog();
		// A null Rueckgabe skips the download loop; an empty list runs it zero times.
		if (frm.Rueckgabe != null)
				    {
					IList allSelected = frm.Rueckgabe;
			// Cast is lazy and throws InvalidCastException inside the loop if an entry is not a
			// KeyDocumentReadable.
			System.Collections.Generic.IEnumerable<Entitaeten.KeyDocumentReadable> selected = allSelected.Cast<Entitaeten.KeyDocumentReadable>();
			foreach (Entitaeten.KeyDocumentReadable document in selected)
					    {
						funktionen.DownloadAndViewReport(document.UploadId);
					    }
				    }
				}

		/// <summary>
		/// Lists all currently lent keys and builds one issue document from the selected loans,
		/// using the standard key-issue template and the PDF setting from DatenSingleton.
		/// </summary>
		internal void AusgabeBelegSchluessel()
				{
					BusinessLayer.BusinessDaten daten = new BusinessLayer.BusinessDaten();
		daten.ErrorFired += Daten_ErrorFired;

		Windows.Forms.Dialogs.FrmListeSchluesselEntleihe frm = new Windows.Forms.Dialogs.FrmListeSchluesselEntleihe
							    {
							SortField = "Bezeichnung",
							ItemTemplate = "KeySchluesselEntleiheTemplate"
							    };

		frm.SetTask(daten.GetTaskDatenAlleEntliehenenSchluessel);
		frm.SetSelectionMode(true);

		//ein Rueckgabeobject fuer Pruefungen entfernen oder hinzufuegen von Relationen
		Windows.Forms.Dialogs.OwnTextResource laden = new Windows.Forms.Dialogs.OwnTextResource();
		frm.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageBelegAusgabeSchluessel");
		frm.ShowDialog();

		// With no returned selection nothing is generated and no message is shown.
		if (frm.Rueckgabe == null)
				    {
					return;
				    }

		IList allSelected = frm.Rueckgabe;
		System.Collections.Generic.IEnumerable<Entitaeten.KeySchluesselEntleihe> selected = allSelected.Cast<Entitaeten.KeySchluesselEntleihe>();
		// This static call has no error subscription here, so its failure is seen only through the
		// returned flag.
		bool success = BusinessLayer.BusinessFunktionen.SchluesselAusgabeBelegErstellenFromCollection(selected, BusinessLayer.BusinessVoreinstellungen.GetStandardSchluesselAusgabeBeleg, DatenSingleton.UsePdfDocuments);
		if (!success)
				    {
					// A false result only triggers the logged error message; nothing is retried or
					// rolled back.
					MessageHelper.FehlerMeldungLog();
				    }
				}

		/// <summary>
		/// Same flow as AusgabeBelegSchluessel, but lists key returns and builds a return document
		/// with the standard key-return template.
		/// </summary>
		internal void RueckgabeBelegSchluessel()
				{
					BusinessLayer.BusinessDaten daten = new BusinessLayer.BusinessDaten();
		daten.ErrorFired += Daten_ErrorFired;

		Windows.Forms.Dialogs.FrmListeSchluesselRueckgaben frm = new Windows.Forms.Dialogs.FrmListeSchluesselRueckgaben
							    {
							SortField = "Bezeichnung",
							ItemTemplate = "KeySchluesselRueckgabeTemplate"
							    };

		frm.SetTask(daten.GetTaskDatenAlleSchluesselRueckgaben);
		frm.SetSelectionMode(true);

		//ein Rueckgabeobject fuer Pruefungen entfernen oder hinzufuegen von Relationen
		Windows.Forms.Dialogs.OwnTextResource laden = new Windows.Forms.Dialogs.OwnTextResource();
		frm.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageBelegRueckgabeSchluessel");
		frm.ShowDialog();

		if (frm.Rueckgabe == null)
				    {
					return;
				    }

		IList allSelected = frm.Rueckgabe;
		System.Collections.Generic.IEnumerable<Entitaeten.KeySchluesselRueckgabe> selected = allSelected.Cast<Entitaeten.KeySchluesselRueckgabe>();
		bool success = BusinessLayer.BusinessFunktionen.SchluesselRueckgabeBelegErstellenFromCollection(selected, BusinessLayer.BusinessVoreinstellungen.GetStandardSchluesselRueckgabeBeleg, DatenSingleton.UsePdfDocuments);
		if (!success)
				    {
					MessageHelper.FehlerMeldungLog();
				    }
				}

		/// <summary>
		/// Same flow for cylinder returns, building a return document with the standard
		/// cylinder-return template.
		/// </summary>
		internal void RueckgabeBelegZylinder()
				{
					BusinessLayer.BusinessDaten daten = new BusinessLayer.BusinessDaten();
		daten.ErrorFired += Daten_ErrorFired;

		Windows.Forms.Dialogs.FrmListeZylinderRueckgaben frm = new Windows.Forms.Dialogs.FrmListeZylinderRueckgaben
							    {
							SortField = "Bezeichnung",
							ItemTemplate = "KeyZylinderRueckgabeTemplate"
							    };

		frm.SetTask(daten.GetTaskDatenAlleZylinderRueckgaben);
		frm.SetSelectionMode(true);

		//ein Rueckgabeobject fuer Pruefungen entfernen oder hinzufuegen von Relationen
		Windows.Forms.Dialogs.OwnTextResource laden = new Windows.Forms.Dialogs.OwnTextResource();
		frm.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageBelegRueckgabeZylinder");
		frm.ShowDialog();

		if (frm.Rueckgabe == null)
				    {
					return;
				    }

		IList allSelected = frm.Rueckgabe;
		System.Collections.Generic.IEnumerable<Entitaeten.KeyZylinderRueckgabe> selected = allSelected.Cast<Entitaeten.KeyZylinderRueckgabe>();
		bool success = BusinessLayer.BusinessFunktionen.ZylinderRueckgabeBelegErstellenFromCollection(selected, BusinessLayer.BusinessVoreinstellungen.GetStandardZylinderRueckgabeBeleg, DatenSingleton.UsePdfDocuments);
		if (!success)
				    {
					MessageHelper.FehlerMeldungLog();
				    }
				}

		/// <summary>
		/// Same flow for lent cylinders, building an issue document with the standard
		/// cylinder-issue template.
		/// </summary>
		internal void AusgabeBelegZylinder()
				{
					BusinessLayer.BusinessDaten daten = new BusinessLayer.BusinessDaten();
		daten.ErrorFired += Daten_ErrorFired;

		Windows.Forms.Dialogs.FrmListeZylinderEntleihe frm = new Windows.Forms.Dialogs.FrmListeZylinderEntleihe
							    {
							SortField = "Bezeichnung",
							ItemTemplate = "KeyZylinderEntleiheTemplate"
							    };

		// Unlike the other lists, this one is filled by
		// GetTaskDatenEntleiheDatenAlleEntliehenenZylinder.
		frm.SetTask(daten.GetTaskDatenEntleiheDatenAlleEntliehenenZylinder);
		frm.SetSelectionMode(true);

		//ein Rueckgabeobject fuer Pruefungen entfernen oder hinzufuegen von Relationen
		Windows.Forms.Dialogs.OwnTextResource laden = new Windows.Forms.Dialogs.OwnTextResource();
		frm.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageBelegAusgabeZylinder");
		frm.ShowDialog();

		if (frm.Rueckgabe == null)
				    {
					return;
				    }

		IList allSelected = frm.Rueckgabe;
		System.Collections.Generic.IEnumerable<Entitaeten.KeyZylinderEntleihe> selected = allSelected.Cast<Entitaeten.KeyZylinderEntleihe>();
		bool success = BusinessLayer.BusinessFunktionen.ZylinderAusgabeBelegErstellenFromCollection(selected, BusinessLayer.BusinessVoreinstellungen.GetStandardZylinderAusgabeBeleg, DatenSingleton.UsePdfDocuments);
		if (!success)
				    {
					MessageHelper.FehlerMeldungLog();
				    }
				}

		#endregion Methoden / Funktionen

		#region Private Methods

		/// <summary>
		/// Re-raises with this instance as sender, so subscribers see the FunktionenBelege object
		/// rather than the business object that failed.
		/// </summary>
		private void Daten_ErrorFired(object sender, Entitaeten.KeyErrorEventArg e)
				{
			LastError = e;
			// ErrorFired starts with an empty handler, so an error raised while nobody subscribes
			// is kept in LastError only.
			ErrorFired(this, e);
		}

		#endregion Private Methods

		#region Properties

		/// <summary>
		/// Static, so it is shared by all instances and overwritten by every error from any of
		/// them; it holds a placeholder with code 0 until the first error arrives.
		/// </summary>
		public static Entitaeten.KeyErrorEventArg LastError = new Entitaeten.KeyErrorEventArg(0, String.Empty);

		#endregion Properties

		#region Delegates

		public delegate void ErrorEventHandler(object sender, Entitaeten.KeyErrorEventArg error);

		#endregion Delegates
	}
}
