/*
 * Builds in-memory stock lists for keys and cylinders by combining several Mongo accessors. For
 * each entity, the number handed out is the sum of the Anzahl of its loans, and keys also get
 * lost, defective and stolen counts from their external data record. Every accessor's ErrorFired
 * event feeds the shared static LastError, which is reset at the start of each list build, so
 * callers inspect LastError afterwards to detect failed reads.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankKeyBestandElement
    {        
        /// <summary>
        /// Shared by both list builders; holds the last error reported by any subscribed accessor,
        /// with code 0 meaning no error.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        /// <summary>
        /// Clears the fields of whatever object LastError currently refers to, in place, rather
        /// than assigning a new instance.
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        public static KeyBestandCollection BestandslisteSchluessel()
        {
            KeyBestandCollection bestand = new KeyBestandCollection();
            RemoveLastError();
            
            MongoKeySchluessel dbkt = new MongoKeySchluessel();
            dbkt.ErrorFired += Daten_ErrorFired;

            MongoKeyEntleihe dbke = new MongoKeyEntleihe();
            dbke.ErrorFired += Daten_ErrorFired;

            MongoKeyExternalData dbxd = new MongoKeyExternalData();
            dbxd.ErrorFired += Daten_ErrorFired;

            // A null key list ends the build with null, so callers can tell a failed read from an
            // empty stock.
            KeySchluesselCollection kc = dbkt.AlleKeySchluessel();

            if(kc == null)
                return null;

            foreach(KeySchluessel k in kc)
            {
                int angegeben = 0;
                int gestohlen = 0;
                int defekt = 0;
                int verloren = 0;

                // Example: loans with Anzahl 2 and 3 for this key give angegeben 5; a null loan
                // result leaves it at 0.
                KeyEntleiheCollection ec = dbke.AlleEntleihenEinerEntitaet(k.Id);
                if (ec != null)
                {
                    foreach (KeyEntleihe e in ec)
                        angegeben += e.Anzahl;
                }

                #region ExternalData

                // IntFeld1, IntFeld2 and IntFeld3 map to lost, defective and stolen; without a
                // record all three stay 0.
                KeyExternalData de = dbxd.LeseKeyExternalDataFromKeyId(k.Id);

                if (de != null)
                {
                    verloren = de.IntFeld1;
                    defekt = de.IntFeld2;
                    gestohlen = de.IntFeld3;
                };

                #endregion

                // Arguments are passed in the order key, handed out, lost, defective, stolen.
                bestand.Add(new KeyBestandElement(k, angegeben, verloren, defekt, gestohlen));
            }
            return bestand;
        }

        public static KeyBestandCollection BestandslisteZylinder()
        {
            KeyBestandCollection bestand = new KeyBestandCollection();
            RemoveLastError();

            MongoKeyZylinder dbkz = new MongoKeyZylinder();
            dbkz.ErrorFired += Daten_ErrorFired;

            MongoKeyEntleihe dbke = new MongoKeyEntleihe();
            dbke.ErrorFired += Daten_ErrorFired;

            // Cylinders carry only the handed-out count, taken from their loans exactly as for
            // keys.
            KeyZylinderCollection zl = dbkz.AlleKeyZylinder();

            if (zl == null)
                return null;

            foreach(KeyZylinder z in zl)
            {
                int angegeben = 0;

                KeyEntleiheCollection ec = dbke.AlleEntleihenEinerEntitaet(z.Id);
                if (ec != null)
                {
                    foreach (KeyEntleihe e in ec)
                        angegeben += e.Anzahl;
                }

                bestand.Add(new KeyBestandElement(z, angegeben));
            }

            return bestand;
        }
    }
}
