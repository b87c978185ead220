namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Lageplanobjekt floor viewer control object
    /// </summary>
    public class LageplanObjekt
    {
        /// <summary>
        /// Datenobjekt
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Object Identitiy
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Zahl des referenziertem Objektes in Objektlegende
        /// </summary>
        public int Entity { get; set; }
    }
}
