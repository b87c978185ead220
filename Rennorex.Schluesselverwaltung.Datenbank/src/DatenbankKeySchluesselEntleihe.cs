/*
 * Wraps the key-loan stores behind static methods that either return collections and single loans
 * or report failure. Failure shows up in two ways: a null result with a log entry, and the shared
 * LastError field. Each call first clears LastError, then creates a fresh store object and
 * subscribes Daten_ErrorFired to it, so any error the store raises during that call replaces
 * LastError. ConvertSchluesselFromTermin turns a booking into a loan. It copies the matching
 * fields with AutoMapper and then reads the referenced key and person through their own stores.
 */
using AutoMapper;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;
using System.Reflection;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankKeySchluesselEntleihe
    {
        /// <summary>
        /// Shared by every method of this class and all its callers. A store error replaces it with
        /// the store's event object, and RemoveLastError resets it in place, so read it right after
        /// the call you care about.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        /// <summary>
        /// Method remove the last error
        /// </summary>
        private static void RemoveLastError()
        {
            // This writes into the object LastError currently points to rather than assigning a
            // new one, so any caller still holding that reference sees it cleared as well.
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        /// <summary>
        /// Method to Get a List of Schluesselentleihen
        /// </summary>
        public static KeySchluesselEntleiheCollection AlleSchluesselEntleihen()
        {
            RemoveLastError();

            MongoKeySchluesselEntleihe daten = new MongoKeySchluesselEntleihe();
            daten.ErrorFired += Daten_ErrorFired;

            KeySchluesselEntleiheCollection schl = daten.AlleSchluesselEntleihen();
            // A null collection means the store query failed. It is logged under this class's name
            // and passed on as null, while an empty collection is returned unchanged.
            if (schl == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Abfrage ist ungültig.");
                return null;
            }

            return schl;
        }

        /// <summary>
        /// Method to Get a List of Schluesselentleihen of a person
        /// </summary>
        public static KeySchluesselEntleiheCollection AlleSchluesselEntleihenEinerPerson(KeyPerson person)
        {
            // The null check runs before RemoveLastError, so a rejected person leaves LastError
            // exactly as the previous call left it.
            if (person is null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Person ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeySchluesselEntleihe daten = new MongoKeySchluesselEntleihe();
            daten.ErrorFired += Daten_ErrorFired;

            MongoKeyZuordnung zuordnung = new MongoKeyZuordnung();
            zuordnung.ErrorFired += Daten_ErrorFired;

            KeySchluesselEntleiheCollection schl = daten.AlleSchluesselEntleihenEinerPerson(person);
            if (schl == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Abfrage ist ungültig.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), person.Id);
                return null;
            }

            return schl;
        }

        #region KeyEntleiheTermin

        private static IMapper CreateMapper()
        {
            // A new configuration is built on every call. Members with the same name on both types
            // are copied, and the key and person are filled in afterwards from their stores.
            MapperConfiguration config = new MapperConfiguration(cfg => {
                cfg.CreateMap<KeyEntleiheTermin, KeySchluesselEntleihe>();
            });

            return config.CreateMapper();
        }

        /// <summary>
        /// Method to convert an KeyEntleiheTermin in an KeySchluesselEntleihe
        /// </summary>
        public static KeySchluesselEntleihe ConvertSchluesselFromTermin(KeyEntleiheTermin termin)
        {
            KeySchluesselEntleihe entleihe = CreateMapper().Map<KeyEntleiheTermin, KeySchluesselEntleihe>(termin);

            // LastError is cleared here, after the mapping, because only the two store reads below
            // can raise errors into it.
            RemoveLastError();

            MongoKeySchluessel schl = new MongoKeySchluessel();
            schl.ErrorFired += Daten_ErrorFired;

            MongoKeyPerson pers = new MongoKeyPerson();
            pers.ErrorFired += Daten_ErrorFired;

            // The booking's AusgeliehenerArtikel and AusgeliehenAn values serve as lookup keys.
            // The loan is returned even when a read fails, and that error is then visible only in
            // LastError.
            entleihe.BetroffenerSchluessel = schl.LeseKeySchluessel(termin.AusgeliehenerArtikel);
            entleihe.BetroffenePerson = pers.LeseKeyPerson(termin.AusgeliehenAn);

            return entleihe;
        }

        #endregion
    }
}
