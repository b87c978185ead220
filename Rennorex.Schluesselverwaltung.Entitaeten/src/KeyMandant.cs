using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Klasse enthält Stammdaten für Mandanten
    /// </summary>
    public class KeyMandant : KeyCompound
    {
        #region Felder 

        /// <summary>
        /// Converts between the Metadata document and the attribute list; it is created in both
        /// constructors and must exist before Metaliste is used.
        /// </summary>
        private BsonDocumentHelper helper;

        private const string HistorieFeldBezeichnung = "HistorieFeldBezeichnung";

        private const string HistorieFeldSyncId = "HistorieFeldSyncId";

        private const string HistorieFeldAdName = "HistorieFeldAdName";

        private const string HistorieFeldActive = "HistorieFeldAktiv";

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Ermittelt den Mandantenname
        /// </summary>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Ermittelt den Active-Directory Name
        /// </summary>
        public string AdName { get; set; }

        /// <summary>
        /// Ermittelt die Eigenschaften eines Mandanten als Document
        /// </summary>
        [BsonIgnore]
        public ObservableCollection<KeyAttribute> Metaliste
        {
            // Every get builds a new list from Metadata, so changes to the returned collection
            // only persist when it is assigned back.
            get => helper.ToList(Metadata);

            set => Metadata = helper.ToBson(value);
        }

        /// <summary>
        /// Mandanten für die das Metadata von der Anzeige ausgenommen werden soll. In der Anzeige
        /// werden alle angezeigt, die nicht vorhanden sind
        /// </summary>
        public BsonDocument ReadMandants { get; set; }

        /// <summary>
        /// Mandanten für die das Metadata von der Anzeige ausgenommen werden soll. In der Anzeige
        /// werden keine angezeigt, die nicht vorhanden sind
        /// </summary>
        public BsonDocument WriteMandants { get; set; }

        /// <summary>
        /// Ermittelt die Eigenschaften eines Mandanten als Document
        /// </summary>
        public BsonDocument Metadata { get; set; }

        /// <summary>
        /// Schlüssel wird von der Anzeige im Editor ausgemommen
        /// </summary>
        [BsonIgnore]
        public bool? BlnShowMetdata { get; set; }

        /// <summary>
        /// Flag, um zu erkennen, ob der Mandant ausgewählt ist
        /// </summary>
        [BsonIgnore]
        public bool IsSelected { get; set; }
   
        /// <summary>
        /// Flag, um momentanen Status des Mandantens zu erkennen
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Eigenschaft SyncId ermittelt die Synchronisierungs Id
        /// </summary>
        public string SyncId { get; set; }

        #endregion

        #region Methoden

        /// <summary>
        /// Vergleicht dieses Objekt mit dem übergebenem Wert, und gibt das Ergebnis zurück.
        /// </summary>
        /// <param name="obj">
        /// Das zu vergleichende Objekt
        /// </param>
        /// <returns>
        /// Einen int-Wert
        /// </returns>
        public virtual int CompareTo(object obj)
        {
            var lhs = this;
            // The cast throws for objects that are not a KeyMandant; the order is by Bezeichnung
            // with the current culture.
            var rhs = (KeyMandant)obj;

            return string.Compare(lhs.Bezeichnung, rhs.Bezeichnung);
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
        public new KeyHistorieDataCollection Vergleiche(KeyMandant value, bool rotate)
        {
            var result = new KeyHistorieDataCollection();

            #region Vergleiche

            var help = PropertyHelper.ErzeugeHistorie(
                Bezeichnung,
                (value == null) ? "-" : value.Bezeichnung,
                HistorieFeldBezeichnung,
                rotate);

            if (help != null)
            {
                result.Add(help);
            }

            help = PropertyHelper.ErzeugeHistorie(
                AdName,
                (value == null) ? "-" : value.AdName,
                HistorieFeldAdName,
                rotate);

            if (help != null)
            {
                result.Add(help);
            }

            help = PropertyHelper.ErzeugeHistorie(
                IsActive,
                (value != null) && value.IsActive,
                HistorieFeldActive,
                rotate);

            if (help != null)
            {
                result.Add(help);
            }

            help = PropertyHelper.ErzeugeHistorie(
                SyncId,
                (value == null) ? "-" : value.SyncId,
                HistorieFeldSyncId,
                rotate);

            if (help != null)
            {
                result.Add(help);
            }

            #endregion

            // The inherited compound fields are compared last and appended.
            var help2 = PropertyHelper.VergleicheCompound(this, value, rotate);
            result = PropertyHelper.AddToCollection(result, help2);

            if (result.Count > 0)
            {
                return result;
            }

            // Returns null rather than an empty collection when nothing differs.
            return null;
        }
        #endregion

        #region Konstruktor

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="KeyMandant"/> Klasse.
        /// </summary>
        public KeyMandant()
        {
            helper = new BsonDocumentHelper();
            Version = 1;
            // All three documents start empty and non-null so the helper and serialization never
            // see null.
            Metadata = new BsonDocument();
            ReadMandants = new BsonDocument();
            WriteMandants = new BsonDocument();
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="KeyMandant"/> Klasse.
        /// </summary>
        /// <param name="name">
        /// Der Name des Mandanten
        /// </param>
        /// <param name="id">
        /// Die Id des Mandanten
        /// </param>
        public KeyMandant(string name, string id)
        {
            helper = new BsonDocumentHelper();
            Version = 1;
            Metadata = new BsonDocument();
            ReadMandants = new BsonDocument();
            WriteMandants = new BsonDocument();
            Bezeichnung = name;
            // Unlike the parameterless constructor, this one sets name and id directly; IsActive
            // stays false.
            Id = id;
        }

        #endregion
    }
}
