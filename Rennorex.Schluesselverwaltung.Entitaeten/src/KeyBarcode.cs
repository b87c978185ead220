using System;
using System.Collections.Generic;
using FluentValidation;
using FluentValidation.Results;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Klasse um ein Barcodegemsales Objekt mit all seinen Informationen
    /// abzubilden. 
    /// </summary>
    public class KeyBarcode:KeyCompound
    {
        /// <summary>
        /// Shared by all instances and never reset, so consecutive calls get consecutive suffixes
        /// regardless of which instance asks.
        /// </summary>
        private static int internalCounter = 0;

        /// <summary>
        /// Liefert einen eindeutigen Schlüssel, eine neue Codierung
        /// für die Fälle in denen mehrere Codierungen in einer Sekunde
        /// erzeugt werden.
        /// </summary>
        public static string GetUniqueId
        {
            // Builds a 12-digit code: 5 digits of days since 1 Jan 2000, 5 digits of seconds since
            // midnight, and 2 digits from the call counter.
            get
            {
                DateTime now = DateTime.Now;
                // Day count since 1 Jan 2000 from local time; the "00000" format pads it to at
                // least five digits.
                int days = (int)(now - new DateTime(2000, 1, 1)).TotalDays;
                // Seconds since local midnight, from 0 to 86399, so five digits always suffice.
                int secs = (int)(now - DateTime.Today).TotalSeconds;
                // Only the last two digits of the counter are used, so within one second at most
                // 100 calls give distinct codes. Example: the 101st call reuses suffix 00.
                int count = (internalCounter++) % 100;
                // Example: 9000 days, 3600 seconds and counter 7 give "090000360007".
                return days.ToString("00000", System.Globalization.CultureInfo.CurrentCulture) +
                    secs.ToString("00000", System.Globalization.CultureInfo.CurrentCulture) +
                    count.ToString("00", System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        private const string HistorieFeldBarcodeText = "HistorieFeldBarcodeText";
        private const string HistorieFeldElementId = "HistorieFeldElementId";
        private const string HistorieFeldBarcodeTyp = "HistorieFeldBarcodeTyp";

        private string myBarcodeText;
        private int myBarcodeTyp;
        private string myElementId;

        private string myFeld1;
        private string myFeld2;
        private string myFeld3;
        private string myFeld4;
        private string myFeld5;

        /// <summary>
        /// Standardkonstruktor, belegt den Barcodetext mit einer eindeutigen Codierung.
        /// </summary>
        public KeyBarcode()
        {
            // Every new instance starts with a generated code, so BarcodeText is never null after
            // construction.
            BarcodeText = GetUniqueId;
        }

        public string Feld5
        {
            get { return myFeld5; }
            set { myFeld5 = value; }
        }

        public string Feld4
        {
            get { return myFeld4; }
            set { myFeld4 = value; }
        }

        public string Feld3
        {
            get { return myFeld3; }
            set { myFeld3 = value; }
        }

        public string Feld2
        {
            get { return myFeld2; }
            set { myFeld2 = value; }
        }

        public string Feld1
        {
            get { return myFeld1; }
            set { myFeld1 = value; }
        }


        /// <summary>
        /// Eindeutiger Identifier der registrierten Entität
        /// </summary>
        public string ElementId
        {
            get { return myElementId; }
            set { myElementId = value; }
        }

        /// <summary>
        /// Typ des erzeugten Barcodes
        /// </summary>
        public int BarcodeTyp
        {
            get { return myBarcodeTyp; }
            set { myBarcodeTyp = value; }
        }

        /// <summary>
        /// Text des gescannten Barcodes
        /// </summary>
        public string BarcodeText
        {
            get { return myBarcodeText; }
            set { myBarcodeText = value; }
        }

        /// <summary>
        /// Prüft ob die aktuelle KeyBarcode Instanz gut genug gefüllt ist.
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// Only the barcode text is exported for templates; type, element id and the Feld values
        /// are left out.
        /// </summary>
        public virtual Dictionary<string, string> ToDictionary()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>
            {
                { "tmplBarcode", BarcodeText}
            };
            return dict;
        }

        /// <summary>
        /// Passes each text field through KonvertEmptyString and returns the same instance so calls
        /// can be chained. BarcodeTyp is left unchanged because it is not a string.
        /// </summary>
        public KeyBarcode CheckForEmpty()
        {
            { var x = this; x.BarcodeText = KonvertEmptyString(myBarcodeText); }
            { var x = this; x.ElementId = KonvertEmptyString(myElementId); }
            { var x = this; x.Feld1 = KonvertEmptyString(myFeld1); }
            { var x = this; x.Feld2 = KonvertEmptyString(myFeld2); }
            { var x = this; x.Feld3 = KonvertEmptyString(myFeld3); }
            { var x = this; x.Feld4 = KonvertEmptyString(myFeld4); }
            { var x = this; x.Feld5 = KonvertEmptyString(myFeld5); }

            return this;
        }

        /// <summary>
        /// Vergeleiche diese Instanz mit dem Inhalt der übergebenen Instanz.
        /// Erzeuge daraus eine Sammlung von Änderungsdaten.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyHistorieDataCollection Vergleiche(KeyBarcode value)
        {
            // Each compared field adds one entry only when ErzeugeHistorie returns something other
            // than null.
            KeyHistorieDataCollection hd = new KeyHistorieDataCollection();

            // The current instance supplies the first argument and the passed instance the second.
            // Keep this order in every call so old and new values line up.
            KeyHistorieData data = PropertyHelper.ErzeugeHistorie(BarcodeText, value.BarcodeText, HistorieFeldBarcodeText);
            if (data != null)
            { hd.Add(data); }

            data = PropertyHelper.ErzeugeHistorie(ElementId, value.ElementId, HistorieFeldElementId);
            if (data != null)
            { hd.Add(data); }

            data = PropertyHelper.ErzeugeHistorie(BarcodeTyp, value.BarcodeTyp, HistorieFeldBarcodeTyp);
            if (data != null)
            { hd.Add(data); }

            // Returns null rather than an empty collection when nothing differs, so callers must
            // check for null.
            if (hd.Count > 0)
            { return hd; }
            else
            { return null; }
        }
    }

    /// <summary>
    /// Fabrikklasse für Barcodeinstanzen. Sie stellt statische Methoden
    /// bereit, die sich mit der Anreicherung Verschlüsselung und Erzeugung
    /// von Barcodes beschäftigen.
    /// </summary>
    public static class KeyBarcodeHelper
    {
        /// <summary>
        /// Arten von Barcodes.
        /// </summary>
        public enum BarcodeMode : int
        {
            /// <summary>
            /// Barcode ist ohne Typ
            /// </summary>
            None = 0,
            /// <summary>
            /// Barcode steht für eine Schlüsselentleihe
            /// </summary>
            SchluesselEntleihe,
            /// <summary>
            /// Barcode steht für eine Zylinderentleihe
            /// </summary>
            ZylinderEntleihe,
            /// <summary>
            /// Barcode steht für einen Ausgabebeleg
            /// </summary>
            AusgabeBeleg,
            /// <summary>
            /// Barcode steht für einen Sclüssel
            /// </summary>
            Schluessel,
            /// <summary>
            /// Barcode steht für einen Rückgabebeleg
            /// </summary>
            Rueckgabebeleg,
            /// <summary>
            /// Barcode steht für ein Dokument
            /// </summary>
            Document,
            /// <summary>
            /// Barcode steht für eine Person
            /// </summary>
            Person,
            /// <summary>
            /// Barcode stehtfür einen Schlüsselzylinder
            /// </summary>
            Zylinder,
            /// <summary>
            /// Barcode steht für eine Schliessanlage
            /// </summary>
            Schliessanlage,
            /// <summary>
            /// Barcode steht für einen Schlüsselkasten
            /// </summary>
            Schluesselkasten,
            /// <summary>
            /// Barcode steht für eine Tür
            /// </summary>
            Tuer,
            /// <summary>
            /// Barcode steht für einen Wohnraum
            /// </summary>
            Objekt,
            /// <summary>
            /// Barcode steht für eine Anlage
            /// </summary>
            Anlage,
            /// <summary>
            /// Barcode steht für eine Liegenschaft
            /// </summary>
            Liegenschaft,
            /// <summary>
            /// Barcode steht für eine Historie
            /// </summary>
            Historie,
            /// <summary>
            /// Barcode steht für Schlüsselrückgabe
            /// </summary>
            SchluesselRueckgabe,
            /// <summary>
            /// Barcode steht für Zylinderrückgabe
            /// </summary>
            ZylinderRueckgabe,
            /// <summary>
            /// Barcode steht für einen Bericht
            /// </summary>
            Bericht,
            /// <summary>
            /// Barcode steht für einen Schließplan
            /// </summary>
            Schliessplan,
            /// <summary>
            /// Barcode steht für einen Lageplan
            /// </summary>
            Lageplan,
            /// <summary>
            /// Barcode eines Journaleintrags (DatenbankKeyJournal); GenerateCode hat dafür keinen Fall
            /// </summary>
            NewCode,
            /// <summary>
            /// Barcode ohne Typ (Zuordnungen, Objekte), ohne Prefix
            /// </summary>
            Barcode
        }

        /// <summary>
        /// Verschlüssle die angebotenen Daten und versehe die ermittelten
        /// Daten mit einen bestimmten Schlüssel je nach Typ der Operation.
        /// </summary>
        /// <param name="daten"></param>
        /// <returns>Verschlüsselter String</returns>
        public static string EncryptAndMark(String daten, BarcodeMode mode)
        {
            // Modes without a case below return null, so callers must handle a null result.
            string resultat = null;

            switch (mode)
            {
                case BarcodeMode.Schluessel:
                    // The two-letter prefixes match those in GenerateCode for the same mode.
                    // Changing one without the other gives the same entity two different prefixes.
                    resultat = GenerateId("KY", daten);
                    break;
                case BarcodeMode.SchluesselEntleihe:
                    resultat = GenerateId("SE", daten);
                    break;
                case BarcodeMode.ZylinderEntleihe:
                    resultat = GenerateId("ZE", daten);
                    break;
                case BarcodeMode.AusgabeBeleg:
                    resultat = GenerateId("AB", daten);
                    break;

                default:
                    break;
            }
            return resultat;
        }

        /// <summary>
        /// Erzeuge anhand des übergebenen Modust einen Barcode und lege dafür
        /// den passende Prefix fest
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        public static string GenerateCode()
        {
            return GenerateCode(BarcodeMode.Barcode);
        }

        public static string GenerateCode(BarcodeMode mode)
        {
            // Stays null for None and for any value outside the listed cases.
            string resultat = null;

            switch (mode)
            {
                case BarcodeMode.Schluessel: // Schluessel
                    resultat = GenerateId("KY", null);
                    break;

                case BarcodeMode.SchluesselEntleihe: // Schluessel Entleihe
                    resultat = GenerateId("SE", null);
                    break;
                case BarcodeMode.ZylinderEntleihe: // Zylinder Entleihe
                    resultat = GenerateId("ZE", null);
                    break;

                case BarcodeMode.AusgabeBeleg: // Ausgabebeleg für Schlüssel
                    resultat = GenerateId("AB", null);
                    break;
                case BarcodeMode.Document: // Dokument
                    resultat = GenerateId("DO", null);
                    break;
                case BarcodeMode.Rueckgabebeleg: // Rueckgabebeleg für Schlüssel
                    resultat = GenerateId("RU", null);
                    break;

                case BarcodeMode.Zylinder: // Zylinder
                    resultat = GenerateId("ZY", null);
                    break;
                case BarcodeMode.Schliessanlage: // Schliessanlage
                    resultat = GenerateId("SL", null);
                    break;
                case BarcodeMode.Person: // Person
                    resultat = GenerateId("PN", null);
                    break;
                case BarcodeMode.Schluesselkasten: // Schluesselkasten
                    resultat = GenerateId("SK", null);
                    break;
                case BarcodeMode.Tuer: // Tuer
                    resultat = GenerateId("TU", null);
                    break;
                case BarcodeMode.Objekt: // Objekt
                    resultat = GenerateId("OB", null);
                    break;
                case BarcodeMode.Anlage: // Anlage
                    resultat = GenerateId("AN", null);
                    break;
                case BarcodeMode.Liegenschaft: // Liegenschaft
                    resultat = GenerateId("LI", null);
                    break;
                case BarcodeMode.Historie: // Historie
                    resultat = GenerateId("HS", null);
                    break;
                case BarcodeMode.SchluesselRueckgabe: // Schluesselrückgabe Beleg
                    resultat = GenerateId("RS", null);
                    break;
                case BarcodeMode.ZylinderRueckgabe: // Zylinderrückgabe Beleg
                    resultat = GenerateId("RZ", null);
                    break;
                case BarcodeMode.Bericht: // Bericht
                    resultat = GenerateId("RP", null);
                    break;
                case BarcodeMode.Schliessplan: // Schliessplan
                    resultat = GenerateId("SP", null);
                    break;
                case BarcodeMode.Lageplan: // Lageplan
                    resultat = GenerateId("LP", null);
                    break;
                case BarcodeMode.Barcode: // Barcode ohne Typ
                    resultat = GenerateId(null, null);
                    break;
            }

            return resultat;
        }

        /// <summary>
        /// Erzeuge einen SyncToken für eine identifizierte Entität
        /// </summary>
        /// <returns></returns>
        public static string GenerateSyncToken()
        {
            // Ten characters from ShortId followed by the fixed suffix "###".
            return shortid.ShortId.Generate(true, false, 10) + "###";
        }

        /// <summary>
        /// Erzeuge eine ID auf Basis von Prefix und übergebenen Daten
        /// </summary>
        /// <param name="prefix"></param>
        /// <param name="daten"></param>
        /// <returns></returns>
        private static string GenerateId(string prefix, string daten)
        {
            // This assignment is always replaced by one of the branches below.
            string resultat = daten;

            // With no data, a 10-character ShortId follows the prefix. Example: prefix "KY" gives
            // a 12-character code.
            if (string.IsNullOrEmpty(daten))
            {
                resultat = prefix + shortid.ShortId.Generate(true, false, 10);
            }
            else
            {
                // With data, the prefix is placed in front unchanged. Example: "KY" and "123" give
                // "KY123".
                resultat = prefix + daten;
            }

            return resultat;
        }
    }
}
