using System;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Dient zur Zusammenfassung von 2 Objekten zu einer Zuordnung.
    /// Als linkes Element (Wurzel) bei Objektzuordnungen gilt üblicherweise
    /// das Objekt mit der niedrigeren Hierarchie.
    /// </summary>
    public class BusinessZuordnungen
    {
        /// <summary>
        /// Holds the outcome of the last call on this instance; every public instance method
        /// overwrites it, so read it right after the call whose result it should describe.
        /// </summary>
        private ZuordnungFehlercode myFehlercode;
        /// <summary>
        /// Enthält Fehlerinfos, die bei der Benutzung von Businessklassen gefüllt werden können
        /// </summary>
        public ZuordnungFehlercode Fehlercode
        {
            // No setter, so callers can only read the code; it is reset to None on each
            // successful call.
            get { return myFehlercode; }
        }

        /// <summary>
        /// Löscht beliebige Zuordnungen mit dem angegebenen Satz
        /// </summary>
        /// <param name="satz"></param>
        /// <returns></returns>
        public bool LoescheZuordnungEinesSatzes(KeyCompound satz)
        {
            // A null set is reported with the same code as a failed delete, so callers cannot tell
            // the two apart from Fehlercode alone.
            if (satz == null) { myFehlercode = ZuordnungFehlercode.NotDeleted; LogFehler(); return false; }

            // Removes every assignment that involves the set, regardless of which side it stands
            // on or which KeyMatrix it uses.
            if (DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(satz) == false) { myFehlercode = ZuordnungFehlercode.NotDeleted; LogFehler(); return false; }

            // Reset here so a success after an earlier failure does not leave the old error code
            // visible.
            myFehlercode = ZuordnungFehlercode.None;
            return true;
        }

        /// <summary>
        /// Fügt im Datenbanklayer eine Zuordnung ein
        /// </summary>
        /// <param name="zuordnung">Die zu schreibende Zuordnung</param>
        /// <param name="create">Flag ob entweder (true) eine neue Zuordnung geschrieben werden soll oder eine bereits vorhandene Zuordnung ersetzt (false) werden soll</param>
        /// <returns></returns>
        public static bool AddZuordnungToDatabase(KeyZuordnung zuordnung, bool create)
        {
            {
                // bereits vorhandene Zuordnungen prüfen
                KeyZuordnungCollection daten = DatenbankKeyZuordnung.AlleZuordnungenMit(zuordnung);
                // A null result means the lookup itself failed; the method then writes nothing and
                // returns false without logging.
                if (daten == null)
                {
                    // Static method, so it cannot set Fehlercode; a failure here is only seen
                    // through the return value.
                    return false;                   
                }
                else
                {
                    // Any existing match counts as success, so a duplicate call returns true and
                    // writes nothing, and the create flag is never reached.
                    if (daten.Count > 0) return true;
                }
            }

            // Reached only when the lookup returned an empty collection; the create flag is passed
            // through unchanged.
            if(DatenbankKeyZuordnung.SchreibeZuordnung(zuordnung, create) == false) { return false; }

            // True covers both cases: newly written and already present.
            return true;
        }

        #region spezielle Zuordnungen

        /// <summary>
        /// Fügt die Zuordnung einer Anlage zu einer Liegenschaft vor. Hierbei gilt 
        /// die Liegenschaft als die höhere Einheit.
        /// </summary>
        /// <param name="liegenschaft">Liegenschaft deren Zuordnung benötigt wird</param>
        /// <param name="anlage">Anlage deren Zuordnung benötigt wird</param>
        /// <returns></returns>
        public KeyZuordnung AnlageLiegenschaftZuordnen(KeyCompound liegenschaft, KeyCompound anlage)
        {
            // Checks run in parameter order, so with both null only the Liegenschaft code is
            // reported.
            if (liegenschaft == null) { myFehlercode = ZuordnungFehlercode.LiegenschaftIsNull; LogFehler(); return null; }
            if (anlage == null) { myFehlercode = ZuordnungFehlercode.AnlageIsNull; LogFehler(); return null; }

            // Only builds the assignment in memory; writing is left to AddZuordnungToDatabase.
            KeyZuordnung entry = new KeyZuordnung(KeyMatrix.AnlageLiegenschaft);
            // Liegenschaft goes on the left and Anlage on the right; lookups that compare sides
            // depend on this order.
            entry.LinkerWert = liegenschaft.Id;
            entry.RechterWert = anlage.Id;

            myFehlercode = ZuordnungFehlercode.None;
            return entry;
        }

        /// <summary>
        /// Fügt die Zuordnung eines Objektes zu einem Lageplan vor.
        /// </summary>
        /// <param name="lageplan">Lageplan zu dem das Objekt gehört</param>
        /// <param name="objekt">Objekt deren Zuordnung benötigt wird</param>
        /// <returns></returns>
        public KeyZuordnung LageplanObjektZuordnen(KeyCompound lageplan, KeyCompound objekt)
        {
            // A null Objekt is reported as PersonIsNull here, the same code the other
            // Objekt checks use.
            if (objekt == null) { myFehlercode = ZuordnungFehlercode.PersonIsNull; LogFehler(); return null; }
            // Objekt is checked before Lageplan, so with both null only the Objekt code is logged.
            if (lageplan == null) { myFehlercode = ZuordnungFehlercode.LageplanIsNull; LogFehler(); return null; }

            KeyZuordnung entry = new KeyZuordnung(KeyMatrix.LageplanObjekt);
            // The Objekt goes on the left and the Lageplan on the right, so the sides are the
            // reverse of the parameter order.
            entry.LinkerWert = objekt.Id;
            entry.RechterWert = lageplan.Id;

            myFehlercode = ZuordnungFehlercode.None;
            return entry;
        }

        /// <summary>
        /// Löscht eine beliebige Zuordnung in der Datenbank
        /// </summary>
        /// <param name="linkerWert">Hierbei sollte die id eines linken Elementes angegeben werden</param>
        /// <param name="rechterWert">Hierbei sollte die id eines rechten Elementes angegeben werden</param>
        /// <returns>true wenn erfolgreich gelöscht, ansonsten false</returns>
        public bool LoescheZuordnung(string linkerWert, string rechterWert)
        {
            // Only null is rejected here; empty strings go on to IsValid.
            if (linkerWert == null) { myFehlercode = ZuordnungFehlercode.ZuordnungIsNull; LogFehler(); return false; }
            if (rechterWert == null) { myFehlercode = ZuordnungFehlercode.ZuordnungIsNull; LogFehler(); return false; }

            // KeyMatrix.None is used because the delete is matched on the two values, not on a
            // concrete assignment type.
            KeyZuordnung keyZuordnung = new KeyZuordnung(KeyMatrix.None)
            {
                LinkerWert = linkerWert,
                RechterWert = rechterWert
            };

            // A fresh Id is set before IsValid, so validity cannot fail on a missing Id.
            keyZuordnung.Id = Guid.NewGuid().ToString();

            // Rejects left or right values that the entity does not accept, using the same code as
            // the null checks.
            if (keyZuordnung.IsValid() == false)
            {
                myFehlercode = ZuordnungFehlercode.ZuordnungIsNull;
                LogFehler();
                return false;
            }

            if (DatenbankKeyZuordnung.LoescheZuordnung(keyZuordnung) == false)
            {
                myFehlercode = ZuordnungFehlercode.NotDeleted;
                LogFehler();
                return false;
            }

            myFehlercode = ZuordnungFehlercode.None;
            return true;
        }

        /// <summary>
        /// Fügt die Zuordnung eines Objektes zu einer Anlage vor. Hierbei gilt 
        /// die Anlage als die höhere Einheit.
        /// </summary>
        /// <param name="objekt">Objekt deren Zuordnung benötigt wird</param>
        /// <param name="anlage">Anlage zu der das Objekt gehört</param>
        /// <returns></returns>
        public KeyZuordnung ObjektAnlageZuordnen(KeyCompound objekt, KeyCompound anlage)
        {
            // Objekt is checked first, so with both null only PersonIsNull is logged.
            if (objekt == null) { myFehlercode = ZuordnungFehlercode.PersonIsNull; LogFehler(); return null; }
            if (anlage == null) { myFehlercode = ZuordnungFehlercode.AnlageIsNull; LogFehler(); return null; }

            KeyZuordnung entry = new KeyZuordnung(KeyMatrix.ObjektAnlage);
            // Unlike LageplanObjektZuordnen, the Anlage is on the left and the Objekt on the
            // right.
            entry.LinkerWert = anlage.Id;
            entry.RechterWert = objekt.Id;

            myFehlercode = ZuordnungFehlercode.None;
            return entry;
        }

        /// <summary>
        /// Fügt die Zuordnung eines Objektes zu einer Person vor. Hierbei gilt 
        /// das Objekt als die höhere Einheit.
        /// </summary>
        /// <param name="objekt">Objekt deren Zuordnung benötigt wird</param>
        /// <param name="person">Person deren Zuordnung benötigt wird</param>
        /// <returns></returns>
        public KeyZuordnung PersonObjektZuordnen(KeyCompound objekt, KeyCompound person)
        {
            // The parameter roles differ from the codes: a null objekt logs PersonIsNull
            // and a null person logs ObjektIsNull.
            if (objekt == null) { myFehlercode = ZuordnungFehlercode.PersonIsNull; LogFehler(); return null; }
            if (person == null) { myFehlercode = ZuordnungFehlercode.ObjektIsNull; LogFehler(); return null; }

            KeyZuordnung entry = new KeyZuordnung(KeyMatrix.ObjektPerson);
            // The Objekt is on the left and the Person on the right.
            entry.LinkerWert = objekt.Id;
            entry.RechterWert = person.Id;

            myFehlercode = ZuordnungFehlercode.None;
            return entry;
        }

        /// <summary>
        /// Fügt die Zuordnung einer Schliessanlage zu einem Objekt vor. Hierbei gilt 
        /// die Schliessanlage als die höhere Einheit.
        /// </summary>
        /// <param name="objekt">Objekt deren Zuordnung benötigt wird</param>
        /// <param name="schliessanlage">Schliessanlage deren Zuordnung benötigt wird</param>
        /// <returns></returns>
        public KeyZuordnung SchliessanlageObjektZuordnen(KeyCompound objekt, KeyCompound schliessanlage)
        {
            // A null Objekt logs PersonIsNull, as in the other Objekt checks.
            if (objekt == null) { myFehlercode = ZuordnungFehlercode.PersonIsNull; LogFehler(); return null; }
            if (schliessanlage == null) { myFehlercode = ZuordnungFehlercode.SchliessanlageIsNull; LogFehler(); return null; }

            KeyZuordnung entry = new KeyZuordnung(KeyMatrix.SchliessanlageObjekt);
            // The Objekt is on the left and the Schliessanlage on the right, even though the
            // summary names the Schliessanlage as the higher unit.
            entry.LinkerWert = objekt.Id;
            entry.RechterWert = schliessanlage.Id;

            myFehlercode = ZuordnungFehlercode.None;
            return entry;
        }

        /// <summary>
        /// Fügt die Zuordnung eines Objektes zu einem Schluesselkasten vor. Hierbei gilt 
        /// das Objekt als die höhere Einheit.
        /// </summary>
        /// <param name="objekt">Objekt deren Zuordnung benötigt wird</param>
        /// <param name="schluesselkasten">Schluesselkasten deren Zuordnung benötigt wird</param>
        /// <returns></returns>
        public KeyZuordnung SchluesselkastenObjektZuordnen(KeyCompound objekt, KeyCompound schluesselkasten)
        {
            // A null Objekt logs PersonIsNull.
            if (objekt == null) { myFehlercode = ZuordnungFehlercode.PersonIsNull; LogFehler(); return null; }
            if (schluesselkasten == null) { myFehlercode = ZuordnungFehlercode.SchluesselkastenIsNull; LogFehler(); return null; }

            // Uses KeyMatrix.SchluesselkastenObjekt with the Objekt on the left and the Schluesselkasten
            // on the right.
            KeyZuordnung entry = new KeyZuordnung(KeyMatrix.SchluesselkastenObjekt);
            entry.LinkerWert = objekt.Id;
            entry.RechterWert = schluesselkasten.Id;

            myFehlercode = ZuordnungFehlercode.None;
            return entry;
        }

        /// <summary>
        /// Fügt die Zuordnung eines Schluessels zu einer Schliessanlage vor. Hierbei gilt 
        /// die Schliessanlage als die höhere Einheit.
        /// </summary>
        /// <param name="schluessel">Schluessel deren Zuordnung benötigt wird</param>
        /// <param name="schliessanlage">Schliessanlage deren Zuordnung benötigt wird</param>
        /// <returns></returns>
        public KeyZuordnung SchluesselSchliessanlageZuordnen(KeyCompound schluessel, KeyCompound schliessanlage)
        {
            if (schluessel == null) { myFehlercode = ZuordnungFehlercode.KeyIsNull; LogFehler(); return null; }
            if (schliessanlage == null) { myFehlercode = ZuordnungFehlercode.SchliessanlageIsNull; LogFehler(); return null; }

            KeyZuordnung entry = new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage);
            // The Schliessanlage is on the left and the Schluessel on the right, as the key lists
            // of a locking system read them.
            entry.LinkerWert = schliessanlage.Id;
            entry.RechterWert = schluessel.Id;

            myFehlercode = ZuordnungFehlercode.None;
            return entry;
        }

        /// <summary>
        /// Fügt die Zuordnung eines Schluessels zu einem Schluesselkasten vor. Hierbei gilt 
        /// der Schluesselkasten als die höhere Einheit.
        /// </summary>
        /// <param name="schluessel">Schluessel deren Zuordnung benötigt wird</param>
        /// <param name="schluesselkasten">Schluesselkasten deren Zuordnung benötigt wird</param>
        /// <returns></returns>
        public KeyZuordnung SchluesselSchluesselkastenZuordnen(KeyCompound schluessel, KeyCompound schluesselkasten)
        {
            if (schluessel == null) { myFehlercode = ZuordnungFehlercode.KeyIsNull; LogFehler(); return null; }
            if (schluesselkasten == null) { myFehlercode = ZuordnungFehlercode.SchluesselkastenIsNull; LogFehler(); return null; }

            KeyZuordnung entry = new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten);
            // The Schluesselkasten is on the left and the Schluessel on the right.
            entry.LinkerWert = schluesselkasten.Id;
            entry.RechterWert = schluessel.Id;

            myFehlercode = ZuordnungFehlercode.None;
            return entry;
        }

        /// <summary>
        /// Fügt die Zuordnung eines Schluessels zu einem Zylinder vor. Hierbei gilt 
        /// der Zylinder als die höhere Einheit.
        /// </summary>
        /// <param name="schluessel">Schluessel deren Zuordnung benötigt wird</param>
        /// <param name="zylinder">Zylinder deren Zuordnung benötigt wird</param>
        /// <returns></returns>
        public KeyZuordnung SchluesselZylinderZuordnen(KeyCompound schluessel, KeyCompound zylinder)
        {
            if (schluessel == null) { myFehlercode = ZuordnungFehlercode.KeyIsNull; LogFehler(); return null; }
            if (zylinder == null) { myFehlercode = ZuordnungFehlercode.CylinderIsNull; LogFehler(); return null; }

            KeyZuordnung entry = new KeyZuordnung(KeyMatrix.Schliessplan);
            // The Zylinder is on the left and the Schluessel on the right, matching
            // KeyMatrix.Schliessplan.
            entry.LinkerWert = zylinder.Id;
            entry.RechterWert = schluessel.Id;

            myFehlercode = ZuordnungFehlercode.None;
            return entry;
        }

        /// <summary>
        /// Fügt die Zuordnung einer Tuer zu einem Objekt vor. Hierbei gilt 
        /// das Objekt als die höhere Einheit.
        /// </summary>
        /// <param name="tuer">Tuer, für welche die Zuordnung vorgesehen ist</param>
        /// <param name="objekt">Objekt deren Zuordnung benötigt wird</param>
        /// <returns></returns>
        public KeyZuordnung TuerObjektZuordnen(KeyCompound tuer, KeyCompound objekt)
        {
            // Objekt is checked before Tuer even though tuer is the first parameter; a null Objekt
            // logs PersonIsNull.
            if (objekt == null) { myFehlercode = ZuordnungFehlercode.PersonIsNull; LogFehler(); return null; }
            if (tuer == null) { myFehlercode = ZuordnungFehlercode.TuerIsNull; LogFehler(); return null; }

            KeyZuordnung entry = new KeyZuordnung(KeyMatrix.TuerObjekt);
            // The Objekt is on the left and the Tuer on the right.
            entry.LinkerWert = objekt.Id;
            entry.RechterWert = tuer.Id;

            myFehlercode = ZuordnungFehlercode.None;
            return entry;
        }

        /// <summary>
        /// Fügt die Zuordnung eines Zylinders zu einer Schliessanlage vor. Hierbei gilt 
        /// die Schliessanlage als die höhere Einheit.
        /// </summary>
        /// <param name="zylinder">Zylinder deren Zuordnung benötigt wird</param>
        /// <param name="schliessanlage">Schliessanlage deren Zuordnung benötigt wird</param>
        /// <returns></returns>
        public KeyZuordnung ZylinderSchliessanlageZuordnen(KeyCompound zylinder, KeyCompound schliessanlage)
        {
            if (zylinder == null) { myFehlercode = ZuordnungFehlercode.CylinderIsNull; LogFehler(); return null; }
            if (schliessanlage == null) { myFehlercode = ZuordnungFehlercode.SchliessanlageIsNull; LogFehler(); return null; }

            KeyZuordnung entry = new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage);
            // The Schliessanlage is on the left and the Zylinder on the right.
            entry.LinkerWert = schliessanlage.Id;
            entry.RechterWert = zylinder.Id;

            myFehlercode = ZuordnungFehlercode.None;
            return entry;
        }

        /// <summary>
        /// Fügt die Zuordnung eines Zylinders zu einer Tuer vor. Hierbei gilt 
        /// die Tuer als die höhere Einheit.
        /// </summary>
        /// <param name="zylinder">Zylinder deren Zuordnung benötigt wird</param>
        /// <param name="tuer">Tuer deren Zuordnung benötigt wird</param>
        /// <returns></returns>
        public KeyZuordnung ZylinderTuerZuordnen(KeyCompound zylinder, KeyCompound tuer)
        {
            // Tuer is checked before Zylinder, against the parameter order.
            if (tuer == null) { myFehlercode = ZuordnungFehlercode.TuerIsNull; LogFehler(); return null; }
            if (zylinder == null) { myFehlercode = ZuordnungFehlercode.CylinderIsNull; LogFehler(); return null; }

            KeyZuordnung entry = new KeyZuordnung(KeyMatrix.ZylinderTuer);
            // The Tuer is on the left and the Zylinder on the right.
            entry.LinkerWert = tuer.Id;
            entry.RechterWert = zylinder.Id;

            myFehlercode = ZuordnungFehlercode.None;
            return entry;
        }
        #endregion

        /// <summary>
        /// Logs the current Fehlercode as its enum description; on None nothing is logged.
        /// </summary>
        private void LogFehler()
        {
            if (myFehlercode == ZuordnungFehlercode.None) { return; }

            string FehlerAlsString = EnumEx.GetEnumDescription(myFehlercode);
            // The source is taken from the declaring type, so every entry names
            // BusinessZuordnungen, not the public method that failed.
            LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), FehlerAlsString);
        }
    }

}
