namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Result of a background list query: the collection it produced, kept as plain object,
    /// together with a success flag.
    /// </summary>
    public class CollectionTask
    {
        private object myOwnCollection;

        /// <summary>
        /// Gets or sets whether the query ran.
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// Gets the collection stored by SetCollection, or null if none was set. Callers cast it
        /// back to the collection type the query returns.
        /// </summary>
        public object OwnCollection => myOwnCollection;

        /// <summary>
        /// Stores the collection produced by the query; the reference is kept, not copied.
        /// </summary>
        public void SetCollection(object coll)
        {
            myOwnCollection = coll;
        }
    }
}
