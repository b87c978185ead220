using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    /// <summary>
    /// Changes to cylinder flags and stock. Each call returns a changed clone, or null with the
    /// reason stored in FehlerCode.
    /// </summary>
    public class BusinessZylinderBuchung
    {
        /// <summary>
        /// Reset at the start of every call, so FehlerCode always describes the most recent call
        /// only.
        /// </summary>
        private BuchungFehlerCode fehlerCode;
        public BuchungFehlerCode FehlerCode
        {
            get { return fehlerCode; }
        }

        public KeyZylinder DisableZylinderAusleihbar(KeyZylinder zylinder)
        {
            fehlerCode = BuchungFehlerCode.KeineFehler;
            if (zylinder == null)
            {
                fehlerCode = BuchungFehlerCode.Zylinder_NichtVorhanden;
                return null;
            }

            // The change is made on a clone, so the caller's instance stays as it was even when
            // the call succeeds.
            KeyZylinder ret = zylinder.Clone<KeyZylinder>();
            // Turning off a flag that is already off counts as an error and returns null, not an
            // unchanged copy.
            if (!ret.Ausleihbar)
            {
                fehlerCode = BuchungFehlerCode.Zylinder_Nicht_Ausleihbar;
                return null;
            }

            ret.Ausleihbar = false;
            return ret;
        }

        public KeyZylinder DisableZylinderReserve(KeyZylinder zylinder)
        {
            fehlerCode = BuchungFehlerCode.KeineFehler;
            if (zylinder == null)
            {
                fehlerCode = BuchungFehlerCode.Zylinder_NichtVorhanden;
                return null;
            }

            KeyZylinder ret = zylinder.Clone<KeyZylinder>();
            if (!ret.Reserve)
            {
                fehlerCode = BuchungFehlerCode.Zylinder_Nicht_Reserve;
                return null;
            }

            ret.Reserve = false;
            return ret;
        }

        public KeyZylinder EnableZylinderAusleihbar(KeyZylinder zylinder)
        {
            fehlerCode = BuchungFehlerCode.KeineFehler;
            if (zylinder == null)
            {
                fehlerCode = BuchungFehlerCode.Zylinder_NichtVorhanden;
                return null;
            }

            KeyZylinder ret = zylinder.Clone<KeyZylinder>();
            // Turning on a flag that is already on counts as an error as well.
            if (ret.Ausleihbar)
            {
                fehlerCode = BuchungFehlerCode.Zylinder_Ist_Ausleihbar;
                return null;
            }

            ret.Ausleihbar = true;
            return ret;
        }

        public KeyZylinder EnableZylinderReserve(KeyZylinder zylinder)
        {
            fehlerCode = BuchungFehlerCode.KeineFehler;
            if (zylinder == null)
            {
                fehlerCode = BuchungFehlerCode.Zylinder_NichtVorhanden;
                return null;
            }

            KeyZylinder ret = zylinder.Clone<KeyZylinder>();
            if (ret.Reserve)
            {
                fehlerCode = BuchungFehlerCode.Zylinder_Ist_Reserve;
                return null;
            }

            ret.Reserve = true;
            return ret;
        }

        /// <summary>
        /// Positive anzahl adds stock up to MaxBestandZylinder. Negative anzahl removes stock from
        /// a loanable cylinder that is above MinBestandZylinder. Zero gives the error Anzahl_Null.
        /// </summary>
        public KeyZylinder ZylinderbestandVeraendern(KeyZylinder zylinder, int anzahl)
        {
            fehlerCode = BuchungFehlerCode.KeineFehler;
            if (zylinder == null)
            {
                fehlerCode = BuchungFehlerCode.Zylinder_NichtVorhanden;
                return null;
            }

            // Only positive amounts are checked against the maximum here. A negative anzahl of any
            // size passes this check.
            if (anzahl > KeyStandardSettings.MaxBestandZylinder)
            {
                fehlerCode = BuchungFehlerCode.Anzahl_Fehler;
                return null;
            }

            KeyZylinder ret = zylinder.Clone<KeyZylinder>();
            if (anzahl > 0)
            {
                int neuBestand = ret.Bestand + anzahl;
                // The result may reach the maximum but not go over it. For example, with a maximum
                // of 100, stock 95 plus 5 is allowed, but 95 plus 6 is rejected.
                if (neuBestand > KeyStandardSettings.MaxBestandZylinder)
                {
                    fehlerCode = BuchungFehlerCode.Zylinder_Bestand_Max_Fehler;
                    return null;
                }

                ret.Bestand = neuBestand;
                return ret;
            }

            if (anzahl < 0)
            {
                // Stock can only be booked out of a cylinder that is marked loanable.
                if (!ret.Ausleihbar)
                {
                    fehlerCode = BuchungFehlerCode.Zylinder_Nicht_Buchbar;
                    return null;
                }

                // This check comes before the zero check, so with a minimum of zero or more, stock
                // at or below zero reports the minimum error, not Zylinder_Bestand_Null.
                if (ret.Bestand <= KeyStandardSettings.MinBestandZylinder)
                {
                    fehlerCode = BuchungFehlerCode.Zylinder_Bestand_Min_Fehler;
                    return null;
                }
                
                if(ret.Bestand <= 0)
                {
                    fehlerCode = BuchungFehlerCode.Zylinder_Bestand_Null;
                    return null;
                }

                int abzug = anzahl * -1;
                // After the minimum check above, verfuegbar is positive, so the adjustment below
                // does not run and abzug stays equal to -anzahl. The stock can therefore end below
                // the minimum. For example, stock 5, minimum 2 and anzahl -10 give a stock of -5.
                int verfuegbar = ret.Bestand - KeyStandardSettings.MinBestandZylinder;
                if(verfuegbar < 0)
                {
                    abzug = abzug - verfuegbar;
                }

                ret.Bestand = ret.Bestand - abzug;
                return ret;
            }

            fehlerCode = BuchungFehlerCode.Anzahl_Null;
            return null;
        }
    }
}
