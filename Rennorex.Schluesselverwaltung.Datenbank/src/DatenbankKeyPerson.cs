#region using

using System.Linq;
using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

#endregion

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Zugriff auf die Datenbank für die Objektart KeyPerson.
    /// </summary>
    public static class DatenbankKeyPerson
    {
        #region Attributes

        /// <summary>
        /// Die Fehlernachricht des letzten Fehlers.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0,string.Empty);

        #endregion

        #region sonstige Methoden


        /// <summary>
        /// Es wird ein Ereignis geworfen, dass es einen Fehler gegeben hat.
        /// </summary>
        /// <param name="sender">Der Auslöser des Fehlers.</param>
        /// <param name="e">Die Fehlernachricht</param>
        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // The handler replaces the shared instance with the storage layer's own object, so
            // callers reading LastError see that object until the next reset mutates it in place.
            LastError = e;
        }

        /// <summary>
        /// Der letzte Fehler wird zurückgesetzt.
        /// </summary>
        private static void RemoveLastError()
        {
            // Resets the current instance in place instead of creating a new one; after an error
            // this mutates the object the storage layer passed in.
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        #endregion

        #region lesen aus der Datenbank

        /// <summary>
        /// Die Anzahl aller Personen in der Datenbank.
        /// </summary>
        /// <returns>Die Anzahl der Personen.</returns>
        public static long CountAllPerson()
        {
            // Every public entry clears the last error first, so LastError only reflects the call
            // in progress; it is static and shared by all callers of this class.
            RemoveLastError();
            MongoKeyPerson pc = new MongoKeyPerson();
            pc.ErrorFired += Daten_ErrorFired;
            return pc.CountAllKeyPerson();
        }

        /// <summary>
        /// Die in Datenbank vorhandene Personen-Liste ohne Historie.
        /// </summary>
        /// <returns>Eine Personenliste der aktiven Personen.</returns>
        public static KeyPersonCollection AlleAktivePersonen()
        {
            RemoveLastError();
            MongoKeyPerson mks = new MongoKeyPerson();
            mks.ErrorFired += Daten_ErrorFired;

            // The result is sorted by Adresse.Name1 here, not in the query; a person whose Adresse
            // is null would throw inside OrderBy.
            return new KeyPersonCollection(mks.AlleAktivePersonen().OrderBy(person => person.Adresse.Name1));
        }

        /// <summary>
        /// Entfernt alle Personen-Daten
        /// </summary>
        public static void RemoveAll()
        {
            // Removes every person document; no check for open loans or assignments is made,
            // unlike LoeschePerson.
            RemoveLastError();
            MongoKeyPerson dc = new MongoKeyPerson();
            dc.ErrorFired += Daten_ErrorFired;

            dc.RemoveAll();
        }

        /// <summary>
        /// Die Liste aller Personen mit Berechtigung auf ein Objekt.
        /// </summary>
        /// <param name="objekt">Das Objekt.</param>
        public static KeyPersonCollection AllePersonEinesObjekts(KeyObjekt objekt)
        {
            // A null object is logged and answered with null rather than an empty collection, so
            // callers must check for null.
            if (objekt == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeyPerson mkp = new MongoKeyPerson();
            mkp.ErrorFired += Daten_ErrorFired;

            MongoKeyZuordnung mkz = new MongoKeyZuordnung();
            mkz.ErrorFired += Daten_ErrorFired;

            // An empty assignment list is passed on to LesePersonenAusZuordnungen; only null stops
            // the method.
            KeyZuordnungCollection vListe = mkz.PersonenEinesObjekts(objekt);

            if (vListe == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            return mkp.LesePersonenAusZuordnungen(vListe);
        }

        /// <summary>
        /// Die Liste aller Personen mit Berechtigung auf eine Anlage (nicht über die Zuordnung zu Objekten).
        /// </summary>
        /// <param name="anlage">Die Anlage.</param>
        public static KeyPersonCollection AllePersonenEinerAnlage(KeyAnlage anlage)
        {
            if (anlage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeyPerson mkp = new MongoKeyPerson();
            mkp.ErrorFired += Daten_ErrorFired;

            MongoKeyZuordnung mkz = new MongoKeyZuordnung();
            mkz.ErrorFired += Daten_ErrorFired;

            // zunächst die Objekte einer Anlage
            KeyZuordnungCollection objektListe = mkz.ObjekteEinerAnlage(anlage);

            // Any of the three lookups returning null ends the method with null, so a partial
            // person list is never returned.
            if (objektListe == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            // dann alle OE
            KeyZuordnungCollection oeListe = mkz.AlleZuordnungenEinesTyps(KeyMatrix.ObjektPerson);

            if (oeListe == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }

            // dann die OE auf die Objekt-Ebene migrieren
            KeyZuordnungCollection listeMigriert = DatenbankHelper.MigriereZuordnungen(oeListe, objektListe, KeyMatrix.ObjektPerson);

            // mit den migrierten Zuordnungen die Personenliste erzeugen
            return mkp.LesePersonenAusZuordnungen(listeMigriert);
        }

        /// <summary>
        /// Die Liste aller Personen die in Vorname, Name, Zusatzbezeichnung oder Syncid dem angegebenen Suchwort entsprechen.
        /// </summary>
        /// <param name="suche">der Suchbegriff.</param>
        public static KeyPersonCollection AllePersonenMit(string suche)
        {
            // Only null is rejected; an empty search string is passed on to the storage query
            // unchanged.
            if (suche == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");
                return null;
            }

            RemoveLastError();

            MongoKeyPerson mkp = new MongoKeyPerson();
            mkp.ErrorFired += Daten_ErrorFired;

            return mkp.AllePersonenMit(suche);
        }

        /// <summary>
        /// Die Liste der Personen mit der angegebenen Syncid.
        /// </summary>
        /// <param name="suche">der Suchbegriff.</param>
        public static KeyPersonCollection PersonMitSyncid(string suche)
        {
            if (suche == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");
                return null;
            }

            RemoveLastError();

            MongoKeyPerson mkp = new MongoKeyPerson();
            mkp.ErrorFired += Daten_ErrorFired;

            return mkp.PersonMitSyncid(suche);
        }

        /// <summary>
        /// Die Person mit der angegebenen Personenreferenz.
        /// </summary>
        /// <param name="person">die Referenz der Person.</param>
        public static KeyPerson LesePerson(string person)
        {
            // Unlike the search methods, an empty reference is also rejected here.
            if (string.IsNullOrEmpty(person))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Person ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeyPerson mkp = new MongoKeyPerson();
            mkp.ErrorFired += Daten_ErrorFired;

            var result = mkp.LeseKeyPerson(person);

            if (result == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die Person konnte nicht gefunden werden.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), person);
                return null;
            }

            // A stored person that fails FluentValidation is treated like a missing one and yields
            // null, so invalid documents cannot be read through this method.
            if (result.Validiere().IsValid == false)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Person ist ungültig.");
                return null;
            }

            return result;
        }

        /// <summary>
        /// Die Person mit der angegebenen Personenreferenz.
        /// </summary>
        /// <param name="person">die Referenz der Person.</param>
        public static KeyPersonExtended LesePersonExtended(string person)
        {
            if (string.IsNullOrEmpty(person))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Person ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeyPerson mkp = new MongoKeyPerson();
            mkp.ErrorFired += Daten_ErrorFired;

            var result = mkp.LeseKeyPerson(person);

            if (result == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die Person konnte nicht gefunden werden.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), person);
                return null;
            }

            if (result.Validiere().IsValid == false)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Person ist ungültig.");
                return null;
            }

            // The error state is cleared a second time before the compound read, so an error
            // raised there is not mixed with the person lookup.
            RemoveLastError();

            MongoKeyCompoundExtended mkce = new MongoKeyCompoundExtended();
            // The handler is attached to mkce, so errors raised by the compound read
            // reach LastError.
            mkce.ErrorFired += Daten_ErrorFired;

            var compound = mkce.LeseDaten(result);

            if (compound == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Keycompound ist null.");
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), person);
                return null;
            }

            // The extended result needs both the validated person and its compound; either being
            // null yields null.
            return new KeyPersonExtended(result, compound);
        }

        /// <summary>
        /// Die Liste aller Personen.
        /// </summary>
        public static KeyPersonCollection ListeAllerPersonen()
        {
            RemoveLastError();

            MongoKeyPerson mkp = new MongoKeyPerson();
            mkp.ErrorFired += Daten_ErrorFired;

            return mkp.AlleKeyPersonen();
        }

        /// <summary>
        /// Entfernt eine Person, sofern sie keine Schlüssel mehr entliehen hat.
        /// </summary>
        public static bool LoeschePerson(string person)
        {
            if (person == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Person ist null.");
                return false;
            }

            // Loans are checked before anything is deleted, so a person with open loans keeps both
            // the person document and its assignments.
            KeyEntleiheCollection ecol = DatenbankKeyEntleihe.AlleEntleihenEinerPerson(person);

            if (ecol == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Entleihe ist null.");
                return false;
            }

            // A non-empty loan list blocks the deletion; zero loans is the only state that lets it
            // proceed.
            if (ecol.Count != 0)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Person hat noch Entleihen.");
                return false;
            }

            RemoveLastError();

            MongoKeyPerson mkp = new MongoKeyPerson();
            mkp.ErrorFired += Daten_ErrorFired;

            // The person document is removed before its assignments; if the assignment removal
            // fails, false is returned while the person is already gone.
            mkp.LoescheKeyPerson(person);
            if (LastError.FehlerCode != 0)
            {
                return false;
            }

            if (DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(person) == false)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Es wird geprüft ob der Satz bereits vorhanden ist, wenn ja wird überschrieben
        /// ansonsten wird ein neuer Eintrag geschrieben.
        /// </summary>
        /// <param name="person">die Person.</param>
        /// <param name="canOverwrite">true, wenn ein vorhandener Satz überschrieben werden darf.</param>
        public static bool SchreibePersonCheckOverwrite(KeyPerson person, bool canOverwrite)
        {
            // Without an id there is nothing to collide with, so the record is always written as
            // an extension regardless of canOverwrite.
            if (string.IsNullOrWhiteSpace(person?.Id))
            {
                return SchreibePerson(person, false);
            }

            if (canOverwrite)
            {
                return SchreibePerson(person, true);
            }

            // Without permission to overwrite, the write happens only if no valid person with this
            // id can be read; an existing but invalid record therefore does not block the write.
            return LesePerson(person.Id) == null && SchreibePerson(person, false);
        }

        /// <summary>
        /// Ergänzt die Person oder fügt einen neuen Datensatz.
        /// </summary>
        /// <param name="person">die Person.</param>
        /// <param name="create"> false um die Tabelle um den Datensatz zu erweitern, true um die Tabelle neu anzulegen.</param>
        public static bool SchreibePerson(KeyPerson person, bool create)
        {
            if (person == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Person ist null.");
                return false;
            }

            // Validation runs before the error reset and the write, so invalid persons never reach
            // the storage layer and leave LastError untouched.
            if (person.Validiere().IsValid == false)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Person ist ungültig.");
                return false;
            }

            RemoveLastError();

            MongoKeyPerson mks = new MongoKeyPerson();
            mks.ErrorFired += Daten_ErrorFired;

            mks.SchreibeKeyPerson(person, create);

            // A storage failure is reported through LastError and gives false.
            return LastError.FehlerCode == 0;
        }

        /// <summary>
        /// Die Liste der Personen-Zuordnungen eines Objekts.
        /// </summary>
        /// <param name="objekt">das Objekt.</param>
        public static KeyPersonCheckedCollection ZuordnungenPersonenEinesObjekts(KeyObjekt objekt)
        {
            if (objekt == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");
                return null;
            }

            RemoveLastError();

            MongoKeyPerson mkp = new MongoKeyPerson();
            mkp.ErrorFired += Daten_ErrorFired;

            return mkp.ZuordnungenPersonenEinesObjekts(objekt);
        }

        #endregion
    }
}
