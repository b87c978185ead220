using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
	/// <summary>
	/// Diese Klasse dient dem Lesen, Beschreiben und Löschen von Zylinderdaten und
	/// Zuordnungen aus der Datenbank
	/// </summary>
	public static class DatenbankKeyZylinder
    {
        /// <summary>
        /// Shared by every method of this class. Each data call replaces it through
        /// Daten_ErrorFired, so it only holds the error from the most recent operation that raised
        /// one. Callers must read it right after the call they care about.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        /// <summary>
        /// Subscribed to the ErrorFired event of each short-lived Mongo helper. The event argument
        /// becomes LastError itself, so no copy is taken.
        /// </summary>
        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        /// <summary>
        /// Resets the current LastError object in place instead of assigning a new one. Any
        /// reference a caller kept from an earlier error is reset as well.
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }


        /// <summary>
        /// Die Funktion gibt eine Liste aller ausleihbaren Schlüsselzylinder zurück
        /// </summary>
        /// <returns>Eine Liste der ausleihbaren Zylinder</returns>
        public static KeyZylinderCollection AlleAusleihbarenZylinder()
        {
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            return daten.AlleAusleihbareZylinder();
        }

        /// <summary>
        /// Die Funktion gibt eine Liste aller frei gegebenen Schlüsselzylinder zurück
        /// </summary>
        /// <returns>Eine Liste der freigegebenen Zylinder</returns>
        public static KeyZylinderCollection AlleFreigegebenenZylinder()
        {
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            return daten.AlleFreigegebenenZylinder();
        }

        public static void RemoveAll()
        {
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            daten.RemoveAll();
        }

        /// <summary>
        /// Die Funktion gibt eine Liste aller gesperrten Schlüsselzylinder zurück
        /// </summary>
        /// <returns>Eine Liste der gesperrten Zylinder</returns>
        public static KeyZylinderCollection AlleGesperrteZylinder()
        {
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            return daten.AlleGesperrteZylinder();
        }

        /// <summary>
        /// Die Funktion gibt eine Liste aller reservierten Schlüsselzylinder zurück
        /// </summary>
        /// <returns>Eine Liste der reservierten Zylinder</returns>
        public static KeyZylinderCollection AlleReservierteZylinder()
        {
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            return daten.AlleReservierteZylinder();
        }

        /// <summary>
        /// Die Funktion gibt eine Liste aller Schlüsselzylinder zurück, die in einer Schließanlage enthalten sind
        /// </summary>
        /// <param name="anlage">Der Suchstring für die Schließanlage</param>
        /// <returns>Eine Liste der Zylinder der Schliessanlage</returns>
        public static KeyZylinderCollection AlleZylinderEinerAnlage(KeyAnlage anlage)
        {
            // Argument checks run before RemoveLastError. A rejected argument only goes to the
            // log, and LastError keeps the value from the previous operation.
            if (anlage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Anlage ist null.");
                return null;
            }
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            // The site's cylinders are found in two steps: the objects assigned to the site, then
            // every object-to-cylinder assignment. The two are combined with the ZylinderAnlage type
            // before the cylinders are read.
            MongoKeyZuordnung zuordnung = new MongoKeyZuordnung();
            zuordnung.ErrorFired += Daten_ErrorFired;
            KeyZuordnungCollection liste = zuordnung.ObjekteEinerAnlage(anlage);
            // Any null list ends the lookup with null, so callers cannot tell a failed query from
            // a bad argument except through the log or LastError.
            if (liste == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            // This reads the assignments of all objects, not only those of this site. The cost
            // grows with the whole data set.
            KeyZuordnungCollection liste2 = DatenbankKeyMigrationZylinder.ZylinderAllerObjekte();
            if (liste2 == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            // The order of the arguments matters: the full assignment list comes first, and the
            // site-specific list filters it.
            KeyZuordnungCollection liste3 = DatenbankHelper.MigriereZuordnungen(liste2, liste, KeyMatrix.ZylinderAnlage);
            return daten.LeseZylinderAusZuordnungen(liste3);
        }

        /// <summary>
        /// Die Funktion gibt eine Liste aller Schlüsselzylinder zurück, die einem Schlüssel zugeordnet sind
        /// </summary>
        /// <param name="schluessel">Der Schlüssel</param>
        /// <returns>Eine Liste der Zylinder des Schlüssels</returns>
        public static KeyZylinderCollection AlleZylinderEinesSchluessel(KeySchluessel schluessel)
        {
            if (schluessel == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüssel ist null.");
                return null;
            }
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            return daten.ZylinderEinesSchluessels(schluessel);
        }

        /// <summary>
        /// Die Funktion gibt eine Liste aller Schlüsselzylinder mit der angegebenen Sync-Id zurück
        /// </summary>
        /// <param name="suche">Die gesuchte Sync-Id</param>
        /// <returns>Eine Liste der gefundenen Zylinder</returns>
        public static KeyZylinderCollection ZylinderMitSyncid(string suche)
        {
            if (suche == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Schlüssel ist null.");
                return null;
            }
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            return daten.ZylinderMitSyncid(suche);
        }
       
        /// <summary>
        /// Die Funktion gibt eine Liste aller Schlüsselzylinder zurück, die in einer Liegenschaft enthalten sind
        /// </summary>
        /// <param name="liegenschaft">Der Suchstring für die Liegenschaft</param>
        /// <returns>Eine Liste der Zylinder der Liegenschaft</returns>
        public static KeyZylinderCollection AlleZylinderEinerLiegenschaft(KeyLiegenschaft liegenschaft)
        {
            if (liegenschaft == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Liegenschaft ist null.");
                return null;
            }
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            MongoKeyZuordnung zuordnung = new MongoKeyZuordnung();
            zuordnung.ErrorFired += Daten_ErrorFired;
            // This works like AlleZylinderEinerAnlage, one level higher: property to sites, then
            // all site-to-cylinder assignments, combined with the ZylinderLiegenschaft type.
            KeyZuordnungCollection liste = zuordnung.AnlagenEinerLiegenschaft(liegenschaft);
            if (liste == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            KeyZuordnungCollection liste2 = DatenbankKeyMigrationZylinder.ZylinderAllerAnlagen();
            if (liste2 == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            KeyZuordnungCollection liste3 = DatenbankHelper.MigriereZuordnungen(liste2, liste, KeyMatrix.ZylinderLiegenschaft);
            return daten.LeseZylinderAusZuordnungen(liste3);
        }

        /// <summary>
        /// Die Funktion gibt eine Liste aller Schlüsselzylinder zurück, die in einer Schliessnalage enthalten sind
        /// </summary>
        /// <param name="schliessanlage">Der Suchstring für die Schliessanlage</param>
        /// <returns>Eine Liste der Zylinder der Schliessanlage</returns>
        public static KeyZylinderCollection AlleZylinderEinerSchliessanlage(KeySchliessanlage schliessanlage)
        {
            if (schliessanlage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Schliessanlage ist null.");
                return null;
            }
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            MongoKeyZuordnung zuordnung = new MongoKeyZuordnung();
            zuordnung.ErrorFired += Daten_ErrorFired;
            // No combining step is needed here, because the assignment query already returns
            // cylinder assignments directly.
            KeyZuordnungCollection liste = zuordnung.ZylinderEinerSchliessanlage(schliessanlage);
            if (liste == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            return daten.LeseZylinderAusZuordnungen(liste);
        }

        /// <summary>
        /// Die Funktion gibt eine Liste aller Schlüsselzylinder zurück, die in der Tür enthalten sind
        /// </summary>
        /// <param name="tuer">Der Suchstring für die Tür</param>
        /// <returns>Eine Liste der Zylinder der Tür</returns>
        public static KeyZylinderCollection AlleZylinderEinerTuer(KeyTuer tuer)
        {
            if (tuer == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return null;
            }
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            MongoKeyZuordnung zuordnung = new MongoKeyZuordnung();
            zuordnung.ErrorFired += Daten_ErrorFired;
            KeyZuordnungCollection liste = zuordnung.ZylinderEinerTuer(tuer);
            if (liste == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            return daten.LeseZylinderAusZuordnungen(liste);
        }

        /// <summary>
        /// Die Funktion gibt eine Liste aller Schlüsselzylinder zurück, die einem Objekt zugeordnet sind
        /// </summary>
        /// <param name="objekt">Der Suchstring für das Objekt</param>
        /// <returns>Eine Liste der Zylinder des Objekts</returns>
        public static KeyZylinderCollection AlleZylinderEinesObjekts(KeyObjekt objekt)
        {
            if (objekt == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Das übergebene Objekt ist null.");
                return null;
            }
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            MongoKeyZuordnung zuordnung = new MongoKeyZuordnung();
            zuordnung.ErrorFired += Daten_ErrorFired;
            // The doors of the object are combined with every assignment of type ZylinderTuer, and
            // the result is read as ZylinderObjekt. All door assignments are loaded for each call.
            KeyZuordnungCollection liste = zuordnung.TuerenEinesObjekts(objekt);
            if (liste == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            KeyZuordnungCollection liste2 = zuordnung.AlleZuordnungenEinesTyps(KeyMatrix.ZylinderTuer);
            if (liste2 == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Zuordnung ist null.");
                return null;
            }
            KeyZuordnungCollection liste3 = DatenbankHelper.MigriereZuordnungen(liste2, liste, KeyMatrix.ZylinderObjekt);
            return daten.LeseZylinderAusZuordnungen(liste3);
        }

        /// <summary>
        /// Die Funktion gibt eine Liste aller Schlüsselzylinder zurück, die den Suchbegriff enthalten
        /// </summary>
        /// <param name="suche">Der Suchbegriff</param>
        /// <returns>Eine Liste der gefundenen Zylinder</returns>
        public static KeyZylinderCollection AlleZylinderMit(string suche)
        {
            // Only null is rejected. An empty search string is passed on to the query.
            if (suche == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Suchbegriff ist leer.");
                return null;
            }
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            return daten.AlleZylinderMit(suche);
        }

        /// <summary>
        /// Die Funktion gibt die Anzahl der vorhandenen Zylinder zurück
        /// </summary>
        /// <returns>Anzahl der Zylinder</returns>
        public static long CountAllZylinder()
        {
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            return daten.CountAllKeyZylinder();
        }

        /// <summary>
        /// Die Funktion gibt die Anzahl aller Zylinder zurück, die keinen gültigen Bestand haben
        /// </summary>
        /// <returns>Anzahl aller Zylinder</returns>
        public static long CountAllZylinderNullBestand()
        {
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            return daten.CountAllKeyZylinderNullBestand();
        }

        /// <summary>
        /// Die Funktion prüft, ob für einen gegebenen Zylinder ein Bestand vorhanden ist (größer null)
        /// </summary>
        /// <param name="zylinder">Der Zylinder, der geprüft wird</param>
        /// <returns>True, wenn Bestand im Zylinder vorhanden, False, wenn nicht.</returns>
        public static bool HasBestand(KeyCompound zylinder)
        {
            // A null argument, a cylinder that cannot be read, and a record that fails validation
            // all give false, the same as zero stock.
            if (zylinder == null)
            {
                return false;
            }
            // LeseZylinder resets LastError and logs an error when the cylinder is missing, so
            // this check is not free of side effects.
            KeyZylinder zyl = DatenbankKeyZylinder.LeseZylinder(zylinder.Id);
            if (zyl == null)
            {
                return false;
            }
            // Only strictly positive stock counts. Zero or a negative value gives false.
            return zyl.Bestand > 0;
        }

        /// <summary>
        /// Die Funktion sucht einen Zylinder anhand der Besorgungsnummer aus der Datenbank und gibt das Objekt zurück,
        /// wenn die Besorgungsnummer nicht übergeben wird oder der Zylinder nicht gefunden wird,
        /// wird null zurückgegeben
        /// </summary>
        /// <param name="zylinder">Das Suchobjekt nach der Besorgungsnummer</param>
        /// <returns>Gefundener Zylinder oder null</returns>
        public static KeyZylinder LeseZylinder(string zylinder)
        {
            // Both null and empty are rejected here. The error text mentions null in both cases.
            if (string.IsNullOrEmpty(zylinder))
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Zylinder ist null.");
                return null;
            }
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            KeyZylinder zyl = daten.LeseKeyZylinder(zylinder);
            if (zyl == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Zylinder konnte nicht gefunden werden.");
                // The requested number is logged on a separate line so that the missing record can
                // be traced.
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), zylinder);
                return null;
            }
            // A record that fails validation is returned as null, like a missing one. Callers
            // never receive an invalid cylinder from this method.
            if (!zyl.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Zylinder ist ungültig.");
                return null;
            }
            return zyl;
        }

        /// <summary>
        /// Die Funktion sucht alle Zylinder aus der Datenbank und gibt das Objekt zurück,
        /// </summary>
        /// <returns>Gefundene Zylinder oder leere Liste</returns>
        public static KeyZylinderCollection ListeAllerZylinder()
        {
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            return daten.AlleKeyZylinder();
        }

        /// <summary>
        /// Die Funktion löscht einen Zylinder aus der Datenbank,
        /// </summary>
        /// <param name="zylinder">Die Besorgungsnummer des zu löschenden Zylinders</param>
        /// <returns>True, wenn der Zylinder gelöscht wurde, false, wenn ein Fehler auftrat</returns>
        public static bool LoescheZylinder(string zylinder)
        {
            // Only null is rejected. An empty number goes on to the lending lookup and the delete.
            if (zylinder == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Zylinder ist null.");
                return false;
            }
            // A cylinder with any lending record is never deleted. A failed lending lookup also
            // blocks the delete.
            KeyEntleiheCollection liste = DatenbankKeyEntleihe.AlleEntleihenEinerEntitaet(zylinder);
            if (liste == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Entleihe ist null.");
                return false;
            }
            if (liste.Count != 0)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Zylinder ist ausgeliehen.");
                return false;
            }
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            // The cylinder is removed before its assignments. If removing the assignments fails,
            // the method returns false even though the cylinder record is already gone.
            daten.LoescheKeyZylinder(zylinder);
            if (LastError.FehlerCode != 0)
            {
                return false;
            }
            if (!DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(zylinder))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Die Funktion schreibt den Zylinder in die Datenbank,
        /// </summary>
        /// <param name="zylinder">Der zu schreibende Zylinder</param>
        /// <param name="create">True, wenn der Zylinder neu angelegt wird, False, wenn ein vorhandener Zylinder verändert wird</param>
        /// <returns>True, wenn der Zylinder geschrieben wurde, false, wenn ein Fehler auftrat</returns>
        public static bool SchreibeZylinder(KeyZylinder zylinder, bool create)
        {
            if (zylinder == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Zylinder ist null.");
                return false;
            }
            // Validation runs before any write, so an invalid cylinder never reaches the database.
            if (!zylinder.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Zylinder ist ungültig.");
                return false;
            }
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            // The outcome of the write itself is taken from LastError.
            daten.SchreibeKeyZylinder(zylinder, create);
            if (LastError.FehlerCode != 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Die Funktion gibt eine Liste aller Schlüsselzylinder zurück, die in einer Schliessnalage angezeigt werden
        /// </summary>
        /// <param name="schliessanlage">Der Suchstring für die Schliessanlage</param>
        /// <returns>Eine Liste der Zylinder der Schliessanlage</returns>
        public static KeyZylinderCheckedCollection ZuordnungenZylinderEinerSchliessanlage(KeySchliessanlage schliessanlage)
        {
            if (schliessanlage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Schliessanlage ist null.");
                return null;
            }
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            return daten.ZuordnungenZylinderEinerSchliessanlage(schliessanlage);
        }

        /// <summary>
        /// Die Funktion gibt eine Liste aller Schlüsselzylinder zurück, die in der Tür zugeordnet sind
        /// </summary>
        /// <param name="tuer">Der Türdatensatz</param>
        /// <returns>Eine Liste der Zylinder der Tür</returns>
        public static KeyZylinderCheckedCollection ZuordnungenZylinderEinerTuer(KeyTuer tuer)
        {
            if (tuer == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Tür ist null.");
                return null;
            }
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            return daten.ZuordnungenZylinderEinerTuer(tuer);
        }

        /// <summary>
        /// Die Funktion sperrt oder gibt einen Zylinder frei
        /// </summary>
        /// <param name="zylinder">Der zu sperrende oder freizugebende Zylinder</param>
        /// <param name="sperren">Der neue Wert für die Ausleihbarkeit des Zylinders</param>
        /// <returns>True, wenn operation erfolgreieich, False, wenn nicht</returns>
        public static bool ZylinderSperrenFreigeben(KeyCompound zylinder, bool sperren)
        {
            if (zylinder == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Zylinder ist null.");
                return false;
            }
            // The current record is read from the database rather than using the passed object.
            // The change is then based on the stored state, and a missing or invalid record stops
            // the operation.
            KeyZylinder zyl = DatenbankKeyZylinder.LeseZylinder(zylinder.Id);
            if (zyl == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der Zylinder konnte nicht gefunden werden.");
                return false;
            }
            // LeseZylinder has already validated the record, so this check only repeats that rule.
            if (!zyl.Validiere().IsValid)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Der übergebene Zylinder ist ungültig.");
                return false;
            }
            // The clone keeps the state before the change, so the history entry can record both
            // the old and the new value.
            KeyZylinder alterZylinder = zyl.DeepClone();
            // The parameter value is stored directly in Ausleihbar without being inverted.
            zyl.Ausleihbar = sperren;
            RemoveLastError();
            MongoKeyZylinder daten = new MongoKeyZylinder();
            daten.ErrorFired += Daten_ErrorFired;
            // The record is written before the history entry is created. If the history step
            // fails, the method returns false, but the changed lending state is already saved.
            daten.SchreibeKeyZylinder(zyl, false);
            if (!DatenbankHistorieHelper.ErstelleHistorie(alterZylinder, zyl, KeyEintragstyp.EintragstypVeraenderung))
            {
                return false;
            }
            return true;
        }  
    }
}
