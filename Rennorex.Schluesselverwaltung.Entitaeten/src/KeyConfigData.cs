/*
 * Holds nine free-form text fields for configuration data and has no logic of its own, so any
 * meaning of each field is set by the code that fills it.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Klasse um Konfigurationsdaten anzulegen.
    /// </summary>
    public class KeyConfigData
    {
        #region Public Properties

        public string Feld1 { get; set; }

        public string Feld2 { get; set; }

        public string Feld3 { get; set; }

        public string Feld4 { get; set; }

        public string Feld5 { get; set; }

        public string Feld6 { get; set; }

        public string Feld7 { get; set; }

        public string Feld8 { get; set; }

        public string Feld9 { get; set; }
        #endregion
    }
}
