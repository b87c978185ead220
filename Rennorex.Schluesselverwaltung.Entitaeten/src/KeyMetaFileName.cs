using MongoDB.Bson;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// A file chosen for import together with the metadata (tags among them) that is stored with
    /// it in the file store.
    /// </summary>
    public class KeyMetaFileName
    {
        /// <summary>
        /// Gets the path of the file to import.
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// Gets the metadata stored with the file.
        /// </summary>
        public BsonDocument Meta { get; }

        public KeyMetaFileName(string fileName, BsonDocument meta)
        {
            FileName = fileName;
            Meta = meta;
        }
    }
}
