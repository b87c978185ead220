namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    using Rennorex.Schluesselverwaltung.Entitaeten;

    /// <summary>
    /// Methoden zur Datenmanipulation von Schluesseln
    /// </summary>
    public class BusinessSchluesselBuchung
    {
        #region Felder

        /// <summary>
        /// Holds the outcome of the last call on this instance; every public method resets it
        /// first, so read it right after the call and before the next one.
        /// </summary>
        private BuchungFehlerCode fehlerCode;

        #endregion // Felder

        #region Eigenschaften

        /// <summary>
        /// Gibt den Fehlercode einer Schluesselbuchung zurück.
        /// </summary>
        public BuchungFehlerCode FehlerCode
        {
            get
            {
                return fehlerCode;
            }
        }

        #endregion // Eigenschaften

        #region Methoden

        /// <summary>
        /// Schlüsselbestand für die Ausleihe sperren.
        /// </summary>
        /// <param name="schluessel">zu blockender Schluessel</param>
        /// <returns>gibt den geänderten Schluessel zurück</returns>
        public KeySchluessel DisableSchluesselAusleihbar(KeySchluessel schluessel)
        {
            this.fehlerCode = BuchungFehlerCode.None;
            if (schluessel == null)
            {
                this.fehlerCode = BuchungFehlerCode.KeyContainsNull;
                return null;
            }

            // The clone is changed and returned, so a rejected booking leaves the caller's key
            // untouched.
            var result = schluessel.Clone<KeySchluessel>();
            if (!result.Ausleihbar)
            {
                // A key that is already not lendable is reported with this code; a second lock is
                // refused and returns null.
                this.fehlerCode = BuchungFehlerCode.KeyAlreadyDisabled;
                return null;
            }

            result.Ausleihbar = false;

            return result;
        }

        /// <summary>
        /// Schlüsselbestand ausleihbar machen.
        /// </summary>
        /// <param name="schluessel">zu freizugebender Schluessel</param>
        /// <returns>gibt den geänderten Schluessel zurück</returns>
        public KeySchluessel EnableSchluesselAusleihbar(KeySchluessel schluessel)
        {
            this.fehlerCode = BuchungFehlerCode.None;
            if (schluessel == null)
            {
                this.fehlerCode = BuchungFehlerCode.KeyContainsNull;
                return null;
            }

            var result = schluessel.Clone<KeySchluessel>();
            if (result.Ausleihbar)
            {
                // Enabling a key that is already lendable is refused, so each release must follow
                // exactly one lock.
                this.fehlerCode = BuchungFehlerCode.KeyAlreadyEnabled;
                return null;
            }

            result.Ausleihbar = true;

            return result;
        }

        /// <summary>
        /// Schluesselbestand eines Schluessels verändern.
        /// </summary>
        /// <param name="schluessel">Zu bearbeitender Schluessel.</param>
        /// <param name="anzahl">Positive Anzahl zum hinzufügen, negativ zum Schlüsselbestand reduzieren.</param>
        /// <returns>gibt den veränderten Schluessel zurück</returns>
        public KeySchluessel SchluesselbestandVeraendern(KeySchluessel schluessel, int anzahl)
        {
            this.fehlerCode = BuchungFehlerCode.None;
            if (schluessel == null)
            {
                this.fehlerCode = BuchungFehlerCode.KeyContainsNull;
                return null;
            }

            // Checked against the raw amount before any branch, so even group keys reject a
            // too-large count here.
            if (anzahl > KeyStandardSettings.MaxBestandSchluessel)
            {
                this.fehlerCode = BuchungFehlerCode.HandoutBeyondMaxStock;
                return null;
            }

            // erzeuge neuen Schlüssel für Rückgabe
            var result = schluessel.Clone<KeySchluessel>();

            // Schlüssel ist gruppenfähig
            if (KeyMainVorgaben.HasGroupFeatures)
            {
                // Anzahl zum hinzufügen und Bestand == 0 ist immer erlaubt
                if (anzahl == 1 && result.Bestand == 0)
                {
                    // With group features a key holds only 0 or 1: +1 from 0 gives 1, -1 from 1
                    // gives 0; anything else ends with IllegalCountOnGroupkey.
                    result.Bestand = 1;
                    return result;
                }

                // Anzahl zum entfernen
                if (anzahl == -1)
                {
                    // A locked key cannot lose stock, also in group mode.
                    if (!result.Ausleihbar)
                    {
                        this.fehlerCode = BuchungFehlerCode.NotAllowedToHandOutKey;
                        return null;
                    }

                    if (result.Bestand == 1)
                    {
                        result.Bestand = 0;
                        return result;
                    }
                }

                // alle anderen Operationen bei gruppenfähigen Schlüsseln sind ungültig
                this.fehlerCode = BuchungFehlerCode.IllegalCountOnGroupkey;
                return null;
            }

            // reguläre Änderung der Anzahl
            if (anzahl > 0)
            {
                // pruefung auf ueberlauf
                int newBestand = result.Bestand + anzahl;
                // Example with a maximum of 10: stock 8 plus 5 gives 13 and is rejected as a
                // whole, not capped at 10.
                if (newBestand > KeyStandardSettings.MaxBestandSchluessel)
                {
                    this.fehlerCode = BuchungFehlerCode.NewStockBeyondMaxStock;
                    return null;
                }

                result.Bestand = newBestand;

                return result;
            }
            
            if (anzahl < 0)
            {
                // schlüssel exklusiv, kann nicht verändert werden.
                if (!result.Ausleihbar)
                {
                    this.fehlerCode = BuchungFehlerCode.NotAllowedToHandOutKey;
                    return null;
                }

                // gibt es auch keinen Bestand mehr ist die umbuchung beendet
                if (result.Bestand <= KeyStandardSettings.MinBestandSchluessel)
                {
                    this.fehlerCode = BuchungFehlerCode.KeyBelowMinStock;
                    return null;
                }

                // Schlüsselbestand soll vermindert werden. Prüfen ob Werte in Ordnung ist
                int subAnzahl = anzahl * -1;
                // Only stock above the minimum can be removed. Example with a minimum of 1: stock
                // 5 and -7 gives aktBestand 4, so 4 are removed and 1 stays, with no error code.
                int aktBestand = result.Bestand - KeyStandardSettings.MinBestandSchluessel;

                // prüfung ob Anzahl größer ist als Schluesselbereich
                if (aktBestand - subAnzahl < 0)
                {
                    subAnzahl = aktBestand;
                }

                result.Bestand = result.Bestand - subAnzahl;
                return result;
            }

            // An amount of zero is reported as no change and returns null, not the unchanged key.
            this.fehlerCode = BuchungFehlerCode.UnknownError;
            return null;
        }

        #endregion
    }
}
