/*
 * Represents the return of a lent item: quantity, returner, affected article, lending date and
 * type, remark and return date. CheckForEmpty normalizes the string fields in place. ToDictionary
 * supplies template tokens, and Validiere runs FluentValidation. Vergleiche compares this instance
 * with another field by field and collects one history entry per difference the helper reports. It
 * returns null instead of an empty collection when nothing differs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using FluentValidation.Results;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    [Serializable()]
    public class KeyRueckgabe : KeyCompound
    {
        /// <summary>
        /// Field keys placed in the history entries built by Vergleiche.
        /// </summary>
        private const string HistorieFeldAnzahl = "HistorieFeldAnzahl";
        private const string HistorieFeldRueckgabeVon = "HistorieFeldRueckgabeVon";
        private const string HistorieFeldBetroffenerArtikel = "HistorieFeldBetroffenerArtikel";
        private const string HistorieFeldAusleihdatum = "HistorieFeldAusleihdatum";
        private const string HistorieFeldAusleihtyp = "HistorieFeldAusleihtyp";
        private const string HistorieFeldBemerkung = "HistorieFeldBemerkung";
        private const string HistorieFeldDauerleihe = "HistorieFeldDauerleihe";
        private const string HistorieFeldrueckgabedatum = "HistorieFeldrueckgabedatum";

        private int myAnzahl;
        private int myAusleihTyp;
        private string myBemerkung;
        private System.DateTime myAusleihdatum;
        private string myBetroffenerArtikel;
        private string myRueckgabeVon;
        private System.DateTime myRueckgabedatum;

        /// <summary>
        /// Also sets a fixed client id, version 1 and a fixed group id. The constructor that takes
        /// a lending type does not, so those keep the base class values.
        /// </summary>
        public KeyRueckgabe()
        {
            this.myAusleihdatum = System.DateTime.MinValue;
            this.myRueckgabedatum = DateTime.MinValue;
            this.myRueckgabeVon = string.Empty;
            this.myBetroffenerArtikel = string.Empty;
            this.myBemerkung = string.Empty;
            this.MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            this.Version = 1;
            this.GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        }
        public KeyRueckgabe(AusleihTyp typ)
        {
            this.myAusleihdatum = System.DateTime.MinValue;
            this.myRueckgabedatum = DateTime.MinValue;
            // The enum is stored as its int value, which is also what the AusleihTyp property
            // exposes.
            this.myAusleihTyp = (int)typ;
            this.myRueckgabeVon = string.Empty;
            this.myBetroffenerArtikel = string.Empty;
            this.myBemerkung = string.Empty;
        }
        public int    Anzahl
        {
            get { return this.myAnzahl; }

            set { this.myAnzahl = value; }
        }
        public string RueckgabeVon
        {
            get { return this.myRueckgabeVon; }

            set { this.myRueckgabeVon = value; }
        }
        public string BetroffenerArtikel
        {
            get { return this.myBetroffenerArtikel; }

            set { this.myBetroffenerArtikel = value; }
        }
        public System.DateTime AusleihDatum
        {
            get { return this.myAusleihdatum; }

            set { this.myAusleihdatum = value; }
        }
        public int AusleihTyp
        {
            get { return this.myAusleihTyp; }

            set { this.myAusleihTyp = value; }
        }
        public string Bemerkung
        {
            get { return this.myBemerkung; }

            set { this.myBemerkung = value; }
        }
        public System.DateTime RueckgabeDatum
        {
            get { return this.myRueckgabedatum; }

            set { this.myRueckgabedatum = value; }
        }
        /// <summary>
        /// Runs KonvertEmptyString over the three string fields of this instance and returns the
        /// same object, so calls can be chained.
        /// </summary>
        public KeyRueckgabe CheckForEmpty()
        {
            this.myRueckgabeVon = KonvertEmptyString( this.myRueckgabeVon );
            this.myBetroffenerArtikel = KonvertEmptyString( this.myBetroffenerArtikel );
            this.myBemerkung = KonvertEmptyString( this.myBemerkung );

            return this;
        }
        public bool IsValid()
        {
            var info = this.Validiere();

            return info.IsValid;
        }

        /// <summary>
        /// Exposes only three tokens. The count uses the current culture, the date the short date
        /// pattern, and a null Bemerkung becomes a null value.
        /// </summary>
        public virtual Dictionary<string, string> ToDictionary()
        {
            var tokenDict = new Dictionary<string, string>
                            {
                                {
                                    "tmplRueckgabeAnzahl",
                                    this.Anzahl.ToString( CultureInfo.CurrentCulture )
                                },
                                {
                                    "tmplRueckgabeAusleihDatum",
                                    this.AusleihDatum.ToShortDateString()
                                },
                                {
                                    "tmplRueckgabeBemerkung",
                                    this.Bemerkung
                                }
                            };
            return tokenDict;
        }
        /// <summary>
        /// Runs every rule of KeyRueckgabeValidator, with no rule-set filter.
        /// </summary>
        public override ValidationResult Validiere()
        {
            var result = new KeyRueckgabeValidator();
            return result.Validate(this);
        }
        /// <summary>
        /// value must not be null, because its properties are read directly. Entries are added in a
        /// fixed order: count, returner, article, lending date, type, remark, return date. A field
        /// only adds an entry when ErzeugeHistorie returns one.
        /// </summary>
        public KeyHistorieDataCollection Vergleiche(KeyRueckgabe value)
        {
            var result = new KeyHistorieDataCollection();

            var histo = PropertyHelper.ErzeugeHistorie(
                                                       this.myAnzahl,
                                                       value.Anzahl,
                                                       HistorieFeldAnzahl);
            if (histo != null)
            {
                result.Add(histo);
            }

            histo = PropertyHelper.ErzeugeHistorie(
                                                   this.myRueckgabeVon,
                                                   value.RueckgabeVon,
                                                   HistorieFeldRueckgabeVon);
            if (histo != null)
            {
                result.Add(histo);
            }
            histo = PropertyHelper.ErzeugeHistorie(
                                                   this.myBetroffenerArtikel,
                                                   value.BetroffenerArtikel,
                                                   HistorieFeldBetroffenerArtikel);
            if (histo != null)
            {
                result.Add(histo);
            }
            histo = PropertyHelper.ErzeugeHistorie(
                                                   this.myAusleihdatum,
                                                   value.AusleihDatum,
                                                   HistorieFeldAusleihdatum);
            if (histo != null)
            {
                result.Add(histo);
            }

            histo = PropertyHelper.ErzeugeHistorie(
                                                   this.myAusleihTyp,
                                                   value.AusleihTyp,
                                                   HistorieFeldAusleihtyp);
            if (histo != null)
            {
                result.Add(histo);
            }
            histo = PropertyHelper.ErzeugeHistorie(
                                                   this.myBemerkung,
                                                   value.Bemerkung,
                                                   HistorieFeldBemerkung);
            if (histo != null)
            {
                result.Add(histo);
            }
            histo = PropertyHelper.ErzeugeHistorie(
                                                   this.myRueckgabedatum,
                                                   value.RueckgabeDatum,
                                                   HistorieFeldrueckgabedatum);
            if (histo != null)
            {
                result.Add(histo);
            }


            // Callers get null, not an empty collection, when no field produced an entry, so they
            // must check for null.
            return result.Count > 0 ? result : null;
        }
    }
}
