/*
 * Checks and applies changes to a KeyZylinder's Ausleihbar flag, Reserve flag and Bestand. Each
 * method resets FehlerCode to None and rejects a null argument. It then changes a Clone of the
 * argument and returns that clone, or returns null with FehlerCode giving the reason. FehlerCode
 * keeps only the result of the latest call, so read it right after a call that returned null,
 * before the next call overwrites it.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    public class BusinessZylinderBuchung
    {
        /// <summary>
        /// Every method writes this field, so it describes only the most recent call on this
        /// instance.
        /// </summary>
        private BuchungFehlerCode fehlerCode;
        public BuchungFehlerCode FehlerCode
        {
            get { return fehlerCode; }
        }

        /// <summary>
        /// A flag that is already false is an error (KeyAlreadyDisabled), not a no-op that returns
        /// an unchanged copy. The other three flag methods follow the same rule with their own
        /// codes.
        /// </summary>
        public KeyZylinder DisableZylinderAusleihbar(KeyZylinder zylinder)
        {
            fehlerCode = BuchungFehlerCode.None;
            if (zylinder == null)
            {
                fehlerCode = BuchungFehlerCode.KeyContainsNull;
                return null;
            }

            // The change goes to the clone, so the caller gets the new state only through the
            // return value.
            KeyZylinder ret = zylinder.Clone<KeyZylinder>();
            if (!ret.Ausleihbar)
            {
                fehlerCode = BuchungFehlerCode.KeyAlreadyDisabled;
                return null;
            }

            ret.Ausleihbar = false;
            return ret;
        }

        public KeyZylinder DisableZylinderReserve(KeyZylinder zylinder)
        {
            fehlerCode = BuchungFehlerCode.None;
            if (zylinder == null)
            {
                fehlerCode = BuchungFehlerCode.KeyContainsNull;
                return null;
            }

            KeyZylinder ret = zylinder.Clone<KeyZylinder>();
            // Reserve already false fails with KeyAlreadyFree.
            if (!ret.Reserve)
            {
                fehlerCode = BuchungFehlerCode.KeyAlreadyFree;
                return null;
            }

            ret.Reserve = false;
            return ret;
        }

        public KeyZylinder EnableZylinderAusleihbar(KeyZylinder zylinder)
        {
            fehlerCode = BuchungFehlerCode.None;
            if (zylinder == null)
            {
                fehlerCode = BuchungFehlerCode.KeyContainsNull;
                return null;
            }

            KeyZylinder ret = zylinder.Clone<KeyZylinder>();
            // Ausleihbar already true fails with KeyAlreadyEnabled.
            if (ret.Ausleihbar)
            {
                fehlerCode = BuchungFehlerCode.KeyAlreadyEnabled;
                return null;
            }

            ret.Ausleihbar = true;
            return ret;
        }

        public KeyZylinder EnableZylinderReserve(KeyZylinder zylinder)
        {
            fehlerCode = BuchungFehlerCode.None;
            if (zylinder == null)
            {
                fehlerCode = BuchungFehlerCode.KeyContainsNull;
                return null;
            }

            KeyZylinder ret = zylinder.Clone<KeyZylinder>();
            // Reserve already true fails with KeyAlreadyNotFree.
            if (ret.Reserve)
            {
                fehlerCode = BuchungFehlerCode.KeyAlreadyNotFree;
                return null;
            }

            ret.Reserve = true;
            return ret;
        }

        /// <summary>
        /// A positive anzahl adds to the stock up to the maximum. A negative anzahl removes stock
        /// but never below the minimum. Zero is rejected.
        /// </summary>
        public KeyZylinder ZylinderbestandVeraendern(KeyZylinder zylinder, int anzahl)
        {
            fehlerCode = BuchungFehlerCode.None;
            if (zylinder == null)
            {
                fehlerCode = BuchungFehlerCode.KeyContainsNull;
                return null;
            }

            // This runs before the clone and compares anzahl itself, not the new stock. With a
            // maximum of 10, anzahl 11 fails even when the stock is 0, and a negative anzahl
            // always passes.
            if (anzahl > KeyStandardSettings.MaxBestandZylinder)
            {
                fehlerCode = BuchungFehlerCode.HandoutBeyondMaxStock;
                return null;
            }

            KeyZylinder ret = zylinder.Clone<KeyZylinder>();
            if (anzahl > 0)
            {
                // With a maximum of 10 and stock 8, anzahl 3 gives 11 and fails. Anzahl 2 gives
                // exactly 10, which is accepted because the test is strictly greater.
                int neuBestand = ret.Bestand + anzahl;
                if (neuBestand > KeyStandardSettings.MaxBestandZylinder)
                {
                    fehlerCode = BuchungFehlerCode.NewStockBeyondMaxStock;
                    return null;
                }

                ret.Bestand = neuBestand;
                return ret;
            }

            if (anzahl < 0)
            {
                // Only removals need Ausleihbar; adding stock does not check it.
                if (!ret.Ausleihbar)
                {
                    fehlerCode = BuchungFehlerCode.NotAllowedToHandOutKey;
                    return null;
                }

                // This check comes before the zero check, so with a minimum of zero or more, stock
                // at or below zero reports the minimum error, not HandOutZeroStock.
                if (ret.Bestand <= KeyStandardSettings.MinBestandZylinder)
                {
                    fehlerCode = BuchungFehlerCode.KeyBelowMinStock;
                    return null;
                }
                
                // This can only trigger when MinBestandZylinder is negative, for stock above that
                // minimum but not above zero.
                if(ret.Bestand <= 0)
                {
                    fehlerCode = BuchungFehlerCode.HandOutZeroStock;
                    return null;
                }

                // Turns the negative request into a positive amount to subtract.
                int abzug = anzahl * -1;
                // Only stock above the minimum can be removed. For example, stock 5, minimum 2 and
                // anzahl -10 remove 3 and leave 2.
                int verfuegbar = ret.Bestand - KeyStandardSettings.MinBestandZylinder;
                if(verfuegbar - abzug < 0)
                {
                    abzug = verfuegbar;
                }

                // After the clamp above, the new stock is at least the minimum.
                ret.Bestand = ret.Bestand - abzug;
                return ret;
            }

            // Reached only when anzahl is 0, so a zero change returns null instead of an unchanged
            // copy.
            fehlerCode = BuchungFehlerCode.UnknownError;
            return null;
        }
    }
}
