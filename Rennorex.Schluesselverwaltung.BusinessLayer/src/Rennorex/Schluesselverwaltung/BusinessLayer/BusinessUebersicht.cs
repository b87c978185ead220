/*
 * Builds relationship graphs between key-management entities such as properties, buildings, doors,
 * locking systems, keys and cylinders, and runs each build on a background task. Each public Graph
 * method passes its key to Task.Factory.StartNew. The task calls a private builder, which creates
 * a new ZuordnungsGraph and calls the matching Create method with that key. LongGetGraph then
 * wraps the resulting BusinessGraph in an UebersichtTask. The class holds no fields, so every call
 * works only with its argument and its own ZuordnungsGraph instance.
 */
using System.Threading.Tasks;
using Rennorex.Schluesselverwaltung.BusinessLayer.Graph;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Entry points come in pairs: each public Graph method has a private builder of the same name
    /// without the prefix, and a new relationship view needs both plus a LongGetGraph call.
    /// </summary>
    public class BusinessUebersicht
    {



        /// <summary>
        /// The build runs on the default task scheduler. An exception thrown while building the
        /// graph does not surface here; it faults the returned task and appears when the caller
        /// awaits it or reads its Result.
        /// </summary>
        public Task<UebersichtTask> GraphAnlagenLiegenschaft(KeyLiegenschaft liegenschaft)
        {
            return Task<UebersichtTask>.Factory.StartNew(() => LongGetGraph(AnlagenLiegenschaft(liegenschaft)));
        }
        public Task<UebersichtTask> GraphObjekteAnlage(KeyAnlage anlage)
        {
            return Task<UebersichtTask>.Factory.StartNew(() => LongGetGraph(ObjekteAnlage(anlage)));
        }
        /// <summary>
        /// Four entry points take a KeyObjekt and differ only in which builder they reach: persons,
        /// locking systems, key cabinets or doors of that building.
        /// </summary>
        public Task<UebersichtTask> GraphPersonenObjekt(KeyObjekt objekt)
        {
            return Task<UebersichtTask>.Factory.StartNew(() => LongGetGraph(PersonenObjekt(objekt)));
        }
        public Task<UebersichtTask> GraphSchliessanlagenObjekt(KeyObjekt objekt)
        {
            return Task<UebersichtTask>.Factory.StartNew(() => LongGetGraph(SchliessanlagenObjekt(objekt)));
        }
        public Task<UebersichtTask> GraphSchluesselkastenObjekt(KeyObjekt objekt)
        {
            return Task<UebersichtTask>.Factory.StartNew(() => LongGetGraph(SchluesselkastenObjekt(objekt)));
        }
        public Task<UebersichtTask> GraphSchluesselSchliessanlage(KeySchliessanlage schliessanlage)
        {
            return Task<UebersichtTask>.Factory.StartNew(() => LongGetGraph(SchluesselSchliessanlage(schliessanlage)));
        }
        public Task<UebersichtTask> GraphSchluesselSchluesselkasten(KeySchluesselkasten kasten)
        {
            return Task<UebersichtTask>.Factory.StartNew(() => LongGetGraph(SchluesselSchluesselkasten(kasten)));
        }
        public Task<UebersichtTask> GraphSchluesselZylinder(KeyZylinder zylinder)
        {
            return Task<UebersichtTask>.Factory.StartNew(() => LongGetGraph(SchluesselZylinder(zylinder)));
        }
        public Task<UebersichtTask> GraphTuerenObjekt(KeyObjekt objekt)
        {
            return Task<UebersichtTask>.Factory.StartNew(() => LongGetGraph(TuerenObjekt(objekt)));
        }
        public Task<UebersichtTask> GraphZylinderSchliessanlage(KeySchliessanlage schliessanlage)
        {
            return Task<UebersichtTask>.Factory.StartNew(() => LongGetGraph(ZylinderSchliessanlage(schliessanlage)));
        }
        public Task<UebersichtTask> GraphZylinderTuer(KeyTuer tuer)
        {
            return Task<UebersichtTask>.Factory.StartNew(() => LongGetGraph(ZylinderTuer(tuer)));
        }



        /// <summary>
        /// Uses a new ZuordnungsGraph for this one call, so nothing from an earlier build is
        /// reused.
        /// </summary>
        private BusinessGraph AnlagenLiegenschaft(KeyLiegenschaft liegenschaft)
        {
            ZuordnungsGraph graph = new ZuordnungsGraph();
            return graph.CreateAnlagenEinerLiegenschaft(liegenschaft);
        }

        /// <summary>
        /// Any UebersichtTask returned from here has Result set to true, even when the graph is
        /// empty. A failed build therefore reaches the caller only as a faulted task, never as
        /// Result false.
        /// </summary>
        private UebersichtTask LongGetGraph(BusinessGraph stat)
        {

            UebersichtTask up = new UebersichtTask()
            {
                Result = true
            }; ;
            // Passes the builder's graph on as it came back. UebersichtTask alone decides what it
            // keeps from it.
            up.SetGraphs(stat);

            return up;
        }
        private BusinessGraph ObjekteAnlage(KeyAnlage anlage)
        {
            ZuordnungsGraph graph = new ZuordnungsGraph();
            return graph.CreateObjekteEinerAnlage(anlage);
        }

        private BusinessGraph PersonenObjekt(KeyObjekt objekt)
        {
            ZuordnungsGraph graph = new ZuordnungsGraph();
            return graph.CreatePersonenEinesObjekts(objekt);
        }
        private BusinessGraph SchliessanlagenObjekt(KeyObjekt objekt)
        {
            ZuordnungsGraph graph = new ZuordnungsGraph();
            return graph.CreateSchliessanlagenEinesObjekts(objekt);
        }
        private BusinessGraph SchluesselkastenObjekt(KeyObjekt objekt)
        {
            ZuordnungsGraph graph = new ZuordnungsGraph();
            return graph.CreateSchluesselkastenEinesObjekts(objekt);
        }
        private BusinessGraph SchluesselSchliessanlage(KeySchliessanlage schliessanlage)
        {
            ZuordnungsGraph graph = new ZuordnungsGraph();
            return graph.CreateSchluesselEinerSchliessanlage(schliessanlage);
        }

        /// <summary>
        /// The graph is built from the KeySchluesselkasten it receives, not from a KeyObjekt as the
        /// cabinet overview is.
        /// </summary>
        private BusinessGraph SchluesselSchluesselkasten(KeySchluesselkasten kasten)
        {
            ZuordnungsGraph graph = new ZuordnungsGraph();
            return graph.CreateSchluesselEinesSchluesselkastens(kasten);
        }

        private BusinessGraph SchluesselZylinder(KeyZylinder zylinder)
        {
            ZuordnungsGraph graph = new ZuordnungsGraph();
            return graph.CreateSchluesselEinesZylinders(zylinder);
        }

        private BusinessGraph TuerenObjekt(KeyObjekt objekt)
        {
            ZuordnungsGraph graph = new ZuordnungsGraph();
            return graph.CreateTuerenEinesObjekts(objekt);
        }
        private BusinessGraph ZylinderSchliessanlage(KeySchliessanlage schliessanlage)
        {
            ZuordnungsGraph graph = new ZuordnungsGraph();
            return graph.CreateZylinderEinerSchliessanlage(schliessanlage);
        }

        /// <summary>
        /// Like every builder in this class, this one discards its ZuordnungsGraph after the Create
        /// call and keeps only the returned BusinessGraph.
        /// </summary>
        private BusinessGraph ZylinderTuer(KeyTuer tuer)
        {
            ZuordnungsGraph graph = new ZuordnungsGraph();
            return graph.CreateZylinderEinerTuer(tuer);
        }
    }
}
