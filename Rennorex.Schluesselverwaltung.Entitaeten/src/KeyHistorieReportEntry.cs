/*
 * Turns one history record into display strings for a report. The constructor computes the
 * changed-field count and the name of the affected entity once. Date, Time, Entity, Taetigkeit and
 * User instead read the wrapped record on every access, converting the timestamp to local time and
 * turning the enum values into texts through PropertyHelper.GetDescription. ToDictionary then
 * collects every value under a template placeholder key. Missing values come out as "-" or "---"
 * instead of null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Wird für die Anzeige im Report benötigt.
    /// </summary>
    public class KeyHistorieReportEntry
    {
        #region Felder 

        /// <summary>
        /// Wrapped record. Every property except EntityName and AnzahlFelder reads it anew on each
        /// access.
        /// </summary>
        private readonly KeyHistorieReadable myHistorie;
        /// <summary>
        /// Fixed at construction as the element count of historie.After, or 0 when After is null.
        /// </summary>
        private readonly int myAnzahlfelder;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Das Datum aus der Historie
        /// </summary>
        public string Date
        {
            get
            {
                var date = myHistorie.DateCreated;
                // DateTime.ToLocalTime treats a Utc or Unspecified value as UTC and leaves a Local
                // value unchanged. ToShortDateString then formats it in the current culture.
                date = date.ToLocalTime();
                return date.ToShortDateString();
            }
        }

        /// <summary>
        /// Der Typ des Eintrages aus der Journal
        /// </summary>
        public string Entity => PropertyHelper.GetDescription(myHistorie.Entity);

        /// <summary>
        /// Name der betreffenden Entitte
        /// </summary>
        public string EntityName { get; private set; }

        /// <summary>
        /// Anzahl Felder die geändert wurden
        /// </summary>
        public string AnzahlFelder => myAnzahlfelder.ToString();

        /// <summary>
        /// Die durchgeführte Änderung
        /// </summary>
        public string Taetigkeit => PropertyHelper.GetDescription(myHistorie.Typ);

        /// <summary>
        /// Zeit der Änderung
        /// </summary>
        public string Time
        {
            get
            {
                var date = myHistorie.DateCreated;
                // Time uses the same local conversion as Date, so both describe the same instant.
                // ToLongTimeString includes seconds in the current culture's pattern.
                date = date.ToLocalTime();

                return date.ToLongTimeString();
            }
        }

        /// <summary>
        /// Der änderdnde Benutzer
        /// </summary>
        public string User
        {
            get
            {
                // Only null is replaced by "---". An empty user name is returned as it is.
                if (myHistorie.Username != null)
                {
                    return myHistorie.Username;
                }
                return "---";
            }
        }
        #endregion

        #region Methoden
        /// <summary>
        /// Returns the named element's value as text through BsonValue.ToString. If the lookup
        /// throws for any reason, such as a null document, the exception is swallowed and "-" is
        /// returned, so the constructor never fails on an incomplete snapshot.
        /// </summary>
        private string ElementHelper(string title, BsonDocument doc)
        {
            string result = "-";
            var help = new BsonElement();
            try
            {
                help = doc.GetElement(title);
                result = help.Value.ToString();
            }
            catch (Exception)
            { }
            return result;
        }

        /// <summary>
        /// Konvertiert das Objekt in Dictionary<string, string>
        /// </summary>
        /// <returns>
        /// Dictionary
        /// </returns>
        public Dictionary<string, string> ToDictionary()
        {
            // Values are read through the getters at call time, so Date and Time are converted to
            // local time each time this is called.
            var result = new Dictionary<string, string>
                {
                    { "tmplHistorieDatum", Date },
                    { "tmplHistorieZeit", Time },
                    { "tmplHistorieEntitaet", EntityName },
                    { "tmplHistorieEntityTyp", Entity },
                    { "tmplHistorieTaetigkeit", Taetigkeit },
                    { "tmplHistorieAnzahl", AnzahlFelder },
                    { "tmplHistorieUser", User }
                };
            return result;
        }

        #endregion

        #region Konstruktor
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="KeyHistorieReportEntry"/> Klasse.
        /// </summary>
        /// <param name="historie">
        /// Das KeyHistorieReadable Objekt
        /// </param>
        public KeyHistorieReportEntry(KeyHistorieReadable historie)
        {
            myHistorie = historie;
            // Counts elements of After, not SetAfter. A record with After holding 3 elements shows
            // "3", and a null After shows "0".
            myAnzahlfelder = (historie.After == null) ? 0 : historie.After.ElementCount;
            // The preset "-" remains for any entity type not listed below.
            EntityName = "-";
            // Picks the display-name field per entity type. Most types read "Bezeichnung" from
            // SetAfter. KeyPerson reads "Adresse_Name1", KeyUser reads "UserName" and KeyGroup
            // reads "GroupName". For example, a KeyUser record whose SetAfter has UserName "mb"
            // yields "mb", and one without that element yields "-".
            switch (historie.Entity)
            {
                case KeyEntityTyp.KeyLiegenschaft:
                    EntityName = ElementHelper("Bezeichnung", historie.SetAfter);
                    break;

                case KeyEntityTyp.KeyObjekt:
                    EntityName = ElementHelper("Bezeichnung", historie.SetAfter);
                    break;

                case KeyEntityTyp.KeyTuer:
                    EntityName = ElementHelper("Bezeichnung", historie.SetAfter);
                    break;

                case KeyEntityTyp.KeyZylinder:
                    EntityName = ElementHelper("Bezeichnung", historie.SetAfter);
                    break;

                case KeyEntityTyp.KeySchluesselkasten:
                    EntityName = ElementHelper("Bezeichnung", historie.SetAfter);
                    break;

                case KeyEntityTyp.KeySchliessanlage:
                    EntityName = ElementHelper("Bezeichnung", historie.SetAfter);
                    break;

                case KeyEntityTyp.KeySchluessel:
                    EntityName = ElementHelper("Bezeichnung", historie.SetAfter);
                    break;

                case KeyEntityTyp.KeySchluesselgruppe:
                    EntityName = ElementHelper("Bezeichnung", historie.SetAfter);
                    break;

                case KeyEntityTyp.KeyAnlage:
                    EntityName = ElementHelper("Bezeichnung", historie.SetAfter);
                    break;

                case KeyEntityTyp.KeyLageplan:
                    EntityName = ElementHelper("Bezeichnung", historie.SetAfter);
                    break;

                case KeyEntityTyp.KeyPerson:
                    // Persons store their name in the flattened "Adresse_" key form, the same
                    // naming that KeyLiegenschaft.ToBson writes for its address.
                    EntityName = ElementHelper("Adresse_Name1", historie.SetAfter);
                    break;

                case KeyEntityTyp.KeyUser:
                    EntityName = ElementHelper("UserName", historie.SetAfter);
                    break;

                case KeyEntityTyp.KeyGroup:
                    EntityName = ElementHelper("GroupName", historie.SetAfter);
                    break;

                case KeyEntityTyp.KeyMandant:
                    // Only KeyMandant reads the name from After instead of SetAfter.
                    EntityName = ElementHelper("Bezeichnung", historie.After);
                    break;

                default:
                    EntityName = "-";
                    break;
            }
        }

        #endregion
    }
}
