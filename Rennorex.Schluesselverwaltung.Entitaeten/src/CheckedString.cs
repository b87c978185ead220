namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// One entry of an archive from an earlier program version, offered for selection before
    /// it is imported.
    /// </summary>
    public class CheckedString
    {
        /// <summary>
        /// Gets or sets the localized title shown, searched and sorted in the selection list.
        /// </summary>
        public string Titel { get; set; }

        /// <summary>
        /// Gets or sets the name of the entry inside the archive.
        /// </summary>
        public string Dateiname { get; set; }

        /// <summary>
        /// Gets or sets whether the entry is to be imported.
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// Gets or sets whether the import may overwrite existing records.
        /// </summary>
        public bool CanOverwrite { get; set; }
    }
}
