/*
 * Keeps the last database error for mandant lookups in the shared static LastError and returns the
 * current mandant. GetCurrentMandant ignores its context and always builds the same KeyMandant
 * from a fixed name and identifier.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankKeyMandant
    {
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0,string.Empty);

        /// <summary>
        /// Ereignisbehandlung für Datenbankfehler.
        /// </summary>
        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        private static void RemoveLastError()
        {
            // Clears the shared object in place rather than replacing it, so every reference to it
            // sees the reset.
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        /// <summary>
        /// Aktuellen Mandanten suchen und zurückgeben.
        /// </summary>
        public static KeyMandant GetCurrentMandant(KeyUserContext context)
        {
            return new KeyMandant("Standard", "9EE1914A-62AF-4B9F-90BD-133178E3A09E");
        }
    }
}
