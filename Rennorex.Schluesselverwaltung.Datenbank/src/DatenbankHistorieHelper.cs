/*
 * Records the change history of key-management entities by comparing an old and a new state and
 * storing the result. Every overload takes an old state, a new state and an entry type. The
 * KeyZuordnung and KeyEntleihe overloads only call Vergleiche on non-null input and report true.
 * All the other overloads share one path. A difference set from Vergleiche becomes a
 * KeyHistorieReadable stamped with the current user name. A fresh barcode from
 * DatenbankKeyHistorie is set on it before it is written through
 * DatenbankKeyHistorie.SchreibeHistorie. Nothing is kept between calls.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    /// <summary>
    /// Return convention for the writing overloads: true means either nothing had to be recorded or
    /// the record was written; false comes only from a failed SchreibeHistorie call or, in the
    /// KeyZuordnung and KeyEntleihe overloads, from null input.
    /// </summary>
    public static class DatenbankHistorieHelper
    {
        #region Internal use

        /// <summary>
        /// Needs both states: either one being null gives false. Otherwise it calls
        /// alt.Vergleiche(neu) without storing what it returns, writes no history record itself and
        /// returns true.
        /// </summary>
        public static bool ErstelleHistorie(KeyZuordnung alt, KeyZuordnung neu, KeyEintragstyp typ)
        {
            if (alt == null) { return false; }
            if (neu == null) { return false; }

            alt.Vergleiche(neu);

            return true;
        }

        /// <summary>
        /// Reference flow for the overloads that write history records. A null new state is
        /// accepted only for a deletion; any other entry type with neu == null returns true without
        /// comparing or writing anything.
        /// </summary>
        public static bool ErstelleHistorie(KeyUser alt, KeyUser neu, KeyEintragstyp typ)
        {
            // Vorbereiten für Löschung
            if ((neu == null) && (typ != KeyEintragstyp.EintragstypLoeschung)) { return true; }

            // Stays null unless Vergleiche reports differences; a null result after the comparison
            // means there is nothing to record.
            KeyHistorieDataCollection diff = null;

            // Change. Null-Alternative wird unterstützt
            if (alt != null)
            {
                // Update or deletion: the existing state is compared against the new one, with
                // false as the second argument. For a deletion, neu is null here, so the
                // difference set describes the removed content.
                diff = alt.Vergleiche(neu, false);
            }
            else // Neue Änderung. Nur neuer Inhalt
            {
                // Creation: with no old state the new object compares itself against null, with
                // true as the second argument. For example, alt == null and typ not a deletion
                // leads here and records only the new content.
                diff = neu.Vergleiche(alt, true);
            }

            // Prüfen auf Änderungen
            if (diff == null) { return true; }

            // The readable record carries the differences, both states, the entry type and the
            // name of the user running the program, so the entry shows who made the change.
            KeyHistorieReadable historie = new KeyHistorieReadable(diff, alt, neu, typ, Datenfunktionen.GetCurrentUserName());
            // The barcode has to be set before writing so that the stored record already carries
            // it.
            historie.Barcode = DatenbankKeyHistorie.CreateUniqueBarcodeForHistorie();

            // Only a failed write turns into false; a successful write falls through to true.
            if (!DatenbankKeyHistorie.SchreibeHistorie(historie, true))
            { return false; }

            return true;
        }

        /// <summary>
        /// Generic form of the same flow for KeyAnlage and its derived types; T is inferred from
        /// the arguments and must be the same for alt and neu. Deletion guard, direction of
        /// comparison, record building and barcode assignment are as in the KeyUser overload.
        /// </summary>
        public static bool ErstelleHistorie<T>(T alt, T neu, KeyEintragstyp typ) where T : KeyAnlage
        {
            // Vorbereiten für Löschung
            if ((neu == null) && (typ != KeyEintragstyp.EintragstypLoeschung)) { return true; }

            KeyHistorieDataCollection diff = null;

            // Change. Null-Alternative wird unterstützt
            if (alt != null)
            {
                diff = alt.Vergleiche(neu, false);
            }
            else // Neue Änderung. Nur neuer Inhalt
            {
                diff = neu.Vergleiche(alt, true);
            }

            // Prüfen auf Änderungen
            if (diff == null) { return true; }

            KeyHistorieReadable historie = new KeyHistorieReadable(diff, alt, neu, typ, Datenfunktionen.GetCurrentUserName());
            historie.Barcode = DatenbankKeyHistorie.CreateUniqueBarcodeForHistorie();

            if (!DatenbankKeyHistorie.SchreibeHistorie(historie, true))
            { return false; }

            return true;
        }

        /// <summary>
        /// Same flow as the KeyUser overload for KeyLageplan: a missing new state outside a
        /// deletion returns true, and an empty difference set writes nothing.
        /// </summary>
        public static bool ErstelleHistorie(KeyLageplan alt, KeyLageplan neu, KeyEintragstyp typ)
        {
            // Vorbereiten für Löschung
            if ((neu == null) && (typ != KeyEintragstyp.EintragstypLoeschung)) { return true; }

            KeyHistorieDataCollection diff = null;

            // Change. Null-Alternative wird unterstützt
            if (alt != null)
            {
                diff = alt.Vergleiche(neu, false);
            }
            else // Neue Änderung. Nur neuer Inhalt
            {
                diff = neu.Vergleiche(alt, true);
            }

            // Prüfen auf Änderungen
            if (diff == null) { return true; }

            KeyHistorieReadable historie = new KeyHistorieReadable(diff, alt, neu, typ, Datenfunktionen.GetCurrentUserName());
            historie.Barcode = DatenbankKeyHistorie.CreateUniqueBarcodeForHistorie();

            if (!DatenbankKeyHistorie.SchreibeHistorie(historie, true))
            { return false; }

            return true;
        }

        /// <summary>
        /// Same flow for KeySchluesselkasten; true also covers the "no differences" case, so
        /// callers cannot tell from the result alone whether a record was written.
        /// </summary>
        public static bool ErstelleHistorie(KeySchluesselkasten alt, KeySchluesselkasten neu, KeyEintragstyp typ)
        {
            // Vorbereiten für Löschung
            if ((neu == null) && (typ != KeyEintragstyp.EintragstypLoeschung)) { return true; }

            KeyHistorieDataCollection diff = null;

            // Change. Null-Alternative wird unterstützt
            if (alt != null)
            {
                diff = alt.Vergleiche(neu, false);
            }
            else // Neue Änderung. Nur neuer Inhalt
            {
                diff = neu.Vergleiche(alt, true);
            }

            // Prüfen auf Änderungen
            if (diff == null) { return true; }

            KeyHistorieReadable historie = new KeyHistorieReadable(diff, alt, neu, typ, Datenfunktionen.GetCurrentUserName());
            historie.Barcode = DatenbankKeyHistorie.CreateUniqueBarcodeForHistorie();

            if (!DatenbankKeyHistorie.SchreibeHistorie(historie, true))
            { return false; }

            return true;
        }

        /// <summary>
        /// Same flow for KeyTuer, comparing from the old state when one exists and from the new one
        /// otherwise.
        /// </summary>
        public static bool ErstelleHistorie(KeyTuer alt, KeyTuer neu, KeyEintragstyp typ)
        {
            // Vorbereiten für Löschung
            if ((neu == null) && (typ != KeyEintragstyp.EintragstypLoeschung)) { return true; }

            KeyHistorieDataCollection diff = null;

            // Change. Null-Alternative wird unterstützt
            if (alt != null)
            {
                diff = alt.Vergleiche(neu, false);
            }
            else // Neue Änderung. Nur neuer Inhalt
            {
                diff = neu.Vergleiche(alt, true);
            }

            // Prüfen auf Änderungen
            if (diff == null) { return true; }

            KeyHistorieReadable historie = new KeyHistorieReadable(diff, alt, neu, typ, Datenfunktionen.GetCurrentUserName());
            historie.Barcode = DatenbankKeyHistorie.CreateUniqueBarcodeForHistorie();

            if (!DatenbankKeyHistorie.SchreibeHistorie(historie, true))
            { return false; }

            return true;
        }

        /// <summary>
        /// Same flow for KeySchliessanlage; a deletion passes neu == null and still reaches the
        /// comparison.
        /// </summary>
        public static bool ErstelleHistorie(KeySchliessanlage alt, KeySchliessanlage neu, KeyEintragstyp typ)
        {
            // Vorbereiten für Löschung
            if ((neu == null) && (typ != KeyEintragstyp.EintragstypLoeschung)) { return true; }

            KeyHistorieDataCollection diff = null;

            // Change. Null-Alternative wird unterstützt
            if (alt != null)
            {
                diff = alt.Vergleiche(neu, false);
            }
            else // Neue Änderung. Nur neuer Inhalt
            {
                diff = neu.Vergleiche(alt, true);
            }

            // Prüfen auf Änderungen
            if (diff == null) { return true; }

            KeyHistorieReadable historie = new KeyHistorieReadable(diff, alt, neu, typ, Datenfunktionen.GetCurrentUserName());
            historie.Barcode = DatenbankKeyHistorie.CreateUniqueBarcodeForHistorie();

            if (!DatenbankKeyHistorie.SchreibeHistorie(historie, true))
            { return false; }

            return true;
        }

        /// <summary>
        /// Same flow for KeyPerson; each written record gets its own barcode from
        /// CreateUniqueBarcodeForHistorie.
        /// </summary>
        public static bool ErstelleHistorie(KeyPerson alt, KeyPerson neu, KeyEintragstyp typ)
        {
            // Vorbereiten für Löschung
            if ((neu == null) && (typ != KeyEintragstyp.EintragstypLoeschung)) { return true; }

            KeyHistorieDataCollection diff = null;

            // Change. Null-Alternative wird unterstützt
            if (alt != null)
            {
                diff = alt.Vergleiche(neu, false);
            }
            else // Neue Änderung. Nur neuer Inhalt
            {
                diff = neu.Vergleiche(alt, true);
            }

            // Prüfen auf Änderungen
            if (diff == null) { return true; }

            KeyHistorieReadable historie = new KeyHistorieReadable(diff, alt, neu, typ, Datenfunktionen.GetCurrentUserName());
            historie.Barcode = DatenbankKeyHistorie.CreateUniqueBarcodeForHistorie();

            if (!DatenbankKeyHistorie.SchreibeHistorie(historie, true))
            { return false; }

            return true;
        }

        /// <summary>
        /// Same flow for KeyObjekt, returning false only when SchreibeHistorie fails.
        /// </summary>
        public static bool ErstelleHistorie(KeyObjekt alt, KeyObjekt neu, KeyEintragstyp typ)
        {
            // Vorbereiten für Löschung
            if ((neu == null) && (typ != KeyEintragstyp.EintragstypLoeschung)) { return true; }

            KeyHistorieDataCollection diff = null;

            // Change. Null-Alternative wird unterstützt
            if (alt != null)
            {
                diff = alt.Vergleiche(neu, false);
            }
            else // Neue Änderung. Nur neuer Inhalt
            {
                diff = neu.Vergleiche(alt, true);
            }

            // Prüfen auf Änderungen
            if (diff == null) { return true; }

            KeyHistorieReadable historie = new KeyHistorieReadable(diff, alt, neu, typ, Datenfunktionen.GetCurrentUserName());
            historie.Barcode = DatenbankKeyHistorie.CreateUniqueBarcodeForHistorie();

            if (!DatenbankKeyHistorie.SchreibeHistorie(historie, true))
            { return false; }

            return true;
        }

        /// <summary>
        /// Same flow for KeyLiegenschaft, with the current user name taken at the time the record
        /// is built.
        /// </summary>
        public static bool ErstelleHistorie(KeyLiegenschaft alt, KeyLiegenschaft neu, KeyEintragstyp typ)
        {
            // Vorbereiten für Löschung
            if ((neu == null) && (typ != KeyEintragstyp.EintragstypLoeschung)) { return true; }

            KeyHistorieDataCollection diff = null;

            // Change. Null-Alternative wird unterstützt
            if (alt != null)
            {
                diff = alt.Vergleiche(neu, false);
            }
            else // Neue Änderung. Nur neuer Inhalt
            {
                diff = neu.Vergleiche(alt, true);
            }

            // Prüfen auf Änderungen
            if (diff == null) { return true; }

            KeyHistorieReadable historie = new KeyHistorieReadable(diff, alt, neu, typ, Datenfunktionen.GetCurrentUserName());
            historie.Barcode = DatenbankKeyHistorie.CreateUniqueBarcodeForHistorie();

            if (!DatenbankKeyHistorie.SchreibeHistorie(historie, true))
            { return false; }

            return true;
        }

        /// <summary>
        /// Same flow for KeySchluessel: the deletion guard, the comparison direction and the write
        /// step are as described for KeyUser.
        /// </summary>
        public static bool ErstelleHistorie(KeySchluessel alt, KeySchluessel neu, KeyEintragstyp typ)
        {
            // Vorbereiten für Löschung
            if ((neu == null) && (typ != KeyEintragstyp.EintragstypLoeschung)) { return true; }

            KeyHistorieDataCollection diff = null;

            // Change. Null-Alternative wird unterstützt
            if (alt != null)
            {
                diff = alt.Vergleiche(neu, false);
            }
            else // Neue Änderung. Nur neuer Inhalt
            {
                diff = neu.Vergleiche(alt, true);
            }

            // Prüfen auf Änderungen
            if (diff == null) { return true; }

            KeyHistorieReadable historie = new KeyHistorieReadable(diff, alt, neu, typ, Datenfunktionen.GetCurrentUserName());
            historie.Barcode = DatenbankKeyHistorie.CreateUniqueBarcodeForHistorie();

            if (!DatenbankKeyHistorie.SchreibeHistorie(historie, true))
            { return false; }

            return true;
        }

        /// <summary>
        /// Same flow for KeySchluesselgruppe; an unchanged group gives a null difference set and
        /// returns true without writing.
        /// </summary>
        public static bool ErstelleHistorie(KeySchluesselgruppe alt, KeySchluesselgruppe neu, KeyEintragstyp typ)
        {
            // Vorbereiten für Löschung
            if ((neu == null) && (typ != KeyEintragstyp.EintragstypLoeschung)) { return true; }

            KeyHistorieDataCollection diff = null;

            // Change. Null-Alternative wird unterstützt
            if (alt != null)
            {
                diff = alt.Vergleiche(neu, false);
            }
            else // Neue Änderung. Nur neuer Inhalt
            {
                diff = neu.Vergleiche(alt, true);
            }

            // Prüfen auf Änderungen
            if (diff == null) { return true; }

            KeyHistorieReadable historie = new KeyHistorieReadable(diff, alt, neu, typ, Datenfunktionen.GetCurrentUserName());
            historie.Barcode = DatenbankKeyHistorie.CreateUniqueBarcodeForHistorie();

            if (!DatenbankKeyHistorie.SchreibeHistorie(historie, true))
            { return false; }

            return true;
        }

        /// <summary>
        /// Same flow for KeyZylinder; the write call passes true as its second argument, as every
        /// writing overload does.
        /// </summary>
        public static bool ErstelleHistorie(KeyZylinder alt, KeyZylinder neu, KeyEintragstyp typ)
        {
            // Vorbereiten für Löschung
            if ((neu == null) && (typ != KeyEintragstyp.EintragstypLoeschung)) { return true; }

            KeyHistorieDataCollection diff = null;

            // Change. Null-Alternative wird unterstützt
            if (alt != null)
            {
                diff = alt.Vergleiche(neu, false);
            }
            else // Neue Änderung. Nur neuer Inhalt
            {
                diff = neu.Vergleiche(alt, true);
            }

            // Prüfen auf Änderungen
            if (diff == null) { return true; }

            KeyHistorieReadable historie = new KeyHistorieReadable(diff, alt, neu, typ, Datenfunktionen.GetCurrentUserName());
            historie.Barcode = DatenbankKeyHistorie.CreateUniqueBarcodeForHistorie();

            if (!DatenbankKeyHistorie.SchreibeHistorie(historie, true))
            { return false; }

            return true;
        }
        #endregion

        #region Öffentliche Methoden
        /// <summary>
        /// Loan overload with both states: null on either side gives false. Otherwise it calls
        /// alt.Vergleiche(neu), keeps nothing from it and returns true, writing no record itself.
        /// </summary>
        public static bool ErstelleHistorie(KeyEntleihe alt, KeyEntleihe neu, KeyEintragstyp typ)
        {
            if (alt == null) { return false; }
            if (neu == null) { return false; }

            alt.Vergleiche(neu);

            return true;
        }

        /// <summary>
        /// Vergleicht eine reine Entleihe mit einer leeren Entleihe.
        /// </summary>
        /// <param name="neu">Entleihe, die historisiert werden soll</param>
        /// <param name="typ">Flag, in welcher Art es historisiert werden soll</param>
        public static bool ErstelleHistorie(KeyEntleihe neu, KeyEintragstyp typ)
        {
            // Without a loan there is nothing to compare against the empty baseline.
            if (neu == null) { return false; }

            // Builds a new empty loan and passes it through CheckForEmpty, so it can serve as the
            // "before" side for a loan that has no earlier state.
            KeyEntleihe alt = new KeyEntleihe().CheckForEmpty();

            // The empty baseline is the receiver, which matches the two-state overload where the
            // old state calls Vergleiche on the new one.
            alt.Vergleiche(neu);

            return true;
        }
        #endregion

    }
}
