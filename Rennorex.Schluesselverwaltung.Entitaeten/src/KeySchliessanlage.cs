/*
 * Models a locking system with number, remark, name, customer number, sync id and two addresses,
 * one for the manufacturer and one for the location. It can be normalized in place, turned into
 * template tokens or a flat BSON document, validated, and compared with another instance. The
 * comparison gathers history entries from its own string fields and from both addresses, each with
 * its own key prefix. Every string starts as empty and both addresses start as new objects, so the
 * dereferencing methods work on a freshly built instance.
 */
using System;
using System.Collections.Generic;
using FluentValidation.Results;
using MongoDB.Bson;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    [Serializable()]
    public class KeySchliessanlage : KeyCompound
    {
        /// <summary>
        /// Field keys written into the history entries built by Vergleiche.
        /// </summary>
        private const string HistorieFeldAnlagenNummer = "HistorieFeldAnlagenNummer";
        private const string HistorieFeldBemerkung = "HistorieFeldBemerkung";
        private const string HistorieFeldBezeichnung = "HistorieFeldBezeichnung";
        private const string HistorieFeldKundennummer = "HistorieFeldKundennummer";
        private const string HistorieFeldSyncId = "HistorieFeldSyncId";

        private string myAnlagenNummer;
        private string myBemerkung;
        private string myBezeichnung;
        /// <summary>
        /// Expected non-null by CheckForEmpty, ToDictionary's merge and Vergleiche, which
        /// dereference it without a check.
        /// </summary>
        private KeyAdresse myHersteller;
        private string myKundennummer;

        private KeyAdresse myStandort;
        private string mySyncId;

        /// <summary>
        /// Besides empty defaults, sets a fixed client id, version 1 and a fixed group id, which
        /// subclasses without their own assignments inherit.
        /// </summary>
        public KeySchliessanlage()
        {
            this.myHersteller = new KeyAdresse();
            this.myStandort = new KeyAdresse();
            this.myAnlagenNummer = string.Empty;
            this.myBemerkung = string.Empty;
            this.myKundennummer = string.Empty;
            this.myBezeichnung = string.Empty;
            this.mySyncId = string.Empty;

            this.MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            this.Version = 1;
            this.GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        }

        public string AnlagenNummer
        {
            get { return this.myAnlagenNummer; }

            set { this.myAnlagenNummer = value; }
        }
        public string Bemerkung
        {
            get { return this.myBemerkung; }

            set { this.myBemerkung = value; }
        }
        public string Bezeichnung
        {
            get { return this.myBezeichnung; }

            set { this.myBezeichnung = value; }
        }
        public KeyAdresse Hersteller
        {
            get { return this.myHersteller; }

            set { this.myHersteller = value; }
        }
        public string Kundennummer
        {
            get { return this.myKundennummer; }

            set { this.myKundennummer = value; }
        }
        public KeyAdresse Standort
        {
            get { return this.myStandort; }

            set { this.myStandort = value; }
        }
        public string SyncId
        {
            get { return this.mySyncId; }

            set { this.mySyncId = value; }
        }
        /// <summary>
        /// result is this same object, so every assignment changes this instance in place and the
        /// method returns it for chaining. Hersteller and Standort must not be null, because their
        /// CheckForEmpty is called directly.
        /// </summary>
        public KeySchliessanlage CheckForEmpty()
        {
            var result = this;

            result.Bemerkung = KonvertEmptyString( this.myBemerkung );
            result.Hersteller = this.Hersteller.CheckForEmpty();
            result.Standort = this.Standort.CheckForEmpty();
            result.SyncId = KonvertEmptyString( this.mySyncId );
            result.AnlagenNummer = KonvertEmptyString( this.myAnlagenNummer );
            result.Kundennummer = KonvertEmptyString( this.myKundennummer );
            result.Bezeichnung = KonvertEmptyString( this.myBezeichnung );

            return this;
        }
        public bool IsValid()
        {
            var info = this.Validiere();

            return info.IsValid;
        }
        /// <summary>
        /// Each field and each address field is read null-safely and falls back to an empty string,
        /// so every token key is always present. A null Hersteller still yields seven empty
        /// manufacturer tokens.
        /// </summary>
        public virtual Dictionary<string, string> ToDictionary()
        {
            var tokenDict = new Dictionary<string, string>
                            {
                                {
                                    "tmplSchliessanlageBemerkung",
                                    this.Bemerkung ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageBezeichnung",
                                    this.Bezeichnung ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageAnlagennummer",
                                    this.AnlagenNummer ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageKundennummer",
                                    this.Kundennummer ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageHName1",
                                    this.Hersteller?.Name1 ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageHName2",
                                    this.Hersteller?.Name2 ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageHAdresse1",
                                    this.Hersteller?.Adresse1 ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageHAdresse2",
                                    this.Hersteller?.Adresse2 ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageHLand",
                                    this.Hersteller?.Land ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageHOrt",
                                    this.Hersteller?.Ort ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageHPostleitzahl",
                                    this.Hersteller?.Postleitzahl ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageSName1",
                                    this.Standort?.Name1 ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageSName2",
                                    this.Standort?.Name2 ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageSAdresse1",
                                    this.Standort?.Adresse1 ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageSAdresse2",
                                    this.Standort?.Adresse2 ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageSLand",
                                    this.Standort?.Land ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageSOrt",
                                    this.Standort?.Ort ?? string.Empty
                                },
                                {
                                    "tmplSchliessanlageSPostleitzahl",
                                    this.Standort?.Postleitzahl ?? string.Empty
                                }
                            };
            // Unlike the entries above, this dereferences Standort directly, so a null location
            // throws here. The location's own tokens are merged in through DictionaryHelper.Add.
            return DictionaryHelper.Add( tokenDict, this.Standort.ToDictionary() );
        }

        /// <summary>
        /// Flattens both addresses into prefixed keys such as "Hersteller_Ort" and "Standort_Ort",
        /// turning nulls into empty strings. The document therefore always has the same 19 keys.
        /// </summary>
        public BsonDocument ToBson()
        {
            var result = new BsonDocument
                         {
                             {
                                 "SyncId",
                                 this.SyncId ?? string.Empty
                             },
                             {
                                 "Bemerkung",
                                 this.Bemerkung ?? string.Empty
                             },
                             {
                                 "Bezeichnung",
                                 this.Bezeichnung ?? string.Empty
                             },
                             {
                                 "Anlagennummer",
                                 this.AnlagenNummer ?? string.Empty
                             },
                             {
                                 "Kundennummer",
                                 this.Kundennummer ?? string.Empty
                             },
                             {
                                 "Hersteller_Name1",
                                 this.Hersteller?.Name1 ?? string.Empty
                             },
                             {
                                 "Hersteller_Name2",
                                 this.Hersteller?.Name2 ?? string.Empty
                             },
                             {
                                 "Hersteller_Adresse1",
                                 this.Hersteller?.Adresse1 ?? string.Empty
                             },
                             {
                                 "Hersteller_Adresse2",
                                 this.Hersteller?.Adresse2 ?? string.Empty
                             },
                             {
                                 "Hersteller_Land",
                                 this.Hersteller?.Land ?? string.Empty
                             },
                             {
                                 "Hersteller_Ort",
                                 this.Hersteller?.Ort ?? string.Empty
                             },
                             {
                                 "Hersteller_Postleitzahl",
                                 this.Hersteller?.Postleitzahl ?? string.Empty
                             },
                             {
                                 "Standort_Name1",
                                 this.Standort?.Name1 ?? string.Empty
                             },
                             {
                                 "Standort_Name2",
                                 this.Standort?.Name2 ?? string.Empty
                             },
                             {
                                 "Standort_Adresse1",
                                 this.Standort?.Adresse1 ?? string.Empty
                             },
                             {
                                 "Standort_Adresse2",
                                 this.Standort?.Adresse2 ?? string.Empty
                             },
                             {
                                 "Standort_Land",
                                 this.Standort?.Land ?? string.Empty
                             },
                             {
                                 "Standort_Ort",
                                 this.Standort?.Ort ?? string.Empty
                             },
                             {
                                 "Standort_Postleitzahl",
                                 this.Standort?.Postleitzahl ?? string.Empty
                             }
                         };

            return result;
        }
        /// <summary>
        /// Runs the whole KeySchliessanlageValidator with no rule-set filter.
        /// </summary>
        public override ValidationResult Validiere()
        {
            var result = new KeySchliessanlageValidator();
            return result.Validate(this);
        }
        /// <summary>
        /// value may be null; each string field is then compared with "-", so a stored remark "Tor"
        /// is passed as ("Tor", "-"). rotate is handed through unchanged to every comparison,
        /// including those of both addresses.
        /// </summary>
        public KeyHistorieDataCollection Vergleiche(
            KeySchliessanlage value,
            bool rotate )
        {
            var result = new KeyHistorieDataCollection();

            // The helper returns null when it builds no entry for a field, which is why each
            // result is checked before it is added.
            var histo = PropertyHelper.ErzeugeHistorie(
                                                       this.myBemerkung,
                                                       value == null ? "-" : value.Bemerkung,
                                                       HistorieFeldBemerkung,
                                                       rotate);

            if (histo != null)
            {
                result.Add(histo);
            }
            histo = PropertyHelper.ErzeugeHistorie(
                                                   this.mySyncId,
                                                   value == null ? "-" : value.SyncId,
                                                   HistorieFeldSyncId,
                                                   rotate);

            if (histo != null)
            {
                result.Add(histo);
            }
            histo = PropertyHelper.ErzeugeHistorie(
                                                   this.myAnlagenNummer,
                                                   value == null ? "-" : value.AnlagenNummer,
                                                   HistorieFeldAnlagenNummer,
                                                   rotate);

            if (histo != null)
            {
                result.Add(histo);
            }
            histo = PropertyHelper.ErzeugeHistorie(
                                                   this.myKundennummer,
                                                   value == null ? "-" : value.Kundennummer,
                                                   HistorieFeldKundennummer,
                                                   rotate);

            if (histo != null)
            {
                result.Add(histo);
            }
            histo = PropertyHelper.ErzeugeHistorie(
                                                   this.myBezeichnung,
                                                   value == null ? "-" : value.Bezeichnung,
                                                   HistorieFeldBezeichnung,
                                                   rotate);

            if (histo != null)
            {
                result.Add(histo);
            }


            // value?.Hersteller passes null when value is null; myHersteller itself must be
            // non-null. The prefix keeps manufacturer entries apart from location entries that
            // share field names.
            var inner = this.myHersteller.Vergleiche(
                                                     value?.Hersteller,
                                                     rotate,
                                                     "Hersteller_");
            // The merged collection is reassigned, so result must take the helper's return value
            // and not be assumed to be changed in place.
            result = PropertyHelper.AddToCollection(
                                                    result,
                                                    inner);

            inner = this.myStandort.Vergleiche(
                                               value?.Standort,
                                               rotate,
                                               "Standort_");
            result = PropertyHelper.AddToCollection(
                                                    result,
                                                    inner);

            // Returns null when neither the own fields nor the addresses produced an entry.
            return result.Count > 0 ? result : null;
        }
    }
}
