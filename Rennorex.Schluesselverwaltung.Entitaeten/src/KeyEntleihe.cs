/*
 * Models one loan of locking hardware: count, borrower, article, loan and return dates, loan type,
 * remark and a permanent-loan flag. Both constructors preset dates to DateTime.MinValue, texts to
 * empty strings, and fixed tenant, group and version values. CheckForEmpty passes the texts
 * through KonvertEmptyString, IsValid delegates to Validiere and its KeyEntleiheValidator,
 * ToDictionary fills template placeholders, and Vergleiche builds history entries field by field
 * against another instance.
 */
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
    /// Klasse zur Repräsentation einer Entleihe eines Schliessobjekts
    /// </summary>
    [Serializable()]
    public class KeyEntleihe:KeyCompound
    {
        /// <summary>
        /// Field keys handed to PropertyHelper.ErzeugeHistorie so each history entry names the
        /// property that changed; there is one key for each of the eight compared fields.
        /// </summary>
        private const string HistorieFeldAnzahl = "HistorieFeldAnzahl";
        private const string HistorieFeldAusgeliehenAn = "HistorieFeldAusgeliehenAn";
        private const string HistorieFeldAusgeliehenerArtikel = "HistorieFeldAusgeliehenerArtikel";
        private const string HistorieFeldAusleihdatum = "HistorieFeldAusleihdatum";
        private const string HistorieFeldAusleihtyp = "HistorieFeldAusleihtyp";
        private const string HistorieFeldBemerkung = "HistorieFeldBemerkung";
        private const string HistorieFeldDauerleihe = "HistorieFeldDauerleihe";
        private const string HistorieFeldrueckgabedatum = "HistorieFeldrueckgabedatum";

        private int myAnzahl;
        private string myAusgeliehenAn;
        private string myAusgeliehenerArtikel;
        private DateTime myAusleihdatum;
        private int myAusleihTyp;
        private string myBemerkung;
        private bool myDauerleihe;
        private DateTime myRueckgabedatum;

        /// <summary>
        /// Anzahl der ausgeliehenen Schlüssel
        /// </summary>
        public int Anzahl
        {
            get { return myAnzahl; }
            set { myAnzahl = value; }
        }


        /// <summary>
        /// Beschreibung wer die geliehenen Schlüssel erhalten hat.
        /// </summary>
        public string AusgeliehenAn
        {
            get { return myAusgeliehenAn; }
            set { myAusgeliehenAn = value; }
        }

        /// <summary>
        /// Liefert den ausgeliehenen Artikel.
        /// </summary>
        public string AusgeliehenerArtikel
        {
            get { return myAusgeliehenerArtikel; }
            set { myAusgeliehenerArtikel = value; }
        }

        /// <summary>
        /// Liefert Ausleihdatum der Schlüssel.
        /// </summary>
        public DateTime AusleihDatum
        {
            get { return myAusleihdatum; }
            set { myAusleihdatum = value; }
        }


        /// <summary>
        /// Liefert den Ausleihtyp der Schlüssel.
        /// </summary>
        public int AusleihTyp
        {
            get { return myAusleihTyp; }
            set { myAusleihTyp = value; }
        }


        /// <summary>
        /// Liefert die Bemerkungen
        /// </summary>
        public string Bemerkung
        {
            get { return myBemerkung; }
            set { myBemerkung = value; }
        }


        /// <summary>
        /// Liefert die Dauerleihe
        /// </summary>
        public bool Dauerleihe
        {
            get { return myDauerleihe; }
            set { myDauerleihe = value; }
        }


        /// <summary>
        /// Liefert die Rückgabedatum
        /// </summary>
        public DateTime RueckgabeDatum
        {
            get { return myRueckgabedatum; }
            set { myRueckgabedatum = value; }
        }


        /// <summary>
        /// Standardkonstruktor.
        /// Belegt alle Attribute mit Standardwerten.
        /// </summary>
        public KeyEntleihe()
        {
            // MinValue marks a date as not yet set; ToDictionary still prints the loan date, and
            // it prints the return date unless Dauerleihe is true.
            myAusleihdatum = DateTime.MinValue;
            myRueckgabedatum = DateTime.MinValue;
            // Texts start as empty strings rather than null.
            myAusgeliehenAn = String.Empty;
            myAusgeliehenerArtikel = String.Empty;
            myBemerkung = String.Empty;
            // Each new loan starts with these fixed tenant and group ids and Version 1, written
            // through the KeyCompound base properties.
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        }


        /// <summary>
        /// Konstruktor belegt mit Typ.
        /// Belegt alle Attribute mit Standardwerten.
        /// </summary>
        public KeyEntleihe(AusleihTyp typ)
        {

            myAusleihdatum = DateTime.MinValue;
            myRueckgabedatum = DateTime.MinValue;
            // The enum is stored as its int value, so AusleihTyp reads back the number; apart from
            // this line the constructor matches the parameterless one.
            myAusleihTyp = (int)typ;
            myAusgeliehenAn = String.Empty;
            myAusgeliehenerArtikel = String.Empty;
            myBemerkung = String.Empty;
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        }

        /// <summary>
        /// Ersetzt leere Texte der Entleihe.
        /// </summary>
        public KeyEntleihe CheckForEmpty()
        {
            {var x = this; x.myAusgeliehenAn = KonvertEmptyString(myAusgeliehenAn);}
            {var x = this; x.myAusgeliehenerArtikel = this.KonvertEmptyString(myAusgeliehenerArtikel);}
            {var x = this; x.myBemerkung = this.KonvertEmptyString(myBemerkung);}
            // Returns the same instance, so the call can be chained, e.g. new
            // KeyEntleihe().CheckForEmpty(); only the three text fields are converted, while
            // dates, count, type and flag stay unchanged.
            return this;
        }

        /// <summary>
        /// Prüft ob die aktuelle KeyEntleihe Instanz gut genug gefüllt ist.
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            // Runs the full validator on each call with nothing cached, so changes made between
            // calls are seen.
            return Validiere().IsValid;
        }

        /// <summary>
        /// Fabrikmetode, die eine Dictionarri initialisiert.
        /// </summary>
        /// <returns></returns>
        public virtual Dictionary<string, string> ToDictionary()
        {
            // Keys are template placeholders. For a permanent loan the return date shows " - ",
            // otherwise its culture-dependent short date; an unset MinValue date therefore prints
            // as 01.01.0001 under a German culture.
            System.Collections.Generic.Dictionary<string, string> dict = new System.Collections.Generic.Dictionary<string, string>
            {
                { "tmplSchluesselEntleiheAnzahl", Anzahl.ToString(System.Globalization.CultureInfo.CurrentCulture)},
                { "tmplSchluesselEntleiheAusleihDatum", AusleihDatum.ToShortDateString()},
                { "tmplSchluesselEntleiheBemerkung", Bemerkung},
                { "tmplSchluesselEntleiheDauerleihe", Dauerleihe?"Ja":"Nein"},
                { "tmplSchluesselEntleiheRueckgabeDatum", Dauerleihe?" - ":RueckgabeDatum.ToShortDateString()}
            };
            return dict;
        }

        /// <summary>
        /// Validiert die aktuelle Entität
        /// </summary>
        /// <returns></returns>
        public override ValidationResult Validiere()
        {
            // A new validator is built on each call; the rules themselves live in
            // KeyEntleiheValidator.
            KeyEntleiheValidator val = new KeyEntleiheValidator();
            return val.Validate(this);
        }

        /// <summary>
        /// Vergleiche diese Instanz mit dem Inhalt der übergebenen Instanz.
        /// Erzeuge daraus eine Sammlung von Änderungsdaten.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public KeyHistorieDataCollection  Vergleiche(KeyEntleihe value)
        {
            // Each pair compares this instance's backing field with the other instance's property;
            // value must not be null, since the first property access would throw.
            KeyHistorieDataCollection hd = new KeyHistorieDataCollection();

            KeyHistorieData data = PropertyHelper.ErzeugeHistorie(myAnzahl, value.Anzahl, HistorieFeldAnzahl);
            // A null result from ErzeugeHistorie is skipped, so only fields that yield an entry
            // are collected.
            if (data != null)
            { hd.Add(data); }
            data = PropertyHelper.ErzeugeHistorie(myAusgeliehenAn, value.AusgeliehenAn, HistorieFeldAusgeliehenAn);
            if (data != null)
            { hd.Add(data); }
            data = PropertyHelper.ErzeugeHistorie(myAusgeliehenerArtikel, value.AusgeliehenerArtikel, HistorieFeldAusgeliehenerArtikel);
            if (data != null)
            { hd.Add(data); }
            data = PropertyHelper.ErzeugeHistorie(myAusleihdatum, value.AusleihDatum, HistorieFeldAusleihdatum);
            if (data != null)
            { hd.Add(data); }
            data = PropertyHelper.ErzeugeHistorie(myAusleihTyp, value.AusleihTyp, HistorieFeldAusleihtyp);
            if (data != null)
            { hd.Add(data); }
            data = PropertyHelper.ErzeugeHistorie(myBemerkung, value.Bemerkung, HistorieFeldBemerkung);
            if (data != null)
            { hd.Add(data); }
            data = PropertyHelper.ErzeugeHistorie(myDauerleihe, value.Dauerleihe, HistorieFeldDauerleihe);
            if (data != null)
            { hd.Add(data); }
            data = PropertyHelper.ErzeugeHistorie(myRueckgabedatum, value.RueckgabeDatum, HistorieFeldrueckgabedatum);
            if (data != null)
            { hd.Add(data); }

            // Returns null instead of an empty collection when no field produced an entry, so
            // callers must test for null; base values such as Barcode or GroupId are not compared.
            if (hd.Count > 0)
            { return hd; }
            else
            { return null; }
        }
    }
}
