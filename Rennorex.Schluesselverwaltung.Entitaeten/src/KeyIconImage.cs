using System.Drawing;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// The icon shown for files with one extension. The entry with extension "*.*" is the
    /// fallback used for any file.
    /// </summary>
    public class KeyIconImage
    {
        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        public Icon Picture { get; set; }

        /// <summary>
        /// Gets or sets the file extension with its leading dot, for example ".pdf", or "*.*".
        /// </summary>
        public string Extension { get; set; }
    }
}
