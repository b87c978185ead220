using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using FluentValidation.Results;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Klasse KeyLageplan
    /// </summary>
    [Serializable]
    public class KeyLageplan : KeyCompound
    {
        #region Felder 

        private const string HistorieFeldBemerkung = "HistorieFeldBemerkung";
        private const string HistorieFeldBezeichnung = "HistorieFeldBezeichnung";
        private const string HistorieFeldDateiname = "HistorieFeldDateiname";
        private const string HistorieFeldSyncId = "HistorieFeldSyncId";

        private string myBemerkung;
        private string myBezeichnung;
        private string myDateiname;
        private string mySyncId;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Eigenschaft Bemerkung
        /// </summary>
        public string Bemerkung
        {
            get
            {
                return myBemerkung;
            }

            set
            {
                myBemerkung = value;
            }
        }

        /// <summary>
        /// Eigenschaft Bezeichnung
        /// </summary>
        public string Bezeichnung
        {
            get
            {
                return myBezeichnung;
            }

            set
            {
                myBezeichnung = value;
            }
        }

        /// <summary>
        /// Eigenschaft Dateiname
        /// </summary>
        public string Dateiname
        {
            get
            {
                return myDateiname;
            }

            set
            {
                myDateiname = value;
            }
        }

        /// <summary>
        /// Eigenschaft SyncId
        /// </summary>
        public string SyncId
        {
            get
            {
                return mySyncId;
            }

            set
            {
                mySyncId = value;
            }
        }

        #endregion

        #region Methoden
        /// <summary>
        /// Stellt sicher, dass keine leeren Strings mit keinem Wert belegt sind
        /// </summary>
        /// <returns>
        /// Das überprüfte Objekt
        /// </returns>
        public KeyLageplan CheckForEmpty()
        {
            // tmp is the same instance as this, so the fields are changed in place and the
            // returned object is the caller's own.
            var tmp = this;
            tmp.Bemerkung = KonvertEmptyString(myBemerkung);
            tmp.Bezeichnung = KonvertEmptyString(myBezeichnung);
            tmp.Dateiname = KonvertEmptyString(myDateiname);
            tmp.SyncId = KonvertEmptyString(mySyncId);

            return this;
        }

        /// <summary>
        /// Führt eine Eigenschaftsüberprüfung durch und gibt das Ergbnis der Überprüfung zurück
        /// </summary>
        /// <returns>
        /// Das Ergbnis der Überprüfung
        /// </returns>
        public bool IsValid()
        {
            return Validiere().IsValid;
        }

        /// <summary>
        /// Konvertiert das Objekt in Dictionary<string, string>
        /// </summary>
        /// <returns>
        /// Dictionary
        /// </returns>
        public Dictionary<string, string> ToDictionary()
        {
            // Nulls become empty strings so every template placeholder receives a value.
            var result = new Dictionary<string, string>
                {
                    { "tmplLageplanBezeichnung", Bezeichnung ?? String.Empty },
                    { "tmplLageplanBemerkung", Bemerkung ?? String.Empty },
                    { "tmplLageplanDateiname", Dateiname ?? String.Empty }
                };
            return result;
        }
        /// <summary>
        /// Konvertiert das Objekt in ein BSON.
        /// </summary>
        /// <returns>
        /// Das Ergebnis der Konvertierung.
        /// </returns>
        public BsonDocument ToBson()
        {
            // Null fields are stored as empty strings, so a round trip never writes a BSON null
            // for these keys.
            var result = new BsonDocument();

            #region in tabelle Enthaltene Felder 

            result.Add("Bezeichnung", (Bezeichnung ?? string.Empty));
            result.Add("Bemerkung", (Bemerkung ?? string.Empty));
            result.Add("SyncId", (SyncId ?? string.Empty));

            #endregion

            #region Zuweisung der Teilobjekte 

            // The file name is stored as a flat string and not as a sub-document.
            result.Add("Dateiname", (Dateiname ?? string.Empty));

            #endregion

            return result;
        }
        /// <summary>
        /// Validiert die Eigenschaften der Klassse.
        /// </summary>
        /// <returns>
        /// Das Validierungsergebnis.
        /// </returns>
        public override ValidationResult Validiere()
        {
            var validator = new KeyLageplanValidator();
            return validator.Validate(this);
        }

        /// <summary>
        /// Vergleicht dieses ein übergebenes Objekt
        /// </summary>
        /// <param name="value">
        /// Das zu vergleichende Objekt
        /// </param>
        /// <param name="rotate">
        /// Der Wert gibt an, in welche Richtung der Vergleich erfolgt.
        /// hier: new <-> old
        /// true = this = neu, übergebenes Objekt = neu
        /// false = this = alt, übergebenes Objekt = neu
        /// </param>
        /// <returns>
        /// Das Ergbnis des Vergleichs.
        /// </returns>
        public new KeyHistorieDataCollection Vergleiche(KeyLageplan value, bool rotate)
        {
            var result = new KeyHistorieDataCollection();

            #region Vergleiche myBemerkung

            // A null value is compared as "-" so a newly created or deleted plan still yields one
            // entry per field.
            var help = PropertyHelper.ErzeugeHistorie(
                myBemerkung,
                (value == null) ? "-" : value.Bemerkung,
                HistorieFeldBemerkung,
                rotate);

            if (help != null)
            {
                result.Add(help);
            }
            #endregion
            #region Vergleiche myBezeichnung

            help = PropertyHelper.ErzeugeHistorie(
                myBezeichnung,
                (value == null) ? "-" : value.Bezeichnung,
                HistorieFeldBezeichnung,
                rotate);

            if (help != null)
            {
                result.Add(help);
            }
            #endregion
            #region Vergleiche myDateiname

            help = PropertyHelper.ErzeugeHistorie(
                myDateiname,
                (value == null) ? "-" : value.Dateiname,
                HistorieFeldDateiname,
                rotate);

            if (help != null)
            {
                result.Add(help);
            }
            #endregion
            #region Vergleiche mySyncId

            help = PropertyHelper.ErzeugeHistorie(
                mySyncId,
                (value == null) ? "-" : value.SyncId,
                HistorieFeldSyncId,
                rotate);

            if (help != null)
            {
                result.Add(help);
            }
            #endregion

            // The inherited compound fields are compared after the own fields and appended to the
            // same collection.
            var help2 = PropertyHelper.VergleicheCompound(this, value, rotate);
            result = PropertyHelper.AddToCollection(result, help2);

            // Returns null rather than an empty collection when nothing differs; callers must
            // check for null.
            if (result.Count > 0)
            {
                return result;
            }

            return null;
        }

        #endregion

        #region Konstruktor
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="KeyLageplan"/> Klasse.
        /// </summary>
        public KeyLageplan()
        {
            myBemerkung = string.Empty;
            myBezeichnung = string.Empty;
            myDateiname = string.Empty;
            mySyncId = string.Empty;
            // New plans start with this fixed tenant id, version 1 and group id until the caller
            // overwrites them.
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        }

        #endregion
    }
}
