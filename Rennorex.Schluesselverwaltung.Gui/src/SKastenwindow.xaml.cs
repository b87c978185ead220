/*
 * Displays one key cabinet as a Syncfusion diagram in which every node is a hook carrying a
 * SchluesselkastenElement, and offers key actions through per-hook context menus. Nodes are built
 * from the hook records stored for the cabinet: all of them on opening, and selectively after
 * update-hub messages. GenerateEmptyCabinet can instead lay out a fresh grid of hooks and write it
 * back. FromNode and FromKeyKastenHaken translate between nodes and stored records, and new and
 * loaded nodes both get their constraints and menu from GenerateConstraints and SetMenu, which
 * depend on the edit-mode flag given to the constructor. Node sizes follow the viewport zoom.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Syncfusion.Windows.Controls.Notification;
using Syncfusion.UI.Xaml.Diagram;
using Syncfusion.UI.Xaml.Diagram.Controls;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Extern.Abfragen;
using Rennorex.Schluesselverwaltung.Extern.Gui;
using Rennorex.Schluesselverwaltung.Texte;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using TinyMessenger;
using Rennorex.Schluesselverwaltung.Entitaeten.Texte;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Interaktionslogik für SKastenwindow.xaml
    /// </summary>
    public partial class SchluesselkastenWindow : Window ,INotifyPropertyChanged
    {
        /// <summary>
        /// MVVM INotifyPropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Der Aktuelle Schluesselkasten
        /// </summary>
        public KeySchluesselkasten AktuellerSchluesselkasten { get; set; }

        /// <summary>
        /// Der Pfad zu den Icons die im Kontextmenü verwendet werden
        /// </summary>
        private const string MenuIconPath = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/";
        /// <summary>
        /// Der Titel des Fensters
        /// </summary>
        private string myTitel;
        /// <summary>
        /// Der Titel des Fensters
        /// </summary>
        public string FensterTitel
        {
            get => myTitel;
            set 
            { 
                myTitel = value; 
                // Raising PropertyChanged after storing the value lets bindings on FensterTitel
                // pick up the new title.
                NotifyPropertyChanged(nameof(FensterTitel));
            }
        }


        #region MVVM
        /// <summary>
        /// MVVM NotifyPropertyChanged
        /// </summary>
        /// <param name="info">Vergibt den Eigenschaftsnamen.</param>
        private void NotifyPropertyChanged(string info)
        {
            // Nothing is raised while no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        /// <summary>
        /// Gibt an ob der Kasten bearbeitet werden darf
        /// </summary>
        private bool EditMode { get; set; }
        /// <summary>
        /// Zwischenspeicher für EditableArea solange nicht gezoomt wird
        /// </summary>
        private Rect editableAreaConst = Rect.Empty;
        /// <summary>
        /// Lokale Texte
        /// </summary>
        private Laden laden;
        /// <summary>
        /// Singleton für die Publikation von Veränderungen
        /// </summary>
        private TinyMessengerHub myUpdateHub;

        /// <summary>
        /// The zoom that the hook sizes were last scaled to.
        /// </summary>
        private double myZoom = 1;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SchluesselkastenWindow"/> class.Konstruktor
        /// </summary>
        /// <param name="kasten">Die KeySchluesselkasten Instanz</param>
        /// <param name="editmode">Gibt an ob der Kasten bearbeitet werden darf</param>
        /// <param name="title">Der Titel</param>
        public SchluesselkastenWindow(KeySchluesselkasten kasten, bool editmode, string title)
        {
            // The text loader is created first because the title below is localised through it,
            // and InitializeComponent must run before TitelKasten is touched, since that element
            // comes from the XAML.
            laden = new Laden();
            InitializeComponent();
            TitelKasten.Text = laden.LokalisierterText(nameof(Texts.TitelSchluesselkasten))+": "+ title;
            TitelKasten.DataContext = this;
            AktuellerSchluesselkasten = kasten;
            EditMode = editmode;
            myUpdateHub = DatenSingleton.UpdateHub;
            // The window subscribes to the shared update hub before the first load, so key changes
            // made while it is open trigger a reload; closing the window ends the subscription.
            var updateToken = myUpdateHub.Subscribe<TinyUpdateMessage>(OnDeliveryAction);
            Closed += (sender, e) => myUpdateHub.Unsubscribe<TinyUpdateMessage>(updateToken);
            // SetupPages must run before the first load because it assigns the empty
            // NodeCollection that ListeHakenLaden casts and iterates. With no nodes present yet,
            // the empty filter string makes that load add every stored hook.
            SetupPages();
            ListeHakenLaden(string.Empty);
            // The edit-mode notice is shown only after the hooks have been loaded into the
            // diagram.
            if (editmode)
            {
                var msgs = new MsgBoxService();
                msgs.ShowKastenInBearbeitungsmodus();
            }
        }

        #region Diagramm

        /// <summary>
        /// Diagram Setup
        /// </summary>
        private void  SetupPages()
        {
            // These are default page settings of 1200 by 720 with multiple pages;
            // GenerateEmptyCabinet later replaces them with sizes from its data.
            diagram.PageSettings = new PageSettings()
            { PageBorderThickness = new Thickness(5), 
              PageBackground = new SolidColorBrush(Colors.LightGray), 
              PageBorderBrush = new SolidColorBrush(Colors.Black), 
              PageWidth = 1200, 
              PageHeight = 720,
              MultiplePage = true,
              ShowPageBreaks = true 
            };
            diagram.ScrollSettings.ScrollLimit = ScrollLimit.Diagram;
            diagram.LayoutManager = new Syncfusion.UI.Xaml.Diagram.Layout.LayoutManager();
            diagram.LayoutManager.RefreshFrequency = RefreshFrequency.Milliseconds100;
            diagram.Nodes = new NodeCollection();
            diagram.Connectors = new ConnectorCollection();
            // Each line clears one flag with &= ~ and leaves all other default constraints
            // untouched. Besides the grid, ruler and selector, this turns off annotation editing,
            // page editing, both scroll bars and undo/redo.
            diagram.Constraints &= ~GraphConstraints.DesignGridVisibility; //Blendet das Raster aus
            diagram.Constraints &= ~GraphConstraints.RulerVisibility; //Blendet das Lineal aus
            diagram.Constraints &= ~GraphConstraints.AnnotationTypeEditing;
            diagram.Constraints &= ~GraphConstraints.SelectorVisibility; // Zeigt das SelectorVisibility nicht an
            diagram.Constraints &= ~GraphConstraints.PageEditing;
            diagram.Constraints &= ~GraphConstraints.HorizontalScrollBarVisibility;
            diagram.Constraints &= ~GraphConstraints.VerticalScrollBarVisibility;
            diagram.Constraints &= ~GraphConstraints.VerticalScrollBarVisibility;
            diagram.Constraints &= ~GraphConstraints.UndoRedo;
            (diagram.Info as IGraphInfo).SelectorChangedEvent += Diagram_SelectorChangedEvent;
            (diagram.Info as IGraphInfo).ViewPortChangedEvent += SchluesselkastenWindow_ViewPortChangedEvent;
            // Multiple selection is switched off on the selector view model; the cast expects
            // SelectedItems to be a SelectorViewModel.
            var mySelector = diagram.SelectedItems as SelectorViewModel;
            mySelector.SelectorConstraints &= ~SelectorConstraints.MultipleSelect;
        }

        /// <summary>
        /// Skaliert die Nodes entsprechend dem Zoom
        /// </summary>
        private void SchluesselkastenWindow_ViewPortChangedEvent(object sender, ChangeEventArgs<object, ScrollChanged> args)
        {
            // Scaling by the ratio of new to previous zoom keeps sizes proportional to the
            // original. A 40-wide node at zoom 1 becomes 60 at zoom 1.5 (factor 1.5), then 80 at
            // zoom 2 (factor 2/1.5), the same as 40 × 2.
            foreach (var node in diagram.Nodes as NodeCollection )
            {
                // Only the change since the last scaling is applied, so repeated viewport changes
                // do not compound.
                node.UnitWidth *= args.NewValue.CurrentZoom / myZoom;
                node.UnitHeight *= args.NewValue.CurrentZoom / myZoom;
            }
            // Storing the new zoom is what makes the next event's ratio relative to this one.
            myZoom = args.NewValue.CurrentZoom;
        }

        /// <summary>
        /// Erstellt die Seiten
        /// </summary>
        /// <param name="daten">Die Seiten</param>
        public void  GenerateEmptyCabinet(SchluesselkastenDaten daten)
        {
            // Replacing the node collection discards all existing hooks, so the cabinet is rebuilt
            // from scratch.
            diagram.Nodes = new NodeCollection();
            var myX = daten.StartX;
            var myY = daten.StartY + (daten.AnzahlSeiten - 1) * daten.SeitenHoehe;
            var mySpaceBetweenX = daten.SpaceBetweenX;
            var mySpaceBetweenY = daten.SpaceBetweenY;
            var unithoehe = daten.UnitHeight;
            var unitbreite = daten.UnitWidth;
            // Erstellt die Seiten    
            diagram.PageSettings = new PageSettings()
            {
                PageBorderThickness = new Thickness(5),
                PageBackground = new SolidColorBrush(Colors.LightGray),
                PageBorderBrush = new SolidColorBrush(Colors.Black),
                PageWidth = daten.SeitenBreite,
                PageHeight = daten.SeitenHoehe,
                MultiplePage = daten.MehrereSeiten,
                ShowPageBreaks = true
            };

            // Hook numbers run continuously across rows and pages, starting at ErsteHakenNummer
            // and growing by HakenErhoehen per hook. For example, 2 pages of 3 rows with 4 hooks
            // each, starting at 1 with step 1, give 24 nodes numbered 1 to 24.
            var hakennummer = daten.ErsteHakenNummer;
            // Each page is laid out on its own: its first row starts at StartY plus the page index
            // times SeitenHoehe. With StartY 20 and SeitenHoehe 720, page 0 starts at y 20 and
            // page 1 at y 740.
            for (var i= 0;i<daten.AnzahlSeiten;i++)
            {
                myY = i * daten.SeitenHoehe + daten.StartY;
                for (var r = 0; r < daten.ReihenProSeite; r++)
                {
                    for (var s = 0; s < daten.HakenProReihe; s++)
                        {
                        // Each node gets a new SchluesselkastenElement for its number and this
                        // cabinet, plus the SchluesselHaken template, which FindResource must find
                        // in the resources or it throws.
                        var myNode = new NodeViewModel() { UnitHeight = unithoehe, UnitWidth = unitbreite, OffsetX = myX, OffsetY = myY, Content = new SchluesselkastenElement(hakennummer, AktuellerSchluesselkasten), Annotations = null,ContentTemplate= (DataTemplate)this.FindResource("SchluesselHaken") };
                        (diagram.Nodes as NodeCollection ).Add(myNode);
                        // Constraints and menu are applied here as well, so newly laid-out hooks
                        // get the same edit-mode dependent behaviour and menu as loaded ones.
                        myNode.Constraints= GenerateConstraints(myNode.Constraints);
                        myNode.Menu = SetMenu(myNode.Content as SchluesselkastenElement);
                        myX += unitbreite + mySpaceBetweenX;
                        hakennummer+=daten.HakenErhoehen;
                    }

                    // After a row, y moves down by one hook height plus spacing and x returns to
                    // StartX, so every row starts at the same left edge.
                    myY += unithoehe + mySpaceBetweenY;
                    myX = daten.StartX;
                }
            }
            // Schluesselhaken schreiben
            ListeHakenSchreiben();
        }

        /// <summary>
        /// Laedt die Schluessel Haken in alle views of frühere in dieser Klasse
        /// </summary>
        /// <param name="schluessel">Der sondierte Schlüssel</param>
        private void  ListeHakenLaden(string schluessel)
        {
            // Maps each node's hook id to the key id it currently shows, so the stored list can be
            // compared against the diagram; Dictionary.Add throws if two nodes share a hook id.
            var myDictSchluessel = new Dictionary<string,string>();
            BusyIndicator.IsBusy = true;
            var myNodes = diagram.Nodes as NodeCollection;

            var myHakenList = BusinessSchluesselkasten.ListeHakenEinesSchluesselkastens(AktuellerSchluesselkasten.Id);
            foreach (var node in (NodeCollection)diagram.Nodes)
            {
                var myNode = node.Content as SchluesselkastenElement;
                myDictSchluessel.Add(myNode.Id, myNode.SchluesselId);
            }
            // For each stored hook, a hook without a node is added and a hook whose stored key
            // differs from the node's is replaced by a freshly built node. A hook with the same
            // key is rebuilt only when the schluessel filter names exactly that key. Nodes that
            // have no stored hook stay as they are.
            foreach (var myHaken in myHakenList     )
            {
                if (myDictSchluessel.TryGetValue(myHaken.HakenId , out var mySchluesselId))
                {
                    if (myHaken.SchluesselId == mySchluesselId)
                    {
                        // For example, with schluessel "K7" a node already showing key K7 is
                        // rebuilt, so its number, lending flag, stock and stamping are reloaded,
                        // while nodes showing other unchanged keys are kept.
                        if (!string.IsNullOrEmpty(schluessel))
                        {
                            if (mySchluesselId == schluessel)

                            {

                                // The old node is removed before the rebuilt one is added, so a
                                // hook never appears twice.
                                var myNode = FindNodeByHakenId(myHaken.HakenId);
                                if (myNode != null)
                                {
                                    myNodes.Remove(myNode);
                                }
                                myNodes.Add(FromKeyKastenHaken(myHaken));
                            }
                        }
                    }
                    else
                    {
                        var myNode = FindNodeByHakenId(myHaken.HakenId);
                        if (myNode != null)
                        {
                            myNodes.Remove(myNode);
                        }
                        myNodes.Add(FromKeyKastenHaken(myHaken));

                    }
                }
                else
                {
                    myNodes.Add(FromKeyKastenHaken(myHaken));
                }
            }
            // The layout update and refresh make the diagram redraw after nodes were removed and
            // added.
            diagram.Nodes = myNodes;
            diagram.Page.UpdateLayout();
            diagram.Refresh();
            BusyIndicator.IsBusy = false;

        }

        /// <summary>
        /// Löscht alle Nodes aus dem Diagramm.
        /// </summary>
        private void DeleteNodes()
        {
            // Lösche alle alten Nodes
            (diagram.Info as IGraphInfo).Commands.SelectAll.Execute(typeof(NodeViewModel));
            (diagram.Info as IGraphInfo).Commands.Delete.Execute(null);
        }

        /// <summary>
        /// Sucht einen Node mit der Hakennummer
        /// </summary>
        /// <param name="hakenid">Die Id des Hakens</param>
        /// <returns>Der gefundene Node oder null</returns>
        private NodeViewModel FindNodeByHakenId(string hakenid) 
        {
            // This is a linear search over all nodes by hook id. Nodes whose content is not a
            // SchluesselkastenElement are skipped, and the first match wins.
            var myNodes = (NodeCollection) diagram.Nodes;
            foreach (var node in myNodes)
            {
                var myCont = node.Content as SchluesselkastenElement;
                if (myCont != null)
                {
                    if (myCont.Id  == hakenid)
                    {
                        return node;
                    }
                } 
            }
            // Null tells callers that no node shows this hook, in which case they only add a new
            // one.
            return null;

        }

        /// <summary>
        /// Schreibt die Schluesselhaken auf die Datenbank
        /// </summary>
        private void ListeHakenSchreiben()
        {
            // Every node in the diagram becomes one hook record, and the whole list is passed with
            // the cabinet id to the business layer in a single call.
            var myCollection = new KeyKastenHakenCollection();
               
            
            var myNodes = (NodeCollection)diagram.Nodes;
            
            foreach (var node in myNodes )
            {
                myCollection.Add(FromNode(node));
            }
            BusinessSchluesselkasten.SchreibeKastenHakenListe(myCollection, AktuellerSchluesselkasten.Id) ;
        }


        /// <summary>
        /// Aus Node 
        /// </summary>
        private KeyKastenHaken FromNode(NodeViewModel node)
        {
            var myResult = new KeyKastenHaken();
            var myNodeElement = node as NodeViewModel;
            
            var myElement = (SchluesselkastenElement)myNodeElement.Content;
            
            // Positions and sizes are cast to int, so fractional values are truncated: an OffsetX
            // of 125.8 is stored as 125.
            myResult.OffsetX = (int)node.OffsetX;
            myResult.OffsetY = (int)node.OffsetY;
            myResult.IdSchluesselkasten = AktuellerSchluesselkasten.Id;
            myResult.HakenId = myElement.Id;
            myResult.SchluesselId = myElement.SchluesselId;
            myResult.UnitHeight = (int)node.UnitHeight;
            myResult.UnitWidth = (int)node.UnitWidth;
            myResult.HakenNummer = myElement.HakenNummer;
            // The template name is always stored as SchluesselHaken, the same resource
            // GenerateEmptyCabinet uses, so FromKeyKastenHaken can find it again on load.
            myResult.Template = "SchluesselHaken";
            return myResult;
        }

        /// <summary>
        /// Aus Node Element
        /// </summary>
        private NodeViewModel FromKeyKastenHaken(KeyKastenHaken node)
        {
            // Rebuilds a node from a stored hook record. Position, size, hook id, number and key
            // id come from the record, while the cabinet id and cabinet come from this window.
            var myResult = new NodeViewModel();

            var myNodeElement = new SchluesselkastenElement();
            myResult.OffsetX = node.OffsetX;
            myResult.OffsetY = node.OffsetY;
            myNodeElement.SchluesselkastenId = AktuellerSchluesselkasten.Id;
            myNodeElement.Id = node.HakenId;
            myNodeElement.SchluesselId = node.SchluesselId;
            myNodeElement.Kasten =AktuellerSchluesselkasten;
            myResult.UnitHeight = node.UnitHeight;
            myResult.UnitWidth = node.UnitWidth;
            myNodeElement.HakenNummer = node.HakenNummer;
             myResult.Content = myNodeElement;
            myResult.Annotations = null;
            // The stored template name is looked up as a resource key; FindResource throws when no
            // resource of that name exists.
            myResult.ContentTemplate = (DataTemplate)FindResource(node.Template);
            // Daten aus dem eventuellen Schluessel holen
            if (!string.IsNullOrEmpty(myNodeElement.SchluesselId))
            {
                // Key details are only loaded when the hook has a key id and the business layer
                // returns a record. Otherwise number, lending flag, count and stamping keep the
                // element's defaults.
                var mySchluessel = BusinessSchluessel.LadeDatensatz(myNodeElement.SchluesselId);
                if (mySchluessel != null)
                {
                    myNodeElement.Nummer = mySchluessel.Nummer;
                    myNodeElement.Ausleihbar = mySchluessel.Ausleihbar;
                    myNodeElement.Anzahl = mySchluessel.Bestand;
                    myNodeElement.Praegung = mySchluessel.Praegung;
                }
            }

            // Eigentliche Zuweisung
            myResult.Content = myNodeElement;
            myResult.Constraints = GenerateConstraints(myResult.Constraints);
            myResult.Menu = SetMenu(myResult.Content as SchluesselkastenElement);
            return myResult;
        }

        /// <summary>
        /// Generiert die Constraints anhand die bearbeitet werden dürfen oder nicht
        /// </summary>
        /// <param name="constraints">Die Ausgangs-Constraints</param>
        /// <returns>Die angepassten Constraints</returns>
        private NodeConstraints GenerateConstraints(NodeConstraints constraints)
        {
            // Starts from the node's existing constraints and adds Select. In either mode it then
            // removes resize, rotate, shadow, tooltip, Selectable, drag-and-drop, connections and
            // the built-in context menu.
            var myResult = constraints;
            myResult |= NodeConstraints.Select;
            
            myResult &= ~NodeConstraints.Resize;
            myResult &= ~NodeConstraints.Rotate;
            myResult &= ~NodeConstraints.Shadow;        // Shadow ausblenden
            myResult &= ~NodeConstraints.Tooltip;
            myResult &= ~NodeConstraints.Selectable;

            // Drag And Drop Verbot
            myResult &= ~NodeConstraints.DragSourceConstraints;
            myResult &= ~NodeConstraints.DropTarget;

            // Keine Verbindungen
            myResult &= ~NodeConstraints.Connectable;
            myResult &= ~NodeConstraints.ContextMenu;
            // Only outside edit mode are pointer events and editing removed as well, so in edit
            // mode hooks still react to the pointer.
            if (!EditMode)
            {
                myResult &= ~NodeConstraints.PointerEvents;
                myResult &= ~NodeConstraints.Edit;
            }

            return myResult;
        }

        /// <summary>
        /// Liefert das Kontext Meni abhängig von Editmode
        /// </summary>
        /// <param name="element">Der Schluesselhaken</param>
        /// <returns>Das Kontextmenü</returns>
        private DiagramMenu SetMenu(SchluesselkastenElement element)
        { 
            // The five entries for handing out, editing, who-has, journal and history are always
            // present. Each passes the hook element as command parameter so the command knows
            // which hook was chosen.
            DiagramMenu myMenu = new DiagramMenu();
            
            myMenu.MenuItems = new ObservableCollection<DiagramMenuItem>();
            myMenu.MenuItems.Add(new DiagramMenuItem()
            {
                Content = laden.LokalisierterText(nameof(Texts.KASTENSCHLUESSELAUSGEBEN)),
                CommandParameter = element,
                Command = CommandLibraryVerwaltung.HakenSchluesselAusgeben,
                Icon = MenuIconPath + "small/keyausgabe16.png",
                IsSeparator = false,
            });
            myMenu.MenuItems.Add(new DiagramMenuItem()
            {
                Content = laden.LokalisierterText(nameof(Texts.KASTENSCHLUESSELBEARBEITEN)),
                CommandParameter = element,
                Command = CommandLibraryVerwaltung.HakenSchluesselBearbeiten,
                Icon = MenuIconPath + "small/keyschluesseledit16.png",
                IsSeparator = false
            });
            myMenu.MenuItems.Add(new DiagramMenuItem()
            {
                Content = laden.LokalisierterText(nameof(Texts.KASTENSCHLUESSELWERHAT)),
                CommandParameter = element,
                Command = CommandLibraryVerwaltung.HakenSchluesselWerHat,
                Icon = MenuIconPath + "small/repdefault16.png",
                IsSeparator = false
            });
            myMenu.MenuItems.Add(new DiagramMenuItem()
            {
                Content = laden.LokalisierterText(nameof(Texts.KASTENSCHLUESSELJOURNAL)),
                CommandParameter = element,
                Command = CommandLibraryVerwaltung.HakenSchluesselJournal,
                Icon = MenuIconPath + "small/repdefault16.png",
                IsSeparator = false,
            });
            myMenu.MenuItems.Add(new DiagramMenuItem()
            {
                Content = laden.LokalisierterText(nameof(Texts.KASTENSCHLUESSELHISTORIE)),
                CommandParameter = element,
                Command = CommandLibraryVerwaltung.HakenSchluesselHistorie,
                Icon = MenuIconPath + "small/repdefault16.png",
                IsSeparator = false
            });
            // The sixth entry, assigning a key to this hook, is offered only in edit mode and uses
            // a command from CommandLibraryDaten rather than CommandLibraryVerwaltung.
            if (EditMode)
            {
                myMenu.MenuItems.Add(new DiagramMenuItem()
                {
                    Content = laden.LokalisierterText(nameof(Texts.KASTENSCHLUESSELZUORDNEN)),
                    CommandParameter = element,
                    Command = CommandLibraryDaten.DatenSchluesselZuordnungSchluesselkastenGrafisch,
                    Icon = MenuIconPath + "small/KeyZuordnungSchluesselkasten16.png",
                    IsSeparator = false
                });
            }
            return myMenu;
        }
        #endregion


        #region Eventhandlers

        /// <summary>
        /// Verhindert die Selektion im Diagramm
        /// </summary>
        private void Diagram_SelectorChangedEvent(object sender, SelectorChangedEventArgs args)
        {
           // Every selection change in the diagram is blocked, and the cursor shows the no-entry
           // symbol while it is attempted.
           args.BlockCursor = Cursors.No;
           args.Block = true;
        }

        /// <summary>
        /// Passt die EditableArea an den Zoom an
        /// </summary>
        private void OnViewPortChanged(object obj)
        {
            // Scales the stored editable area by the current zoom; at a zoom of exactly 1 nothing
            // is changed and the current EditableArea stays in place.
            var myEventArgs = obj as Syncfusion.UI.Xaml.Diagram.ChangeEventArgs<object, Syncfusion.UI.Xaml.Diagram.ScrollChanged>;
            // Nur geänderte Größe beachten
            if (myEventArgs.NewValue.CurrentZoom != 1)
            {
                // For example, a stored area of (0, 0, 1200, 720) at zoom 0.5 becomes (0, 0, 600,
                // 360).
                var myX = editableAreaConst.X * myEventArgs.NewValue.CurrentZoom;
                var myY = editableAreaConst.Y * myEventArgs.NewValue.CurrentZoom;
                var myWidth = editableAreaConst.Width * myEventArgs.NewValue.CurrentZoom;
                var myHeight = editableAreaConst.Height * myEventArgs.NewValue.CurrentZoom;

                diagram.ScrollSettings.EditableArea = new Rect
                (myX,
                myY,
                myWidth,
                myHeight
                );
            }
            
        }

        /// <summary>
        /// Aktion zum Message
        /// </summary>
        /// <param name="tinyUpdateMessage">Die Nachricht</param>
        private void OnDeliveryAction(TinyUpdateMessage tinyUpdateMessage)
        {
            // EditorEffect messages are ignored. Hook display and keyboard updates clear the
            // diagram and reload the stored hooks, passing the message's Daten as the key id
            // filter. Any other mode passes through the switch without effect.
            switch (tinyUpdateMessage.Content.Mode)
            {
                case TinyUpdateMode.EditorEffect:
                    break;
                case TinyUpdateMode.UpdateHakendarstellung:
                case TinyUpdateMode.KeyBoard:
                        DeleteNodes();
                    ListeHakenLaden(tinyUpdateMessage.Content.Daten);
                    break;
            }
        }
        /// <summary>
        /// Button Close
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Closing also runs the Closed handler registered in the constructor, which ends the
            // update-hub subscription.
            this.Close();
        }

        #endregion

    }
}
