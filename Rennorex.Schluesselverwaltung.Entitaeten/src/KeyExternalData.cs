namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Extra counters stored for one element, for example a key, in the "keyexternal" collection.
    /// The meaning of the three numbered fields depends on the caller.
    /// </summary>
    public class KeyExternalData : KeyCompound
    {
        /// <summary>
        /// Gets or sets the id of the element the counters belong to.
        /// </summary>
        public string AssignedToElement { get; set; }

        /// <summary>
        /// Gets or sets the first counter.
        /// </summary>
        public int IntFeld1 { get; set; }

        /// <summary>
        /// Gets or sets the second counter.
        /// </summary>
        public int IntFeld2 { get; set; }

        /// <summary>
        /// Gets or sets the third counter.
        /// </summary>
        public int IntFeld3 { get; set; }

        /// <summary>
        /// Used when records are read from the database. Sets version 1 and the default group, so
        /// the record is visible to every user of the tenant.
        /// </summary>
        public KeyExternalData()
        {
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        }

        /// <summary>
        /// Creates the record for an element with its three counters. Id, creator, creation date
        /// and tenant are left empty and are filled in when the record is stored.
        /// </summary>
        /// <param name="assignedToElement">Id of the element.</param>
        /// <param name="intFeld1">First counter.</param>
        /// <param name="intFeld2">Second counter.</param>
        /// <param name="intFeld3">Third counter.</param>
        public KeyExternalData(string assignedToElement, int intFeld1, int intFeld2, int intFeld3) : this()
        {
            AssignedToElement = assignedToElement;
            IntFeld1 = intFeld1;
            IntFeld2 = intFeld2;
            IntFeld3 = intFeld3;
        }
    }
}
