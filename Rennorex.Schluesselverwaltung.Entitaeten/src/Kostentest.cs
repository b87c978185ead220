/*
 * Returns the allowed record count: 15 by default, or long.MaxValue once SetKosten has supplied a
 * manager with a valid license that is not on a test database.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public static class Kostentest
    {
        private static bool lizenzgueltig;
        private static KostenManager lizManager;

        public static long LizenzDatensaetze()
        {
            var ret = 15L;

            // Validity is copied once in SetKosten, but IsTestDB is read on every call. When
            // validity is false the manager is never touched.
            if (lizenzgueltig && !lizManager.IsTestDB)
            {
                ret = long.MaxValue;
            }

            return ret;
        }

        /// <summary>
        /// Kostenmanager weiterreichen
        /// </summary>
        /// <param name="manager">Kostenmanager</param>
        public static void SetKosten(KostenManager manager)
        {
            lizManager = manager;
            lizenzgueltig = lizManager.IsLizenzGueltig;
        }
    }
}
