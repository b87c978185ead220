namespace Rennorex.Schluesselverwaltung.Entitaeten.Texte
{
    /// <summary>
    /// Names of text resources in MyResource.resx of Rennorex.Schluesselverwaltung.Texte. Only the
    /// member names matter: <c>nameof(Texts.X)</c> gives the key that is passed to
    /// Laden.LokalisierterText, and the compiler then rejects a misspelt key.
    /// </summary>
    public enum Texts
    {
        /// <summary>
        /// Title of the key cabinet window ("Schlüsselkasten").
        /// </summary>
        TitelSchluesselkasten,

        /// <summary>
        /// Hook menu entry that lends out the key ("Schlüssel ausgeben").
        /// </summary>
        KASTENSCHLUESSELAUSGEBEN,

        /// <summary>
        /// Hook menu entry that edits the key ("Schlüssel bearbeiten").
        /// </summary>
        KASTENSCHLUESSELBEARBEITEN,

        /// <summary>
        /// Hook menu entry that shows who holds the key ("Wer hat den Schlüssel?").
        /// </summary>
        KASTENSCHLUESSELWERHAT,

        /// <summary>
        /// Hook menu entry that shows the key's journal ("Journal des Schlüssels").
        /// </summary>
        KASTENSCHLUESSELJOURNAL,

        /// <summary>
        /// Hook menu entry that shows the key's history ("Historie des Schlüssels").
        /// </summary>
        KASTENSCHLUESSELHISTORIE,

        /// <summary>
        /// Hook menu entry, in edit mode only, that assigns a key to the hook ("Schlüssel zuordnen").
        /// </summary>
        KASTENSCHLUESSELZUORDNEN
    }
}
