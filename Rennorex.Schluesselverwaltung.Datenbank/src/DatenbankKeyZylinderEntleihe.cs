using AutoMapper;
using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Datenbankklasse für Zylinderentleihen
    /// </summary>
    public static class DatenbankKeyZylinderEntleihe
    {

        /// <summary>
        /// Fehlerobjekt
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Übernimmt den gemeldeten Fehler als LastError
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // LastError is replaced by the reported object itself, so a later RemoveLastError
            // clears the fields of that very event argument and not a copy.
            LastError = e;
        }

        /// <summary>
        /// Setzt den LastError auf 0
        /// </summary>
        private static void RemoveLastError()
        {
            // The shared static instance is reset in place rather than replaced, so anyone holding
            // a reference to LastError sees the reset as well.
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        /// <summary>
        /// Gibt alle Zylinderentleihen zurück
        /// </summary>
        /// <returns>KeyZylinderEntleiheCollection, null wenn Fehler</returns>
        public static KeyZylinderEntleiheCollection AlleZylinderEntleihen()
        {
            RemoveLastError();
            MongoKeyZylinderEntleihe myZylinderEntleihe = new MongoKeyZylinderEntleihe();
            // A fresh Mongo object is created on every call and the static handler is attached to
            // it; errors raised during the query land in LastError.
            myZylinderEntleihe.ErrorFired += Daten_ErrorFired;

            var result = myZylinderEntleihe.AlleZylinderEntleihen();
            // A null result means the query failed; callers get null and can read LastError for
            // the reason, while an empty collection is passed through unchanged.
            if (result == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Abfrage ist ungültig.");
                return null;
            }

            return result;
        }

        /// <summary>
        /// Gibt alle Zylinderentleihen einer Person zurück
        /// </summary>
        /// <param name="person"></param>
        /// <returns>KeyZylinderEntleiheCollection, null wenn Fehler</returns>
        public static KeyZylinderEntleiheCollection AlleZylinderEntleihenEinerPerson(KeyPerson person)
        {
            // Wurden die Eingaben ordentlich gemacht?
            if (person == null)
            {
                // A null person returns before RemoveLastError, so LastError still holds whatever
                // error the previous call left behind.
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Person ist null.");
                return null;
            }

            RemoveLastError();
            MongoKeyZylinderEntleihe myZylinderEntleihe = new MongoKeyZylinderEntleihe();
            myZylinderEntleihe.ErrorFired += Daten_ErrorFired;

            var result = myZylinderEntleihe.AlleZylinderEntleihenEinerPerson(person);
            if (result == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Abfrage ist ungültig.");
                // The person's Id is logged as a separate entry so the failing query can be traced
                // to a person.
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), person.Id);
                return null;
            }

            return result;
        }


        /// <summary>
        /// Wandelt einen Termin in eine Zylinderentleihe um
        /// </summary>
        /// <param name="termin"></param>
        /// <returns>KeyZylinderEntleihe, null wenn Fehler</returns>
        public static KeyZylinderEntleihe ConvertZylinderFromTermin(KeyEntleiheTermin termin)
        {
            //// https://github.com/AutoMapper/AutoMapper/wiki/Getting-started
            var entleihe = CreateMapper().Map<KeyEntleiheTermin, KeyZylinderEntleihe>(termin);
            // RemoveLastError runs after the mapping, so any error state from the mapping step is
            // not cleared here but errors from the two lookups below are recorded.
            RemoveLastError();
            // 1. Zylinder holen
            MongoKeyZylinder mongoKeyZylinder = new MongoKeyZylinder();
            mongoKeyZylinder.ErrorFired += Daten_ErrorFired;

            // 2. Person holen
            MongoKeyPerson keyPerson = new MongoKeyPerson();
            keyPerson.ErrorFired += Daten_ErrorFired;

            // The mapped object keeps the copied termin fields; only the borrowed cylinder and the
            // borrower are replaced with records read from the database, and a failed lookup
            // leaves the value that lookup returns.
            entleihe.BetroffenerZylinder = mongoKeyZylinder.LeseKeyZylinder(termin.AusgeliehenerArtikel);
            entleihe.BetroffenePerson = keyPerson.LeseKeyPerson(termin.AusgeliehenAn);

            return entleihe;
        }

        /// <summary>
        /// Erstellt den Mapper, der einen Termin in eine Zylinderentleihe umwandelt
        /// </summary>
        /// <returns>IMapper, die Mapper- (Umwandlungs-) Klasse</returns>
        private static IMapper CreateMapper()
        {
            // A new mapper configuration is built on every conversion; it maps only
            // KeyEntleiheTermin to KeyZylinderEntleihe.
            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<KeyEntleiheTermin, KeyZylinderEntleihe>();
            });

            var iMapper = config.CreateMapper();
            return iMapper;
        }
    }
}
