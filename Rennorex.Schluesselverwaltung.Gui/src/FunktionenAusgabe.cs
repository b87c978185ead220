/*
 * Turns report requests from the user interface into calls on one shared BusinessAusgaben
 * instance. Each call gets a target spreadsheet path, a localized title, and the viewer and PDF
 * flags read from DatenSingleton. Most report methods follow one of three shapes: whole-table
 * reports that only ask GetXlsxFilename for a path, id-based reports that load one record first,
 * and picker reports that show a list dialog filled by a fresh BusinessDaten task and write one
 * report per returned row. The ListView, Journal and Historie variants instead pass along a
 * collection or an entity name handed in by the caller. GetXlsxFilename chooses between a
 * generated temp-folder name and a save dialog, and an empty result makes the calling method stop.
 * Errors travel two ways: ErrorFired relays business-layer error events with this object as
 * sender, while XlsxError publishes an update message on the shared hub and then raises OnError.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    ///     FunktionenAusgabe
    /// </summary>
    public class FunktionenAusgabe
    {
        ///<summary>
        /// Delegate für Fehlerereignisse
        ///</summary>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        /// <summary>
        /// This event is only raised from EinFehler, and therefore only through XlsxError, which
        /// hears the locking plan's errors (BusinessAusgaben.OnError). Other business-layer errors
        /// arrive on ErrorFired instead.
        /// </summary>
        public event EventHandler<FehlerEventArgs> OnError;
        /// <summary>
        /// Letzter Fehler
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);
        /// <summary>
        /// Textressourcen
        /// </summary>
        private OwnTextResource laden;
        /// <summary>
        /// Ausgaben
        /// </summary>
        private  BusinessAusgaben ausgaben;

        /// <summary>
        /// Handles ErrorFired from the BusinessAusgaben created in the constructor and from each
        /// BusinessDaten that a picker method creates. It forwards the event args unchanged but
        /// replaces the original sender with this object, so a subscriber sees one source whichever
        /// business object reported the problem.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // No null check is needed because the event field below starts with an empty delegate.
            // With no outside subscriber, this call runs only that empty delegate and does
            // nothing.
            ErrorFired(this,  e);
        }

        /// <summary>
        /// The empty anonymous delegate keeps the invocation list non-null from construction on.
        /// Code outside the class can only add or remove its own handlers, so it can never take
        /// this one out.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        ///     Initialisierung
        /// </summary>
        public FunktionenAusgabe()
        {
            // Shared by the report methods that do not declare their own local laden. Several
            // methods create a local OwnTextResource that hides this field for the rest of their
            // body.
            laden=new OwnTextResource();
            // One BusinessAusgaben serves every report call on this instance. Because the error
            // subscriptions below are attached to it once, every report method reports errors
            // through the same two handlers without subscribing again.
            ausgaben = new BusinessAusgaben();
            // The BusinessAusgaben must be created before these subscriptions, so the order of the
            // lines above matters. Business-layer errors are then relayed through Daten_ErrorFired
            // to this object's ErrorFired.
            ausgaben.ErrorFired += Daten_ErrorFired;
            // The second error channel. Its FehlerEventArgs go through XlsxError, which publishes
            // to the update hub before raising this object's OnError.
            ausgaben.OnError += XlsxError;
        }

        /// <summary>
        ///     Alle entliehenen Schlüssel auflisten
        /// </summary>
        public void XlsxBerichtAlleSchluesselEntleihen()
        {
            // Whole-table report: no record has to be chosen, so asking for the output path is the
            // only step before the business call. The UsePdfDocuments flag decides how
            // GetXlsxFilename produces the path, while UsePdfReports is passed separately to the
            // business call below.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            // An empty name means the user cancelled the save dialog in GetXlsxFilename. Nothing
            // is written in that case, and no error is raised.
            if (string.IsNullOrEmpty(filename)) return;
            // The title is the localized text used as is, with no placeholder filled in. The
            // viewer flag and the PDF flag come straight from DatenSingleton at the moment of the
            // call, so changing those settings affects the next report.
            ausgaben.XlsxAlleEntliehenenSchluesselAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAlleSchluesselEntleihen"), false,
                DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Welche Zylinder hat eine Person entliehen
        /// </summary>
        public void XlsxBerichtZylinderEntleihenvonPerson()
        {
            // A new BusinessDaten is created for each call only to load the picker's list.
            // Subscribing it to Daten_ErrorFired makes loading failures appear on this object's
            // ErrorFired, like report failures do.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            // This local OwnTextResource hides the field of the same name, so every localized text
            // in this method, including the report title, comes from this new instance.
            OwnTextResource laden = new OwnTextResource();
            // The list is sorted by AnredeName, the same property that is later put into the
            // report title. That way the name the user picks is the one that appears in the
            // heading.
            FrmListePersonen zeigen = new FrmListePersonen
            {
                SortField = "AnredeName",
                ItemTemplate = "KeyPersonTemplate",
                WindowTitle = laden.LokalisierterText("ListePersonenBerichtZylinder")
            };
            // The method group is handed to the form rather than called here, so the people list
            // is loaded by the form. Because of the subscription above, any ErrorFired raised by
            // zugriff during that load reaches this object's ErrorFired.
            zeigen.SetTask(zugriff.GetTaskDatenAllePersonen);
            zeigen.SetSelectionMode(true);
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageListeZylinder");
            // The code reads Rueckgabe as soon as ShowDialog returns. So the selection must be
            // filled in by the time the dialog closes.
            zeigen.ShowDialog();
            // A null Rueckgabe ends the method without any report. A non-null but empty list also
            // produces nothing, because the loop below never runs and no file name is asked for.
            if (zeigen.Rueckgabe != null)
            {
                // Rueckgabe is treated as a non-generic IList. Cast<KeyPerson> is lazy, so an
                // element of another type throws InvalidCastException only when the loop reaches
                // it, after earlier rows have already been written.
                var daten = (IList)zeigen.Rueckgabe;
                var list = daten.Cast<KeyPerson>();
                // One report per selected person, each with its own file name. With three people
                // selected, GetXlsxFilename runs three times and up to three files or dialogs
                // appear in sequence.
                foreach (var row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    // Returning here, rather than skipping, means that cancelling the save dialog
                    // for one person also drops every person after it in the selection. Reports
                    // already written for earlier rows remain.
                    if (string.IsNullOrEmpty(filename)) return;
                    // The localized title is used as a composite format string: its first
                    // placeholder receives the person's AnredeName. A title text without a
                    // placeholder simply omits the name, while stray braces in it would make
                    // string.Format throw FormatException.
                    ausgaben.XlsxAlleEntliehenenZylinderEinerPersonAusgeben(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtAlleEntliehenenZylinderPerson"), row.AnredeName),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Schlüssel eines bekannten Schlüsselkastens ausgeben
        /// </summary>
        /// <param name="id">Schlüsselkasten</param>
        public void XlsxBerichtSchluesselSchluesselkasten(string id)
        {
            // The id is checked before any file name is requested, so an empty id returns without
            // showing a dialog.
            if (string.IsNullOrEmpty(id)) return;
            // The path is obtained before the record is loaded. If the record then turns out to be
            // missing, the chosen name is simply dropped; GetXlsxFilename only builds or asks for
            // a string and does not create a file.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            // A missing key box yields null here, and the method then ends quietly with no report
            // and no error event from this class.
            var schluesselkasten = BusinessSchluesselkasten.LadeDatensatz(id);
            if (schluesselkasten == null)
            {
                return;
            }
            // The key box's Bezeichnung fills the title placeholder. The loaded entity itself is
            // also passed, so the business layer works from the record fetched here rather than
            // from a list selection.
            ausgaben.XlsxAlleSchluesselEinesSchluesselkastens(filename, string.Format(CultureInfo.CurrentCulture,
                    laden.LokalisierterText("TitelXlsxBerichtAlleSchluesselSchluesselkasten"),
                    schluesselkasten.Bezeichnung), false, schluesselkasten, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Schlüssel eines Schlüsselkastens ausgeben
        /// </summary>
        public void XlsxBerichtSchluesselSchluesselkasten()
        {
            // Same picker pattern as the person report, but with key boxes. The fresh
            // BusinessDaten exists only to feed the dialog, and its errors are relayed through
            // Daten_ErrorFired.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeSchluesselkasten zeigen = new FrmListeSchluesselkasten
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeySchluesselkastenTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleSchluesselkasten);
            zeigen.SetSelectionMode(true);
            // The local OwnTextResource is created after the form, so both the help message and
            // the title inside the loop read from it rather than from the field.
            OwnTextResource laden = new OwnTextResource();
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageSchluesselSchluesselkasten");
            zeigen.ShowDialog();
            // Only a non-null selection continues. Each returned KeySchluesselkasten is passed to
            // the same business method that the id-based overload uses after loading by key.
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList)zeigen.Rueckgabe;
                var list = daten.Cast<KeySchluesselkasten>();
                foreach (var row in list)
                {
                    // A new name is requested for every row, so each key box ends up in its own
                    // spreadsheet. A cancelled dialog stops the loop for all remaining rows.
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    ausgaben.XlsxAlleSchluesselEinesSchluesselkastens(filename, string.Format(CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtAlleSchluesselSchluesselkasten"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Schließplan der Schließanlage
        /// </summary>
        public void XlsxBerichtSchliessplanSchliessanlage()
        {
            // Picker variant for locking systems. Its flow matches the other picker methods, but
            // the business call below takes the entity as its first argument instead of after the
            // flag.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeSchliessanlagen zeigen = new FrmListeSchliessanlagen
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeySchliessanlageTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleSchliessanlagen);
             // The selection mode is switched on before ShowDialog, as in every picker method
             // here. The code then treats Rueckgabe as a list that may hold several entries.
             zeigen.SetSelectionMode(true);
            OwnTextResource laden = new OwnTextResource();
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageSchluesselSchliessanlage");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList)zeigen.Rueckgabe;
                var list = daten.Cast<KeySchliessanlage>();
                foreach (var row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // Argument order differs from the sibling report calls: the KeySchliessanlage
                    // comes first and the file name second, followed by title, flag, viewer
                    // setting and PDF setting.
                    ausgaben.XlsxSchliessplanEinerSchließanlage(row,filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtSchliessplanSchliessanlage"), row.Bezeichnung),
                        false,  DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Schließplan der Schließanlage
        /// </summary>
        /// <param name="id">Schließanlage</param>
        public void XlsxBerichtSchliessplanSchliessanlage(string id)
        {
            // Empty ids are rejected before a file name is requested, so no dialog opens for a
            // call without an id.
            if (string.IsNullOrEmpty(id)) return;
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            // The lookup returns null for an unknown id. In that case the method ends quietly, and
            // the path already obtained is left unused.
            var schliessanlage = BusinessSchliessanlage.LadeDatensatz(id);
            if (schliessanlage == null)
            {
                return;
            }
            // The same business call as the picker overload, with the loaded record in place of a
            // selected row and the same title resource filled with its Bezeichnung.
            ausgaben.XlsxSchliessplanEinerSchließanlage(schliessanlage, filename, string.Format( CultureInfo.CurrentCulture,
                    laden.LokalisierterText("TitelXlsxBerichtSchliessplanSchliessanlage"), schliessanlage.Bezeichnung),
                false, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Schlüssel der Schließanlage
        /// </summary>
        public void XlsxBerichtSchluesselSchliessanlage()
        {
            // Lists the keys of chosen locking systems. It uses the same dialog type, sort field
            // and help text as the locking-plan picker above, but calls a different business
            // method.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeSchliessanlagen zeigen = new FrmListeSchliessanlagen
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeySchliessanlageTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleSchliessanlagen);
             zeigen.SetSelectionMode(true);
            OwnTextResource laden = new OwnTextResource();
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageSchluesselSchliessanlage");
            // Nothing after this line runs until the dialog returns. A dismissed dialog is handled
            // only through a null Rueckgabe, which is checked next.
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList)zeigen.Rueckgabe;
                var list = daten.Cast<KeySchliessanlage>();
                foreach (var row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // Each selected locking system gets a title built from its Bezeichnung and its
                    // own output file. Here the entity is passed after the flag, unlike in the
                    // locking-plan call.
                    ausgaben.XlsxAlleSchluesselEinerSchliessanlage(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtAlleSchluesselSchliessanlage"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Zylinder der Schließanlage
        /// </summary>
        public void XlsxBerichtZylinderSchliessanlage()
        {
            // Cylinder report per locking system. The flow is identical to the key report above
            // apart from the help text, the title resource and the business method.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeSchliessanlagen zeigen = new FrmListeSchliessanlagen
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeySchliessanlageTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleSchliessanlagen);
             zeigen.SetSelectionMode(true);
            OwnTextResource laden = new OwnTextResource();
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageZylinderSchliessanlage");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                // The non-generic cast relies on the form returning an IList. A Rueckgabe of any
                // other type would make this explicit cast throw InvalidCastException before any
                // report is written.
                var daten = (IList) zeigen.Rueckgabe;
                var list = daten.Cast<KeySchliessanlage>();
                foreach (KeySchliessanlage row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // The title resource for this report receives the locking system's Bezeichnung
                    // through its first placeholder. For example, a Bezeichnung of Nord would be
                    // inserted wherever that placeholder sits.
                    ausgaben.XlsxAlleZylinderEinerSchliessanlage(filename, string.Format(CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtAlleZylinderSchliessanlage"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Schlüssel einer Tür ausgeben
        /// </summary>
        public void XlsxBerichtSchluesselTuer()
        {
            // Picker for doors. The door list is loaded through the form's task, and each selected
            // KeyTuer produces its own key report.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeTueren zeigen = new FrmListeTueren
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyTuerTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleTueren);
            zeigen.SetSelectionMode(true);
            OwnTextResource laden = new OwnTextResource();
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageTuer");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                // The selection is cast per element during the loop. A mixed list would fail
                // partway through, after earlier doors were already written.
                var daten = (IList) zeigen.Rueckgabe;
                var list = daten.Cast<KeyTuer>();
                foreach (KeyTuer row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // The door's Bezeichnung fills the title placeholder. The door entity itself
                    // is passed on so that the business layer can gather its keys.
                    ausgaben.XlsxAlleSchluesselEinerTuer(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtAlleSchluesselTuer"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Zylinder einer Tür ausgeben
        /// </summary>
        public void XlsxBerichtZylinderTuer()
        {
            // Cylinder counterpart of the door key report. It differs only in help text, title
            // resource and business method.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeTueren zeigen = new FrmListeTueren
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyTuerTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleTueren);
            zeigen.SetSelectionMode(true);
            OwnTextResource laden = new OwnTextResource();
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageTuerZylinder");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var list = daten.Cast<KeyTuer>();
                foreach (KeyTuer row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // One file per selected door. Cancelling the dialog for any door ends the
                    // method, and later doors get no report.
                    ausgaben.XlsxAlleZylinderEinerTuer(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtAlleZylinderTuer"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Schlüssel eines Objekts ausgeben
        /// </summary>
        public void XlsxBerichtSchluesselObjekt()
        {
            // Unlike the methods that declare a local laden, this one uses the field created in
            // the constructor for both the help text and the title.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeObjekte zeigen = new FrmListeObjekte
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyObjektTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleObjekte);
            zeigen.SetSelectionMode(true);
            // The help text comes from the field-level OwnTextResource. No local variable hides it
            // in this method.
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageObjektSchluessel");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var list = daten.Cast<KeyObjekt>();
                foreach (KeyObjekt row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // Keys per selected object. The object's Bezeichnung fills the title, and the
                    // KeyObjekt is handed over for the business layer to evaluate.
                    ausgaben.XlsxAlleSchluesselEinesObjekts(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtAlleSchluesselObjekt"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Zylinder eines Objekts ausgeben
        /// </summary>
        public void XlsxBerichtZylinderObjekt()
        {
            // Cylinders per object. This shares the object picker setup with the key report above
            // but uses a different help text.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeObjekte zeigen = new FrmListeObjekte
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyObjektTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleObjekte);
            zeigen.SetSelectionMode(true);
            // The help text key here names cylinders. The title and the business call inside the
            // loop match that subject.
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageZylinderObjekt");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var list = daten.Cast<KeyObjekt>();
                foreach (KeyObjekt row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    ausgaben.XlsxAlleZylinderEinesObjekts(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtAlleZylinderObjekt"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Schlüssel einer Anlage ausgeben
        /// </summary>
        public void XlsxBerichtSchluesselAnlage()
        {
            // The picker for plants also sets a window title, so a local OwnTextResource is
            // created before the form initializer that reads it.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            // Declared before the object initializer because WindowTitle inside the initializer
            // needs it. The local variable hides the field throughout this method.
            OwnTextResource laden = new OwnTextResource();
            FrmListeAnlagen zeigen = new FrmListeAnlagen
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyAnlageTemplate",
                WindowTitle = laden.LokalisierterText("ListeAnlagenBericht")
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleAnlagendaten);
            zeigen.SetSelectionMode(true);
            // The help key here follows a different naming pattern from its siblings and is passed
            // to LokalisierterText exactly as written. The text shown depends entirely on the
            // resource entry under that key.
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpSchluesselAnlage");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var list = daten.Cast<KeyAnlage>();
                foreach (KeyAnlage row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    ausgaben.XlsxAlleSchluesselEinerAnlage(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtAlleSchluesselAnlage"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Zylinder einer Anlage ausgeben
        /// </summary>
        public void XlsxBerichtZylinderAnlage()
        {
            // Cylinder report per plant. Like the key variant above, it uses the shared
            // window-title resource for plant reports.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            OwnTextResource laden = new OwnTextResource();
            FrmListeAnlagen zeigen = new FrmListeAnlagen
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyAnlageTemplate",
                WindowTitle = laden.LokalisierterText("ListeAnlagenBericht")
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleAnlagendaten);
            zeigen.SetSelectionMode(true);
            // Only the help text and, inside the loop, the title and business method distinguish
            // this from the plant key report.
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageZylinderAnlage");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var list = daten.Cast<KeyAnlage>();
                foreach (KeyAnlage row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    ausgaben.XlsxAlleZylinderEinerAnlage(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtAlleZylinderAnlage"), row.Bezeichnung),
                        false, row,DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Schlüssel einer Liegenschaft ausgeben
        /// </summary>
        public void XlsxBerichtSchluesselLiegenschaft()
        {
            // Picker for properties with a custom window title. The local resource object serves
            // the initializer, the help text and every title in the loop.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            OwnTextResource laden = new OwnTextResource();
            // The explicit empty parentheses before the initializer make no difference to
            // construction compared with the sibling methods that leave them out.
            FrmListeLiegenschaften zeigen = new FrmListeLiegenschaften()
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyLiegenschaftTemplate",
                WindowTitle = laden.LokalisierterText("ListeLiegenschaftBericht")
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleLiegenschaften);
            zeigen.SetSelectionMode(true);
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageSchluesselLiegenschaft");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var list = daten.Cast<KeyLiegenschaft>();
                foreach (KeyLiegenschaft row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // One key report per selected property, titled with its Bezeichnung. A
                    // cancelled save dialog stops the remaining properties as well.
                    ausgaben.XlsxAlleSchluesselEinerLiegenschaft(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtAlleSchluesselLiegenschaft"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Zylinder einer Liegenschaft ausgeben
        /// </summary>
        public void XlsxBerichtZylinderLiegenschaft()
        {
            // Cylinder counterpart for properties. The picker setup is the same as the key report
            // above, including the window title.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            OwnTextResource laden = new OwnTextResource();
            FrmListeLiegenschaften zeigen = new FrmListeLiegenschaften
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyLiegenschaftTemplate",
                WindowTitle = laden.LokalisierterText("ListeLiegenschaftBericht")
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleLiegenschaften);
            zeigen.SetSelectionMode(true);
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageZylinderLiegenschaft");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var list = daten.Cast<KeyLiegenschaft>();
                foreach (KeyLiegenschaft row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // The property entity is passed after the flag, in the same position as in the
                    // key variant, and its Bezeichnung fills the title.
                    ausgaben.XlsxAlleZylinderEinerLiegenschaft(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtAlleZylinderLiegenschaft"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Welche Schlüssel schließen einen bestimmten Zylinder
        /// </summary>
        public void XlsxBerichtSchluesselZylinder()
        {
            // Chooses cylinders and lists, for each one, the keys that lock it. The business
            // method name describes that direction.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeZylinder zeigen = new FrmListeZylinder
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyZylinderTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleZylinder);
            zeigen.SetSelectionMode(true);
            // The help text comes from the field-level resource object. The same key is reused by
            // the opposite-direction report below.
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageSchluesselZylinder");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var list = daten.Cast<KeyZylinder>();
                foreach (KeyZylinder row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // The title resource receives the cylinder's Bezeichnung, and the KeyZylinder
                    // is passed so that the matching keys can be found.
                    ausgaben.XlsxWelcherSchluesselSchliesstZylinderX(filename, string.Format( CultureInfo.CurrentCulture,
                        laden.LokalisierterText("TitelXlsxBerichtSchluesselZylinder"), row.Bezeichnung), false, row,
                         DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Welchen Zylinder schließen ein bestimmter Schlüssel
        /// </summary>
        public void XlsxBerichtZylinderSchluessel()
        {
            // Reverse direction of the report above: keys are chosen, and each one produces a list
            // of the cylinders it locks.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeSchluessel zeigen = new FrmListeSchluessel
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeySchluesselTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleSchluessel);
            zeigen.SetSelectionMode(true);
            // Uses the same help key as the cylinder-to-key report, so both pickers show identical
            // help text even though different entity types are listed.
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageSchluesselZylinder");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var list = daten.Cast<KeySchluessel>();
                foreach (KeySchluessel row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // Calls the same business method as
                    // XlsxBerichtWelcheZylinderSchliesstSchluesselX, but with a different title
                    // resource, so the two reports can carry different headings.
                    ausgaben.XlsxWelchenZylinderSchliesstSchluesselX(filename, string.Format( CultureInfo.CurrentCulture,
                        laden.LokalisierterText("TitelXlsxBerichtZylinderSchluessel"), row.Bezeichnung), false, row,
                        DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Welche Schlüssel hat eine Person entliehen
        /// </summary>
        public void XlsxBerichtSchluesselEntleihenvonPerson()
        {
            // Person picker for lent keys. The window title reuses the resource key of the
            // lent-cylinder person picker, so both dialogs show the same caption.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            OwnTextResource laden = new OwnTextResource();
            FrmListePersonen zeigen = new FrmListePersonen
            {
                SortField = "AnredeName",
                ItemTemplate = "KeyPersonTemplate",
                WindowTitle = laden.LokalisierterText("ListePersonenBerichtZylinder")
            };
            zeigen.SetTask(zugriff.GetTaskDatenAllePersonen);
            zeigen.SetSelectionMode(true);
            // Only the help text tells the user that this run is about keys rather than cylinders;
            // the caption set above is shared with the cylinder report.
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageListeSchluessel");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var list = daten.Cast<KeyPerson>();
                foreach (KeyPerson row in list)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // The person's AnredeName fills the title placeholder. The KeyPerson is passed
                    // so that the business layer can gather that person's lent keys.
                    ausgaben.XlsxAlleEntliehenenSchluesselEinerPersonAusgeben(filename, string.Format(CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtAlleEntliehenenSchluesselPerson"), row.AnredeName),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle entliehenen Zylinder auflisten
        /// </summary>
        public void XlsxBerichtAlleZylinderEntleihen()
        {
            // Whole-table report of lent cylinders. It needs no selection, just an output path and
            // a fixed localized title.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxAlleEntliehenenZylinderAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAlleZylinderEntleihen"), false,
                DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Anlagen ausgeben
        /// </summary>
        public void XlsxBerichtAlleAnlagen()
        {
            // Whole-table report of all plants. An empty path from GetXlsxFilename ends the method
            // before the business layer is called.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxAlleAnlagenAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAlleAnlagen"), false, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Lageplaene ausgeben
        /// </summary>
        public void XlsxBerichtAlleLageplaene()
        {
            // Whole-table report of all site plans, built the same way as the other list-all
            // reports.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxAlleLageplaeneAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAlleLageplaene"), false,
                DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Liegenschaften ausgeben
        /// </summary>
        public void XlsxBerichtAlleLiegenschaften()
        {
            // Whole-table report of all properties. The title is the unformatted localized text.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxAlleLiegenschaftenAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAlleLiegenschaften"), false,
                DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Objekte ausgeben
        /// </summary>
        public void XlsxBerichtAlleObjekte()
        {
            // Whole-table report of all objects. The viewer and PDF settings are read from
            // DatenSingleton at call time.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxAlleObjekteAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAlleObjekte"), false, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Personen ausgeben
        /// </summary>
        public void XlsxBerichtAllePersonen()
        {
            // Whole-table report of all persons. It takes the same single path-then-call route as
            // the other list-all reports.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxAllePersonenAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAllePersonen"), false, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Welche Personen haben einen bestimmten Schlüssel ausgeben
        /// </summary>
        /// <param name="id">Schlüssel</param>
        public void XlsxBerichtWerHatSchluesselX(string id)
        {
            // Rejects an empty id before any dialog is shown. With a non-empty id, the lookup
            // below may still find nothing.
            if (string.IsNullOrEmpty(id)) return;
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            // A key that cannot be loaded returns null, and the method then quietly does nothing
            // more.
            var schluessel = BusinessSchluessel.LadeDatensatz(id);
            if (schluessel == null)
            {
                return;
            }
            // The loaded KeySchluessel goes to the entity overload of XlsxWerHatSchluesselX. The
            // ListView variant calls an overload of the same name with a ready-made collection
            // instead.
            ausgaben.XlsxWerHatSchluesselX(filename, string.Format( CultureInfo.CurrentCulture,
                    laden.LokalisierterText("TitelXlsxBerichtWerHatSchluesselX"), schluessel.Bezeichnung),
                false, schluessel, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Welche Personen haben einen bestimmten Schlüssel ausgeben
        /// </summary>
        public void XlsxBerichtWerHatSchluesselX()
        {
            // Picker version of the key-holder report: the user selects keys, and each one gets
            // its own report of who holds it.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeSchluessel zeigen = new FrmListeSchluessel
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeySchluesselTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleSchluessel);
            zeigen.SetSelectionMode(true);
            // The help resource key is passed with its mixed capitalisation exactly as written.
            // Resource lookups normally match keys exactly, so this spelling must agree with the
            // resource entry.
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpWerHatSChluesselX");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                // AsQueryable only wraps the cast sequence in an in-memory queryable. The foreach
                // below still enumerates the selection in list order, with the same lazy
                // per-element cast.
                var result = daten.Cast<KeySchluessel>().AsQueryable();
                // Each selected key yields a separate file and report. Returning on a cancelled
                // dialog abandons all keys after it.
                foreach (KeySchluessel schluessel in result)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    ausgaben.XlsxWerHatSchluesselX(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtWerHatSchluesselX"), schluessel.Bezeichnung),
                        false, schluessel, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Welche Zylinder schließt ein bestimmter Schlüssel X
        /// </summary>
        public void XlsxBerichtWelcheZylinderSchliesstSchluesselX()
        {
            // Key picker that produces, for each selected key, the list of cylinders it locks. It
            // calls the same business method as XlsxBerichtZylinderSchluessel but with another
            // help text and title.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeSchluessel zeigen = new FrmListeSchluessel
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeySchluesselTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleSchluessel);
            zeigen.SetSelectionMode(true);
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpWelcheZylinderSchliesstSchluesselX");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                // The queryable wrapper adds no filtering or ordering. The enumeration order is
                // the order of the form's returned list.
                var result = daten.Cast<KeySchluessel>().AsQueryable();
                foreach (KeySchluessel schluessel in result)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // The title resource here differs from the one used by
                    // XlsxBerichtZylinderSchluessel, although both call
                    // XlsxWelchenZylinderSchliesstSchluesselX with a KeySchluessel.
                    ausgaben.XlsxWelchenZylinderSchliesstSchluesselX(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtWelcheZylinderSchliesstX"), schluessel.Bezeichnung),
                        false, schluessel, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Liste der Zylinder anzeigen, die ein bestimmter Schlüssel schließt
        /// </summary>
        /// <param name="daten">Liste der Zylinder</param>
        /// <param name="schluessel">Schluessel</param>
        public void XlsxBerichtWelcheZylinderSchliesstSchluesselXListView(ObservableCollection<KeyZylinder> daten,
            KeySchluessel schluessel)
        {
            // ListView variant: the caller supplies the cylinder collection it already shows, so
            // nothing is loaded here and no picker is displayed.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            // Passes the caller's ObservableCollection instead of the key entity, which selects a
            // different overload of the same business method. The key is used only for its
            // Bezeichnung in the title.
            ausgaben.XlsxWelchenZylinderSchliesstSchluesselX(filename, string.Format( CultureInfo.CurrentCulture,
                    laden.LokalisierterText("TitelXlsxBerichtWelcheZylinderSchliesstX"), schluessel.Bezeichnung),
                false, daten, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Liste der Personen anzeigen, die einen bestimmten Schlüssel haben
        /// </summary>
        /// <param name="daten">Liste der Entleihinformationen</param>
        /// <param name="schluessel">Schluessel</param>
        public void XlsxBerichtWerHatSchluesselxListView(ObservableCollection<KeyEntleiheInformationen> daten,
            KeySchluessel schluessel)
        {
            // Takes lending records the caller already has. Only the output path is requested, and
            // the dialog appears when GetXlsxFilename decides it should.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            // The collection overload of XlsxWerHatSchluesselX receives the caller's records. The
            // key contributes only its Bezeichnung to the title.
            ausgaben.XlsxWerHatSchluesselX(filename, string.Format( CultureInfo.CurrentCulture,
                    laden.LokalisierterText("TitelXlsxBerichtWerHatSchluesselX"), schluessel.Bezeichnung),
                false, daten, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Liste der Personen anzeigen, die einen bestimmten Zylinder haben
        /// </summary>
        /// <param name="daten">Liste der Entleihinformationen</param>
        /// <param name="zylinder">Zylinder</param>
        public void XlsxBerichtWerHatZylinderxListView(ObservableCollection<KeyEntleiheInformationen> daten,
            KeyZylinder zylinder)
        {
            // Cylinder counterpart of the key-holder ListView export, using the caller's lending
            // records for one cylinder.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            // The collection overload of XlsxWerHatZylinderX is chosen because daten is an
            // ObservableCollection. The cylinder supplies only the title text.
            ausgaben.XlsxWerHatZylinderX(filename, string.Format( CultureInfo.CurrentCulture,
                    laden.LokalisierterText("TitelXlsxBerichtWerHatZylinderX"), zylinder.Bezeichnung),
                false, daten, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Schlüssel einer Liegenschaft
        /// </summary>
        public void XlsxSchluesselDerLiegenschaft()
        {
            // A second property key report that uses the standard help text and its own title
            // resource. Apart from those, it calls the same business method as
            // XlsxBerichtSchluesselLiegenschaft.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeLiegenschaften zeigen = new FrmListeLiegenschaften
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyLiegenschaftTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleLiegenschaften);
            zeigen.SetSelectionMode(true);
            // The generic help key is shared by this and the following picker methods, so their
            // dialogs show the same help text whatever entity type they list.
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageStandard");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var result = daten.Cast<KeyLiegenschaft>().AsQueryable();
                foreach (KeyLiegenschaft row in result)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // The title resource here differs from the one in
                    // XlsxBerichtSchluesselLiegenschaft, so the two entry points can produce
                    // different headings for otherwise matching reports.
                    ausgaben.XlsxAlleSchluesselEinerLiegenschaft(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtSchluesselLiegenschaft"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Zylinder einer Liegenschaft ausgeben
        /// </summary>
        public void XlsxZylinderDerLiegenschaft()
        {
            // Cylinder report for properties with the standard help text and no custom window
            // title.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeLiegenschaften zeigen = new FrmListeLiegenschaften
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyLiegenschaftTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleLiegenschaften);
            zeigen.SetSelectionMode(true);
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageStandard");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var result = daten.Cast<KeyLiegenschaft>().AsQueryable();
                foreach (KeyLiegenschaft row in result)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // Each selected property's Bezeichnung fills the title, and the entity goes to
                    // the same business method as XlsxBerichtZylinderLiegenschaft.
                    ausgaben.XlsxAlleZylinderEinerLiegenschaft(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtZylinderLiegenschaft"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Zylinder einer Anlage ausgeben
        /// </summary>
        public void XlsxZylinderDerAnlage()
        {
            // Plant cylinder report with the standard help text. Unlike XlsxBerichtZylinderAnlage,
            // it does not set a window title.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeAnlagen zeigen = new FrmListeAnlagen
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyAnlageTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleAnlagendaten);
            zeigen.SetSelectionMode(true);
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageStandard");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var result = daten.Cast<KeyAnlage>().AsQueryable();
                foreach (KeyAnlage row in result)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // Uses the same business method as XlsxBerichtZylinderAnlage, but with its own
                    // title resource key.
                    ausgaben.XlsxAlleZylinderEinerAnlage(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtZylinderAnlage"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Schlüssel einer Anlage ausgeben
        /// </summary>
        public void XlsxSchluesselDerAnlage()
        {
            // Plant key report with the standard help text. It is otherwise parallel to
            // XlsxBerichtSchluesselAnlage.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeAnlagen zeigen = new FrmListeAnlagen
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyAnlageTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleAnlagendaten);
            zeigen.SetSelectionMode(true);
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageStandard");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var result = daten.Cast<KeyAnlage>().AsQueryable();
                foreach (KeyAnlage row in result)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // Passes each selected plant with a title from a separate resource key,
                    // writing one file per plant.
                    ausgaben.XlsxAlleSchluesselEinerAnlage(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtSchluesselAnlage"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Schlüssel eines Objekts ausgeben
        /// </summary>
        public void XlsxSchluesselEinesObjekts()
        {
            // Object key report using the standard help text, parallel to
            // XlsxBerichtSchluesselObjekt.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeObjekte zeigen = new FrmListeObjekte
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyObjektTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleObjekte);
            zeigen.SetSelectionMode(true);
             zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageStandard");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var result = daten.Cast<KeyObjekt>().AsQueryable();
                foreach (KeyObjekt row in result)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // The title resource differs from that of XlsxBerichtSchluesselObjekt, while
                    // the business call and arguments are the same.
                    ausgaben.XlsxAlleSchluesselEinesObjekts(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtSchluesselObjekt"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Personen eines Objekts ausgeben
        /// </summary>
        public void XlsxPersonenEinesObjekts()
        {
            // The only picker here that reports persons per object. The business method receives
            // each selected KeyObjekt.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeObjekte zeigen = new FrmListeObjekte
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyObjektTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleObjekte);
            zeigen.SetSelectionMode(true);
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageStandard");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var result = daten.Cast<KeyObjekt>().AsQueryable();
                foreach (KeyObjekt row in result)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // Each selected object yields one person list, titled with the object's
                    // Bezeichnung.
                    ausgaben.XlsxAllePersonenEinesObjekts(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtPersonenObjekt"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Zylinder eines Objektes ausgeben
        /// </summary>
        public void XlsxZylinderEinesObjekts()
        {
            // Object cylinder report using the standard help text, parallel to
            // XlsxBerichtZylinderObjekt.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeObjekte zeigen = new FrmListeObjekte
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyObjektTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleObjekte);
            zeigen.SetSelectionMode(true);
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageStandard");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var result = daten.Cast<KeyObjekt>().AsQueryable();
                foreach (KeyObjekt row in result)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // Same business call as XlsxBerichtZylinderObjekt, with its own title
                    // resource.
                    ausgaben.XlsxAlleZylinderEinesObjekts(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtZylinderObjekt"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Zylinder einer Tür ausgeben
        /// </summary>
        public void XlsxZylinderEinerTuer()
        {
            // Door cylinder report using the standard help text, parallel to
            // XlsxBerichtZylinderTuer.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeTueren zeigen = new FrmListeTueren
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyTuerTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleTueren);
            zeigen.SetSelectionMode(true);
             zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageStandard");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var result = daten.Cast<KeyTuer>().AsQueryable();
                foreach (KeyTuer row in result)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // One cylinder report per selected door, with the title taken from this
                    // method's own resource key.
                    ausgaben.XlsxAlleZylinderEinerTuer(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtZylinderTuer"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle Schlüssel einer Tür ausgeben
        /// </summary>
        public void XlsxSchluesselEinerTuer()
        {
            // Door key report using the standard help text, parallel to XlsxBerichtSchluesselTuer.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeTueren zeigen = new FrmListeTueren
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyTuerTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleTueren);
            zeigen.SetSelectionMode(true);
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationHelpMessageStandard");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var result = daten.Cast<KeyTuer>().AsQueryable();
                foreach (KeyTuer row in result)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // Each selected door is handed to the same business method as in
                    // XlsxBerichtSchluesselTuer.
                    ausgaben.XlsxAlleSchluesselEinerTuer(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtSchluesselTuer"), row.Bezeichnung),
                        false, row, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Welche Personen haben einen bestimmten Zylinder
        /// </summary>
        /// <param name="id">Zylinder</param>
        public void XlsxBerichtWerHatZylinderX(string id)
        {
            // Here the path is requested before the id is checked. Unlike the other id-based
            // overloads, an empty id can therefore still open the save dialog before the method
            // returns with no report.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            // An empty id ends the method after the path step, so any name chosen in the dialog
            // goes unused.
            if (string.IsNullOrEmpty(id)) return;
            // A cylinder that cannot be loaded yields null and ends the method quietly.
            var zylinder = BusinessZylinder.LadeDatensatz(id);
            if (zylinder == null)
            {
                return;
            }
            // The entity overload of XlsxWerHatZylinderX receives the loaded cylinder. The
            // ListView variant above uses the collection overload instead.
            ausgaben.XlsxWerHatZylinderX(filename, string.Format( CultureInfo.CurrentCulture,
                    laden.LokalisierterText("TitelXlsxBerichtWerHatZylinderX"), zylinder.Bezeichnung),
                false, zylinder, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Welche Personen haben einen bestimmten Zylinder
        /// </summary>
        public void XlsxBerichtWerHatZylinderX()
        {
            // Picker version of the cylinder-holder report: each chosen cylinder produces its own
            // report of who holds it.
            BusinessDaten zugriff = new BusinessDaten();
            zugriff.ErrorFired += Daten_ErrorFired;
            FrmListeZylinder zeigen = new FrmListeZylinder
            {
                SortField = "Bezeichnung",
                ItemTemplate = "KeyZylinderTemplate"
            };
            zeigen.SetTask(zugriff.GetTaskDatenAlleZylinder);
            zeigen.SetSelectionMode(true);
            // The help resource key here follows a different pattern from the other picker keys
            // and is looked up exactly as written.
            zeigen.HelpMessage = laden.LokalisierterText("FrmRelationWerHatZylinderX");
            zeigen.ShowDialog();
            if (zeigen.Rueckgabe != null)
            {
                var daten = (IList) zeigen.Rueckgabe;
                var result = daten.Cast<KeyZylinder>().AsQueryable();
                foreach (KeyZylinder zylinder in result)
                {
                    var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
                    if (string.IsNullOrEmpty(filename)) return;
                    // The cylinder's Bezeichnung fills the title placeholder, and the entity
                    // overload is used, as in the id-based method.
                    ausgaben.XlsxWerHatZylinderX(filename, string.Format( CultureInfo.CurrentCulture,
                            laden.LokalisierterText("TitelXlsxBerichtWerHatZylinderX"), zylinder.Bezeichnung),
                        false, zylinder,  DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
                }
            }
        }

        /// <summary>
        ///     Alle entliehenen Schlüssel einer Person auflisten
        /// </summary>
        /// <param name="daten">Liste der Entleihinformationen</param>
        /// <param name="person">Person</param>
        public void XlsxBerichtAlleEntliehenenSchluesselListView(ObservableCollection<KeyEntleiheInformationen> daten, KeyPerson person)
        {
            // Exports lending records the caller already holds for one person, without a picker
            // and without reloading data.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            // The collection overload of XlsxAlleEntliehenenSchluesselEinerPersonAusgeben receives
            // daten. The person supplies only AnredeName for the title, so a null person throws
            // before the business call.
            ausgaben.XlsxAlleEntliehenenSchluesselEinerPersonAusgeben(filename, string.Format( CultureInfo.CurrentCulture,
                laden.LokalisierterText("TitelXlsxBerichtAlleEntliehenenSchluesselPerson"), person.AnredeName), false, daten, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle entliehenen Zylinder einer Person auflisten
        /// </summary>
        /// <param name="daten">Liste der Entleihinformationen</param>
        /// <param name="person">Person</param>
        public void XlsxBerichtAlleEntliehenenZylinderListView(ObservableCollection<KeyEntleiheInformationen> daten, KeyPerson person)
        {
            // Cylinder counterpart of the ListView export above, for records the caller already
            // holds.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            // Same title resource as XlsxBerichtZylinderEntleihenvonPerson, filled with
            // AnredeName. The caller's records go to the collection overload.
            ausgaben.XlsxAlleEntliehenenZylinderEinerPersonAusgeben(filename, string.Format( CultureInfo.CurrentCulture,
                laden.LokalisierterText("TitelXlsxBerichtAlleEntliehenenZylinderPerson"), person.AnredeName), false, daten, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Schließanlagen ausgeben
        /// </summary>
        public void XlsxBerichtAlleSchliessanlagen()
        {
            // Whole-table report of all locking systems, written to the path GetXlsxFilename
            // returns.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxAlleSchliessanlagenAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAlleSchliessanlagen"), false,
                DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Bestandsliste (Zylinder) ausgeben
        /// </summary>
        public void XlsxBerichtBestandlisteZylinder()
        {
            // Stock list of cylinders. The title resource spells the word with an s that the
            // method name lacks, and the key must be passed exactly as written.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxBestandlisteZylinder(filename, laden.LokalisierterText("TitelXlsxBerichtBestandslisteZylinder"), false,
                DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Bestandsliste (Schluessel) ausgeben
        /// </summary>
        public void XlsxBerichtBestandlisteSchluessel()
        {
            // Stock list of keys, built the same way as the cylinder stock list.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxBestandlisteSchluessel(filename, laden.LokalisierterText("TitelXlsxBerichtBestandslisteSchluessel"), false,
                DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Schluesselgruppen ausgeben
        /// </summary>
        public void XlsxBerichtAlleSchluesselgruppen()
        {
            // Whole-table report of all key groups.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxAlleSchluesselgruppenAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAlleSchluesselgruppen"), false,
                DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Schluesselkasten ausgeben
        /// </summary>
        public void XlsxBerichtAlleSchluesselkasten()
        {
            // Whole-table report of all key boxes.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxAlleSchluesselkastenAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAlleSchluesselkasten"), false,
                DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Schluessel ausgeben
        /// </summary>
        public void XlsxBerichtAlleSchluessel()
        {
            // Whole-table report of all keys.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxAlleSchluesselAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAlleSchluessel"), false, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Tueren ausgeben
        /// </summary>
        public void XlsxBerichtAlleTueren()
        {
            // Whole-table report of all doors.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxAlleTuerenAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAlleTueren"), false, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Zylinder ausgeben
        /// </summary>
        public void XlsxBerichtAlleZylinder()
        {
            // Whole-table report of all cylinders.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxAlleZylinderAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAlleZylinder"), false, DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Journaleinträge
        /// </summary>
        public void XlsxAlleJournalAusgeben()
        {
            // Exports every journal entry. The public method shares its name with the business
            // method it calls.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxAlleJournalAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAlleJournal"), false,
                DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Journaleinträge für eine Entity
        /// </summary>
        /// <param name="entity">Entity</param>
        /// <param name="bezeichnung">Bezeichnung der Entity</param>
        public void XlsxJournalEntity(string entity, string bezeichnung)
        {
            // Journal entries for one entity. The entity string is passed through untouched to the
            // business layer.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            // The title is built by plain concatenation rather than string.Format, so no separator
            // is added. For example, a resource text ending in a colon and space followed by Tor 3
            // gives that text with Tor 3 right after it.
            ausgaben.XlsxJournalEntity(entity, filename, laden.LokalisierterText("TitelXlsxBerichtJournalEntity") + bezeichnung, false,
                DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Alle Historieeinträge
        /// </summary>
        public void XlsxAlleHistorieAusgeben()
        {
            // Exports every history entry, in the same way as the journal export.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            ausgaben.XlsxAlleHistorieAusgeben(filename, laden.LokalisierterText("TitelXlsxBerichtAlleHistorie"), false,
                DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        ///     Historie für eine Entity
        /// </summary>
        /// <param name="entity">Entity</param>
        /// <param name="bezeichnung">Bezeichnung der Entity</param>
        public void XlsxHistorieEntity(string entity, string bezeichnung)
        {
            // History for one entity. The entity string goes first in the business call, before
            // the path.
            var filename = GetXlsxFilename(DatenSingleton.UsePdfDocuments);
            if (string.IsNullOrEmpty(filename)) return;
            // As with the journal entity report, the title is the resource text directly followed
            // by bezeichnung. A null bezeichnung simply adds nothing.
            ausgaben.XlsxHistorieEntity(entity, filename, laden.LokalisierterText("TitelXlsxBerichtHistorieEntity") + bezeichnung, false,
                DatenSingleton.StartViewer, DatenSingleton.UsePdfReports);
        }

        /// <summary>
        /// Übergabe Dateiname
        /// </summary>
        /// <param name="createPdf">True, wenn ein PDF erzeugt werden soll</param>
        /// <returns>Dateiname</returns>
        private string GetXlsxFilename(bool createPdf)
        {
            // When PDF documents are configured, the spreadsheet path is generated without asking
            // the user, and no dialog is ever shown on this branch.
            if (createPdf)
            {
                // Path.GetTempPath returns the temp folder ending in a directory separator, and a
                // new GUID in its default 36-character hyphenated form keeps names unique. The
                // result is that folder followed by the GUID text and .xlsx.
                var filename = Path.GetTempPath() + Guid.NewGuid() + ".xlsx";
                return filename;
            }
            // GetTypeFromProgID returns null instead of throwing when the ProgID is not registered
            // on the machine. That null result picks the branch in which the user chooses the
            // target.
            var app = Type.GetTypeFromProgID("Excel.Application");
            // Only when the ProgID is missing does the user choose a file. Registered ProgIDs fall
            // through to a generated temp path, just as the PDF case does.
            if (app == null)
            {
                // A local resource object hides the field here too; it supplies only the dialog's
                // filter and title.
                OwnTextResource laden = new OwnTextResource();
                // The filter text must be in the dialog filter format of description and pattern
                // pairs separated by vertical bars, or assigning Filter throws ArgumentException.
                // With DefaultExt set, a name typed without an extension gets .xlsx appended.
                SaveFileDialog dlg = new SaveFileDialog {Filter = laden.LokalisierterText("FunktionenBelegeGetXlsxFilter"), 
                    Title = laden.LokalisierterText("FunktionenBelegeGetXlsxTitle"), DefaultExt = ".xlsx"};
                // The dialog's return value is ignored. The outcome is judged only by FileName,
                // which remains empty when the user cancels.
                dlg.ShowDialog();
                // An empty string here is what makes every caller return without writing a report.
                return dlg.FileName;
            }
            // Same generated temp-folder name as the PDF branch, used when the ProgID is
            // registered.
            return Path.GetTempPath() + Guid.NewGuid() + ".xlsx";
        }

        /// <summary>
        ///     Behandelt einen Fehler aus den Geschäftsobjekten
        /// </summary>
        /// <param name="sender">Absender des Events</param>
        /// <param name="fehler">Informationen zum Ereignis</param>
        private void XlsxError(object sender, FehlerEventArgs fehler)
        {
            // An update message carrying the FehlerEventArgs is published on the shared hub with
            // the UpdateAnlagenStatus mode. This happens before OnError, so hub subscribers are
            // notified first.
            DatenSingleton.UpdateHub.Publish(new TinyMessenger.TinyUpdateMessage( 1, new TinyMessenger.TinyUpdateDefaultMessage(TinyMessenger.TinyUpdateMode.UpdateAnlagenStatus, "", fehler)));
            // The OnError notification comes second, through the overridable EinFehler.
            EinFehler(fehler);
        }

        /// <summary>
        /// Fehlerereignis wird gefeuert
        /// </summary>
        /// <param name="fehler">Fehlerinformationen</param>
        protected virtual void EinFehler(FehlerEventArgs fehler)
        {
            // OnError has no default handler, unlike ErrorFired, so the null-conditional call
            // skips the invocation when nobody has subscribed. A derived class that overrides this
            // method without calling the base stops OnError from being raised.
            OnError?.Invoke(this, fehler);
        }
    }
}
