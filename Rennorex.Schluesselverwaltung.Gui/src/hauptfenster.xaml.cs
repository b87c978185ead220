/*
 * Runs the main ribbon window of the key management program. It shows due return dates, active
 * persons, lendable keys and keys with zero stock in filtered, sorted lists. It turns a drag
 * between the person and key lists, or a menu click, into a key movement or report, and runs
 * gallery entries for reports, import and export as commands. Lists load as business-layer tasks
 * whose results are applied on the UI thread, and update messages from a TinyMessenger hub trigger
 * reloads and tab switches. Init runs in the constructor, Loaded restores saved layout and starts
 * loading, and Closing saves the layout and ends the process.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using MsgBoxEx;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.BusinessLayer.Graph;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using TinyMessenger;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using WPFLocalizeExtension.Engine;
using Path = System.IO.Path;
using Point = System.Windows.Point;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Das Hauptfenster mit Terminen, Personen und Schlüsseln.
    /// </summary>
    public partial class HauptFenster : RibbonWindow, System.ComponentModel.INotifyPropertyChanged
    {
        #region Felder

        /// <summary>
        /// Der ErrorHandler für das Programm.
        /// </summary>
        private ErrorReporting reporting;

        /// <summary>
        /// Der Zuordnungsgraph.
        /// </summary>
        private ZuordnungsGraph graph;

        /// <summary>
        /// Der Datenzugriff der Businessschicht.
        /// </summary>
        private BusinessDaten meineDaten;

        /// <summary>
        /// Entfernt die Auswahl aus der Berichtsgalerie nach kurzer Zeit.
        /// </summary>
        private readonly DispatcherTimer dispatchReportSelection = new DispatcherTimer();

        /// <summary>
        /// Entfernt die Auswahl aus der Importgalerie nach kurzer Zeit.
        /// </summary>
        private readonly DispatcherTimer dispatchImportSelection = new DispatcherTimer();

        /// <summary>
        /// Entfernt die Auswahl aus der Exportgalerie nach kurzer Zeit.
        /// </summary>
        private readonly DispatcherTimer dispatchExportSelection = new DispatcherTimer();

        /// <summary>
        /// Speichert den Dispatcher für das Aktivieren/Deaktivieren der
        /// Befehle im Ribbon und in der Symbolleiste.
        /// </summary>
        private readonly DispatcherTimer dispatcher = new DispatcherTimer();

        /// <summary>
        /// Verzögert die Ausgabe einer Meldung im Nachrichtenfenster.
        /// </summary>
        private readonly DispatcherTimer jobExecuted = new DispatcherTimer();

        /// <summary>
        /// Lässt das Nachrichten-Tab blinken.
        /// </summary>
        private readonly DispatcherTimer blinkTabItem = new DispatcherTimer();

        /// <summary>
        /// Beendet das Blinken des Nachrichten-Tabs.
        /// </summary>
        private readonly DispatcherTimer blinkTabItemStop = new DispatcherTimer();

        /// <summary>
        /// Lädt die Personen- und Schlüssellisten einmalig nach dem Start.
        /// </summary>
        private readonly DispatcherTimer DispatchListenPersonenSchluessel = new DispatcherTimer();

        /// <summary>
        /// Backing list for the key report gallery. Init replaces it through KeyReportCategories,
        /// so the gallery bound to that name gets the business layer's entries. The five lists
        /// below follow the same pattern for their galleries.
        /// </summary>
        private ObservableCollection<KeyGalleryListItem> myKeyReportCategories =
            new ObservableCollection<KeyGalleryListItem>();

        private ObservableCollection<KeyGalleryListItem> myCylinderReportCategories =
            new ObservableCollection<KeyGalleryListItem>();

        private ObservableCollection<KeyGalleryListItem> myOtherReportCategories =
            new ObservableCollection<KeyGalleryListItem>();

        private ObservableCollection<KeyGalleryListItem> mySchliessplanReportCategories =
            new ObservableCollection<KeyGalleryListItem>();

        private ObservableCollection<KeyGalleryListItem> myExportCategories =
            new ObservableCollection<KeyGalleryListItem>();

        /// <summary>
        /// Import gallery entries. Choosing one sets SelectedImport, which posts the import command
        /// with that entry.
        /// </summary>
        private ObservableCollection<KeyGalleryListItem> myImportCategories =
            new ObservableCollection<KeyGalleryListItem>();

        /// <summary>
        /// Die Daten für die Statistik.
        /// </summary>
        private KeyStatistik myBargraphDaten;

        /// <summary>
        /// Kann die Terminliste sicher aktualisiert werden.
        /// </summary>
        private bool myCanRefreshTerminliste;

        /// <summary>
        /// Verhindert das Update der CollectionViewSource für die Personenliste.
        /// </summary>
        private bool myDoNotRefreshPersonenCvs;

        /// <summary>
        /// Verhindert das Update der CollectionViewSource für die Schluesselliste.
        /// </summary>
        private bool myDoNotRefreshSchluesselCvs;

        /// <summary>
        /// Verhindert das Update der CollectionViewSource für die Schluesselliste mit Null Bestand.
        /// </summary>
        private bool myDoNotRefreshSchluesselNullBestandCvs;

        /// <summary>
        /// Der Lageplan und zugehoeriges.
        /// </summary>
        private LageplanZeichnen myLageplan;

        /// <summary>
        /// Gibt an ob das MaximumDatum geaendert wurde.
        /// </summary>
        private bool myOwnStartDate;

        /// <summary>
        /// Die Liste der anzuzeigenden Personen.
        /// </summary>
        private KeyPersonCollection myPersonen;

        /// <summary>
        /// Die Liste der anzuzeigenden Schluessel.
        /// </summary>
        private KeySchluesselExtendedCollection mySchluessel;

        /// <summary>
        /// Die gespeicherten Einstellungen des Hauptfensters.
        /// </summary>
        private HauptFensterSettings mySettings;

        /// <summary>
        /// Die Liste der anzuzeigenden faelligen Termine.
        /// </summary>
        private KeyEntleiheTerminCollection myTermine;

        /// <summary>
        /// Die Liste der Schluessel mit Bestand null
        /// </summary>
        private KeySchluesselCollection myNullBestand;

        /// <summary>
        /// Ende des Datumbereiches, fuer den Termine angezeigt werden
        /// </summary>
        private DateTime myTerminlisteEnde;

        /// <summary>
        /// Start des Datumbereiches, fuer den Termine angezeigt werden
        /// </summary>
        private DateTime myTerminlisteStart;

        /// <summary>
        /// Verteiler für Update-Nachrichten der einzelnen Fenster.
        /// </summary>
        private TinyMessengerHub myUpdateHub;

        /// <summary>
        /// Der Datenverteiler in der BLL der nicht in einer DB verlangt.
        /// </summary>
        private BusinessDbLess myBusinessDbLess;

        /// <summary>
        /// Haelt die Startposition des Mauszeigers fest. Wird zum Draggen von Personen auf einen Schluessel benoetigt.
        /// </summary>
        private System.Windows.Point startPoint;

        /// <summary>
        /// Die lokalisierten Texte.
        /// </summary>
        private Texte.Laden myTexte;

        /// <summary>
        /// Das Nachrichtenprogramm.
        /// </summary>
        private NotifyProgram notify;

        /// <summary>
        /// Der ausgewählte Bericht in der Galerie.
        /// </summary>
        private KeyGalleryListItem mySelectedReport;

        /// <summary>
        /// Der ausgewählte Import in der Galerie.
        /// </summary>
        private KeyGalleryListItem mySelectedImport;

        /// <summary>
        /// Der ausgewählte Export in der Galerie.
        /// </summary>
        private KeyGalleryListItem mySelectedExport;

        /// <summary>
        /// Hauptfenstertitel, Ändern bei laufender Applikation
        /// </summary>
        private string myWindowTitle;

        #endregion

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="HauptFenster"/> Klasse.
        /// </summary>
        public HauptFenster(ErrorReporting report)
        {
            // The error reporting object is stored before Init runs.
            reporting = report;
            // Init does all setup, including InitializeComponent, so the named controls can only
            // be used once it has returned.
            Init();
        }

        /// <summary>
        /// Behandelt einen aufgetretenen Fehler.
        /// </summary>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Liefert die Mausposition relativ zu einem Element.
        /// </summary>
        private delegate Point GetPositionDelegate(IInputElement element);

        /// <summary>
        /// Tritt auf, wenn ein Fehler auftritt.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Tritt ein, wenn eine Eigenschaft festgelegt wird.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #region Properties

        /// <summary>
        /// Letzer Fehler des Programmes
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Hauptfenstertitel, Ändern bei laufender Applikation
        /// </summary>
        public string WindowTitle
        {
            // Plain getter. The setter below raises a change so a binding on the window title
            // picks up the customer suffix that Init adds.
            get { return myWindowTitle; }
            set
            {
                // The field is set before the change is raised so that listeners read the new
                // title.
                myWindowTitle = value;
                NotifyPropertyChanged("WindowTitle");
            }
        }

        /// <summary>
        /// Ich bin eine Objektverwaltung?
        /// </summary>
        public Visibility IsObjektkey
        {
            get
            {
                // Collapsed, unlike Hidden, also frees the layout space of the Objekt elements
                // bound to this property. The value is read each time a binding evaluates it and
                // raises no change event.
                if (KeyMainVorgaben.HasObjektFeatures)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Key-group elements follow the group features, as the Objekt elements follow IsObjektkey.
        /// </summary>
        public Visibility IsGruppenkey
        {
            // Works like IsObjektkey, but for the group feature flag: the bound elements are
            // Visible when HasGroupFeatures is true and Collapsed otherwise.
            get { return KeyMainVorgaben.HasGroupFeatures ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Written by the report galleries when the user picks an entry. A non-null value posts the
        /// report command and then arms a two-second timer that writes null back, so the same entry
        /// can be chosen again later. Trace: pick entry A, ReportSelect(A) is queued, after 2000 ms
        /// the tick sets null, the setter re-enters, skips the command and stops the timer.
        /// </summary>
        public KeyGalleryListItem SelectedReport
        {
            get { return mySelectedReport; }
            set
            {
                // Set before RemoveSelectedReport runs, because that method reads the property to
                // choose between arming and stopping the timer.
                mySelectedReport = value;
                // Choosing a gallery entry runs its command with the entry as parameter, once the
                // gallery has finished its selection.
                if (value != null)
                {
                    // BeginInvoke defers the command until the gallery has finished its own
                    // selection handling. The lambda captures value, so the later reset to null
                    // does not change the parameter the command receives.
                    Dispatcher.BeginInvoke(new Action(() => CommandLibraryDaten.ReportSelect.Execute(value, this)));
                }

                // Arms or stops the clearing timer, depending on the value just stored.
                RemoveSelectedReport();
                NotifyPropertyChanged("SelectedReport");
            }
        }

        /// <summary>
        /// Same flow as SelectedReport for the import gallery: the import command is queued with
        /// the entry, and a timer clears the selection after two seconds.
        /// </summary>
        public KeyGalleryListItem SelectedImport
        {
            get { return mySelectedImport; }
            set
            {
                mySelectedImport = value;
                // Choosing a gallery entry runs its command with the entry as parameter, once the
                // gallery has finished its selection.
                if (value != null)
                {
                    // Deferred so the gallery completes the selection before the import runs; the
                    // captured entry is the command parameter.
                    Dispatcher.BeginInvoke(new Action(() => CommandLibraryImport.ImportSelect.Execute(value, this)));
                }

                RemoveSelectedImport();
                NotifyPropertyChanged("SelectedImport");
            }
        }

        /// <summary>
        /// Same flow as SelectedReport for the export gallery, running ExportSelect with the chosen
        /// entry.
        /// </summary>
        public KeyGalleryListItem SelectedExport
        {
            get { return mySelectedExport; }
            set
            {
                mySelectedExport = value;
                // Choosing a gallery entry runs its command with the entry as parameter, once the
                // gallery has finished its selection.
                if (value != null)
                {
                    // Deferred in the same way, with the captured entry passed to the export
                    // command.
                    Dispatcher.BeginInvoke(new Action(() => CommandLibraryExport.ExportSelect.Execute(value, this)));
                }

                RemoveSelectedExport();
                NotifyPropertyChanged("SelectedExport");
            }
        }

        /// <summary>
        /// Die Liste der Import Kategorien.
        /// </summary>
        public ObservableCollection<KeyGalleryListItem> ImportCategories
        {
            // The whole collection is replaced, not edited, so the setter raises a change for the
            // gallery binding. Init assigns it once from BusinessFunktionen.
            get { return myImportCategories; }
            set
            {
                myImportCategories = value;
                NotifyPropertyChanged("ImportCategories");
            }
        }

        /// <summary>
        /// Die Liste der Export Kategorien.
        /// </summary>
        public ObservableCollection<KeyGalleryListItem> ExportCategories
        {
            // Export gallery entries, replaced as a whole by Init.
            get { return myExportCategories; }
            set
            {
                myExportCategories = value;
                NotifyPropertyChanged("ExportCategories");
            }
        }

        /// <summary>
        /// Die Liste der Schlössplan Berichte.
        /// </summary>
        public ObservableCollection<KeyGalleryListItem> SchliessplanReportCategories
        {
            // Locking plan report entries; setter works like the other category lists.
            get { return mySchliessplanReportCategories; }
            set
            {
                mySchliessplanReportCategories = value;
                NotifyPropertyChanged("SchliessplanReportCategories");
            }
        }

        /// <summary>
        /// Die Liste der sonstigen Berichte.
        /// </summary>
        public ObservableCollection<KeyGalleryListItem> OtherReportCategories
        {
            // Other report entries; setter works like the other category lists.
            get { return myOtherReportCategories; }
            set
            {
                myOtherReportCategories = value;
                NotifyPropertyChanged("OtherReportCategories");
            }
        }

        /// <summary>
        /// Die Liste der Zylinderberichte.
        /// </summary>
        public ObservableCollection<KeyGalleryListItem> CylinderReportCategories
        {
            // Cylinder report entries; setter works like the other category lists.
            get { return myCylinderReportCategories; }
            set
            {
                myCylinderReportCategories = value;
                NotifyPropertyChanged("CylinderReportCategories");
            }
        }

        /// <summary>
        /// Die Liste der Schlüsselberichte.
        /// </summary>
        public ObservableCollection<KeyGalleryListItem> KeyReportCategories
        {
            // Key report entries; setter works like the other category lists.
            get { return myKeyReportCategories; }
            set
            {
                myKeyReportCategories = value;
                NotifyPropertyChanged("KeyReportCategories");
            }
        }

        /// <summary>
        /// Die Daten für die Statistik.
        /// </summary>
        public KeyStatistik BargraphDaten
        {
            // Statistics shown on the statistics tab. OnDeliveryAction reassigns it from
            // DatenSingleton when statistics are requested, and the setter raises the change the
            // chart binding needs.
            get { return myBargraphDaten; }
            set
            {
                myBargraphDaten = value;
                NotifyPropertyChanged("BargraphDaten");
            }
        }

        /// <summary>
        /// False from the moment DoUpdateTerminliste requests data until LongUpdateTerminliste has
        /// applied the result, so it tells bindings whether a due-date load is still pending.
        /// </summary>
        public bool CanRefreshTerminliste
        {
            get { return myCanRefreshTerminliste; }
            set
            {
                myCanRefreshTerminliste = value;
                NotifyPropertyChanged("CanRefreshTerminliste");
            }
        }

        /// <summary>
        /// Soll nach Ausführung der Application die Dokumente geöffnet werden? 
        /// </summary>
        public bool StartApplication
        {
            // Has no own field and passes reads and writes through to DatenSingleton. Init loads
            // it from the StartExcel entry of the YAML user configuration, and MainWindowClosing
            // writes it back there.
            get { return DatenSingleton.StartViewer; }
            set
            {
                DatenSingleton.SetStartViewer(value);
                NotifyPropertyChanged("StartApplication");
            }
        }

        /// <summary>
        /// Passes through to DatenSingleton. Init loads it from the ConvertXlsToPdf entry of the
        /// user configuration.
        /// </summary>
        public bool UsePdfReport
        {
            get { return DatenSingleton.UsePdfReports; }
            set
            {
                DatenSingleton.SetUsePdfReport(value);
                NotifyPropertyChanged("UsePdfReport");
            }
        }

        /// <summary>
        /// Passes through to DatenSingleton. Init loads it from the ConvertDocToPdf entry of the
        /// user configuration.
        /// </summary>
        public bool UsePdfDocuments
        {
            get { return DatenSingleton.UsePdfDocuments; }
            set
            {
                DatenSingleton.SetUsePdfDocuments(value);
                NotifyPropertyChanged("UsePdfDocument");
            }
        }

        /// <summary>
        /// Gibt den Zuordnungsgraph wieder
        /// </summary>
        public ZuordnungsGraph Graphic
        {
            // The graph created in Init. ShowGraph lists its edges when a graph message arrives.
            get { return graph; }
        }

        /// <summary>
        /// Gibt an ob das MaximumDatum geaendert wurde.
        /// </summary>
        public bool OwnStartDate
        {
            // Chooses the lower bound of the due-date query: with true, DoUpdateTerminliste uses
            // TerminlisteStart, with false it uses DateTime.MinValue. It is restored from and
            // saved to the window settings.
            get { return myOwnStartDate; }
            set
            {
                myOwnStartDate = value;
                NotifyPropertyChanged("OwnStartDate");
            }
        }

        /// <summary>
        /// Gibt die Personenliste wieder.
        /// </summary>
        public KeyPersonCollection Personenliste
        {
            // Returns whichever collection the last LongUpdatePersonenliste stored, and null
            // before the first load has finished.
            get { return myPersonen; }
        }

        /// <summary>
        /// Gibt die Schluessel wieder.
        /// </summary>
        public KeySchluesselExtendedCollection Schluesselliste
        {
            // Replaced by LongUpdateSchluessellisteExtended; null before the first key load.
            get { return mySchluessel; }
        }

        /// <summary>
        /// Gibt die Termine wieder.
        /// </summary>
        public KeyEntleiheTerminCollection Terminliste
        {
            // Replaced by LongUpdateTerminliste after each due-date query.
            get { return myTermine; }
        }

        /// <summary>
        /// Gibt die Schluessel mit Bestand 0 wieder.
        /// </summary>
        public KeySchluesselCollection NullBestandliste
        {
            // Replaced by LongUpdateNullBestand after each zero-stock query.
            get { return myNullBestand; }
        }

        /// <summary>
        /// Gibt den Maximumdatum-Anzeigezeitraum fuer die Termine wieder
        /// </summary>
        public DateTime TerminlisteEnde
        {
            // Upper bound of the due-date query. Init defaults it to 180 days from now, and
            // MainWindowLoaded overwrites it with the saved value.
            get { return myTerminlisteEnde; }
            set
            {
                myTerminlisteEnde = value;
                NotifyPropertyChanged("TerminlisteEnde");
            }
        }

        /// <summary>
        /// Gibt den Minimumdatum-Anzeigezeitraum fuer die Termine wieder
        /// </summary>
        public DateTime TerminlisteStart
        {
            // Lower bound of the due-date query, used only while OwnStartDate is true. Init
            // defaults it to ten years back, and the saved value replaces it on load.
            get { return myTerminlisteStart; }
            set
            {
                myTerminlisteStart = value;
                NotifyPropertyChanged("TerminlisteStart");
            }
        }

        #endregion

        #region Methoden

        #region Initalisierungsmethoden

        #region Initmesageboxex

        /// <summary>
        /// Init des Messageboxex
        /// </summary>
        private void InitMessageBox()
        {
            // These MessageBoxEx settings are static, so they apply to every message box the
            // program shows afterwards, not only to those shown by this window.
            MessageBoxEx.SetFont("Verdana", 14);
            // Makes this window the owner of the message boxes. It runs first in Init, before any
            // business call can raise a message.
            MessageBoxEx.ParentWindow = this;
            MessageBoxEx.SetMessageForeground(Colors.White);
            // Text and button backgrounds both use the same hex colour string.
            MessageBoxEx.SetMessageBackground(MessageBoxEx.ColorFromString("#148706"));
            MessageBoxEx.SetButtonBackground(MessageBoxEx.ColorFromString("#148706"));
            MessageBoxEx.SetButtonTemplateName("AefCustomButton");
            MessageBoxEx.SetMaxFormWidth(1000);
        }

        #endregion

        #endregion

        /// <summary>
        /// Entferne den ausgewählt Filterbericht wieder aus der Galerie
        /// </summary>
        private void RemoveSelectedReport()
        {
            // Runs from the SelectedReport setter. For a non-null selection it arms a one-shot
            // style timer whose tick writes null back into SelectedReport. That write re-enters
            // the setter, arrives here with null and disables the timer, so it stops after one
            // tick.
            if (SelectedReport != null)
            {
                // Two seconds leaves the chosen entry visible briefly before the gallery is
                // cleared.
                dispatchReportSelection.Interval = TimeSpan.FromMilliseconds(2000d);
                dispatchReportSelection.IsEnabled = true;
                // Writing through the property, not the field, also raises the change for the
                // gallery binding.
                dispatchReportSelection.Tick += (e, n) => { SelectedReport = null; };
            }
            else
            {
                // A null selection stops any pending tick.
                dispatchReportSelection.IsEnabled = false;
            }
        }

        /// <summary>
        /// Entferne den ausgewählt Importbericht wieder aus der Galerie
        /// </summary>
        private void RemoveSelectedImport()
        {
            // Same clearing cycle as RemoveSelectedReport, for the import gallery.
            if (SelectedImport != null)
            {
                dispatchImportSelection.Interval = TimeSpan.FromMilliseconds(2000d);
                dispatchImportSelection.IsEnabled = true;
                dispatchImportSelection.Tick += (e, n) => { SelectedImport = null; };
            }
            else
            {
                dispatchImportSelection.IsEnabled = false;
            }
        }

        /// <summary>
        /// Entferne den ausgewählt Exportbericht wieder aus der Galerie
        /// </summary>
        private void RemoveSelectedExport()
        {
            // Same clearing cycle as RemoveSelectedReport, for the export gallery.
            if (SelectedExport != null)
            {
                dispatchExportSelection.Interval = TimeSpan.FromMilliseconds(2000d);
                dispatchExportSelection.IsEnabled = true;
                dispatchExportSelection.Tick += (e, n) => { SelectedExport = null; };
            }
            else
            {
                dispatchExportSelection.IsEnabled = false;
            }
        }

        #region Bedingungen fuer Filter

        /// <summary>
        /// Filter test for one person, called by CvsPersonenFilter for each item on every view
        /// refresh. It matches a case-insensitive substring, using the current culture, against
        /// both name lines, department, personnel number and tags. An empty search text matches
        /// every person, because IndexOf of an empty string returns 0. Virtual so that a derived
        /// window can change the rule.
        /// </summary>
        public virtual bool FindeSuchbegriffPersonen(string suchText, object suchObjekt)
        {
            // The persons view passes its KeyPerson items as plain objects.
            KeyPerson person = suchObjekt as KeyPerson;

            // Name1, Name2, Abteilung and Personalnummer are read without a null check, so they
            // must hold strings.
            bool suchName1 = person.Adresse.Name1.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            bool suchName2 = person.Adresse.Name2.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            bool suchAbteilung = person.Abteilung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            bool suchPersonalnummer = person.Personalnummer.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            
            bool suchTag = false;
            // Tags are optional and are only searched when present.
            if (!string.IsNullOrEmpty(person.ElementTags))
            {
                // Separators are removed before the search, so the text can span two tags: tags
                // "ab;cd" become "abcd", and a search for "bc" matches.
                string tags = person.ElementTags.Replace(";", "");
                suchTag = tags.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            }
            // A match in any one field is enough to keep the person in the list.
            return suchName1 || suchName2 || suchAbteilung || suchPersonalnummer || suchTag;
        }

        /// <summary>
        /// Filter test for one lendable key. It searches name, number and stamping, plus the
        /// barcode and the tags of the wrapped key when these are set. An empty search text keeps
        /// every key.
        /// </summary>
        public virtual bool FindeSuchbegriffSchluessel(string suchText, object suchObjekt)
        {
            KeySchluesselExtended schluessel = suchObjekt as KeySchluesselExtended;

            bool suchBezeichnung = schluessel.Bezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            bool suchNummer = schluessel.Nummer.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            bool suchPraegung = schluessel.Praegung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            bool suchBarcode = false;
            // The barcode is optional; a key without one can still match through its other fields.
            if (!string.IsNullOrEmpty(schluessel.Barcode))
            {
                suchBarcode = schluessel.Barcode.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            }

            bool suchTag = false;
            // The tags belong to the inner Schluessel, not to the extended wrapper.
            if (!string.IsNullOrEmpty(schluessel.Schluessel.ElementTags))
            {
                // As with persons, the semicolons are removed so that a search can run across the
                // tag boundaries.
                string tags = schluessel.Schluessel.ElementTags.Replace(";", "");
                suchTag = tags.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            }

            return suchBezeichnung || suchNummer || suchPraegung || suchBarcode || suchTag;
        }

        /// <summary>
        /// Filter test for the zero-stock list, whose items are plain KeySchluessel objects. It
        /// checks name, number, stamping and tags; these items have no barcode field to search.
        /// </summary>
        public virtual bool FindeSuchbegriffSchluesselNullBestand(string suchText, object suchObjekt)
        {
            KeySchluessel schluessel = suchObjekt as KeySchluessel;

            bool suchBezeichnung = schluessel.Bezeichnung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            bool suchNummer = schluessel.Nummer.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            bool suchPraegung = schluessel.Praegung.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            bool suchTag = false;
            if (!string.IsNullOrEmpty(schluessel.ElementTags))
            {
                string tags = schluessel.ElementTags.Replace(";", "");
                suchTag = tags.IndexOf(suchText, StringComparison.CurrentCultureIgnoreCase) != -1;
            }

            return suchBezeichnung || suchNummer || suchPraegung || suchTag;
        }

        #endregion

        /// <summary>
        /// Setzt den Suchtext im Suchfeld der Personen
        /// </summary>
        /// <param name="text"></param>
        public void SetPersonenSuchText(string text)
        {
            // TextChanged runs synchronously while Text is set. The flag makes the handler return
            // early, so restoring a saved text neither colours the box nor refreshes the view. The
            // flag is cleared again right after.
            myDoNotRefreshPersonenCvs = true;
            tbSucheListViewPersonen.Text = text;
            myDoNotRefreshPersonenCvs = false;
        }

        /// <summary>
        /// Setzt den Suchtext im Suchfeld der Schlüssel
        /// </summary>
        /// <param name="text"></param>
        public void SetSchluesselSuchText(string text)
        {
            // Same suppression for the key search box.
            myDoNotRefreshSchluesselCvs = true;
            tbSucheListViewSchluessel.Text = text;
            myDoNotRefreshSchluesselCvs = false;
        }

        /// <summary>
        /// Setzt den Suchtext im Suchfeld der Schlüssel mit Bestand null
        /// </summary>
        /// <param name="text"></param>
        public void SetSchluesselNullBestandSuchText(string text)
        {
            // Same suppression for the zero-stock search box.
            myDoNotRefreshSchluesselNullBestandCvs = true;
            tbSucheListViewSchluesselNullBestand.Text = text;
            myDoNotRefreshSchluesselNullBestandCvs = false;
        }

        /// <summary>
        /// Find a parent element.
        /// </summary>
        /// <typeparam name="T">Type of the element to look for.</typeparam>
        /// <param name="current">The current element.</param>
        /// <returns>The first element of type T or null.</returns>
        private static T FindAnchestor<T>(DependencyObject current) where T : DependencyObject
        {
            // Walks up the visual tree from current, testing current itself first, and returns the
            // first element of type T. It returns null once the root is passed. The drag handlers
            // use it to get from the clicked inner element to its ListViewItem.
            do
            {
                if (current is T)
                {
                    return (T)current;
                }

                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);
            return null;
        }

        /// <summary>
        /// Get the current index in the ListView.
        /// </summary>
        /// <param name="getPosition">Lambda to get the mouse position.</param>
        /// <param name="view">The current ListView.</param>
        /// <returns>The index in the ListView.</returns>
        private static int GetCurrentIndex(GetPositionDelegate getPosition, ListView view)
        {
            // Scans the rows in order and returns the first one whose bounds contain the mouse, or
            // -1. Example: with three rows and the pointer over the second, it returns 1.
            int index = -1;
            for (int i = 0; i < view.Items.Count; i++)
            {
                ListViewItem item = GetListViewItem(i, view);
                if (item == null)
                {
                    // A missing container ends the scan with -1, even if later rows exist.
                    return index;
                }

                // getPosition is the drop event's GetPosition, so each row is tested against the
                // pointer position of that event.
                if (IsMouseOverTarget(item, getPosition))
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        /// <summary>
        /// Get a ListViewItem.
        /// </summary>
        /// <param name="index">The index in the ListView.</param>
        /// <param name="view">The current ListView.</param>
        /// <returns>The ListViewItem or null.</returns>
        private static ListViewItem GetListViewItem(int index, ListView view)
        {
            // Until the generator reports ContainersGenerated, ContainerFromIndex cannot be relied
            // on, so null is returned and the caller gives up.
            if (view.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                return null;
            }

            return view.ItemContainerGenerator.ContainerFromIndex(index) as ListViewItem;
        }

        /// <summary>
        /// Check if the mouse is over a certain element.
        /// </summary>
        /// <param name="target">The element to check if the mouse is over.</param>
        /// <param name="getPosition">Lambda to get the mouse position.</param>
        /// <returns>True if the mouse is over the element.</returns>
        private static bool IsMouseOverTarget(Visual target, GetPositionDelegate getPosition)
        {
            // The bounds are in the target's own coordinates. Calling getPosition with the same
            // target puts the mouse point in that space too, so Contains compares matching
            // coordinates.
            System.Windows.Rect bounds = VisualTreeHelper.GetDescendantBounds(target);
            Point mousePos = getPosition((IInputElement)target);
            return bounds.Contains(mousePos);
        }

        #region CheckChanged von Personen-Sort-Buttons

        /// <summary>
        /// Die Bedingungen, wann die Personen auf aufsteigend sortiert werden.
        /// </summary>
        private void BtnPersonenAscendingClick(object sender, RoutedEventArgs e)
        {
            // Keeps the two sort toggles opposite: checking ascending unchecks descending and the
            // other way round. ChangeSortingPersonen then reads only the descending button.
            btnDescendingListViewPersonen.IsChecked = !btnAscendingListViewPersonen.IsChecked;
            ChangeSortingPersonen();
        }

        /// <summary>
        /// Die Bedingungen, wann die Personen auf absteigend sortiert werden.
        /// </summary>
        private void BtnPersonenDescendingClick(object sender, RoutedEventArgs e)
        {
            // Mirror of the ascending handler for the descending toggle.
            btnAscendingListViewPersonen.IsChecked = !btnDescendingListViewPersonen.IsChecked;
            ChangeSortingPersonen();
        }

        #endregion

        #region CheckChanged von Schluessel-Sort-Buttons

        /// <summary>
        /// Die Bedingungen, wann die Schluessel auf aufsteigend sortiert werden.
        /// </summary>
        private void BtnSchluesselAscendingClick(object sender, RoutedEventArgs e)
        {
            // Same opposite-toggle rule for the key list.
            btnDescendingListViewSchluessel.IsChecked = !btnAscendingListViewSchluessel.IsChecked;
            ChangeSortingSchluessel();
        }

        /// <summary>
        /// Die Bedingungen, wann die Schluessel auf absteigend sortiert werden.
        /// </summary>
        private void BtnSchluesselDescendingClick(object sender, RoutedEventArgs e)
        {
            // Mirror for the key list's descending toggle.
            btnAscendingListViewSchluessel.IsChecked = !btnDescendingListViewSchluessel.IsChecked;
            ChangeSortingSchluessel();
        }

        #endregion

        #region CheckChanged von Schluessel-Sort-Buttons fuer das Tab Schluessel mit null Bestand

        /// <summary>
        /// Die Bedingungen, wann die Schluessel mit Bestand Null auf aufsteigend sortiert werden.
        /// </summary>
        private void BtnSchluesselNullBestandAscendingClick(object sender, RoutedEventArgs e)
        {
            // Same opposite-toggle rule for the zero-stock list.
            btnDescendingListViewSchluesselNullBestand.IsChecked = !btnAscendingListViewSchluesselNullBestand.IsChecked;
            ChangeSortingSchluesselNullBestand();
        }

        /// <summary>
        /// Die Bedingungen, wann die Schluessel mit Bestand Null auf absteigend sortiert werden.
        /// </summary>
        private void BtnSchluesselNullBestandDescendingClick(object sender, RoutedEventArgs e)
        {
            // Mirror for the zero-stock list's descending toggle.
            btnAscendingListViewSchluesselNullBestand.IsChecked = !btnDescendingListViewSchluesselNullBestand.IsChecked;
            ChangeSortingSchluesselNullBestand();
        }

        #endregion

        /// <summary>
        /// Aendert die Sortierung der Personenliste
        /// </summary>
        private void ChangeSortingPersonen()
        {
            // FindResource throws if the resource is missing, so the XAML must define
            // myCollectionPersonen. The sort is rebuilt as a single key on Adresse.Name1, and only
            // the descending button decides the direction.
            CollectionViewSource myView = (CollectionViewSource)FindResource("myCollectionPersonen");

            // Clearing first leaves exactly one sort key instead of adding a new one on each
            // click.
            myView.SortDescriptions.Clear();

            System.ComponentModel.SortDescription sd = new System.ComponentModel.SortDescription
            {
                PropertyName = "Adresse.Name1",
                Direction = System.ComponentModel.ListSortDirection.Ascending
            };
            if (btnDescendingListViewPersonen.IsChecked == true)
            {
                sd.Direction = System.ComponentModel.ListSortDirection.Descending;
            }

            myView.SortDescriptions.Add(sd);

            // View is null until the source has a collection, and then there is nothing to
            // refresh.
            if (myView.View != null)
            {
                myView.View.Refresh();
            }
        }

        /// <summary>
        /// Aendert die Sortierung der SchluesselListe
        /// </summary>
        private void ChangeSortingSchluessel()
        {
            // Same rebuild for the key list, sorted by Bezeichnung.
            CollectionViewSource myView = (CollectionViewSource)FindResource("myCollectionSchluessel");

            myView.SortDescriptions.Clear();

            System.ComponentModel.SortDescription sd = new System.ComponentModel.SortDescription
            {
                PropertyName = "Bezeichnung",
                Direction = System.ComponentModel.ListSortDirection.Ascending
            };
            if (btnDescendingListViewSchluessel.IsChecked == true)
            {
                sd.Direction = System.ComponentModel.ListSortDirection.Descending;
            }

            myView.SortDescriptions.Add(sd);

            if (myView.View != null)
            {
                myView.View.Refresh();
            }
        }

        /// <summary>
        /// Aendert die Sortierung der Schluessel mit dem Bestand null
        /// </summary>
        private void ChangeSortingSchluesselNullBestand()
        {
            // Same rebuild for the zero-stock list, sorted by Bezeichnung.
            CollectionViewSource myView =
                (CollectionViewSource)FindResource("myCollectionNullBestand");

            myView.SortDescriptions.Clear();

            System.ComponentModel.SortDescription sd = new System.ComponentModel.SortDescription
            {
                PropertyName = "Bezeichnung",
                Direction = System.ComponentModel.ListSortDirection.Ascending
            };
            if (btnDescendingListViewSchluesselNullBestand.IsChecked == true)
            {
                sd.Direction = System.ComponentModel.ListSortDirection.Descending;
            }

            myView.SortDescriptions.Add(sd);

            if (myView.View != null)
            {
                myView.View.Refresh();
            }
        }

        /// <summary>
        /// Die Bedingung, nach welcher die Personenliste gefiltert wird.
        /// </summary>
        private void CvsPersonenFilter(object sender, FilterEventArgs e)
        {
            // Called for every item on each refresh of the persons view. It reads the search box
            // text at that moment, so a refresh is needed to apply new text.
            e.Accepted = FindeSuchbegriffPersonen(tbSucheListViewPersonen.Text, e.Item);
        }

        /// <summary>
        /// Die Bedingung, nach welcher die Schlüsselliste gefiltert wird.
        /// </summary>
        private void CvsSchluesselFilter(object sender, FilterEventArgs e)
        {
            // Per-item filter for the key view, using the key search box.
            e.Accepted = FindeSuchbegriffSchluessel(tbSucheListViewSchluessel.Text, e.Item);
        }

        /// <summary>
        /// Die Bedingung, nach welcher die Schlüsselliste mit Bestand 0 gefiltert wird.
        /// </summary>
        private void CvsSchluesselFilterNullBestand(object sender, FilterEventArgs e)
        {
            // Per-item filter for the zero-stock view, using its own search box.
            e.Accepted = FindeSuchbegriffSchluesselNullBestand(
                tbSucheListViewSchluesselNullBestand.Text,
                e.Item);
        }

        /// <summary>
        /// Asks the business layer for a task with all active persons. If no task is returned,
        /// nothing happens. The continuation is scheduled on the captured synchronization context,
        /// so this must be called on the UI thread, where LongUpdatePersonenliste can safely touch
        /// the view and the resources.
        /// </summary>
        private void DoUpdatePersonenliste()
        {
          var _result = meineDaten.GetTaskDatenAlleAktivePersonen;

          _result
              ?.ContinueWith(
                  t => LongUpdatePersonenliste(t.Result),
                  TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Aktualisiert die Schluesselliste
        /// </summary>
        private void DoUpdateSchluesselliste()
        {
            // Same pattern for lendable keys; LongUpdateSchluessellisteExtended applies the result
            // on the UI thread.
            var _result = meineDaten.GetTaskDatenAlleAusleihbarenSchluesselExtended;

            _result
               ?.ContinueWith(
                 t => LongUpdateSchluessellisteExtended(t.Result),
                 TaskScheduler.FromCurrentSynchronizationContext());

        }

        /// <summary>
        /// Terminliste neu aufbauen.
        /// </summary>
        private void DoUpdateTerminliste()
        {
            // Cleared here and set again only by LongUpdateTerminliste, so it is false while the
            // query is running.
            CanRefreshTerminliste = false;

            Task<CollectionTask> meineTerminTask;

            // Example: with OwnStartDate false and an end date 180 days ahead, the query runs from
            // DateTime.MinValue, so every older entry up to that end date is included.
            if (OwnStartDate)
            {
              meineTerminTask =    meineDaten.GetTaskDatenTerminliste(TerminlisteStart, TerminlisteEnde);
            }
            else
            {
              meineTerminTask =  meineDaten.GetTaskDatenTerminliste(DateTime.MinValue, TerminlisteEnde);
            }

            // The continuation runs on the UI thread, because LongUpdateTerminliste swaps the
            // collection and uses FindResource.
            meineTerminTask?.ContinueWith(t => LongUpdateTerminliste(t.Result),TaskScheduler.FromCurrentSynchronizationContext());

        }

        /// <summary>
        /// Schluessel  mit Bestand Null  neu aufbauen.
        /// </summary>
        private void DoUpdateNullBestand()
        {
            // Same pattern for keys with zero stock, applied by LongUpdateNullBestand.
            var _result = meineDaten.GetTaskDatenNullBestandSchluessel;

            _result
                ?.ContinueWith(
                  t => LongUpdateNullBestand(t.Result),
                  TaskScheduler.FromCurrentSynchronizationContext());
        }

        #region Laden aus Server

        /// <summary>
        /// Gibt den TinyMessengerHub wieder, welcher bei den einzelnen
        /// Vorgängen als Verteiler genutzt wird.
        /// </summary>
        /// <returns></returns>
        private TinyMessengerHub GetTinyMessengerHub()
        {
            // der eizge und einmalige Zugriff auf die Gruppe.
            return new TinyMessengerHub();
        }

        #endregion

        #region Multi Language

        /// <summary>
        /// Chooses the program language: it uses "de" unless an English language file exists in the
        /// common location or, failing that, in the user location. Example: only the user file
        /// exists, so the first test fails, the second succeeds and "en" is used. It sets the UI
        /// culture, the formatting culture and the LocalizeDictionary culture used by localized
        /// XAML texts. It runs in Init before InitializeComponent, so the controls are created in
        /// the chosen language.
        /// </summary>
        private static void Preset_language()
        {
            string country = "de";
            string englishFile = PathAndFiles.CommonLocalLanguageFileEn;
            FileInfo info = new FileInfo(englishFile);
            if (info.Exists)
            {
                // Englisch
                country = "en";
            }
            else
            {
                if (File.Exists(PathAndFiles.UserLocalLanguageFileEn))
                {
                    // Englisch
                    country = "en";
                }
            }
            // Only the current thread's cultures change; here that is the UI thread that runs
            // Init.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(country);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(country);
            LocalizeDictionary.Instance.Culture = System.Globalization.CultureInfo.GetCultureInfo(country);
        }

        #endregion

        /// <summary>
        /// Constructor setup, in a fixed order. Message boxes and language come first, then data
        /// access, the statistics object and date defaults. Next come the command requery timer and
        /// the update hub, and only then InitializeComponent, since later steps use named controls.
        /// Last come the floor plan, data contexts, user configuration, galleries and title.
        /// </summary>
        private void Init()
        {
            InitMessageBox();
            Preset_language();

            // The localized texts, used here to build the customer part of the title.
            myTexte = new Texte.Laden();

            meineDaten = new Rennorex.Schluesselverwaltung.BusinessLayer.BusinessDaten();
            // Errors raised by the business layer reach Daten_ErrorFired, which records them in
            // LastError and raises this window's ErrorFired.
            meineDaten.ErrorFired += Daten_ErrorFired;

            // The statistics object is registered in the singleton and read back through
            // BargraphDaten. The field is assigned directly, since no binding exists yet.
            DatenSingleton.SetPieDaten(new KeyStatistik());
            myBargraphDaten = DatenSingleton.BargraphDaten;

            // Defaults only; MainWindowLoaded replaces both dates with the saved settings.
            TerminlisteStart = DateTime.Now.AddYears(-10);
            TerminlisteEnde = DateTime.Now.AddDays(180);

            // Every 500 ms InvalidateRequerySuggested makes WPF re-run CanExecute for the ribbon
            // and toolbar commands. Availability changed by background loads or by data outside
            // input events is then reflected without user input.
            dispatcher.Interval = TimeSpan.FromMilliseconds(500);
            dispatcher.IsEnabled = true;
            dispatcher.Tick += (e, n) =>
                {
                    // Screen-Update erzwingen
                    CommandManager.InvalidateRequerySuggested();
                };

            #region Verteiler

            // Registered in the singleton so that other parts can fill the graph that ShowGraph
            // later lists.
            graph = new ZuordnungsGraph();
            DatenSingleton.SetHauptFensterBasicLayout(graph);

            // The hub is subscribed before it is published through DatenSingleton, so the first
            // message sent by any window already reaches OnDeliveryAction.
            myUpdateHub = GetTinyMessengerHub();
            myUpdateHub.Subscribe<TinyUpdateMessage>(OnDeliveryAction);
            DatenSingleton.SetHauptFensterUpdateHub(myUpdateHub);

            #endregion

            // Creates the XAML controls. Everything below may use named elements such as Diagram
            // or the list views.
            InitializeComponent();

            // The floor plan drawing needs the Diagram control, so it can only be built after
            // InitializeComponent.
            myLageplan = new LageplanZeichnen(Diagram, true);
            DatenSingleton.SetHauptFensterZeichnung(myLageplan);

            // Tries to show the floor plan that was used last.
            myLageplan.TryLoadingLastLageplan();

            // Bindings in the XAML resolve against this window's properties.
            DataContext = this;

            // These take the collections as they are at this moment; later loads replace the
            // collections and raise changes on the window properties.
            ListViewTermine.DataContext = Terminliste;
            ListViewPersonen.DataContext = Personenliste;
            ListViewSchluessel.DataContext = Schluesselliste;

            // Reads the YAML user configuration and copies its three output switches into
            // DatenSingleton, which the switch properties above read.
            YamlConfigUserData user = new YamlConfigUserData();

            DatenSingleton.SetStartViewer(user.ConfigFromFile.StartExcel);
            DatenSingleton.SetUsePdfDocuments(user.ConfigFromFile.ConvertDocToPdf);
            DatenSingleton.SetUsePdfReport(user.ConfigFromFile.ConvertXlsToPdf);

            #region Hauptfenstertitel Anpassen
            // Am Kundentext soll der Text im Fenstertitel angehängt werden.
            lblLicense.Text = BusinessFunktionen.Details.LicenseVersion;

            // Each assignment goes through the property setter, which raises the change for the
            // matching gallery binding.
            KeyReportCategories = BusinessFunktionen.ReportSchluesselListenWerte();
            CylinderReportCategories = BusinessFunktionen.ReportCylinderListenWerte();
            OtherReportCategories = BusinessFunktionen.ReportOtherListenWerte();
            SchliessplanReportCategories = BusinessFunktionen.ReportSchliessplanWerte();
            ImportCategories = BusinessFunktionen.ImportListenWerte();
            ExportCategories = BusinessFunktionen.ExportListenWerte();

            // The title starts as the program title. When the licence matrix names a current
            // customer, the localized CUSTOMER text and the customer name are appended, so title T
            // and customer C give T + CUSTOMER text + C.
            WindowTitle = BusinessFunktionen.ProgrammTitle;
            string customer = BusinessFunktionen.GetMatrix().CurrentCustomer;
            // Its errors go to the same Daten_ErrorFired handler as the data layer's.
            myBusinessDbLess = new BusinessDbLess();
            myBusinessDbLess.ErrorFired += Daten_ErrorFired;
            if (!string.IsNullOrEmpty(customer))
            {
                WindowTitle = BusinessFunktionen.ProgrammTitle + myTexte.LokalisierterText("CUSTOMER") + customer;
            }
            #endregion
        }

        #endregion

        #region Drag

        /// <summary>
        /// DragDrop Actions
        /// </summary>
        private void ListViewPersonenDragEnter(object sender, DragEventArgs e)
        {
            // The persons list accepts only a key dragged from elsewhere: a drag without the
            // KeySchluesselExtended format, or one started in this same list, shows the no-drop
            // cursor.
            if (!e.Data.GetDataPresent("KeySchluesselExtended") || sender == e.Source)
            {
                e.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Handles a key dropped onto a person. GetCurrentIndex finds the row under the pointer; a
        /// drop beside the rows gives -1 and does nothing. Otherwise FunktionenBewegung shows the
        /// drop information for that person and the key wrapped in the dragged item.
        /// </summary>
        private void ListViewPersonenDrop(object sender, DragEventArgs e)
        {
            // Handle move only if the source is the other ListView.
            if (e.Data.GetDataPresent("KeySchluesselExtended"))
            {
                // Get the drag container
                KeySchluesselExtended keyAusleih =
                e.Data.GetData("KeySchluesselExtended") as KeySchluesselExtended;

                // The event's GetPosition method matches GetPositionDelegate and is passed as the
                // position source.
                int index = GetCurrentIndex(e.GetPosition, ListViewPersonen);
                if (index != -1)
                {
                    ListViewItem draggedOverItem = GetListViewItem(index, ListViewPersonen);

                    // The container's Content is the data item bound to that row.
                    KeyPerson person = draggedOverItem.Content as KeyPerson;

                    FunktionenBewegung bewegung = new FunktionenBewegung();
                    bewegung.ShowDropInfo(person, keyAusleih.Schluessel);
                }
            }
        }

        /// <summary>
        /// Stores the press point in window coordinates. The move handler compares against it in
        /// the same coordinates to decide whether a drag has started.
        /// </summary>
        private void ListViewPersonenPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Starts a person drag once the left button is held and the pointer has moved farther than
        /// the system's minimum drag distance on either axis. Example: with a minimum of 4 px, a 5
        /// px horizontal move starts the drag and a 3 px move in both axes does not.
        /// </summary>
        private void ListViewPersonenPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Get the current mouse position
            System.Windows.Point mousePos = e.GetPosition(null);
            // Only the size of the difference matters, so its sign is ignored by the Abs calls
            // below.
            Vector diff = startPoint - mousePos;

            if (e.LeftButton == MouseButtonState.Pressed &&
                (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                 Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance))
            {
                // Get the dragged ListViewItem
                ListView listView = sender as ListView;

                // OriginalSource is usually an inner element such as a text block. Walking up
                // finds its row; a press outside any row returns without starting a drag.
                if (!(FindAnchestor<ListViewItem>((DependencyObject)e.OriginalSource) is ListViewItem listViewItem))
                {
                    return;
                }

                // Find the data behind the ListViewItem
                KeyPerson keyPerson = (KeyPerson)listView.ItemContainerGenerator.
                    ItemFromContainer(listViewItem);
                // The format name "KeyPerson" is the one the key list's DragEnter and Drop check
                // for.
                DataObject dragData = new DataObject("KeyPerson", keyPerson);

                // Initialize the drag & drop operation
                DragDrop.DoDragDrop(listViewItem, dragData, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// The key list accepts only a person dragged from elsewhere; any other drag shows the
        /// no-drop cursor.
        /// </summary>
        private void ListViewSchluesselDragEnter(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent("KeyPerson") || sender == e.Source)
            {
                e.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Handles a person dropped onto a key row. It finds the row under the pointer and passes
        /// the person and the row's inner key to the same ShowDropInfo as the opposite direction,
        /// so both drag directions lead to the same dialog.
        /// </summary>
        private void ListViewSchluesselDrop(object sender, DragEventArgs e)
        {
            // Handle move only if the source is the other ListView.
            if (e.Data.GetDataPresent("KeyPerson"))
            {
                // Get the drag container
                KeyPerson person = e.Data.GetData("KeyPerson") as KeyPerson;

                // -1 means the drop was not over a row, and nothing happens.
                int index = GetCurrentIndex(e.GetPosition, ListViewSchluessel);
                if (index != -1)
                {
                    ListViewItem draggedOverItem = GetListViewItem(index, ListViewSchluessel);
                    KeySchluesselExtended keyAusleih = draggedOverItem.Content as KeySchluesselExtended;

                    FunktionenBewegung bewegung = new FunktionenBewegung();
                    bewegung.ShowDropInfo(person, keyAusleih.Schluessel);
                }
            }
        }

        /// <summary>
        /// Start point for a key drag, in window coordinates, read by the move handler below.
        /// </summary>
        private void ListViewSchluesselPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            startPoint = e.GetPosition(null);
        }

        /// <summary>
        /// Starts a key drag under the same threshold rule as the persons list.
        /// </summary>
        private void ListViewSchluesselPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Get the current mouse position
            System.Windows.Point mousePos = e.GetPosition(null);
            Vector diff = startPoint - mousePos;

            if (e.LeftButton == MouseButtonState.Pressed &&
                (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                 Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance))
            {
                // Get the dragged ListViewItem
                ListView listView = sender as ListView;

                // Only presses on a row can start a drag.
                if (!(FindAnchestor<ListViewItem>((DependencyObject)e.OriginalSource) is ListViewItem listViewItem))
                {
                    return;
                }

                // Find the data behind the ListViewItem
                KeySchluesselExtended key = (KeySchluesselExtended)listView.ItemContainerGenerator.
                    ItemFromContainer(listViewItem);
                // The KeySchluesselExtended format is what the persons list checks for.
                DataObject dragData = new DataObject("KeySchluesselExtended", key);

                // Initialize the drag & drop operation
                DragDrop.DoDragDrop(listViewItem, dragData, DragDropEffects.Move);
            }
        }

        #endregion

        #region Long Tasks

        /// <summary>
        /// Aktualisiert die Liste der Personen mit evtl. neuen Daten.
        /// </summary>
        /// <param name="result"></param>
        private void LongUpdatePersonenliste(CollectionTask result)
        {
            // Runs on the UI thread as the continuation of DoUpdatePersonenliste. It stores the
            // new collection and resets the view to a single ascending sort on Adresse.Name1.
            // After the refresh, the change for Personenliste makes bindings on that name read the
            // new collection.
            myPersonen = result.OwnCollection as KeyPersonCollection;

            // Looked up by key, so the XAML must define myCollectionPersonen.
            CollectionViewSource myView = (CollectionViewSource)FindResource("myCollectionPersonen");

            myView.SortDescriptions.Clear();

            System.ComponentModel.SortDescription sd = new System.ComponentModel.SortDescription
            {
                PropertyName = "Adresse.Name1",
                Direction = System.ComponentModel.ListSortDirection.Ascending
            };

            myView.SortDescriptions.Add(sd);

            if (myView.View != null)
            {
                myView.View.Refresh();
            }

            NotifyPropertyChanged("Personenliste");
        }

        /// <summary>
        /// Aktualisiert die Liste der Schluessel  mit evtl. neuen Daten.
        /// </summary> 
        /// <param name="result"></param>
        private void LongUpdateSchluessellisteExtended(CollectionTask result)
        {

            // The key list counterpart, sorting ascending by Bezeichnung before it announces
            // Schluesselliste.
            mySchluessel = result.OwnCollection as KeySchluesselExtendedCollection;

            CollectionViewSource myView = (CollectionViewSource)FindResource("myCollectionSchluessel");

            myView.SortDescriptions.Clear();

            System.ComponentModel.SortDescription sd = new System.ComponentModel.SortDescription
            {
                PropertyName = "Bezeichnung",
                Direction = System.ComponentModel.ListSortDirection.Ascending
            };

            myView.SortDescriptions.Add(sd);

            if (myView.View != null)
            {
                myView.View.Refresh();
            }
            NotifyPropertyChanged("Schluesselliste");
        }

        /// <summary>
        /// Aktualisiert die Terminliste mit evtl. neuen Daten.
        /// </summary> 
        /// <param name="result"></param>
        private void LongUpdateTerminliste(CollectionTask result)
        {
            // Stores the new due-date collection and sorts it by RueckgabeDatum, earliest first.
            myTermine = result.OwnCollection as KeyEntleiheTerminCollection;
            CollectionViewSource myView = (CollectionViewSource)FindResource("myCollectionTermine");

            myView.SortDescriptions.Clear();

            System.ComponentModel.SortDescription sd = new System.ComponentModel.SortDescription
            {
                PropertyName = "RueckgabeDatum",
                Direction = System.ComponentModel.ListSortDirection.Ascending
            };

            myView.SortDescriptions.Add(sd);

            if (myView.View != null)
            {
                myView.View.Refresh();
            }

            NotifyPropertyChanged("Terminliste");

            // Set last, after the new list has been announced, which ends the pending state that
            // DoUpdateTerminliste started.
            CanRefreshTerminliste = true;
        }

        /// <summary>
        /// Aktualisiert die Schluessel mit Bestand Null mit evtl. neuen Daten.
        /// </summary> 
        /// <param name="result"></param>
        private void LongUpdateNullBestand(CollectionTask result)
        {
            // The zero-stock counterpart, sorted ascending by Bezeichnung and announced as
            // NullBestandliste.
            myNullBestand = result.OwnCollection as KeySchluesselCollection;

            CollectionViewSource myView = (CollectionViewSource)FindResource("myCollectionNullBestand");

            myView.SortDescriptions.Clear();

            System.ComponentModel.SortDescription sd = new System.ComponentModel.SortDescription
            {
                PropertyName = "Bezeichnung",
                Direction = System.ComponentModel.ListSortDirection.Ascending
            };

            myView.SortDescriptions.Add(sd);

            if (myView.View != null)
            {
                myView.View.Refresh();
            }
            NotifyPropertyChanged("NullBestandliste");
        }

        #endregion

        #region Hauptfenster-Event

        /// <summary>
        /// Saves the window state into mySettings: expanders, the person and key search texts, the
        /// date range, grid sizes and the selected tab. It then writes StartExcel to the YAML user
        /// file and ends the process.
        /// </summary>
        void MainWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            mySettings.ExpanderStatePersonen = expOptionenListViewPersonen.IsExpanded;
            mySettings.ExpanderStateSchluessel = expOptionenListViewSchluessel.IsExpanded;

            mySettings.SuchTextPersonen = tbSucheListViewPersonen.Text;
            mySettings.SuchTextSchluessel = tbSucheListViewSchluessel.Text;

            mySettings.OwnStartDate = OwnStartDate;
            mySettings.ListStartDate = TerminlisteStart;
            mySettings.ListEndDate = TerminlisteEnde;

            // The stored numbers are the star values of the grid. MainWindowLoaded restores them
            // as star units, so proportions are kept: 2 and 1 give a 2:1 split again.
            mySettings.ColNullWidth = ColNullWidth.Width.Value;
            mySettings.ColOneWidth = ColOneWidth.Width.Value;
            mySettings.RowNullHeight = RowNullHeight.Height.Value;
            mySettings.RowOneHeight = RowOneHeight.Height.Value;

            // If no tab item is selected, the previously saved tab name is kept.
            mySettings.TabPageName = (TcDaten.SelectedItem as TabItem)?.Name ?? mySettings.TabPageName;

            mySettings.Save();

            // Only StartExcel is written back to the user file here.
            YamlConfigUserData user = new YamlConfigUserData();
            user.ConfigFromFile.StartExcel = DatenSingleton.StartViewer;
            user.WriteUserFile();

            // Environment.Exit ends the whole process right away, including any other open windows
            // and running tasks.
            Environment.Exit(0);
        }

        /// <summary>
        /// Layoutdaten des Fensters wieder laden und weitere Vorgabedaten eintragen
        /// </summary>
        private void MainWindowLoaded(object sender, RoutedEventArgs e)
        {
            // The settings under the name "Main" must be created before anything below reads them.
            // MainWindowClosing writes back into the same object.
            mySettings = new HauptFensterSettings("Main");
            // Messages are written into the rich text box named rtbNachrichten; AddMessage needs
            // this object to exist.
            notify = new NotifyProgram(rtbNachrichten);

            // Restores the saved splitter proportions as star sizes.
            ColNullWidth.Width = new GridLength(mySettings.ColNullWidth, GridUnitType.Star);
            ColOneWidth.Width = new GridLength(mySettings.ColOneWidth, GridUnitType.Star);
            RowNullHeight.Height = new GridLength(mySettings.RowNullHeight, GridUnitType.Star);
            RowOneHeight.Height = new GridLength(mySettings.RowOneHeight, GridUnitType.Star);

            expOptionenListViewPersonen.IsExpanded = mySettings.ExpanderStatePersonen;
            expOptionenListViewSchluessel.IsExpanded = mySettings.ExpanderStateSchluessel;
            // This reaches into the ribbon menu's template, which is applied only once the window
            // has loaded, so it cannot run in Init.
            ReplaceRibbonApplicationMenuButtonContent(appMenu);

            // The saved range must be in place before DoUpdateTerminliste, because the query reads
            // these properties.
            OwnStartDate = mySettings.OwnStartDate;
            TerminlisteStart = mySettings.ListStartDate;
            TerminlisteEnde = mySettings.ListEndDate;

            // Due dates and zero-stock keys load at once. Persons and keys follow via
            // StartListenOnce.
            DoUpdateTerminliste();
            DoUpdateNullBestand();

            // Persons and keys load five seconds later.
            StartListenOnce();

            // Restores the tab by its saved name; if FindName finds nothing, the selection is set
            // to null.
            TcDaten.SelectedItem = TcDaten.FindName(mySettings.TabPageName) as TabItem;
        }

        /// <summary>
        /// Arms a five-second timer. On its first tick it requests persons and keys, restores both
        /// saved search texts and disables itself, so the load runs once. The texts are set while
        /// the queries are still running; the view refresh in each LongUpdate method then applies
        /// them as filters.
        /// </summary>
        private void StartListenOnce()
        {
            DispatchListenPersonenSchluessel.Interval = TimeSpan.FromSeconds(5d);
            DispatchListenPersonenSchluessel.IsEnabled = true;
            DispatchListenPersonenSchluessel.Tick += (e, n) =>
            {
                // Update Personen
                DoUpdatePersonenliste();

                SetPersonenSuchText(mySettings.SuchTextPersonen);

                // Update Schluessel
                DoUpdateSchluesselliste();

                SetSchluesselSuchText(mySettings.SuchTextSchluessel);

                // Disabling inside the tick keeps the load from repeating.
                DispatchListenPersonenSchluessel.IsEnabled = false;
            };
        }

        #endregion

        #region Personenlisten-Menu-Events

        #region Programmfunktionen

        /// <summary>
        /// Changes the return date for each selected due-date entry. The selection is copied with
        /// ToList first, since updates during the loop may change the list the selection belongs
        /// to. The first failure shows the error message and stops the loop, so later entries stay
        /// unchanged.
        /// </summary>
        private void MnuEditRueckgabeDatumClick(object sender, RoutedEventArgs e)
        {
            FunktionenBewegung bewegung = new FunktionenBewegung();
            foreach (KeyEntleiheTermin termin in ListViewTermine.SelectedItems.Cast<KeyEntleiheTermin>().ToList())
            {
                bool funktionOk = bewegung.RueckgabeDatumAusTerminliste(termin);
                if (!funktionOk)
                {
                   MessageHelper.FehlerMeldungLog();
                    break;
                }
            }
        }

        /// <summary>
        /// Starts issuing keys for each selected person, passing null for the key, and stops at the
        /// first failure.
        /// </summary>
        private void MnuPersonenAusgabeClick(object sender, RoutedEventArgs e)
        {
            FunktionenBewegung bewegung = new FunktionenBewegung();
            foreach (KeyPerson person in ListViewPersonen.SelectedItems.Cast<KeyPerson>().ToList())
            {
                bool funktionOk = bewegung.SchluesselAusgeben(person, null);
                if (!funktionOk)
                {
                     MessageHelper.FehlerMeldungLog();
                    break;
                }
            }
        }

        /// <summary>
        /// Records a return for each selected due-date entry, working on a copy of the selection
        /// and stopping at the first failure.
        /// </summary>
        private void MnuReturnItemClick(object sender, RoutedEventArgs e)
        {
            FunktionenBewegung bewegung = new FunktionenBewegung();
            foreach (KeyEntleiheTermin termin in ListViewTermine.SelectedItems.Cast<KeyEntleiheTermin>().ToList())
            {
                bool funktionOk = bewegung.RueckgabeAusTerminliste(termin);
                if (!funktionOk)
                {
                   MessageHelper.FehlerMeldungLog();
                    break;
                }
            }
        }

        /// <summary>
        /// Starts issuing for each selected key, passing null for the person and the inner key of
        /// the list item, and stops at the first failure.
        /// </summary>
        private void MnuSchluesselAusgabeClick(object sender, RoutedEventArgs e)
        {
            FunktionenBewegung bewegung = new FunktionenBewegung();
            foreach (KeySchluesselExtended key in ListViewSchluessel.SelectedItems.Cast<KeySchluesselExtended>().ToList())
            {
                bool funktionOk = bewegung.SchluesselAusgeben(null, key.Schluessel);
                if (!funktionOk)
                {
                    MessageHelper.FehlerMeldungLog();
                    break;
                }
            }
        }

        /// <summary>
        /// Meldet die Änderung einer Eigenschaft.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            // Does nothing while no binding has subscribed, so the setters may run before
            // InitializeComponent.
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Verarbeitet die Update-Nachrichten der einzelnen Fenster.
        /// </summary>
        private void OnDeliveryAction(TinyUpdateMessage tinyUpdateMessage)
        {
            // Routes each hub message by its mode, with paired modes sharing a case. Example:
            // UpdateSchluesselliste reloads both the lendable keys and the zero-stock keys. Modes
            // not listed are ignored.
            switch (tinyUpdateMessage.Content.Mode)
            {
                case TinyUpdateMode.DEFAULT_MESSAGE:
                case TinyUpdateMode.ShowLageplan:
                    // Only switches to the floor plan tab, without reloading it.
                    TcDaten.SelectedItem = (TabItem)TcDaten.FindName("tbFloorplan");
                    break;
                case TinyUpdateMode.MODULPLANUNGSWAHL:
                case TinyUpdateMode.LoadLageplan:
                    // Reloads the last floor plan before showing its tab.
                    myLageplan.TryLoadingLastLageplan();
                    TcDaten.SelectedItem = (TabItem)TcDaten.FindName("tbFloorplan");
                    break;
                case TinyUpdateMode.Change:
                case TinyUpdateMode.ShowGraph:
                    // The message's Daten text becomes the graph title.
                    ShowGraph(tinyUpdateMessage.Content.Daten);
                    break;
                case TinyUpdateMode.esNeu:
                case TinyUpdateMode.ShowStatistik:
                    // Reads the current statistics from the singleton; the setter raises the
                    // change for the chart.
                    BargraphDaten = DatenSingleton.BargraphDaten;
                    TcDaten.SelectedItem = (TabItem)TcDaten.FindName("TabStatistik");
                    break;
                case TinyUpdateMode.UpdateTerminliste:
                    // Both lists depend on return dates and stock, so both reload.
                    DoUpdateTerminliste();
                    DoUpdateNullBestand();
                    break;
                case TinyUpdateMode.Datenbankversion:
                case TinyUpdateMode.UpdatePersonenliste:
                    // Only the persons list reloads.
                    DoUpdatePersonenliste();
                    break;
                case TinyUpdateMode.FrmMenueReset:
                case TinyUpdateMode.Datensatz:
                case TinyUpdateMode.UpdateSchluesselliste:
                    // Both key lists reload, since a changed key can move in or out of zero stock.
                    DoUpdateSchluesselliste();
                    DoUpdateNullBestand();
                    break;
                case TinyUpdateMode.Fehlermeldung:
                case TinyUpdateMode.UpdateAnlagenStatus:
                case TinyUpdateMode.Nachricht:
                    // These modes end up as entries in the message box.
                    AddMessage(tinyUpdateMessage);
                    break;
            }
        }

        /// <summary>
        /// Fordert das Neuladen der Terminliste an.
        /// </summary>
        private void RefreshTerminlisteClick(object sender, RoutedEventArgs e)
        {
            // Publishes an update message through the shared hub instead of reloading directly.
            // OnDeliveryAction then reloads the due dates and the zero-stock keys in one path.
            DatenSingleton.UpdateHub.Publish(
                new TinyUpdateMessage(1, new TinyUpdateDefaultMessage(TinyUpdateMode.UpdateTerminliste)));
        }

        #endregion

        #region Programm-Layout

        /// <summary>
        /// Replaces the content of the ribbon application menu button without replacing the
        /// standard look of the toggle button.
        /// </summary>
        /// <param name="menu">The button to modify.</param>
        private void ReplaceRibbonApplicationMenuButtonContent(RibbonApplicationMenu menu)
        {
            // Some evil hacking here...
            // Get toggle button...
            Grid grid = (Grid)VisualTreeHelper.GetChild(menu, 0);
            // Depends on the template layout of the ribbon application menu: its first visual
            // child is a Grid with the toggle button at index 0 and the popup at index 2. A
            // different template makes these casts throw.
            RibbonToggleButton toggleButton = (RibbonToggleButton)grid.Children[0];

            // Replace the content...
            ReplaceRibbonToggleButtonContent(toggleButton, menu.Label);


            // Hook the Opened event of the popup, so we can free our hack when popup is opened.
            // Else we may run into issues where our content is still in use by the button.
            Popup popup = (Popup)grid.Children[2];
            // Declared first and assigned after, so that the lambda can refer to itself and remove
            // itself once it has run.
            EventHandler popupOpenedHandler = null;
            popupOpenedHandler = (e, n) =>
            {
                // The popup's own toggle button exists only once the popup has opened. The chain
                // goes decorator, grid, canvas at index 1, then the toggle button at index 0.
                Decorator decorator = (Decorator)popup.Child;
                Grid popupContent = (Grid)decorator.Child;
                Canvas popupContentCanvas = (Canvas)popupContent.Children[1];
                RibbonToggleButton popupToggleButton = (RibbonToggleButton)popupContentCanvas.Children[0];

                // Gives the popup's button the same label as the ribbon button.
                ReplaceRibbonToggleButtonContent(popupToggleButton, menu.Label);

                // Unsubscribing makes the replacement happen on the first opening only.
                popup.Opened -= popupOpenedHandler;
            };
            popup.Opened += popupOpenedHandler;
        }

        /// <summary>
        /// Replaces the content of a ribbon toggle button without replacing the look of the button.
        /// </summary>
        /// <param name="toggleButton">The button to modify.</param>
        /// <param name="text">New text to set.</param>
        private void ReplaceRibbonToggleButtonContent(RibbonToggleButton toggleButton, string text)
        {
            // Keeps the button's template and swaps only its content. The border at index 1 is set
            // to half opacity, the stack panel at index 2 is emptied, and a single white text
            // block with the given text is added.
            Grid grid = (Grid)VisualTreeHelper.GetChild(toggleButton, 0);
            Border border = (Border)grid.Children[1];
            border.Opacity = 0.5;

            // At index 2 is the stackpanel (0=? 1=border 2=stackpanel)
            StackPanel stackPanel = (StackPanel)grid.Children[2];
            UIElementCollection content = stackPanel.Children;

            // Remove the content...
            content.RemoveRange(0, content.Count);

            // Add new application menu label...
            TextBlock textBlock = new TextBlock(new Run(text));
            textBlock.Foreground = Brushes.White;
            content.Add(textBlock);
        }

        #endregion

        #region Graph-Events

        /// <summary>
        /// Sets the graph title from the message and lists a snapshot of the graph's edges. If the
        /// graph has no data, ItemsSource becomes null and the list is empty. It then switches to
        /// the graph tab.
        /// </summary>
        private void ShowGraph(string daten)
        {
            lblGraphTitel.Text = daten;
            ListViewGraph.ItemsSource = graph.Graph?.Edges.ToList();
            TcDaten.SelectedItem = TabGraph;
        }

        #endregion

        #region Navigation TabControl

        /// <summary>
        /// SelectionChanged also bubbles up from list views inside the tabs. The Source check makes
        /// only the tab control's own changes count. Opening the messages tab stops the one-minute
        /// stop timer and removes the flashing style at once.
        /// </summary>
        private void TabControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.Source is TabControl)
            {
                if (TabNachrichten.IsSelected)
                {
                    // Schnackrichten aufhören zu blinken.
                    blinkTabItemStop.IsEnabled = false;
                    TabNachrichten.Style = null;
                }
            }
        }

        #endregion

        #region Suchfelder

        /// <summary>
        /// Der eingegebene Suchtext fuer die Personenliste veraendert
        /// </summary>
        private void TbSucheListViewPersonenTextChanged(object sender, TextChangedEventArgs e)
        {
            // Skipped while a Set…SuchText method is writing the text. Otherwise the box is
            // coloured for its content and the view is refreshed, which runs CvsPersonenFilter for
            // every item again.
            if (myDoNotRefreshPersonenCvs)
            {
                return;
            }

            WpfHelper.SetTextBoxBackgroundWithText(sender);

            CollectionViewSource myView = (CollectionViewSource)FindResource("myCollectionPersonen");
            myView.View?.Refresh();
        }

        /// <summary>
        /// Der eingegebene Suchtext fuer die Schlüsselliste veraendert
        /// </summary>
        private void TbSucheListViewSchluesselTextChanged(object sender, TextChangedEventArgs e)
        {
            // The key list counterpart, guarded by its own flag.
            if (myDoNotRefreshSchluesselCvs)
            {
                return;
            }

            WpfHelper.SetTextBoxBackgroundWithText(sender);

            CollectionViewSource myView = (CollectionViewSource)FindResource("myCollectionSchluessel");
            myView.View?.Refresh();
        }

        /// <summary>
        /// Der eingegebene Suchtext fuer das Tab mit den Schlüsseln mit leerem Bestand wird veraendert
        /// </summary>
        private void TbSucheListViewSchluesselNullBestandTextChanged(object sender, TextChangedEventArgs e)
        {
            // The zero-stock counterpart, guarded by its own flag.
            if (myDoNotRefreshSchluesselNullBestandCvs)
            {
                return;
            }

            WpfHelper.SetTextBoxBackgroundWithText(sender);

            CollectionViewSource myView = (CollectionViewSource)FindResource("myCollectionNullBestand");
            myView.View?.Refresh();
        }

        #endregion

        #region Nachricht posten

        /// <summary>
        /// Übergebe die Informationsdaten an den Task
        /// </summary>
        /// <param name="nachricht"></param>
        private void AddMessage(TinyUpdateMessage nachricht)
        {
            // Delays handing a message to the message box by one second. Each call attaches its
            // own tick handler, which removes itself and stops the timer when it runs, so each
            // message is passed on once. When notify reports an entry, the messages tab starts
            // flashing.
            jobExecuted.Interval = new TimeSpan(0, 0, 1);
            EventHandler tickHandler = null;
            // The handler variable is assigned after declaration so that the lambda can detach
            // itself.
            tickHandler = (sender, e) =>
                {
                    jobExecuted.Tick -= tickHandler;
                    jobExecuted.Stop();

                    if (notify.GetInfoFromUpdateMessage(nachricht))
                    {
                        BlinkNewsItem();
                    }
                };
            jobExecuted.Tick += tickHandler;
            jobExecuted.Start();
        }

        /// <summary>
        /// Wenns Neul in de Schnackboxx gift, dann blinkt dat Tap.
        /// </summary>
        private void BlinkNewsItem()
        {
            // Does nothing while a flash is pending or already running. Otherwise the flashing
            // style is applied after 500 ms and a one-minute timer then removes it. Example: a
            // message at 0 s flashes the tab from 0.5 s to about 60.5 s, unless the user opens the
            // tab first.
            if (blinkTabItem.IsEnabled)
            {
                return;
            }

            // While the stop timer runs, the tab is already flashing.
            if (blinkTabItemStop.IsEnabled)
            {
                return;
            }

            blinkTabItem.Interval = TimeSpan.FromMilliseconds(500d);
            blinkTabItem.IsEnabled = true;
            blinkTabItem.Tick += (e, n) =>
            {
                // Applies the FlashingHeader style from the window resources, then disables this
                // timer so the style is set only once.
                TabNachrichten.SetValue(FrameworkElement.StyleProperty, (Style)Resources["FlashingHeader"]);
                blinkTabItem.IsEnabled = false;

                // blinken stoppen
                blinkTabItemStop.Interval = TimeSpan.FromMinutes(1d);
                blinkTabItemStop.IsEnabled = true;
                blinkTabItemStop.Tick += (o, t) =>
                {
                    TabNachrichten.Style = null;
                    blinkTabItemStop.IsEnabled = false;
                };
            };
        }


        #endregion

        #region Schluessel

        /// <summary>
        /// Opens a key overview for each selected person. Errors from the overview reach
        /// Daten_ErrorFired.
        /// </summary>
        private void MnuPersonenHatWelcheSchluesselClick(object sender, RoutedEventArgs e)
        {
            FunktionenListenUebersicht funktionUebersicht = new FunktionenListenUebersicht();
            funktionUebersicht.ErrorFired += Daten_ErrorFired;
            foreach (KeyPerson person in ListViewPersonen.SelectedItems)
            {
                funktionUebersicht.PersonHatWelcheSchluessel(person);
            }
        }

        /// <summary>
        /// Opens a cylinder overview for each selected person.
        /// </summary>
        private void MnuPersonenHatWelcheZylinderClick(object sender, RoutedEventArgs e)
        {
            FunktionenListenUebersicht funktionUebersicht = new FunktionenListenUebersicht();
            funktionUebersicht.ErrorFired += Daten_ErrorFired;
            foreach (KeyPerson person in ListViewPersonen.SelectedItems)
            {
                funktionUebersicht.PersonHatWelcheZylinder(person);
            }
        }

        /// <summary>
        /// Shows who holds each selected key, passing the inner key of each list item.
        /// </summary>
        private void MnuSchluesselWerHatSchluesselXClick(object sender, RoutedEventArgs e)
        {
            FunktionenListenUebersicht funktionUebersicht = new FunktionenListenUebersicht();
            funktionUebersicht.ErrorFired += Daten_ErrorFired;
            foreach (KeySchluesselExtended schl in ListViewSchluessel.SelectedItems)
            {
                funktionUebersicht.WerHatSchluesselX(schl.Schluessel);
            }
        }

        /// <summary>
        /// The same query for the zero-stock list, whose items are already plain keys.
        /// </summary>
        private void MnuSchluesselWerHatSchluesselXClick1(object sender, RoutedEventArgs e)
        {
            FunktionenListenUebersicht funktionUebersicht = new FunktionenListenUebersicht();
            funktionUebersicht.ErrorFired += Daten_ErrorFired;
            foreach (KeySchluessel schl in ListViewNullBestand.SelectedItems)
            {
                funktionUebersicht.WerHatSchluesselX(schl);
            }
        }

        /// <summary>
        /// Shows the barcode for each selected key.
        /// </summary>
        private void MnuSchluesselZeigeBarcodeClick(object sender, RoutedEventArgs e)
        {
            FunktionenBarcode barcode = new FunktionenBarcode();
            foreach (KeySchluesselExtended schl in ListViewSchluessel.SelectedItems)
            {
                barcode.GetBarcodeFuerElement(schl.Schluessel);
            }
        }

        /// <summary>
        /// Lists the cylinders each selected key locks.
        /// </summary>
        private void MnuSchluesselSchliesstWelcheZylinderClick(object sender, RoutedEventArgs e)
        {
            FunktionenListenUebersicht funktionUebersicht = new FunktionenListenUebersicht();
            funktionUebersicht.ErrorFired += Daten_ErrorFired;
            foreach (KeySchluesselExtended schl in ListViewSchluessel.SelectedItems)
            {
                funktionUebersicht.SchluesselSchliesstWelcheZylinder(schl.Schluessel);
            }
        }

        /// <summary>
        /// The same cylinder query for the zero-stock list.
        /// </summary>
        private void MnuSchluesselSchliesstWelcheZylinderClick1(object sender, RoutedEventArgs e)
        {
            FunktionenListenUebersicht funktionUebersicht = new FunktionenListenUebersicht();
            funktionUebersicht.ErrorFired += Daten_ErrorFired;
            foreach (KeySchluessel schl in ListViewNullBestand.SelectedItems)
            {
                funktionUebersicht.SchluesselSchliesstWelcheZylinder(schl);
            }
        }

        /// <summary>
        /// A double click shows barcodes for every selected key, not only the row that was clicked.
        /// </summary>
        private void ListViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            FunktionenBarcode barcode = new FunktionenBarcode();
            foreach (KeySchluesselExtended schl in ListViewSchluessel.SelectedItems)
            {
                barcode.GetBarcodeFuerElement(schl.Schluessel);
            }
        }

        #endregion

        #region Lageplan

        /// <summary>
        /// Opens the floor plan function, with its errors sent to the window's error handler.
        /// </summary>
        private void LageplanTabOpenLageplan_Click(object sender, RoutedEventArgs e)
        {
            FunktionenLageplan funktionenLageplan = new FunktionenLageplan();
            funktionenLageplan.ErrorFired += Daten_ErrorFired;
            funktionenLageplan.Anzeigen();
        }

        #endregion

        #region Xlsx :: Schluessel-/Zylinderliste, Journal, Historie ( per Person, Schluessel und auch Global)

        /// <summary>
        /// Creates one journal export per selected key, identified by the inner key's Id and named
        /// by the list item's Bezeichnung.
        /// </summary>
        private void MnuSchluesselJournal_Click(object sender, RoutedEventArgs e)
        {
            FunktionenAusgabe funktionUebersicht = new FunktionenAusgabe();
            funktionUebersicht.ErrorFired += Daten_ErrorFired;
            foreach (KeySchluesselExtended schl in ListViewSchluessel.SelectedItems)
            {
                funktionUebersicht.XlsxJournalEntity(schl.Schluessel.Id, schl.Bezeichnung);
            }
        }

        /// <summary>
        /// Creates one history export per selected key.
        /// </summary>
        private void MnuSchluesselHistorie_Click(object sender, RoutedEventArgs e)
        {
            FunktionenAusgabe funktionUebersicht = new FunktionenAusgabe();
            funktionUebersicht.ErrorFired += Daten_ErrorFired;
            foreach (KeySchluesselExtended schl in ListViewSchluessel.SelectedItems)
            {
                funktionUebersicht.XlsxHistorieEntity(schl.Schluessel.Id, schl.Bezeichnung);
            }
        }

        /// <summary>
        /// Creates one history export per selected person, named by AnredeName.
        /// </summary>
        private void MnuPersonHistorie_Click(object sender, RoutedEventArgs e)
        {
            FunktionenAusgabe funktionUebersicht = new FunktionenAusgabe();
            funktionUebersicht.ErrorFired += Daten_ErrorFired;
            foreach (KeyPerson person in ListViewPersonen.SelectedItems)
            {
                funktionUebersicht.XlsxHistorieEntity(person.Id, person.AnredeName);
            }
        }

        /// <summary>
        /// Creates one journal export per selected person.
        /// </summary>
        private void MnuPersonJournal_Click(object sender, RoutedEventArgs e)
        {
            FunktionenAusgabe funktionUebersicht = new FunktionenAusgabe();
            funktionUebersicht.ErrorFired += Daten_ErrorFired;
            foreach (KeyPerson person in ListViewPersonen.SelectedItems)
            {
                funktionUebersicht.XlsxJournalEntity(person.Id, person.AnredeName);
            }
        }
        #endregion
        #endregion

        #region Events

        /// <summary>
        /// Wird bei Auftreten eines Fehlers ausgelost.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // LastError is static, so the most recent error is shared across all windows.
            // ErrorFired starts with an empty delegate and is therefore never null when raised,
            // and this window is passed as sender.
            LastError = e;
            ErrorFired(this, e);
        }

        #endregion

    }
}
