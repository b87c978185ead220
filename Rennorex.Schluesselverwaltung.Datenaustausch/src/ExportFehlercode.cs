using System.ComponentModel;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    /// <summary>
    /// Codierung siehe DLL Rennorex.Schluesselverwaltung.Texte
    /// Start für Datenaustausch ist 0x30000000
    /// </summary>
    public enum ExportFehlercode
    {
        /// <summary>
        /// The Description texts are the messages shown for each code.
        /// </summary>
        [Description("Kein Fehler")]
        None = 0,
        [Description("Fehlerhafter Dateiname")]
        WrongFileName = 805306369,
        [Description("Liste der Elemente ist null.")]
        ElementsIsNull = 805306370,
        [Description("Keine Elemente zum Export vorhanden")]
        ZeroElements = 805306371,
    }
}
