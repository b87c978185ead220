/*
 * Builds star-shaped graphs that link one entity to its assigned entries, and holds the graph and
 * layout name that a view binds to. Each Create method wraps the given entity in a root vertex and
 * asks a static Datenbank lookup for its assignments. It then adds a child vertex and a
 * root-to-child edge for each checked entry. The Create methods return the new graph without
 * storing it; the caller shows it by passing it to SetGraph, which is the only code that changes
 * Graph. Changes to Graph and LayoutAlgorithmType are announced through PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.BusinessLayer.Graph
{
    public class ZuordnungsGraph : INotifyPropertyChanged
    {
        /// <summary>
        /// The current layout name, "LinLog" after construction. The setter accepts any string,
        /// including ones not in layoutAlgorithmTypes.
        /// </summary>
        private string layoutAlgorithmType;
        /// <summary>
        /// Null until SetGraph is called; the Create methods do not assign it.
        /// </summary>
        private BusinessGraph graph;
        /// <summary>
        /// Filled once in the constructor, in a fixed order that a list bound to it will show.
        /// </summary>
        private List<string> layoutAlgorithmTypes = new List<string>();
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fills the layout list, then sets the default through the property so the usual
        /// notification runs, though no handler can be attached yet.
        /// </summary>
        public ZuordnungsGraph()
        {
            layoutAlgorithmTypes.Add("BoundedFR");
            layoutAlgorithmTypes.Add("Circular");
            layoutAlgorithmTypes.Add("CompoundFDP");
            layoutAlgorithmTypes.Add("EfficientSugiyama");
            layoutAlgorithmTypes.Add("FR");
            layoutAlgorithmTypes.Add("ISOM");
            layoutAlgorithmTypes.Add("KK");
            layoutAlgorithmTypes.Add("LinLog");
            layoutAlgorithmTypes.Add("Tree");

            LayoutAlgorithmType = "LinLog";
        }

        /// <summary>
        /// Read-only here; use SetGraph to replace it so that listeners are notified.
        /// </summary>
        public BusinessGraph Graph
        {
            get
            {
                return graph;
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public string LayoutAlgorithmType
        {
            get
            {
                return layoutAlgorithmType;
            }
            set
            {
                layoutAlgorithmType = value;
                NotifyPropertyChanged("LayoutAlgorithmType");
            }
        }

        /// <summary>
        /// Returns the list itself, not a copy, so a caller's Add or Remove changes what later
        /// readers see.
        /// </summary>
        public List<string> LayoutAlgorithmTypes
        {
            get
            {
                return layoutAlgorithmTypes;
            }
        }

        /// <summary>
        /// Every Create method follows this pattern. Suppose the lookup returns three entries and
        /// one is checked: the graph then has two vertices and one edge. If all three are
        /// unchecked, the result is a graph with only the root, not null.
        /// </summary>
        public BusinessGraph CreateAnlagenEinerLiegenschaft(KeyLiegenschaft liegenschaft)
        {
            // true allows parallel edges, so each checked entry gets its own edge even if two
            // entries give equal vertices.
            var ret = new BusinessGraph(true);
            var vertex = new BusinessVertex(liegenschaft);
            // The root is added before the lookup. If the method then returns null, this graph is
            // simply discarded.
            ret.AddVertex(vertex);
            var anlagenZuordnungenEinerLiegenschaft = DatenbankKeyAnlage.ZuordnungenAnlagenEinerLiegenschaft(liegenschaft);
            // A null result and an empty list both yield null, so the caller cannot tell them
            // apart.
            if (anlagenZuordnungenEinerLiegenschaft == null)
                return null;
            if (anlagenZuordnungenEinerLiegenschaft.Count == 0)
                return null;

            foreach (var item in anlagenZuordnungenEinerLiegenschaft)
            {
                // Unchecked entries are skipped entirely; they get neither a vertex nor an edge.
                if (item.IsChecked)
                {
                    var vertexAnlage = new BusinessVertex(item);
                    ret.AddVertex(vertexAnlage);
                    // The edge Id joins both vertex Ids with the current culture. For example, Ids
                    // 7 and 12 give "7-12 Connected".
                    var edge = new BusinessEdge(
                        string.Format(CultureInfo.CurrentCulture, "{0}-{1} Connected", vertex.Id, vertexAnlage.Id),
                        vertex, vertexAnlage);
                    // The edge is added only after both of its ends are in the graph, which
                    // QuikGraph's AddEdge expects.
                    ret.AddEdge(edge);
                }
            }

            // The Title is set only on the success path, so it tells the caller which kind of
            // graph was built.
            ret.Title = "TitleGraphAnlagenEinerLiegenschaft";
            return ret;
        }

        /// <summary>
        /// Same pattern, rooted at the Objekt and filled from DatenbankKeySchliessanlage. Each
        /// checked entry is cast to KeySchliessanlage before it is wrapped.
        /// </summary>
        public BusinessGraph CreateSchliessanlagenEinesObjekts(KeyObjekt objekt)
        {
            var ret = new BusinessGraph(true);
            var vertex = new BusinessVertex(objekt);
            ret.AddVertex(vertex);
            var zuordnungenSchliessanlagenEinesObjekts = DatenbankKeySchliessanlage.ZuordnungenSchliessanlagenEinesObjekts(objekt);
            if (zuordnungenSchliessanlagenEinesObjekts == null)
                return null;
            if (zuordnungenSchliessanlagenEinesObjekts.Count == 0)
                return null;

            foreach (var item in zuordnungenSchliessanlagenEinesObjekts)
            {
                if (item.IsChecked)
                {
                    var vertexSchliessanlage = new BusinessVertex((KeySchliessanlage)item);
                    ret.AddVertex(vertexSchliessanlage);
                    var edge = new BusinessEdge(
                        string.Format(CultureInfo.CurrentCulture, "{0}-{1} Connected", vertex.Id, vertexSchliessanlage.Id),
                        vertex, vertexSchliessanlage);
                    ret.AddEdge(edge);
                }
            }

            ret.Title = "TitleGraphSchliessanlagenEinesObjekts";
            return ret;
        }

        /// <summary>
        /// Same pattern, with doors from DatenbankKeyTuer; entries are wrapped without a cast.
        /// </summary>
        public BusinessGraph CreateTuerenEinesObjekts(KeyObjekt objekt)
        {
            var ret = new BusinessGraph(true);
            var vertex = new BusinessVertex(objekt);
            ret.AddVertex(vertex);
            var zuordnungenTuerenEinesObjekts = DatenbankKeyTuer.ZuordnungenTuerenEinesObjekts(objekt);
            if (zuordnungenTuerenEinesObjekts == null)
                return null;
            if (zuordnungenTuerenEinesObjekts.Count == 0)
                return null;

            foreach (var item in zuordnungenTuerenEinesObjekts)
            {
                if (item.IsChecked)
                {
                    var vertexTuer = new BusinessVertex(item);
                    ret.AddVertex(vertexTuer);
                    var edge = new BusinessEdge(
                        string.Format(CultureInfo.CurrentCulture, "{0}-{1} Connected", vertex.Id, vertexTuer.Id),
                        vertex, vertexTuer);
                    ret.AddEdge(edge);
                }
            }

            ret.Title = "TitleGraphTuerenEinesObjekts";
            return ret;
        }

        /// <summary>
        /// Same pattern, with entries from DatenbankKeySchluesselkasten, each cast to
        /// KeySchluesselkasten before it is wrapped.
        /// </summary>
        public BusinessGraph CreateSchluesselkastenEinesObjekts(KeyObjekt objekt)
        {
            var ret = new BusinessGraph(true);
            var vertex = new BusinessVertex(objekt);
            ret.AddVertex(vertex);
            var zuordnungenSchluesselkastenEinesObjekts = DatenbankKeySchluesselkasten.ZuordnungenSchluesselkastenEinesObjekts(objekt);
            if (zuordnungenSchluesselkastenEinesObjekts == null)
                return null;
            if (zuordnungenSchluesselkastenEinesObjekts.Count == 0)
                return null;

            foreach (var item in zuordnungenSchluesselkastenEinesObjekts)
            {
                if (item.IsChecked)
                {
                    var vertexSchluesselkasten = new BusinessVertex((KeySchluesselkasten)item);
                    ret.AddVertex(vertexSchluesselkasten);
                    var edge = new BusinessEdge(
                        string.Format(CultureInfo.CurrentCulture, "{0}-{1} Connected", vertex.Id, vertexSchluesselkasten.Id),
                        vertex, vertexSchluesselkasten);
                    ret.AddEdge(edge);
                }
            }

            ret.Title = "TitleGraphSchluesselkastenEinesObjekts";
            return ret;
        }

        /// <summary>
        /// Same pattern, with entries from DatenbankKeyPerson, each cast to KeyPerson before it is
        /// wrapped.
        /// </summary>
        public BusinessGraph CreatePersonenEinesObjekts(KeyObjekt objekt)
        {
            var ret = new BusinessGraph(true);
            var vertex = new BusinessVertex(objekt);
            ret.AddVertex(vertex);
            var zuordnungenPersonenEinesObjekts = DatenbankKeyPerson.ZuordnungenPersonenEinesObjekts(objekt);
            if (zuordnungenPersonenEinesObjekts == null)
                return null;
            if (zuordnungenPersonenEinesObjekts.Count == 0)
                return null;

            foreach (var item in zuordnungenPersonenEinesObjekts)
            {
                if (item.IsChecked)
                {
                    var vertexPerson = new BusinessVertex((KeyPerson)item);
                    ret.AddVertex(vertexPerson);
                    var edge = new BusinessEdge(
                        string.Format(CultureInfo.CurrentCulture, "{0}-{1} Connected", vertex.Id, vertexPerson.Id),
                        vertex, vertexPerson);
                    ret.AddEdge(edge);
                }
            }

            ret.Title = "TitleGraphPersonenEinesObjekts";
            return ret;
        }

        /// <summary>
        /// Rooted at a KeySchliessanlage; the children come from DatenbankKeySchluessel's lookup
        /// for that Schliessanlage.
        /// </summary>
        public BusinessGraph CreateSchluesselEinerSchliessanlage(KeySchliessanlage schliessanlage)
        {
            var ret = new BusinessGraph(true);
            var vertex = new BusinessVertex(schliessanlage);
            ret.AddVertex(vertex);
            var zuordnungenSchluesselEinerSchliessanlage = DatenbankKeySchluessel.ZuordnungenSchluesselEinerSchliessanlage(schliessanlage);
            if (zuordnungenSchluesselEinerSchliessanlage == null)
                return null;
            if (zuordnungenSchluesselEinerSchliessanlage.Count == 0)
                return null;

            foreach (var item in zuordnungenSchluesselEinerSchliessanlage)
            {
                if (item.IsChecked)
                {
                    var vertexSchluessel = new BusinessVertex(item);
                    ret.AddVertex(vertexSchluessel);
                    var edge = new BusinessEdge(
                        string.Format(CultureInfo.CurrentCulture, "{0}-{1} Connected", vertex.Id, vertexSchluessel.Id),
                        vertex, vertexSchluessel);
                    ret.AddEdge(edge);
                }
            }

            ret.Title = "TitleGraphSchluesselEinerSchliessanlage";
            return ret;
        }

        /// <summary>
        /// Rooted at a KeySchluesselkasten; the children come from DatenbankKeySchluessel's lookup
        /// for that kasten.
        /// </summary>
        public BusinessGraph CreateSchluesselEinesSchluesselkastens(KeySchluesselkasten kasten)
        {
            var ret = new BusinessGraph(true);
            var vertex = new BusinessVertex(kasten);
            ret.AddVertex(vertex);
            var zuordnungenSchluesselEinesSchluesselkastens = DatenbankKeySchluessel.ZuordnungenSchluesselEinesSchluesselkastens(kasten);
            if (zuordnungenSchluesselEinesSchluesselkastens == null)
                return null;
            if (zuordnungenSchluesselEinesSchluesselkastens.Count == 0)
                return null;

            foreach (var item in zuordnungenSchluesselEinesSchluesselkastens)
            {
                if (item.IsChecked)
                {
                    var vertexSchluessel = new BusinessVertex(item);
                    ret.AddVertex(vertexSchluessel);
                    var edge = new BusinessEdge(
                        string.Format(CultureInfo.CurrentCulture, "{0}-{1} Connected", vertex.Id, vertexSchluessel.Id),
                        vertex, vertexSchluessel);
                    ret.AddEdge(edge);
                }
            }

            ret.Title = "TitleGraphSchluesselEinesSchluesselkastens";
            return ret;
        }

        /// <summary>
        /// Rooted at a KeyZylinder; the children come from DatenbankKeySchluessel's lookup for that
        /// Zylinder.
        /// </summary>
        public BusinessGraph CreateSchluesselEinesZylinders(KeyZylinder zylinder)
        {
            var ret = new BusinessGraph(true);
            var vertex = new BusinessVertex(zylinder);
            ret.AddVertex(vertex);
            var zuordnungenSchluesselEinesZylinders = DatenbankKeySchluessel.ZuordnungenSchluesselEinesZylinders(zylinder);
            if (zuordnungenSchluesselEinesZylinders == null)
                return null;
            if (zuordnungenSchluesselEinesZylinders.Count == 0)
                return null;

            foreach (var item in zuordnungenSchluesselEinesZylinders)
            {
                if (item.IsChecked)
                {
                    var vertexSchluessel = new BusinessVertex(item);
                    ret.AddVertex(vertexSchluessel);
                    var edge = new BusinessEdge(
                        string.Format(CultureInfo.CurrentCulture, "{0}-{1} Connected", vertex.Id, vertexSchluessel.Id),
                        vertex, vertexSchluessel);
                    ret.AddEdge(edge);
                }
            }

            ret.Title = "TitleGraphSchluesselEinesZylinders";
            return ret;
        }

        /// <summary>
        /// Rooted at a KeySchliessanlage; the children come from DatenbankKeyZylinder, so this
        /// graph and CreateSchluesselEinerSchliessanlage share a root kind but differ in their
        /// children.
        /// </summary>
        public BusinessGraph CreateZylinderEinerSchliessanlage(KeySchliessanlage schliessanlage)
        {
            var ret = new BusinessGraph(true);
            var vertex = new BusinessVertex(schliessanlage);
            ret.AddVertex(vertex);
            var zuordnungenZylinderEinerSchliessanlage = DatenbankKeyZylinder.ZuordnungenZylinderEinerSchliessanlage(schliessanlage);
            if (zuordnungenZylinderEinerSchliessanlage == null)
                return null;
            if (zuordnungenZylinderEinerSchliessanlage.Count == 0)
                return null;

            foreach (var item in zuordnungenZylinderEinerSchliessanlage)
            {
                if (item.IsChecked)
                {
                    var vertexZylinder = new BusinessVertex(item);
                    ret.AddVertex(vertexZylinder);
                    var edge = new BusinessEdge(
                        string.Format(CultureInfo.CurrentCulture, "{0}-{1} Connected", vertex.Id, vertexZylinder.Id),
                        vertex, vertexZylinder);
                    ret.AddEdge(edge);
                }
            }

            ret.Title = "TitleGraphZylinderEinerSchliessanlage";
            return ret;
        }

        /// <summary>
        /// Rooted at a KeyTuer; the children come from DatenbankKeyZylinder's lookup for that door.
        /// </summary>
        public BusinessGraph CreateZylinderEinerTuer(KeyTuer tuer)
        {
            var ret = new BusinessGraph(true);
            var vertex = new BusinessVertex(tuer);
            ret.AddVertex(vertex);
            var zuordnungenZylinderEinerTuer = DatenbankKeyZylinder.ZuordnungenZylinderEinerTuer(tuer);
            if (zuordnungenZylinderEinerTuer == null)
                return null;
            if (zuordnungenZylinderEinerTuer.Count == 0)
                return null;

            foreach (var item in zuordnungenZylinderEinerTuer)
            {
                if (item.IsChecked)
                {
                    var vertexZylinder = new BusinessVertex(item);
                    ret.AddVertex(vertexZylinder);
                    var edge = new BusinessEdge(
                        string.Format(CultureInfo.CurrentCulture, "{0}-{1} Connected", vertex.Id, vertexZylinder.Id),
                        vertex, vertexZylinder);
                    ret.AddEdge(edge);
                }
            }

            ret.Title = "TitleGraphZylinderEinerTuer";
            return ret;
        }

        /// <summary>
        /// Rooted at a KeyAnlage; the children come from DatenbankKeyObjekt. This reverses the
        /// direction of CreateAnlagenEinerLiegenschaft's kind of lookup, here going from an Anlage
        /// to its Objekte.
        /// </summary>
        public BusinessGraph CreateObjekteEinerAnlage(KeyAnlage anlage)
        {
            var ret = new BusinessGraph(true);
            var vertex = new BusinessVertex(anlage);
            ret.AddVertex(vertex);
            var zuordnungenObjekteEinerAnlage = DatenbankKeyObjekt.ZuordnungenObjekteEinerAnlage(anlage);
            if (zuordnungenObjekteEinerAnlage == null)
                return null;
            if (zuordnungenObjekteEinerAnlage.Count == 0)
                return null;

            foreach (var item in zuordnungenObjekteEinerAnlage)
            {
                if (item.IsChecked)
                {
                    var vertexObjekt = new BusinessVertex(item);
                    ret.AddVertex(vertexObjekt);
                    var edge = new BusinessEdge(
                        string.Format(CultureInfo.CurrentCulture, "{0}-{1} Connected", vertex.Id, vertexObjekt.Id),
                        vertex, vertexObjekt);
                    ret.AddEdge(edge);
                }
            }

            ret.Title = "TitleGraphObjekteEinerAnlage";
            return ret;
        }

        /// <summary>
        /// Replaces the shown graph and raises PropertyChanged, so bound views are told
        /// about the change. Null is accepted.
        /// </summary>
        public void SetGraph(BusinessGraph daten)
        {
            graph = daten;
            NotifyPropertyChanged("Graph");
        }


        private void NotifyPropertyChanged(string info)
        {
            // With no handler attached, the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }
    }
}
