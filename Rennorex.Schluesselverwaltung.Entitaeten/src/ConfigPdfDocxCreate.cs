namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Settings for creating and signing the PDF files made from documents, serialized to
    /// pdfdocxsign.yml: the spreadsheet settings plus bookmarks and the signature image's place.
    /// Keys missing from the YAML keep their defaults: no bookmarks, the image at the page origin.
    /// </summary>
    public class ConfigPdfDocxCreate : ConfigPdfXlsxCreate
    {
        /// <summary>
        /// Gets or sets a value indicating whether the document's headings become PDF bookmarks.
        /// </summary>
        public bool HeadingsToBookmarks { get; set; }

        /// <summary>
        /// Gets or sets the x position, in points, of the signature image on the last page.
        /// </summary>
        public int SignatureX { get; set; }

        /// <summary>
        /// Gets or sets the y position, in points, of the signature image on the last page.
        /// </summary>
        public int SignatureY { get; set; }
    }
}
