namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Directory für UnitTest Directory...Ziele sind Projektabhängig
    /// </summary>
    public static class NUnitHelper
    {
        /// <summary>
        /// Gets GetExternDirectory
        /// </summary>
        public static string GetExternDirectory => @"e:\entwicklung\schluesselverwaltung2015_neu\extern\";
    }
}
