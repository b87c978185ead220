using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Datenbankklasse für die Zusammenführung von Zuordnungen zu Zylindern
    /// </summary>
    public static class DatenbankKeyMigrationZylinder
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
            LastError = e;
        }

        /// <summary>
        /// Setzt den LastError auf 0
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        /// <summary>
        /// Gibt alle Zuordnungen(Zylinder Anlage) als Zylinder zurück
        /// </summary>
        /// <returns>KeyZuordnungCollection, null wenn Fehler</returns>
        public static KeyZuordnungCollection ZylinderAllerAnlagen()
        {
            RemoveLastError();
            MongoKeyZuordnung myZuordnung = new MongoKeyZuordnung();
            myZuordnung.ErrorFired += Daten_ErrorFired;

            // The nested call resets LastError itself, so an error recorded before this point is
            // lost.
            var resultAlleObjekte = ZylinderAllerObjekte();
            if (resultAlleObjekte == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                          "Die übergebene Zuordnung ist null.");
                return null;
            }

            // Site assignments are read through ObjektAnlage and merged onto the object result
            // below.
            var result = myZuordnung.AlleZuordnungenEinesTyps(KeyMatrix.ObjektAnlage);

            if (result == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                          "Die übergebene Zuordnung ist null.");
                return null;
            }

            // The merge is tagged ZylinderAnlage.
            var newResult = DatenbankHelper.MigriereZuordnungen(resultAlleObjekte, result,
                KeyMatrix.ZylinderAnlage);

            return newResult;
        }

        /// <summary>
        /// Gibt alle Zuordnungen(Zylinder Objekt) als Zylinder zurück
        /// </summary>
        /// <returns>KeyZuordnungCollection, null wenn Fehler</returns>
        public static KeyZuordnungCollection ZylinderAllerObjekte()
        {
            RemoveLastError();
            MongoKeyZuordnung myZuordnung = new MongoKeyZuordnung();
            myZuordnung.ErrorFired += Daten_ErrorFired;

            // Person-key and cabinet assignments are the two inputs for the object-level cylinder
            // merge.
            var resultPerson = myZuordnung.AlleZuordnungenEinesTyps(KeyMatrix.ZylinderTuer);
            if (resultPerson == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                          "Die übergebene Zuordnung ist null.");
                return null;
            }

            var resultKasten = myZuordnung.AlleZuordnungenEinesTyps(KeyMatrix.TuerObjekt);
            if (resultKasten == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                          "Die übergebene Zuordnung ist null.");
                return null;
            }

            // The result is tagged ZylinderObjekt.
            var result = DatenbankHelper.MigriereZuordnungen(resultPerson, resultKasten,
                KeyMatrix.ZylinderObjekt);
            return result;
        }
    }
}
