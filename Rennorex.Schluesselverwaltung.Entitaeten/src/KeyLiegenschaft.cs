/*
 * Holds master data for a property: name, short name, remark and sync id, plus an embedded
 * KeyAdresse. ToDictionary supplies template placeholders and merges in the address entries.
 * ToBson writes a flat document in which the address fields carry an "Adresse_" prefix. Vergleiche
 * collects history entries for this class's own fields, for the address and for the shared
 * compound fields. CheckForEmpty, ToDictionary, ToBson and Vergleiche all dereference the address,
 * which the constructor creates.
 */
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
    /// Klasse KeyLiegenschaft
    /// </summary>
    [Serializable]
    public class KeyLiegenschaft : KeyCompound
    {
        #region Felder 

        /// <summary>
        /// Labels that identify each compared field in the history entries built by Vergleiche.
        /// </summary>
        private const string HistorieFeldBemerkung = "HistorieFeldBemerkung";
        private const string HistorieFeldBezeichnung = "HistorieFeldBezeichnung";
        private const string HistorieFeldKurzbezeichnung = "HistorieFeldKurzbezeichnung";
        private const string HistorieFeldSyncId = "HistorieFeldSyncId";

        private string myBemerkung;
        private string myBezeichnung;
        /// <summary>
        /// Created in the constructor. If Adresse is later set to null, CheckForEmpty,
        /// ToDictionary, ToBson and Vergleiche throw.
        /// </summary>
        private KeyAdresse myKeyAdresse;
        private string myKurzbezeichnung;
        /// <summary>
        /// Not initialised by the constructor, so it starts as null. ToBson writes it as an empty
        /// string.
        /// </summary>
        private string mySyncId;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Eigenschaft KeyAdresse
        /// </summary>
        public KeyAdresse Adresse
        {
            get
            {
                return myKeyAdresse;
            }

            set
            {
                myKeyAdresse = value;
            }
        }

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
        /// Eigenschaft Kurzbezeichnung
        /// </summary>
        public string Kurzbezeichnung
        {
            get
            {
                return myKurzbezeichnung;
            }

            set
            {
                myKurzbezeichnung = value;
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
        public KeyLiegenschaft CheckForEmpty()
        {
            // tmp aliases this, so every assignment changes this object and the same instance is
            // returned.
            var tmp = this;
            // The address is normalised by its own CheckForEmpty, and the result is assigned back
            // to Adresse.
            tmp.Adresse = Adresse.CheckForEmpty();
            tmp.Bemerkung = KonvertEmptyString(myBemerkung);
            tmp.Bezeichnung = KonvertEmptyString(myBezeichnung);
            tmp.Kurzbezeichnung = KonvertEmptyString(myKurzbezeichnung);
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
            // Runs the complete validator and returns only the overall flag.
            return Validiere().IsValid;
        }

        /// <summary>
        /// Konvertiert das Objekt in Dictionary<string, string>
        /// </summary>
        /// <returns>
        /// Dictionary
        /// </returns>
        public virtual Dictionary<string, string> ToDictionary()
        {
            // Nulls become empty strings so that the template placeholders are always filled. The
            // method is virtual, so derived types can add entries.
            var result = new Dictionary<string, string>
                        {
                            { "tmplLiegenschaftBemerkung", Bemerkung ?? string.Empty },
                            { "tmplLiegenschaftBezeichnung", Bezeichnung ?? string.Empty },
                            { "tmplLiegenschaftKurzbezeichnung", Kurzbezeichnung ?? string.Empty }
                        };
            // Address entries are merged in through DictionaryHelper.Add, and the returned
            // dictionary replaces result.
            result = DictionaryHelper.Add(result, Adresse.ToDictionary());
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
            // Produces a flat document. Every null is written as "", so each key is always present
            // with a string value.
            var result = new BsonDocument();

            #region in tabelle Enthaltene Felder 

            result.Add("Bezeichnung", (Bezeichnung ?? string.Empty));
            result.Add("Kurzbezeichnung", (Kurzbezeichnung ?? string.Empty));
            result.Add("Bemerkung", (Bemerkung ?? string.Empty));
            result.Add("SyncId", (SyncId ?? string.Empty));

            #endregion

            #region Zuweisung der Teilobjekte 

            // Address properties are flattened with the "Adresse_" prefix. For example, Name1
            // becomes "Adresse_Name1", the key that KeyHistorieReportEntry reads for persons.
            result.Add("Adresse_Name1", (Adresse.Name1 ?? string.Empty));
            result.Add("Adresse_Name2", (Adresse.Name2 ?? string.Empty));
            result.Add("Adresse_Adresse1", (Adresse.Adresse1 ?? string.Empty));
            result.Add("Adresse_Adresse2", (Adresse.Adresse2 ?? string.Empty));
            result.Add("Adresse_Land", (Adresse.Land ?? string.Empty));
            result.Add("Adresse_Ort", (Adresse.Ort ?? string.Empty));
            result.Add("Adresse_Postleitzahl", (Adresse.Postleitzahl ?? string.Empty));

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
            // A fresh KeyLiegenschaftValidator validates this instance on each call.
            var validator = new KeyLiegenschaftValidator();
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
        public new KeyHistorieDataCollection Vergleiche(KeyLiegenschaft value, bool rotate)
        {
            // Each own field is compared against the matching field of value, or against "-" when
            // value is null. The rotate flag is passed through unchanged to set which side counts
            // as new.
            var result = new KeyHistorieDataCollection();

            #region Vergleiche myBemerkung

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
            #region Vergleiche myKurzbezeichnung

            help = PropertyHelper.ErzeugeHistorie(
                myKurzbezeichnung,
                (value == null) ? "-" : value.Kurzbezeichnung,
                HistorieFeldKurzbezeichnung,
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
            // The address comparison receives null when value is null and uses an empty string as
            // the third argument. myKeyAdresse itself must not be null.
            var help1 = myKeyAdresse.Vergleiche(value?.Adresse, rotate, "");
            result = PropertyHelper.AddToCollection(result, help1);

            // The fields shared through KeyCompound are compared by PropertyHelper and merged into
            // the same collection.
            var help2 = PropertyHelper.VergleicheCompound(this, value, rotate);
            result = PropertyHelper.AddToCollection(result, help2);

            // Returns null when no field produced an entry, never an empty collection.
            if (result.Count > 0)
            {
                return result;
            }

            return null;
        }

        #endregion

        #region Konstruktor
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="KeyLiegenschaft"/> Klasse.
        /// </summary>
        public KeyLiegenschaft()
        {
            // The address is created first so that every method relying on it works on a new
            // instance. MandantId, GroupId and Version 1 are fixed defaults, and mySyncId stays
            // null.
            myKeyAdresse = new KeyAdresse();
            myBemerkung = string.Empty;
            myBezeichnung = string.Empty;
            myKurzbezeichnung = string.Empty;
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        }

        #endregion
    }
}
