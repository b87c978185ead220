/*
 * Places database entities (keys, cylinders, doors, properties, key boxes, locking systems, key
 * groups, cylinders and other site plans) as rectangular nodes on a Syncfusion SfDiagram drawn
 * over a background image, and writes their positions back to the database. The constructor
 * configures the diagram once: it blocks every selection change and rescales the editable area on
 * zoom. Each AddPolygon overload maps three fields of its entity to display texts and hands them
 * to CreatePolygon, which builds the node. LadeLageplan sets the background, replaces all nodes
 * and rebuilds them through AddPolgonFromElement and the LoadAndAdd methods, which read each
 * entity by the stored Id and call AddPolygon with the stored geometry. Speichern reverses this
 * path by turning every node back into a KeyLageplanElement. The shared state is myCurrent, which
 * supplies the plan Id for saving, myModified, and editableAreaConst, which SetBackground fills
 * and OnViewPortChanged scales.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Syncfusion.UI.Xaml.Diagram;
using Syncfusion.UI.Xaml.Diagram.Controls;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Gui.Properties;
using Rennorex.Schluesselverwaltung.Texte;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using DataTemplate = System.Windows.DataTemplate;
using MenuItem = System.Windows.Controls.MenuItem;
using Panel = System.Windows.Controls.Panel;
using Point = System.Windows.Point;
using ProgressBar = System.Windows.Controls.ProgressBar;
using Rectangle = System.Windows.Shapes.Rectangle;
using Size = System.Windows.Size;
using TextBox = System.Windows.Controls.TextBox;

namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Zeichnet mit Syncfusion Diagram ein Bild mit Schlüsseldaten,
    /// Verwaltungsdaten darauf.
    /// </summary>
    public class LageplanZeichnen
    {
        /// <summary>
        /// Event für Fehler.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;

        /// <summary>
        /// Unzoomed editable area in diagram units. It stays Rect.Empty until a background image is
        /// loaded, and is then set to (0, 0, image width, image height). OnViewPortChanged
        /// multiplies it by the current zoom factor.
        /// </summary>
        private Rect editableAreaConst = Rect.Empty;

        /// <summary>
        /// Fehler-Event-Handler.
        /// </summary>
        /// <param name="sender">Absender.</param>
        /// <param name="error">Fehler-Nummer.</param>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// The diagram.
        /// </summary>
        private readonly SfDiagram Diagram;

        /// <summary>
        /// Font Size for text in contents
        /// </summary>
        private const string MyFontSize = "10pt";

        /// <summary>
        /// Filled once in the constructor through reflection on a non-public static property of
        /// SystemParameters.
        /// </summary>
        private int dpiX;

        private int dpiY;

        /// <summary>
        /// read only.
        /// </summary>
        private bool myReadOnly;

        /// <summary>
        /// The laden.
        /// </summary>
        private Laden myLaden;

        /// <summary>
        /// The current.
        /// </summary>
        private KeyLageplan myCurrent;

        /// <summary>
        /// The element.
        /// </summary>
        private UIElement myCurrentElement;

        /// <summary>
        /// The modified.
        /// </summary>
        private bool myModified;

        /// <summary>
        /// Konstruktor.
        /// Initialisierung.
        /// </summary>
        /// <param name="diagram">Zeichenobjekt</param>
        /// <param name="IsReadOnly">RealdOnly wird in der LageplanVerwaltung verwendet</param>
        public LageplanZeichnen(SfDiagram diagram, bool IsReadOnly)
        {
            // The initial state is unmodified, with an empty KeyLageplan. Current is therefore
            // never null, even before any plan is loaded, and Speichern then uses that empty
            // plan's Id.
            myModified = false;
            Diagram = diagram;
            myReadOnly = IsReadOnly;
            myLaden = new Laden();
            myCurrent = new KeyLageplan();
            // Aktuelle DPI ermitteln
            PropertyInfo dpiXProperty = typeof(SystemParameters).GetProperty(
                "DpiX", BindingFlags.NonPublic | BindingFlags.Static);

            PropertyInfo dpiYProperty = typeof(SystemParameters).GetProperty(
                "Dpi", BindingFlags.NonPublic | BindingFlags.Static);

            // GetValue is called with null because the property is static. The cast requires the
            // property to return an int. If GetProperty found no such property, the PropertyInfo
            // is null and these calls throw a NullReferenceException while the object is being
            // constructed.
            dpiX = (int)dpiXProperty.GetValue(null, null);
            dpiY = (int)dpiYProperty.GetValue(null, null);

            // This ScrollLimit value applies only until a background is loaded: SetBackground
            // assigns a whole new ScrollSettings object, which sets only DragLimit and
            // EditableArea.
            Diagram.ScrollSettings.ScrollLimit = (ScrollLimit)1;
            // Both collections are replaced with fresh, empty ones. CreatePolygon and Speichern
            // cast Diagram.Nodes to NodeCollection, so it must stay a NodeCollection for those
            // casts to work.
            Diagram.Nodes = new NodeCollection();
            Diagram.Connectors = new ConnectorCollection();

            // Each statement clears bits with AND NOT. Clearing is idempotent and independent of
            // order, so these statements can be reordered without effect. A mask such as 0x6
            // clears two bits at once (0x2 and 0x4), and 0x18 clears 0x8 and 0x10.
            Diagram.Constraints = Diagram.Constraints & ~(GraphConstraints)0x400000;
            Diagram.Constraints = Diagram.Constraints & ~(GraphConstraints)0x2000000;
            Diagram.Constraints = Diagram.Constraints & ~(GraphConstraints)0x4000;

            Diagram.Constraints = Diagram.Constraints & ~(GraphConstraints)0x100000;
            Diagram.Constraints = Diagram.Constraints & ~(GraphConstraints)0x8000;
            Diagram.Constraints = Diagram.Constraints & ~(GraphConstraints)0x6;
            Diagram.Constraints = Diagram.Constraints & ~(GraphConstraints)0x2;
            Diagram.Constraints = Diagram.Constraints & ~(GraphConstraints)0x2;
            Diagram.Constraints = Diagram.Constraints & ~(GraphConstraints)0x18;

            (Diagram.Info as IGraphInfo).SelectorChangedEvent += Diagram_SelectorChangedEvent;        

            // The diagram calls OnViewPortChanged on pan and zoom, which keeps the editable area
            // proportional to the zoom factor.
            Diagram.ViewPortChangedCommand = new Command(this.OnViewPortChanged, null);

            // This is an as-cast. If SelectedItems is not a SelectorViewModel, the variable is
            // null and the next statement throws. The next statement clears one bit of the
            // selector constraints, leaving the rest untouched.
            var selectorViewModel = Diagram.SelectedItems as SelectorViewModel;
            selectorViewModel.SelectorConstraints = selectorViewModel.SelectorConstraints & ~(SelectorConstraints)0x8;
        }

        /// <summary>
        /// Gets Current.
        /// </summary>
        public KeyLageplan Current
        {
            get
            {
                // Returns the plan most recently passed to LadeLageplan, or the empty plan created
                // in the constructor.
                return myCurrent;
            }
       }
        
        /// <summary>
        /// gets CurrentElement.
        /// </summary>
        public UIElement CurrentElement
        {
            get
            {
                return myCurrentElement;
            }

            set
            {
                myCurrentElement = value;
            }
        }

        /// <summary>
        /// Gets or default to false, but set true, if Element is deleted or moved or changed
        /// </summary>
        public bool Modified
        {
            get
            {
                // Set to true by every AddPolygon call with a non-null entity, including the calls
                // made while loading. LadeLageplan resets it after the load, and Speichern resets
                // it only after both database writes succeed.
                return myModified;
            }
        }

        /// <summary>
        /// AddPolygon.
        /// Add a polygon from Schluessel to lageplan.
        /// </summary>
        /// <param name="schluessel">Schluesselelement</param>
        /// <param name="OffsetX">Left-Location relative to upleft corner.</param>
        /// <param name="OffsetY">Top-Location relative to upleft corner.</param>
        /// <param name="UnitH">UnitHeight.</param>
        /// <param name="UnitW">UnitWidth.</param>
        /// <param name="Angle">Rotation angle.</param>
        public void AddPolygon(KeySchluessel schluessel, double OffsetX = 100, double OffsetY = 100, double UnitH = 80, double UnitW = 150, double Angle = 0)
        {
            // A null key is ignored and leaves Modified unchanged. The node texts are suffix,
            // Bezeichnung and Praegung, in that order. The key Id becomes the node ID, which
            // Speichern later writes back as the element reference. The defaults place the node at
            // (100, 100) with height 80, width 150 and no rotation.
            if (schluessel != null)
            {
                myModified = true;
                CreatePolygon(KeyEntityTyp.KeySchluessel, OffsetX, OffsetY, schluessel.AnzeigeNummerSuffix, schluessel.Bezeichnung, schluessel.Praegung, schluessel, schluessel.Id, UnitH, UnitW, Angle);
            }
        }

        /// <summary>
        /// Add a polygon from Liegenschaft to lageplan.
        /// </summary>
        /// <param name="liegenschaft">Liegenschaft element</param>
        /// <param name="OffsetX">Left-location relative to upleft corner.</param>
        /// <param name="OffsetY">Top-Location relative to upleft corner.</param>
        /// <param name="UnitH">UnitHeight.</param>
        /// <param name="UnitW">UnitWidth.</param>
        /// <param name="Angle">Rotation angle.</param>
        public void AddPolygon(KeyLiegenschaft liegenschaft, double OffsetX = 100, double OffsetY = 100, double UnitH = 80, double UnitW = 150, double Angle = 0)
        {
            if (liegenschaft != null)
            {
                // The flag is set before the node is built, so if CreatePolygon throws (for
                // example when the template resource is missing), Modified stays true although no
                // node was added.
                myModified = true;
                // Liegenschaft, Anlage, Objekt and Tuer all use Bezeichnung and Kurzbezeichnung as
                // the first two texts and leave the third text empty.
                CreatePolygon(KeyEntityTyp.KeyLiegenschaft, OffsetX, OffsetY, liegenschaft.Bezeichnung, liegenschaft.Kurzbezeichnung, string.Empty, liegenschaft, liegenschaft.Id, UnitH, UnitW, Angle);
            }
        }

        /// <summary>
        /// Add a polygon from Anlage to lageplan.
        /// </summary>
        /// <param name="anlage">Anlage element.</param>
        /// <param name="OffsetX">Left-location relative to upleft corner.</param>
        /// <param name="OffsetY">Top-Location relative to upleft corner.</param>
        /// <param name="UnitH">UnitHeight.</param>
        /// <param name="UnitW">UnitWidth.</param>
        /// <param name="Angle">Rotation angle.</param>
        public void AddPolygon(KeyAnlage anlage, double OffsetX = 100, double OffsetY = 100, double UnitH = 80, double UnitW = 150, double Angle = 0)
        {
            if (anlage != null)
            {
                myModified = true;
                CreatePolygon(KeyEntityTyp.KeyAnlage, OffsetX, OffsetY, anlage.Bezeichnung, anlage.Kurzbezeichnung, string.Empty, anlage, anlage.Id, UnitH, UnitW, Angle);
            }
        }

        /// <summary>
        /// Add a polygon from Objekt to lageplan.
        /// </summary>
        /// <param name="objekt">Objekt element.</param>
        /// <param name="OffsetX">Left-location relative to upleft corner.</param>
        /// <param name="OffsetY">Top-Location relative to upleft corner.</param>
        /// <param name="UnitH">UnitHeight.</param>
        /// <param name="UnitW">UnitWidth.</param>
        /// <param name="Angle">Rotation angle.</param>
        public void AddPolygon(KeyObjekt objekt, double OffsetX = 100, double OffsetY = 100, double UnitH = 80, double UnitW = 150, double Angle = 0)
        {
            if (objekt != null)
            {
                myModified = true;
                CreatePolygon(KeyEntityTyp.KeyObjekt, OffsetX, OffsetY, objekt.Bezeichnung, objekt.Kurzbezeichnung, string.Empty, objekt, objekt.Id, UnitH, UnitW, Angle);
            }
        }

        /// <summary>
        /// Add a polygon from Tuer to lageplan.
        /// </summary>
        /// <param name="tuer">Tuer element.</param>
        /// <param name="OffsetX">Left-location relative to upleft corner.</param>
        /// <param name="OffsetY">Top-Location relative to upleft corner.</param>
        /// <param name="UnitH">UnitHeight.</param>
        /// <param name="UnitW">UnitWidth.</param>
        /// <param name="Angle">Rotation angle.</param>
        public void AddPolygon(KeyTuer tuer, double OffsetX = 100, double OffsetY = 100, double UnitH = 80, double UnitW = 150, double Angle = 0)
        {
            if (tuer != null)
            {
                myModified = true;
                CreatePolygon(KeyEntityTyp.KeyTuer, OffsetX, OffsetY, tuer.Bezeichnung, tuer.Kurzbezeichnung, string.Empty, tuer, tuer.Id, UnitH, UnitW, Angle);
            }
        }

        /// <summary>
        /// Add a polygon from SchluesselKasten to lageplan.
        /// </summary>
        /// <param name="schluesselkasten">SchluesselKasten element.</param>
        /// <param name="OffsetX">Left-location relative to upleft corner.</param>
        /// <param name="OffsetY">Top-Location relative to upleft corner.</param>
        /// <param name="UnitH">UnitHeight.</param>
        /// <param name="UnitW">UnitWidth.</param>
        /// <param name="Angle">Rotation angle.</param>
        public void AddPolygon(KeySchluesselkasten schluesselkasten, double OffsetX = 100, double OffsetY = 100, double UnitH = 80, double UnitW = 150, double Angle = 0)
        {
            // Null is ignored, but Standort is dereferenced without a check, so a key box with no
            // Standort throws a NullReferenceException here.
            if (schluesselkasten != null)
            {
                myModified = true;
                // The second text is the first address line of the box's location instead of a
                // short name.
                CreatePolygon(KeyEntityTyp.KeySchluesselkasten, OffsetX, OffsetY, schluesselkasten.Bezeichnung, schluesselkasten.Standort.Adresse1, string.Empty, schluesselkasten, schluesselkasten.Id, UnitH, UnitW, Angle);
            }
        }

        /// <summary>
        /// Add a polygon from Schluesselgruppe to lageplan.
        /// </summary>
        /// <param name="schluesselgruppe">Schluesselgruppe element.</param>
        /// <param name="OffsetX">Left-location relative to upleft corner.</param>
        /// <param name="OffsetY">Top-Location relative to upleft corner.</param>
        /// <param name="UnitH">UnitHeight.</param>
        /// <param name="UnitW">UnitWidth.</param>
        /// <param name="Angle">Rotation angle.</param>
        public void AddPolygon(KeySchluesselgruppe schluesselgruppe, double OffsetX = 100, double OffsetY = 100, double UnitH = 80, double UnitW = 150, double Angle = 0)
        {
            if (schluesselgruppe != null)
            {
                myModified = true;
                // A key group supplies only its Bezeichnung. SetMenu has no branch for this type,
                // so in read-only mode its node gets a menu with no items.
                CreatePolygon(KeyEntityTyp.KeySchluesselgruppe, OffsetX, OffsetY, schluesselgruppe.Bezeichnung, string.Empty, string.Empty, schluesselgruppe, schluesselgruppe.Id, UnitH, UnitW, Angle);
            }
        }

        /// <summary>
        /// Add a polygon from Lageplan to lageplan.
        /// </summary>
        /// <param name="lageplan">Lageplan element.</param>
        /// <param name="OffsetX">Left-location relative to upleft corner.</param>
        /// <param name="OffsetY">Top-Location relative to upleft corner.</param>
        /// <param name="UnitH">UnitHeight.</param>
        /// <param name="UnitW">UnitWidth.</param>
        /// <param name="Angle">Rotation angle.</param>
        public void AddPolygon(KeyLageplan lageplan, double OffsetX = 100, double OffsetY = 100, double UnitH = 80, double UnitW = 150, double Angle = 0)
        {
            if (lageplan != null)
            {
                myModified = true;
                // A site plan can itself appear as a node on another plan. Its second text is
                // Bemerkung, and in read-only mode its menu can open that plan.
                CreatePolygon(KeyEntityTyp.KeyLageplan, OffsetX, OffsetY, lageplan.Bezeichnung, lageplan.Bemerkung, string.Empty, lageplan, lageplan.Id, UnitH, UnitW, Angle);
            }
        }

        /// <summary>
        /// Add a polygon from Schliessanlage to lageplan.
        /// </summary>
        /// <param name="schliessanlage">Schliessanlage element.</param>
        /// <param name="OffsetX">Left-location relative to upleft corner.</param>
        /// <param name="OffsetY">Top-Location relative to upleft corner.</param>
        /// <param name="UnitH">UnitHeight.</param>
        /// <param name="UnitW">UnitWidth.</param>
        /// <param name="Angle">Rotation angle.</param>
        public void AddPolygon(KeySchliessanlage schliessanlage, double OffsetX = 100, double OffsetY = 100, double UnitH = 80, double UnitW = 150, double Angle = 0)
        {
            if (schliessanlage != null)
            {
                myModified = true;
                // The texts are Bezeichnung, AnlagenNummer and Kundennummer, so the third text is
                // filled here, unlike most other types.
                CreatePolygon(KeyEntityTyp.KeySchliessanlage, OffsetX, OffsetY, schliessanlage.Bezeichnung, schliessanlage.AnlagenNummer, schliessanlage.Kundennummer, schliessanlage, schliessanlage.Id, UnitH, UnitW, Angle);
            }
        }

        /// <summary>
        /// Add a polygon from Zylinder to lageplan.
        /// </summary>
        /// <param name="zylinder">Zylinder element.</param>
        /// <param name="OffsetX">Left-location relative to upleft corner.</param>
        /// <param name="OffsetY">Top-Location relative to upleft corner.</param>
        /// <param name="UnitH">UnitHeight.</param>
        /// <param name="UnitW">UnitWidth.</param>
        /// <param name="Angle">Rotation angle.</param>
        public void AddPolygon(KeyZylinder zylinder, double OffsetX = 100, double OffsetY = 100, double UnitH = 80, double UnitW = 150, double Angle = 0)
        {
            if (zylinder != null)
            {
                myModified = true;
                // The texts are Bezeichnung, Faerbung and Typ, in that order.
                CreatePolygon(KeyEntityTyp.KeyZylinder, OffsetX, OffsetY, zylinder.Bezeichnung, zylinder.Faerbung, zylinder.Typ, zylinder, zylinder.Id, UnitH, UnitW, Angle);
            }
        }

        /// <summary>
        /// Delete a polygon in diagram.
        /// </summary>
        /// <param name="element">Element to delete.</param>
        public void ElementLoeschen(UIElement element)
        {
        }

        /// <summary>
        /// Load an existing Lageplan from database and display it.
        /// </summary>
        /// <param name="lageplan">Object with info from lageplan in database.</param>
        /// <returns>false, if failed.</returns>
        public bool LadeLageplan(KeyLageplan lageplan)
        {
            // A null plan returns false before any state changes, so the current plan and its
            // nodes stay as they were.
            if (lageplan == null)
            {
                return false;
            }

            // The current plan and its background are switched before the elements are fetched. If
            // the fetch returns null, the method returns false with the new plan current but the
            // old nodes still on the diagram.
            myCurrent = lageplan;
            // An empty Dateiname keeps whatever background and editable area were set before.
            SetBackground(lageplan.Dateiname);

            var plElemente = BusinessFunktionen.LageplanElementeEinesLageplans(lageplan.Id);
            if (plElemente == null)
            {
                return false;
            }

            // Replacing the collections removes every previous node and connector before the
            // stored elements are added.
            Diagram.Nodes = new NodeCollection();
            Diagram.Connectors = new ConnectorCollection();

            // The bool from AddPolgonFromElement is ignored. Elements whose entity no longer
            // exists, or whose type is not handled, are skipped without notice, so the rest of the
            // plan still loads.
            foreach (var element in plElemente)
            {
                AddPolgonFromElement(element);
            }

            // Stores the plan Id in user settings so that TryLoadingLastLageplan can reopen this
            // plan on the next start.
            Settings.Default.Floorplan = lageplan.Id;
            Settings.Default.Save();

            // Reset after the loop, because every AddPolygon call in it set the flag to true. A
            // freshly loaded plan therefore counts as unchanged.
            myModified = false;
            return true;
        }

        /// <summary>
        /// Speichert den Lageplan in der Datenbank.
        /// </summary>
        /// <returns>true wenn erfolgreich.</returns>
        public bool Speichern()
        {
            // Builds one element record per node currently on the diagram. Nodes removed from the
            // diagram are not part of the list.
            var liste = new KeyLageplanElementCollection();

            // Each node's Content must be a KeyDiagramElement, as CreatePolygon creates it. A node
            // whose Content is anything else makes the property access throw.
            foreach (var element in Diagram.Nodes as NodeCollection)
            {
                // The node ID (the entity Id) is stored as Element and Typ is stored as EntityTyp,
                // which is exactly what AddPolgonFromElement and the LoadAndAdd methods need on
                // reload. For example, a key left at the defaults is saved as OffsetX 100, OffsetY
                // 100, UnitHeight 80, UnitWidth 150, Angle 0, and reload passes these same values
                // back into AddPolygon. Every element gets the same fixed GroupId.
                var lpe = new KeyLageplanElement
                {
                    Angle = element.RotateAngle,
                    EntityTyp = (element.Content as KeyDiagramElement).Typ,
                    OffsetX = element.OffsetX,
                    OffsetY = element.OffsetY,
                    UnitHeight = element.UnitHeight,
                    UnitWidth = element.UnitWidth,
                    Element = (string)element.ID,
                    Lageplan = myCurrent.Id,
                    GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b",
                };
                liste.Add(lpe);
            }

            // The element list is written first. If that write fails, the plan record is not
            // written and Modified stays true.
            var retVal = BusinessFunktionen.SchreibeLageplanElementeListe(liste, myCurrent.Id);
            if (!retVal)
            {
                return false;
            }

            var saved = BusinessLageplan.SchreibeDatensatz(myCurrent, false);
            // Modified is cleared only when both writes succeed. On a failed plan write the
            // elements are already stored, but the flag still reports unsaved changes.
            if (saved)
            {
                myModified = false;
            }

            return saved;
        }

        public void TryLoadingLastLageplan()
        {
            // Reads the Id remembered by the last successful LadeLageplan. A null or empty value
            // means no plan has been opened yet.
            var floorPlan = Settings.Default.Floorplan;
            if (string.IsNullOrEmpty(floorPlan)) return;

            // A plan that can no longer be read, for example because it was deleted, is skipped
            // silently.
            var result = DatenbankKeyLageplan.LeseLageplan(floorPlan);
            if (result == null)
            {
                return;
            }

            // The bool result is discarded, so a failure to load the elements does not reach the
            // caller of this method.
            LadeLageplan(result);
        }

        /// <summary>
        /// Blocks every change of the selection.
        /// </summary>
        /// <param name="sender">The parameter is not used.</param>
        /// <param name="args">The instance containing the event data.</param>
        private void Diagram_SelectorChangedEvent(object sender, SelectorChangedEventArgs args)
        {
            // The selection change is blocked whatever the mode, and the No cursor signals this to
            // the user.
            args.BlockCursor = Cursors.No;
            args.Block = true;
        }

        private void OnViewPortChanged(object obj)
        {
            // This is an as-cast. If the command parameter is not a ChangeEventArgs with
            // ScrollChanged, scrollChange is null and the next statement throws.
            var scrollChange = obj as ChangeEventArgs<object, ScrollChanged>;
            var newZoom = scrollChange.NewValue.CurrentZoom;
            // At zoom 1 the area set by the background loading is restored.
            if (newZoom != 1)
            {
                // All four values are scaled by the same zoom factor. For example, a base area of
                // (0, 0, 1200, 800) at zoom 1.5 becomes (0, 0, 1800, 1200), and at zoom 0.5 it
                // becomes (0, 0, 600, 400).
                var newX = editableAreaConst.X * newZoom;
                var newY = editableAreaConst.Y * newZoom;
                var newWidth = editableAreaConst.Width * newZoom;
                var newHeight = editableAreaConst.Height * newZoom;
                Diagram.ScrollSettings.EditableArea = new Rect(newX, newY, newWidth, newHeight);
            }
            else if (!editableAreaConst.IsEmpty)
            {
                // At zoom 1 the unscaled area is assigned directly, but only once a background has
                // set it. Before that, the diagram keeps its own setting.
                Diagram.ScrollSettings.EditableArea = editableAreaConst;
            }
         }

        /// <summary>
        /// Adds the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>The value.</returns>
        private bool AddPolgonFromElement(KeyLageplanElement element)
        {
            // The stored int is cast to KeyEntityTyp and selects one loader per type. Each loader
            // reads the entity by element.Element and returns false if it cannot be found.
            switch ((KeyEntityTyp)element.EntityTyp)
            {
                case KeyEntityTyp.KeySchluessel:
                    return LoadAndAddSchluesselPolygon(element);
                case KeyEntityTyp.KeyLiegenschaft:
                    return LoadAndAddLiegenschaftPolygon(element);
                case KeyEntityTyp.KeyAnlage:
                    return LoadAndAddAnlagePolygon(element);
                case KeyEntityTyp.KeyObjekt:
                    return LoadAndAddObjektPolygon(element);
                case KeyEntityTyp.KeyTuer:
                    return LoadAndAddTuerPolygon(element);
                case KeyEntityTyp.KeySchliessanlage:
                    return LoadAndAddSchliessanlagePolygon(element);
                case KeyEntityTyp.KeySchluesselgruppe:
                    return LoadAndAddSchluesselgruppePolygon(element);
                case KeyEntityTyp.KeySchluesselkasten:
                    return LoadAndAddSchluesselkastenPolygon(element);
                case KeyEntityTyp.KeyLageplan:
                    return LoadAndAddLageplanPolygon(element);
                case KeyEntityTyp.KeyZylinder:
                    return LoadAndAddZylinderPolygon(element);
            }

            // Reached for any stored type number that no case handles, so such elements are not
            // drawn.
            return false;
        }

        /// <summary>
        /// Create a Node in Diagram-widget.
        /// Default values are set to fit in available room.
        /// </summary>
        /// <param name="entity">Defines the design of the node.</param>
        /// <param name="xPos">Start-Position from left border.</param>
        /// <param name="yPos">Start-Position from top border.</param>
        /// <param name="text1">Text1 in content area.</param>
        /// <param name="text2">Text2 in content area.</param>
        /// <param name="text3">Text3 in content area.</param>
        /// <param name="anhang">KeyDiagramElement.</param>
        /// <param name="idobjekt">the KeyCompound-Entity ID</param>
        private void CreatePolygon(KeyEntityTyp entity, double xPos, double yPos, string text1, string text2, string text3, object anhang, string idobjekt)
        {
            // Uses the same size and angle defaults as the AddPolygon overloads: height 80, width
            // 150, rotation 0.
            CreatePolygon(entity, xPos, yPos, text1, text2, text3, anhang, idobjekt, 80, 150, 0.0);
        }

        /// <summary>
        /// Create a Node in Diagram-widget.
        /// Default values are set to fit in available room.
        /// </summary>
        /// <param name="entity">Defines the design of the node.</param>
        /// <param name="xPos">Start-Position from left border.</param>
        /// <param name="yPos">Start-Position from top border.</param>
        /// <param name="text1">Text1 in content area.</param>
        /// <param name="text2">Text2 in content area.</param>
        /// <param name="text3">Text3 in content area.</param>
        /// <param name="anhang">KeyDiagramElement.</param>
        /// <param name="idobjekt">the KeyCompound-Entity ID</param>
        /// <param name="unitH">Height of Element.</param>
        /// <param name="unitw">Width of Element.</param>
        /// <param name="angle">Angle of Element (rotation).</param>
        private void CreatePolygon(KeyEntityTyp entity, double xPos, double yPos, string text1, string text2, string text3, object anhang, string idobjekt, double unitH, double unitw, double angle)
        {
            // The node ID is the entity Id. This ties the node to its database row, and Speichern
            // casts the ID back to string.
            NodeViewModel node =
                new NodeViewModel { OffsetX = xPos, OffsetY = yPos, UnitHeight = unitH, UnitWidth = unitw, ID = idobjekt };

            // Every entity type gets the same rectangle geometry. Types are told apart only by the
            // KeyDiagramElement in Content.
            node.Shape = new RectangleGeometry { Rect = new Rect(10, 10, 10, 10) };
            // The content carries the three texts, the entity type as an int (read back by
            // Speichern), and the entity object itself in Data.
            node.Content = new KeyDiagramElement
            {
                Name = text1,
                EmpID = text2,
                Designation = text3,
                Typ = (int)entity,
                Data = anhang,
            };
            node.Annotations = null;
            // FindResource throws if no resource with the key "Template" exists in the application
            // resources. It also needs a running WPF Application, because Application.Current is
            // dereferenced.
            node.ContentTemplate =
                (DataTemplate)System.Windows.Application.Current.FindResource("Template");
            node.RotateAngle = angle;
            // One constraint bit is set and four are cleared on every node, in both edit and
            // read-only mode. The clears do not affect the bit set first.
            node.Constraints = node.Constraints | (NodeConstraints)0x400000;
            node.Constraints = node.Constraints & ~(NodeConstraints)0x800000;
            node.Constraints = node.Constraints & ~(NodeConstraints)0x30;
            node.Constraints = node.Constraints & ~(NodeConstraints)0x1000;
            node.Constraints = node.Constraints & ~(NodeConstraints)0x4000000000;

            // Only read-only mode strips further constraint bits and attaches a context menu. In
            // edit mode the node has no menu from this code.
            if (myReadOnly)
            {
                node.Constraints = node.Constraints & ~(NodeConstraints)0x100000000;
                node.Constraints = node.Constraints & ~(NodeConstraints)0x3FC000;
                
                node.Constraints = node.Constraints & ~(NodeConstraints)0x8;
                node.Constraints = node.Constraints & ~(NodeConstraints)0x2000000000;

                node.Constraints = node.Constraints & ~(NodeConstraints)0x1000000000;
                node.Constraints = node.Constraints & ~(NodeConstraints)0x2;
                node.Constraints = node.Constraints & ~(NodeConstraints)0x800000000;
                // The first text (for keys, the display suffix) becomes the menu title, and the
                // entity Id becomes the parameter of every action.
                node.Menu = SetMenu(entity, idobjekt, text1);
            }

            (Diagram.Nodes as NodeCollection).Add(node);
        }

        private DiagramMenu SetMenu(KeyEntityTyp typ, string id, string titel)
        {
            // Starts with an empty item list. Because typ has a single value, at most one of the
            // following blocks adds items. A type with no block, such as a key group, returns this
            // empty menu.
            var diagramMenu = new DiagramMenu { MenuItems = new ObservableCollection<DiagramMenuItem>() };

            if (typ == KeyEntityTyp.KeySchluessel)
            {
                // Each type begins with a header item: the title with a type icon, marked as a
                // separator and bound to DisabledCommand, so it cannot trigger an action.
                diagramMenu.MenuItems.Add(
                    new DiagramMenuItem
                    {
                        Content = titel,
                        CommandParameter = "ffdsf",
                        Command = CommandLibraryDaten.DisabledCommand,
                        Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/keyschluesselblank16.png",
                        IsSeparator = true,
                    });

                // Rights are checked once, when the node is built. If a user's rights change,
                // menus already on the diagram keep their items until the plan is loaded again.
                if (BusinessFunktionen.UserHasRight("{723faff2-9255-4fb3-bf2e-b2ab00d42639}"))
                {
                    diagramMenu.MenuItems.Add(
                        new DiagramMenuItem
                        {
                            Content = "Schlüssel ausgeben",
                            Command = CommandLibraryVerwaltung.LageplanVerwaltungSchluesselAusgabe,
                            CommandParameter = id,
                            Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/keyausgabe16.png",
                        });
                }

                if (BusinessFunktionen.UserHasRight("{9d0c1ad9-b923-44b8-b991-7ee040ef705d}"))
                {
                    diagramMenu.MenuItems.Add(
                        new DiagramMenuItem
                        {
                            Content = "Wer hat diesen Schlüssel ?",
                            Command = CommandLibraryDaten.LageplanShowWerHatSchluesselX,
                            CommandParameter = id,
                            Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/exportexcel16.png",
                        });
                }

                // The key menu and the cylinder menu check the same right string for Journal, and
                // likewise for Historie. Only the command differs between key and cylinder.
                if (BusinessFunktionen.UserHasRight("{920FDDCD-1E3B-4BED-B29F-0D806E444FD9}"))
                {
                    diagramMenu.MenuItems.Add(
                        new DiagramMenuItem
                        {
                            Content = "Journal",
                            Command = CommandLibraryDaten.LageplanShowJournalSchluessel,
                            CommandParameter = id,
                        });
                }

                if (BusinessFunktionen.UserHasRight("{A7440AA6-DDDE-4638-B306-47E722AA554F}"))
                {
                    diagramMenu.MenuItems.Add(
                        new DiagramMenuItem
                        {
                            Content = "Historie",
                            Command = CommandLibraryDaten.LageplanShowHistorySchluessel,
                            CommandParameter = id,
                        });
                }
            }

            // Cylinders follow the key pattern: a header, then issue, "who has it", journal and
            // history, each shown only when the user holds the matching right.
            if (typ == KeyEntityTyp.KeyZylinder)
            {
                diagramMenu.MenuItems.Add(
                    new DiagramMenuItem
                    {
                        Content = titel,
                        CommandParameter = "ffdsf",
                        Command = CommandLibraryDaten.DisabledCommand,
                        Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/keyzylinderblank16.png",
                        IsSeparator = true,
                    });

                if (BusinessFunktionen.UserHasRight("{490b42df-a133-4bb4-9d60-40593453f3bd}"))
                {
                    diagramMenu.MenuItems.Add(
                        new DiagramMenuItem
                        {
                            Content = "Zylinder ausgeben",
                            Command = CommandLibraryVerwaltung.LageplanVerwaltungZylinderAusgabe,
                            CommandParameter = id,
                            Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/keyausgabezylinder16.png",
                        });
                }

                if (BusinessFunktionen.UserHasRight("{c453a7c8-02e6-4d07-8245-1be1856691be}"))
                {
                    diagramMenu.MenuItems.Add(
                        new DiagramMenuItem
                        {
                            Content = "Wer hat Zylinder ?",
                            Command = CommandLibraryDaten.LageplanShowWerHatZylinderX,
                            CommandParameter = id,
                            Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/exportexcel16.png",
                        });
                }

                if (BusinessFunktionen.UserHasRight("{920FDDCD-1E3B-4BED-B29F-0D806E444FD9}"))
                {
                    diagramMenu.MenuItems.Add(
                            new DiagramMenuItem
                            {
                                Content = "Journal",
                                Command = CommandLibraryDaten.LageplanShowJournalZylinder,
                                CommandParameter = id,
                            });
                }

                if (BusinessFunktionen.UserHasRight("{A7440AA6-DDDE-4638-B306-47E722AA554F}"))
                {
                    diagramMenu.MenuItems.Add(
                        new DiagramMenuItem
                        {
                            Content = "Historie",
                            Command = CommandLibraryDaten.LageplanShowHistoryZylinder,
                            CommandParameter = id,
                        });
                }
            }

            // Properties, systems, objects and doors get only the header item. Their menu offers
            // no action beyond showing the title.
            if (typ == KeyEntityTyp.KeyLiegenschaft)
            {
                diagramMenu.MenuItems.Add(
                    new DiagramMenuItem
                    {
                        Content = titel,
                        CommandParameter = "ffdsf",
                        Command = CommandLibraryDaten.DisabledCommand,
                        Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/keyliegenschaftblank16.png",
                        IsSeparator = true,
                    });
            }

            if (typ == KeyEntityTyp.KeyAnlage)
            {
                diagramMenu.MenuItems.Add(
                    new DiagramMenuItem
                        {
                            Content = titel,
                            CommandParameter = "ffdsf",
                            Command = CommandLibraryDaten.DisabledCommand,
                            Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/keyanlageblank16.png",
                            IsSeparator = true,
                        });
            }

            if (typ == KeyEntityTyp.KeyObjekt)
            {
                diagramMenu.MenuItems.Add(
                    new DiagramMenuItem
                    {
                        Content = titel,
                        CommandParameter = "ffdsf",
                        Command = CommandLibraryDaten.DisabledCommand,
                        Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/keyobjektblank16.png",
                        IsSeparator = true,
                    });
            }

            if (typ == KeyEntityTyp.KeyTuer)
            {
                diagramMenu.MenuItems.Add(
                    new DiagramMenuItem
                    {
                        Content = titel,
                        CommandParameter = "ffdsf",
                        Command = CommandLibraryDaten.DisabledCommand,
                        Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/keytuerblank16.png",
                        IsSeparator = true,
                    });
            }

            // A locking system adds one rights-gated action that opens its locking plan with the
            // system Id.
            if (typ == KeyEntityTyp.KeySchliessanlage)
            {
                diagramMenu.MenuItems.Add(
                    new DiagramMenuItem
                    {
                        Content = titel,
                        CommandParameter = "ffdsf",
                        Command = CommandLibraryDaten.DisabledCommand,
                        Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/keyschliessanlageblank16.png",
                        IsSeparator = true,
                    });

                if (BusinessFunktionen.UserHasRight("{CB69B544-4345-450D-A2BF-86807412E264}"))
                {
                    diagramMenu.MenuItems.Add(
                        new DiagramMenuItem
                        {
                            Content = "Schliessplan",
                            Command = CommandLibraryDaten.LageplanShowSchliessplan,
                            CommandParameter = id,
                            Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/exportexcel16.png",
                        });
                }
            }

            // A key box adds one rights-gated action that lists the keys it contains.
            if (typ == KeyEntityTyp.KeySchluesselkasten)
            {
                diagramMenu.MenuItems.Add(
                    new DiagramMenuItem
                    {
                        Content = titel,
                        CommandParameter = "ffdsf",
                        Command = CommandLibraryDaten.DisabledCommand,
                        Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/keyschluesselkastenblank16.png",
                        IsSeparator = true,
                    });

                if (BusinessFunktionen.UserHasRight("{1CB53757-E654-4245-B6D9-F34A62470A5B}"))
                {
                    diagramMenu.MenuItems.Add(
                        new DiagramMenuItem
                        {
                            Content = "Enthält Schlüssel",
                            Command = CommandLibraryDaten.LageplanShowSchluesselSchluesselkasten,
                            CommandParameter = id,
                            Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/exportexcel16.png",
                        });
                }
            }

            // For a plan node, the rights-gated action receives the other plan's Id, which lets
            // the user open the linked plan from this one.
            if (typ == KeyEntityTyp.KeyLageplan)
            {
                diagramMenu.MenuItems.Add(
                    new DiagramMenuItem
                    {
                        Content = titel,
                        CommandParameter = "ffdsf",
                        Command = CommandLibraryDaten.DisabledCommand,
                        Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/keylageplanblank16.png",
                        IsSeparator = true,
                    });

                if (BusinessFunktionen.UserHasRight("{36d3d744-cc94-4340-9e1e-5a20cd34a26f}"))
                {
                    diagramMenu.MenuItems.Add(
                        new DiagramMenuItem
                        {
                            Content = "Lageplan anzeigen",
                            Command = CommandLibraryDaten.LageplanzeichnenLageplanAnzeigen,
                            CommandParameter = id,
                            Icon = "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/small/keylageplanview16.png",
                        });
                }
            }

            // The menu is returned even when it holds only the header or no items, and is assigned
            // to the node as it is.
            return diagramMenu;
        }

        /// <param name="element">Element from Database.</param>
        /// <returns>boolean value, false, if nothing or failed.</returns>
        private bool LoadAndAddAnlagePolygon(KeyLageplanElement element)
        {
            // element.Element holds the stored entity Id. A missing record yields false and no
            // node. Otherwise the stored position, size and angle are passed on unchanged.
            var item = DatenbankKeyAnlage.LeseAnlage(element.Element);
            if (item == null)
            {
                return false;
            }

            AddPolygon(item, element.OffsetX, element.OffsetY, element.UnitHeight, element.UnitWidth, element.Angle);
            return true;
        }

        /// <summary>
        /// Loads the Lageplan of the element and adds it as polygon.
        /// </summary>
        /// <param name="element">Element from Database.</param>
        /// <returns>boolean value, false, if nothing or failed.</returns>
        private bool LoadAndAddLageplanPolygon(KeyLageplanElement element)
        {
            // Loads another plan record by Id, only to draw it as a node. It does not replace
            // myCurrent.
            var item = DatenbankKeyLageplan.LeseLageplan(element.Element);
            if (item == null)
            {
                return false;
            }

            AddPolygon(item, element.OffsetX, element.OffsetY, element.UnitHeight, element.UnitWidth, element.Angle);
            return true;
        }

        /// <param name="element">Element from Database.</param>
        /// <returns>boolean value, false, if nothing or failed.</returns>
        private bool LoadAndAddLiegenschaftPolygon(KeyLageplanElement element)
        {
            // Same pattern for a property: read by Id, and return false when absent.
            var item = DatenbankKeyLiegenschaft.LeseLiegenschaft(element.Element);
            if (item == null)
            {
                return false;
            }

            AddPolygon(item, element.OffsetX, element.OffsetY, element.UnitHeight, element.UnitWidth, element.Angle);
            return true;
        }

        /// <param name="element">Element from Database.</param>
        /// <returns>boolean value, false, if nothing or failed.</returns>
        private bool LoadAndAddObjektPolygon(KeyLageplanElement element)
        {
            // Same pattern for an object: read by Id, and return false when absent.
            var item = DatenbankKeyObjekt.LeseObjekt(element.Element);
            if (item == null)
            {
                return false;
            }

            AddPolygon(item, element.OffsetX, element.OffsetY, element.UnitHeight, element.UnitWidth, element.Angle);

            return true;
        }

        /// <param name="element">Element from Database.</param>
        /// <returns>boolean value, false, if nothing or failed.</returns>
        private bool LoadAndAddSchliessanlagePolygon(KeyLageplanElement element)
        {
            // Same pattern for a locking system: read by Id, and return false when absent.
            var item = DatenbankKeySchliessanlage.LeseSchliessanlage(element.Element);
            if (item == null)
            {
                return false;
            }

            AddPolygon(item, element.OffsetX, element.OffsetY, element.UnitHeight, element.UnitWidth, element.Angle);

            return true;
        }

        /// <param name="element">Element from Database.</param>
        /// <returns>boolean value, false, if nothing or failed.</returns>
        private bool LoadAndAddSchluesselgruppePolygon(KeyLageplanElement element)
        {
            // Same pattern for a key group. The resulting node never gets menu items.
            var item = DatenbankKeySchluesselgruppe.LeseSchluesselgruppe(element.Element);
            if (item == null)
            {
                return false;
            }

            AddPolygon(item, element.OffsetX, element.OffsetY, element.UnitHeight, element.UnitWidth, element.Angle);

            return true;
        }

        /// <param name="element">Element from Database.</param>
        /// <returns>boolean value, false, if nothing or failed.</returns>
        private bool LoadAndAddSchluesselkastenPolygon(KeyLageplanElement element)
        {
            // Same pattern for a key box. The AddPolygon overload then needs the box's Standort to
            // be set.
            var item = DatenbankKeySchluesselkasten.LeseSchluesselkasten(element.Element);
            if (item == null)
            {
                return false;
            }

            AddPolygon(item, element.OffsetX, element.OffsetY, element.UnitHeight, element.UnitWidth, element.Angle);

            return true;
        }

        /// <param name="element">Element from Database.</param>
        /// <returns>boolean value, false, if nothing or failed.</returns>
        private bool LoadAndAddSchluesselPolygon(KeyLageplanElement element)
        {
            // Same pattern for a key: read by Id, and return false when absent.
            var item = DatenbankKeySchluessel.LeseSchluessel(element.Element);
            if (item == null)
            {
                return false;
            }

            AddPolygon(item, element.OffsetX, element.OffsetY, element.UnitHeight, element.UnitWidth, element.Angle);

            return true;
        }

        /// <param name="element">Element from Database.</param>
        /// <returns>boolean value, false, if nothing or failed.</returns>
        private bool LoadAndAddTuerPolygon(KeyLageplanElement element)
        {
            // Same pattern for a door: read by Id, and return false when absent.
            var item = DatenbankKeyTuer.LeseTuer(element.Element);
            if (item == null)
            {
                return false;
            }

            AddPolygon(item, element.OffsetX, element.OffsetY, element.UnitHeight, element.UnitWidth, element.Angle);

            return true;
        }

        /// <param name="element">Element from Database.</param>
        /// <returns>boolean value, false, if nothing or failed.</returns>
        private bool LoadAndAddZylinderPolygon(KeyLageplanElement element)
        {
            // Same pattern for a cylinder: read by Id, and return false when absent.
            var item = DatenbankKeyZylinder.LeseZylinder(element.Element);
            if (item == null)
            {
                return false;
            }

            AddPolygon(item, element.OffsetX, element.OffsetY, element.UnitHeight, element.UnitWidth, element.Angle);

            return true;
        }

        /// <summary>
        /// Set Background in Diagram.
        /// </summary>
        /// <param name="fileName">Filename with image content.</param>
        private void SetBackground( string fileName)
        {
            // A null or empty file name changes nothing, so the previous background and editable
            // area remain.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            // The image comes either from the file store of the built-in data system or from a
            // path on disk. The two branches end in the same page and scroll settings.
            if (KeyStandardSettings.UseBuiltinDataSystem)
            {
                var b = new DatenbankDateiManagement();
                // Errors from the file store are forwarded through Daten_ErrorFired, which records
                // them in LastError and raises ErrorFired. Each call creates and subscribes a new
                // manager.
                b.ErrorFired += Daten_ErrorFired;
                MemoryStream stream = b.StreamFromGridFS(fileName);
                // A null stream, for example when the file is not found in the store, leaves the
                // diagram unchanged without any error from this method.
                if (stream != null)
                {
                    using (Bitmap img = (Bitmap)Bitmap.FromStream(stream))
                    {
                        using (var b2 = new Bitmap(img))
                        {
                            ImageBrush imgBrush = new ImageBrush();
                            // GetHbitmap creates a GDI bitmap handle that garbage collection does
                            // not release. The finally block deletes it even if the conversion
                            // throws.
                            IntPtr hBitmap = b2.GetHbitmap();
                            BitmapSource s;
                            try
                            {
                                // Converts the GDI bitmap into a WPF BitmapSource. In this common
                                // interop pattern the result stays usable after the handle is
                                // deleted.
                                s = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                            }
                            finally
                            {
                                DeleteObject(hBitmap);
                            }
                            imgBrush.ImageSource = s;
                            ImageBrush b3 = new ImageBrush
                            {
                                ImageSource = s,
                            };

                            // The page takes the image's pixel size, and the editable area starts
                            // at the same size. For example, a 1600×900 image gives a page of
                            // 1600×900 and a base area of (0, 0, 1600, 900), which
                            // OnViewPortChanged then scales.
                            Diagram.PageSettings.PageBackground = b3;
                            Diagram.PageSettings.PageWidth = img.Width;
                            Diagram.PageSettings.PageHeight = img.Height;
                            editableAreaConst = new Rect(0, 0, img.Width, img.Height);
                            // A whole new ScrollSettings object replaces the one configured in the
                            // constructor, so earlier scroll settings, including ScrollLimit, are
                            // not carried over.
                            Diagram.ScrollSettings = new ScrollSettings
                            {
                                DragLimit = (ScrollLimit)2,
                                EditableArea = editableAreaConst
                            };
                        }
                    }
                }
            }
            else
            {
                // A path that does not exist is ignored, and the previous background stays in
                // place.
                var file = new FileInfo(fileName);
                if (!file.Exists)
                {
                    return;
                }

                GetBackgroundAndDimensions(fileName);
             }

        }

        /// <summary>
        /// Get background image and size for new map.
        /// </summary>
        /// <param name="file">The file to get image from.</param>
        private void GetBackgroundAndDimensions(string file)
        {
            // Loads the file through GDI+ and copies it into a Bitmap, then converts it the same
            // way as the file-store branch. The page size, editable area and scroll settings are
            // derived from the bitmap's pixel size.
            ImageBrush imgBrush = new ImageBrush();
            Image image = Image.FromFile(file);
            Bitmap bmp = new Bitmap(image);
            // The GDI handle is freed in the finally block, whether or not the conversion
            // succeeds.
            IntPtr hBitmap = bmp.GetHbitmap();
            BitmapSource s;
            try
            {
                s = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
            imgBrush.ImageSource = s;

            ImageBrush b = new ImageBrush
            {
                ImageSource = s,
            };

            Diagram.PageSettings.PageBackground = b;
            Diagram.PageSettings.PageWidth = bmp.Width;
            Diagram.PageSettings.PageHeight = bmp.Height;
            editableAreaConst = new Rect(0, 0, bmp.Width, bmp.Height);
            Diagram.ScrollSettings = new ScrollSettings
            {
                DragLimit = (ScrollLimit)2,
                EditableArea = editableAreaConst
            };
        }

        /// <summary>
        /// Imports the GDI function that frees the handle returned by GetHbitmap. Both callers
        /// ignore its bool result.
        /// </summary>
        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);

        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // LastError is static, so it holds the latest error from any instance of this class.
            // The event is then raised with this instance as sender.
            LastError = e;
            ErrorFired?.Invoke(this, e);
        }

        /// <summary>
        /// The last KeyError,
        /// is also in ErrorFired event-args.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);
    }
}
