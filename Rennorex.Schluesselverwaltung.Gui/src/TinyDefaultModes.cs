namespace Rennorex.Schluesselverwaltung.Gui
{
    using TinyMessenger;

    /// <summary>
    /// Aktualisierungsarten, die die Funktionen nach einer Datenänderung veröffentlichen.
    /// </summary>
    internal static class TinyDefaultModes
    {
        /// <summary>
        /// Nach Änderungen an Personen: lädt die Personenliste des Hauptfensters neu.
        /// </summary>
        public const TinyUpdateMode UpdateGUIAll = TinyUpdateMode.UpdatePersonenliste;
    }

    /// <summary>
    /// Absender der Nachrichten über geänderte Datensätze.
    /// </summary>
    internal enum TinyTypenDatenaenderung
    {
        DatensatzGeaendert = 1,
    }
}
