namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Links a file stored in the entity file store to an entity, for example a door. Stored in
    /// the "keyentityfiles" collection.
    /// </summary>
    public class KeyEntityFile : KeyCompound
    {
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Gets or sets the id of the file in the file store.
        /// </summary>
        public string FileIdFromFs { get; set; }

        /// <summary>
        /// Gets or sets the id of the entity the file belongs to.
        /// </summary>
        public string EntityId { get; set; }

        /// <summary>
        /// Used when records are read from the database. Strings start empty; sets version 1 and
        /// the default group, so the record is visible to every user of the tenant.
        /// </summary>
        public KeyEntityFile()
        {
            Bezeichnung = string.Empty;
            FileIdFromFs = string.Empty;
            EntityId = string.Empty;
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        }

        /// <summary>
        /// Creates the link between an uploaded file and an entity. Id, creator, creation date and
        /// tenant are left empty and are filled in when the record is stored.
        /// </summary>
        /// <param name="fileIdFromFs">Id of the uploaded file in the file store.</param>
        /// <param name="entityId">Id of the entity.</param>
        public KeyEntityFile(string fileIdFromFs, string entityId) : this()
        {
            FileIdFromFs = fileIdFromFs;
            EntityId = entityId;
        }

        /// <summary>
        /// Replaces null strings with empty strings and returns this instance.
        /// </summary>
        public KeyEntityFile CheckForEmpty()
        {
            Bezeichnung = KonvertEmptyString(Bezeichnung);
            FileIdFromFs = KonvertEmptyString(FileIdFromFs);
            EntityId = KonvertEmptyString(EntityId);
            return this;
        }
    }
}
