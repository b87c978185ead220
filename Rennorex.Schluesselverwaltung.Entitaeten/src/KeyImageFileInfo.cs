using System.Drawing;
using MongoDB.Bson;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// A stored file as shown in the file explorer: the data of a KeyFileInfo plus its icon, its
    /// metadata as tooltip entries and a preview image. It is not stored itself; KeyFileInfo has a
    /// constructor that turns it back into a KeyFileInfo.
    /// </summary>
    public class KeyImageFileInfo
    {
        /// <summary>
        /// Gets or sets the filename.
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Gets or sets the mandant id.
        /// </summary>
        public string MandantId { get; set; }

        /// <summary>
        /// Gets or sets the entity id.
        /// </summary>
        public string EntityId { get; set; }

        /// <summary>
        /// Gets or sets the file id.
        /// </summary>
        public string FileId { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the length in bytes.
        /// </summary>
        public long Length { get; set; }

        /// <summary>
        /// Gets or sets the hash.
        /// </summary>
        public string Hash { get; set; }

        /// <summary>
        /// Gets or sets the file time.
        /// </summary>
        public string FileTime { get; set; }

        /// <summary>
        /// Gets or sets the metadata.
        /// </summary>
        public BsonDocument Metadata { get; set; }

        /// <summary>
        /// Gets or sets the icon for the file's extension.
        /// </summary>
        public Icon FileIcon { get; set; }

        /// <summary>
        /// Gets or sets the metadata as attributes for the tooltip.
        /// </summary>
        public KeyAttributeCollection TooltipTags { get; set; }

        /// <summary>
        /// Gets or sets the preview image. The GUI puts a WPF bitmap here; the type is object so
        /// that this project needs no WPF reference. Null when the file has no preview.
        /// </summary>
        public object ImagePreview { get; set; }

        /// <summary>
        /// Copies the data fields of a KeyFileInfo. Metadata is shared, not copied.
        /// </summary>
        /// <param name="info">The stored file.</param>
        public KeyImageFileInfo(KeyFileInfo info)
        {
            this.EntityId = info.EntityId;
            this.MandantId = info.MandantId;
            this.FileId = info.FileId;
            this.Filename = info.Filename;
            this.Metadata = info.Metadata;
            this.FileTime = info.FileTime;
            this.Hash = info.Hash;
            this.Id = info.Id;
            this.Length = info.Length;
        }
    }
}
