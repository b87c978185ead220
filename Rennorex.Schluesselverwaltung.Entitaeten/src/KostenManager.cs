namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Licence state that Kostentest.SetKosten takes over. Nothing in the program creates one, so
    /// both flags stay false and Kostentest keeps its record limit for the free edition.
    /// </summary>
    public class KostenManager
    {
        public bool IsLizenzGueltig { get; }

        public bool IsTestDB { get; }
    }
}
