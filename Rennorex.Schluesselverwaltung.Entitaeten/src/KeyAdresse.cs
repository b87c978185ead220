/*
 * Defines the key-management entities for addresses, lock cylinders and persons on a common base
 * class that carries identity, tenant, group, barcode and creation data. Each entity offers the
 * same set of operations. CheckForEmpty replaces null strings in place, ToDictionary produces
 * tmpl-prefixed placeholder values, ToBson builds a flat BsonDocument for MongoDB, and Validiere
 * runs a FluentValidation validator. Vergleiche turns field-by-field differences against another
 * instance into a KeyHistorieDataCollection. Cylinders and persons each own a KeyAdresse and hand
 * the address part of null replacement, dictionary building and comparison to it, so that address
 * must be non-null before those calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FluentValidation.Results;

using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization.Attributes;

using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

using MongoDB.Bson.Serialization.IdGenerators;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Klasse zur Beschreibung einer Adressdatensatz
    /// </summary>
    [Serializable]
    public class KeyAdresse: KeyCompound
    {
        #region Fields

        /// <summary>
        /// Field names written into history entries by Vergleiche. Their values equal the element
        /// names ToBson writes, so a history entry and a stored document name a field the same way.
        /// Vergleiche prepends a caller-supplied prefix to each of them.
        /// </summary>
        private const string HistorieFeldAdresse1 = "Adresse1";
        private const string HistorieFeldAdresse2 = "Adresse2";
        private const string HistorieFeldLand = "Land";
        private const string HistorieFeldName1 = "Name1";
        private const string HistorieFeldName2 = "Name2";
        private const string HistorieFeldOrt = "Ort";
        private const string HistorieFeldPostleitzahl = "Postleitzahl";

        /// <summary>
        /// Backing fields for the address parts. The constructor starts them all as empty strings,
        /// but the setters accept null, which CheckForEmpty and the null-coalescing in ToDictionary
        /// and ToBson turn back into empty strings.
        /// </summary>
        private string myAdresse1;
        private string myAdresse2;
        private string myLand;
        private string myName1;
        private string myName2;
        private string myOrt;
        private string myPostleitzahl;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Initialisierung des Adress-Elementes
        /// </summary>
        public KeyAdresse( )
        {
            // Every part starts as an empty string rather than null, so a freshly built address
            // can be serialised or compared without any prior CheckForEmpty call.
            myAdresse1 = string.Empty;
            myAdresse2 = string.Empty;
            myLand = string.Empty;
            myName1 = string.Empty;
            myName2 = string.Empty;
            myOrt = string.Empty;
            myPostleitzahl = string.Empty;
            // Fixed default tenant and access group assigned to every new address; KeyZylinder and
            // KeyPerson assign the same two values in their constructors, and Version starts at 1.
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        }

        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Selbsterklärend
        /// </summary>
        public string Adresse1
        {
            get { return myAdresse1; }
            set { myAdresse1 = value; }
        }

        /// <summary>
        /// Selbsterklärend
        /// </summary>
        public string Adresse2
        {
            get { return myAdresse2; }
            set { myAdresse2 = value; }
        }

        /// <summary>
        /// Selbsterklärend
        /// </summary>
        public string Land
        {
            get { return myLand; }
            set { myLand = value; }
        }

        /// <summary>
        /// Selbsterklärend
        /// </summary>
        public string Name1
        {
            get { return myName1; }
            set { myName1 = value; }
        }

        /// <summary>
        /// Selbsterklärend
        /// </summary>
        public string Name2
        {
            get { return myName2; }
            set { myName2 = value; }
        }

        /// <summary>
        /// Selbsterklärend
        /// </summary>
        public string Ort
        {
            get { return myOrt; }
            set { myOrt = value; }
        }

        /// <summary>
        /// Selbsterklärend
        /// </summary>
        public string Postleitzahl
        {
            get { return myPostleitzahl; }
            set { myPostleitzahl = value; }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Checkt die einzelnen Proeperties darauf hin das sie Null sind und ersetzt sie gebenenfalls mit String.Empty
        /// </summary>
        /// <returns>Aktuelles Adress Element</returns>
        public KeyAdresse CheckForEmpty( )
        {
            // res refers to the same object as this, so the properties are overwritten in place
            // and the caller gets its own instance back, not a copy. For example, Ort == null
            // becomes string.Empty, while an Ort of "x" or "" stays unchanged.
            var res = this;
            res.Adresse1 = this.Adresse1 ?? string.Empty;
            res.Adresse2 = this.Adresse2 ?? string.Empty;
            res.Land = this.Land ?? string.Empty;
            res.Name1 = this.Name1 ?? string.Empty;
            res.Name2 = this.Name2 ?? string.Empty;
            res.Ort = this.Ort ?? string.Empty;
            res.Postleitzahl = this.Postleitzahl ?? string.Empty;
            return res;
        }

        /// <summary>
        /// Ermittelt ob das Element valige Daten enthält
        /// </summary>
        /// <returns>True, false</returns>
        public bool IsValid( )
        {
            // Builds a full validation result through Validiere and keeps only its IsValid flag,
            // so the error messages are dropped; call Validiere directly when the reasons are
            // needed.
            return Validiere( ).IsValid;
        }

        /// <summary>
        /// Erzeuge ein Dictionary entsprechend dem aktuellen Ojekt
        /// </summary>
        /// <returns>Ojektdaten als Dictionary</returns>
        public Dictionary<string, string> ToDictionary( )
        {
            // Keys carry the tmplAdresse prefix, so they can be merged into the dictionaries of
            // KeyZylinder and KeyPerson without clashing with their tmplZylinder and tmplPerson
            // keys. Null values become empty strings, so all seven keys are present for every
            // address.
            return new Dictionary<string, string>
                   {
                       { "tmplAdresseName1", this.Name1 ?? string.Empty },
                       { "tmplAdresseName2", this.Name2 ?? string.Empty },
                       { "tmplAdresseAdresse1", this.Adresse1 ?? string.Empty },
                       { "tmplAdresseAdresse2", this.Adresse2 ?? string.Empty },
                       { "tmplAdresseLand", this.Land ?? string.Empty },
                       { "tmplAdresseOrt", this.Ort ?? string.Empty },
                       { "tmplAdressePostleitzahl", this.Postleitzahl ?? string.Empty }
                   };
        }

        /// <summary>
        /// Erzeugt eine BsonDocument Instanz fuer Mongo
        /// </summary>
        /// <returns>BsonDocument</returns>
        public BsonDocument ToBson( )
        {
            // Element names are the HistorieFeld constants without any prefix, so a stored address
            // uses the same names as its history entries. KeyPerson.ToBson does not call this
            // method but flattens the address under its own Adresse_ names.
            var bson = new BsonDocument
                       { 
                           { HistorieFeldName1, this.Name1 ?? string.Empty },
                           { HistorieFeldName2, this.Name2 ?? string.Empty },
                           { HistorieFeldAdresse1, this.Adresse1 ?? string.Empty },
                           { HistorieFeldAdresse2, this.Adresse2 ?? string.Empty },
                           { HistorieFeldLand, this.Land ?? string.Empty },
                           { HistorieFeldOrt, this.Ort ?? string.Empty },
                           { HistorieFeldPostleitzahl, this.Postleitzahl ?? string.Empty }
                       };
            return bson;
        }

        /// <summary>
        /// Creates a new KeyAdresseValidator on each call and runs it against this instance; the
        /// actual rules live in that validator. KeyPerson.Validiere also ends up here through its
        /// address.
        /// </summary>
        public override ValidationResult Validiere( )
        {
            var validator = new KeyAdresseValidator( );
            return validator.Validate( this );
        }

        /// <summary>
        /// Vergleicht das aktuelle Objekt von Entitaeten.Adresse3 mit der geforderten Klasse Adresse
        /// </summary>
        /// <param name="value">Klasse</param>
        /// <param name="rotate"></param>
        /// <param name="prefix"></param>
        /// <returns>Historie</returns>
        public KeyHistorieDataCollection Vergleiche( KeyAdresse value, bool rotate, string prefix )
        {
            // Each field is passed to PropertyHelper.ErzeugeHistorie with this instance's value
            // first and the other instance's value second, or "-" when value is null, together
            // with the prefixed field name and the rotate flag. Only non-null results are
            // collected. The own values are read from the backing fields, which hold the same data
            // as the properties.
            var res = new KeyHistorieDataCollection( );
            var resItem = PropertyHelper.ErzeugeHistorie( this.myAdresse1, ( value == null ) ? "-" : value.Adresse1,
                                                          prefix + HistorieFeldAdresse1, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myAdresse2, ( value == null ) ? "-" : value.Adresse2,
                                                      prefix + HistorieFeldAdresse2, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myLand, ( value == null ) ? "-" : value.Land,
                                                      prefix + HistorieFeldLand, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myName1, ( value == null ) ? "-" : value.Name1,
                                                      prefix + HistorieFeldName1, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myName2, ( value == null ) ? "-" : value.Name2,
                                                      prefix + HistorieFeldName2, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myOrt, ( value == null ) ? "-" : value.Ort,
                                                      prefix + HistorieFeldOrt, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myPostleitzahl, ( value == null ) ? "-" : value.Postleitzahl,
                                                      prefix + HistorieFeldPostleitzahl, rotate );
            if ( resItem != null )
                res.Add( resItem );
            // An empty collection is turned into null, so callers must handle null. KeyZylinder
            // and KeyPerson pass this result straight to PropertyHelper.AddToCollection.
            return ( res.Count > 0 ) ? res : null;
        }

        #endregion //Methods
    }

    /// <summary>
    /// Basisklasse mit den gemeinsamen Feldern aller Elemente
    /// </summary>
    [Serializable]
    public class KeyCompound
    {
        #region Fields

        /// <summary>
        /// Backing field of Id; the Id accessors only read and write it.
        /// </summary>
        private string myId;

        #endregion //Fields

        #region Properties

        /// <summary>
        /// Barcode
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// Ersteller
        /// </summary>
        public string Creator { get; set; }

        /// <summary>
        /// Erstelldatum
        /// </summary>
        [BsonDateTimeOptions( Kind = DateTimeKind.Local )]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Liste von ElemtenTags (Benutzerdefinierte Tags für Such, Sortiervorgaben)
        /// </summary>
        [BsonDefaultValue( "" )]
        public string ElementTags
        {
            // Because of BsonDefaultValue, the MongoDB driver uses an empty string when a stored
            // document has no ElementTags element.
            get; 
            set;
        }

        /// <summary>
        /// Accessgruppen für die sich das Adreßelement niederschlagen soll
        /// </summary>
        public string GroupId { get; set; }

        /// <summary>
        /// Id by Barcode order
        /// </summary>
        public string Id
        {
            get { return this.myId; }
            set { this.myId = value; }
        }

        /// <summary>
        /// Mandant, in dessen DB der Ausleihvorgang gespeichert wird
        /// </summary>
        public string MandantId { get; set; }

        /// <summary>
        /// Versionsnummer des Ojekts (wird aktuell noch nicht verwendet)
        /// </summary>
        public int Version { get; set; }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Erstellt unabhängig von der eingentlichen Klasse ein BsonDocument mit den Compoundfelder für MongoBd Update
        /// </summary>
        /// <param name="comp">Dayen Klasse</param>
        /// <returns>BsonDocument</returns>
        public static BsonDocument ToBson( KeyCompound comp )
        {
            // Builds the shared base fields for a MongoDB update, whatever the concrete type. The
            // element names differ from the property names (Mandant, Group, Ersteller, Erstellt
            // am), so queries against these documents must use those names. Null strings become
            // empty strings. DateCreated is written as a BSON date and is DateTime.MinValue if it
            // was never set. Version and ElementTags are not included. A null comp throws
            // NullReferenceException on the first member access.
            var bson = new BsonDocument
                       {
                           { "Id", comp.Id ?? string.Empty },
                           { "Mandant", comp.MandantId ?? string.Empty },
                           { "Group", comp.GroupId ?? string.Empty },
                           { "Ersteller", comp.Creator ?? string.Empty },
                           { "Erstellt am", comp.DateCreated },
                           { "Barcode", comp.Barcode ?? string.Empty }
                       };
            return bson;
        }

        /// <summary>
        /// Braucht man nicht überall
        /// </summary>
        /// <param name="data">Eingabe</param>
        /// <returns>Ausgabe</returns>
        public string KonvertEmptyString( string data )
        {
            // Maps only null to string.Empty; an empty or whitespace string is returned unchanged.
            // CheckForEmpty of KeyZylinder and KeyPerson uses it for every string field.
            if ( data == null )
                return string.Empty;
            return data;
        }

        /// <summary>
        /// Empty Validierungsroutine
        /// </summary>
        /// <returns>Valides Ergebnis</returns>
        public virtual ValidationResult Validiere( )
        {
            // A ValidationResult without errors reports IsValid as true, so a subclass that does
            // not override this method always passes validation.
            return new ValidationResult( );
        }

        /// <summary>
        /// Deep copy of this element as T, for bookings that change the copy and keep the original.
        /// </summary>
        public T Clone<T>() where T : KeyCompound
        {
            // Casts this to T before handing it to PropertyHelper.Clone, so T must be the runtime
            // type or one of its base types. For example, calling Clone<KeyPerson>() on a
            // KeyZylinder throws InvalidCastException before any copying happens.
            return PropertyHelper.Clone((T)this);
        }

        #endregion //Methods
    }

    /// <summary>
    /// Klasse zur Beschreibung eines Schloßzylinders
    /// </summary>
    [Serializable]
    public class KeyZylinder: KeyCompound
    {
        #region Fields

        /// <summary>
        /// History field names for cylinder changes. Their values carry the HistorieFeld prefix
        /// themselves and differ from the ToBson element names. HistorieFeldBemerkung and
        /// HistorieFeldSyncId have the same values as the constants of the same name in KeyPerson.
        /// </summary>
        private const string HistorieFeldAusleihbar = "HistorieFeldAusleihbar";
        private const string HistorieFeldBemerkung = "HistorieFeldBemerkung";
        private const string HistorieFeldBesonderheiten = "HistorieFeldBesonderheiten";
        private const string HistorieFeldBestand = "HistorieFeldBestand";
        private const string HistorieFeldBezeichnung = "HistorieFeldBezeichnung";
        private const string HistorieFeldFaerbung = "HistorieFeldFaerbung";
        private const string HistorieFeldLaenge1 = "HistorieFeldLaenge1";
        private const string HistorieFeldLaenge2 = "HistorieFeldLaenge2";
        private const string HistorieFeldReserve = "HistorieFeldReserve";
        private const string HistorieFeldSyncId = "HistorieFeldSyncId";
        private const string HistorieFeldTyp = "HistorieFeldTyp";
        /// <summary>
        /// Backing fields. myBestand is kept between the configured minimum and maximum only when
        /// it is assigned through its setter. mystandort is the cylinder's own KeyAdresse, created
        /// in each constructor.
        /// </summary>
        private bool myausleihbar;
        private string mybemerkung;
        private string mybesonderheiten;
        private int myBestand;
        private string mybezeichnung;
        private string myfaerbung;
        private float mylaenge1;
        private float mylaenge2;
        private bool myreserve;
        private KeyAdresse mystandort;
        private string mySyncId;
        private string mytyp;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Initialisierung
        /// </summary>
        public KeyZylinder( )
        {
            // The location address is created first so that CheckForEmpty, ToDictionary and
            // Vergleiche, which dereference it, work on a freshly built cylinder. Laenge1,
            // Laenge2, Ausleihbar and Reserve keep their type defaults of 0 and false.
            this.mystandort = new KeyAdresse( );
            mybesonderheiten = string.Empty;
            mybezeichnung = string.Empty;
            myfaerbung = string.Empty;
            mytyp = string.Empty;
            mybemerkung = string.Empty;
            // Assigned to the field directly, so the clamp in the Bestand setter is not applied to
            // this start value of 1.
            this.myBestand = 1;
            this.mySyncId = string.Empty;
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        }

        /// <summary>
        /// Same initialisation as the parameterless constructor, with the Id set first. The id is
        /// stored as given, including null.
        /// </summary>
        public KeyZylinder( string id )
        {
            this.Id = id;
            this.mystandort = new KeyAdresse( );
            mybesonderheiten = string.Empty;
            mybezeichnung = string.Empty;
            myfaerbung = string.Empty;
            mytyp = string.Empty;
            mybemerkung = string.Empty;
            this.myBestand = 1;
            this.mySyncId = string.Empty;
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        }

        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Ist dieser Zylinder ausleihbar
        /// </summary>
        public bool Ausleihbar
        {
            get { return myausleihbar; }
            set { myausleihbar = value; }
        }

        /// <summary>
        /// Bemerkung zum Zylinder
        /// </summary>
        public string Bemerkung
        {
            get { return mybemerkung; }
            set { mybemerkung = value; }
        }

        /// <summary>
        /// Besonderheiten zum Zylinder
        /// </summary>
        public string Besonderheiten
        {
            get { return mybesonderheiten; }
            set { mybesonderheiten = value; }
        }

        /// <summary>
        /// Wie oft ist der Zylinder im Bestand
        /// </summary>
        public int Bestand
        {
            get { return myBestand; }
            set
            {
                // Clamps rather than rejects. A value above KeyMainVorgaben.MaxBestandZylinder is
                // stored as that maximum, and a value below MinBestandZylinder is stored as that
                // minimum. In both cases the setter returns early and skips the final assignment.
                // For example, assigning MaxBestandZylinder + 1 reads back as MaxBestandZylinder.
                if( value > KeyMainVorgaben.MaxBestandZylinder )
                {
                    myBestand = KeyMainVorgaben.MaxBestandZylinder;
                    return;
                }

                if( value < KeyMainVorgaben.MinBestandZylinder )
                {
                    myBestand = KeyMainVorgaben.MinBestandZylinder;
                    return;
                }
                
                // Reached only for values within both limits, limits included.
                myBestand = value;
            }
        }

        /// <summary>
        /// Bezeichnung des Zylinders
        /// </summary>
        public string Bezeichnung
        {
            get { return mybezeichnung; }
            set { mybezeichnung = value; }
        }

        /// <summary>
        /// Metall Typ
        /// </summary>
        public string Faerbung
        {
            get { return myfaerbung; }
            set { myfaerbung = value; }
        }

        /// <summary>
        /// Länge 1
        /// </summary>
        public float Laenge1
        {
            get { return mylaenge1; }
            set { mylaenge1 = value; }
        }

        /// <summary>
        /// Länge 2
        /// </summary>
        public float Laenge2
        {
            get { return mylaenge2; }
            set { mylaenge2 = value; }
        }

        /// <summary>
        /// Ist der Zylinder ein Reservezylinder oder  nicht verwendete
        /// </summary>
        public bool Reserve
        {
            get { return myreserve; }
            set { myreserve = value; }
        }

        /// <summary>
        /// Standort des Zylinders
        /// </summary>
        public KeyAdresse Standort
        {
            get { return mystandort; }
            set { mystandort = value; }
        }

        /// <summary>
        /// OrderId
        /// </summary>
        public string SyncId
        {
            get { return mySyncId; }
            set { mySyncId = value; }
        }

        /// <summary>
        /// Typ des Zylinders halbeuropäisch
        /// </summary>
        public string Typ
        {
            get { return mytyp; }
            set { mytyp = value; }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Checkt die einzelnen Proeperties darauf hin das sie Null sind und ersetzt sie gebenenfalls mit String.Empty
        /// </summary>
        /// <returns>Aktuelles Zylinder Element</returns>
        public KeyZylinder CheckForEmpty( )
        {
            // Replaces null strings through KonvertEmptyString on this same instance, then
            // normalises the location address too. Standort must not be null here, or the call
            // throws NullReferenceException. The numeric and boolean fields need no handling.
            var res = this;
            res.Bemerkung = this.KonvertEmptyString( this.mybemerkung );
            res.Besonderheiten = this.KonvertEmptyString( this.mybesonderheiten );
            res.Bezeichnung = this.KonvertEmptyString( this.mybezeichnung );
            res.Faerbung = this.KonvertEmptyString( this.myfaerbung );
            res.SyncId = this.KonvertEmptyString( this.mySyncId );
            res.Typ = this.KonvertEmptyString( this.mytyp );
            // KeyAdresse.CheckForEmpty returns that same address object, so this assignment leaves
            // the reference unchanged.
            res.Standort = res.Standort.CheckForEmpty( );
            // Returns this, which is the same object as res.
            return this;
        }

        /// <summary>
        /// Ermittelt ob das Element valige Daten enthält
        /// </summary>
        /// <returns>True, false</returns>
        public bool IsValid( )
        {
            // Only the IsValid flag of the KeyZylinderValidator result is returned; the individual
            // errors are discarded.
            return Validiere().IsValid;
        }

        /// <summary>
        /// Erzeuge ein Dictionary entsprechend dem aktuellen Ojekt
        /// </summary>
        /// <returns>Ojektdaten als Dictionary</returns>
        public virtual Dictionary< string, string > ToDictionary( )
        {
            // Booleans become Ja or Nein, and numbers are formatted with the current culture. For
            // example, Laenge1 = 2.5 becomes "2,5" under a German culture and "2.5" under an
            // English one, so the text depends on the thread culture at call time.
            var dict = new Dictionary< string, string >
                       {
                           { "tmplZylinderAusleihbar", this.Ausleihbar ? "Ja" : "Nein" },
                           { "tmplZylinderBemerkung", this.Bemerkung ?? string.Empty },
                           { "tmplZylinderBesonderheiten", this.Besonderheiten ?? string.Empty },
                           {
                               "tmplZylinderBestand",
                               this.Bestand.ToString( System.Globalization.CultureInfo.CurrentCulture )
                           },
                           { "tmplZylinderBezeichnung", this.Bezeichnung ?? string.Empty },
                           { "tmplZylinderFaerbung", this.Faerbung ?? string.Empty },
                           {
                               "tmplZylinderLaenge1",
                               this.Laenge1.ToString( System.Globalization.CultureInfo.CurrentCulture.NumberFormat )
                           },
                           {
                               "tmplZylinderLaenge2",
                               this.Laenge2.ToString( System.Globalization.CultureInfo.CurrentCulture.NumberFormat )
                           },
                           { "tmplZylinderReserve", this.Reserve ? "Ja" : "Nein" },
                           { "tmplZylinderTyp", this.Typ },
                           {"tmplZylinderBarcode", this.Barcode ?? string.Empty },
                       };
            // Merges the tmplAdresse keys of the location into the cylinder keys through
            // DictionaryHelper.Add. The key prefixes differ, so no cylinder entry shares a key
            // with an address entry. Standort must be non-null.
            dict = DictionaryHelper.Add( dict, this.Standort.ToDictionary( ) );
            return dict;
        }

        /// <summary>
        /// Erzeuge ein Dictionary entsprechend dem aktuellen Ojekt
        /// </summary>
        /// <returns>Ojektdaten als Dictionary</returns>
        public virtual Dictionary< string, string > ToDictionarySmall( )
        {
            // Same cylinder entries as ToDictionary, but without the barcode and without the
            // location address keys.
            var dict = new Dictionary< string, string >
                       {
                           { "tmplZylinderAusleihbar", this.Ausleihbar ? "Ja" : "Nein" },
                           { "tmplZylinderBemerkung", this.Bemerkung ?? string.Empty },
                           { "tmplZylinderBesonderheiten", this.Besonderheiten ?? string.Empty },
                           {
                               "tmplZylinderBestand",
                               this.Bestand.ToString( System.Globalization.CultureInfo.CurrentCulture )
                           },
                           { "tmplZylinderBezeichnung", this.Bezeichnung ?? string.Empty },
                           { "tmplZylinderFaerbung", this.Faerbung ?? string.Empty },
                           {
                               "tmplZylinderLaenge1",
                               this.Laenge1.ToString( System.Globalization.CultureInfo.CurrentCulture.NumberFormat )
                           },
                           {
                               "tmplZylinderLaenge2",
                               this.Laenge2.ToString( System.Globalization.CultureInfo.CurrentCulture.NumberFormat )
                           },
                           { "tmplZylinderReserve", this.Reserve ? "Ja" : "Nein" },
                           { "tmplZylinderTyp", this.Typ },
                       };
            return dict;
        }

        /// <summary>
        /// Erzeugt eine BsonDocument Instanz fuer Mongo
        /// </summary>
        /// <returns>BsonDocument</returns>
        public BsonDocument ToBson( )
        {
            // Numbers and booleans are stored as culture-formatted text and as Ja or Nein, not as
            // BSON numbers and booleans. A value read back depends on the culture that wrote it.
            // Neither the location address nor the base fields are included; KeyCompound.ToBson
            // supplies the base fields separately.
            var bson = new BsonDocument
                       {
                           { "SyncId", this.SyncId ?? string.Empty },
                           { "Ausleihbar", this.Ausleihbar ? "Ja" : "Nein" },
                           { "Bemerkung", this.Bemerkung ?? string.Empty },
                           { "Besonderheiten", this.Besonderheiten ?? string.Empty },
                           { "Bestand", this.Bestand.ToString( System.Globalization.CultureInfo.CurrentCulture ) },
                           { "Bezeichnung", this.Bezeichnung ?? string.Empty },
                           { "Faerbung", this.Faerbung ?? string.Empty },
                           {
                               "Laenge1",
                               this.Laenge1.ToString( System.Globalization.CultureInfo.CurrentCulture.NumberFormat )
                           },
                           {
                               "Laenge2",
                               this.Laenge2.ToString( System.Globalization.CultureInfo.CurrentCulture.NumberFormat )
                           },
                           { "Reserve", this.Reserve ? "Ja" : "Nein" },
                           { "Typ", this.Typ ?? string.Empty }
                       };
            return bson;
        }

        public override ValidationResult Validiere( )
        {
            // A new KeyZylinderValidator is built on each call; the cylinder rules live in that
            // validator.
            var validator = new KeyZylinderValidator( );
            return validator.Validate( this );
        }

        /// <summary>
        /// Vergleicht das aktuelle Objekt von Entitaeten.Zylinder mit der geforderten Klasse Zylinder
        /// </summary>
        /// <param name="value">Klasse</param>
        /// <param name="rotate"></param>
        /// <returns>Historie</returns>
        public KeyHistorieDataCollection Vergleiche( KeyZylinder value, bool rotate )
        {
            // Strings use "-" as the counterpart when value is null, numeric fields use -1, and
            // boolean fields use false. For example, with value null a cylinder whose Bestand is 1
            // passes 1 and -1 to ErzeugeHistorie. The calls pass int, float, bool and string
            // values, so PropertyHelper.ErzeugeHistorie accepts each of these types.
            var res = new KeyHistorieDataCollection( );
            var resItem = PropertyHelper.ErzeugeHistorie( this.mybemerkung, ( value == null ) ? "-" : value.Bemerkung,
                                                          HistorieFeldBemerkung, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.mybesonderheiten,
                                                      ( value == null ) ? "-" : value.Besonderheiten,
                                                      HistorieFeldBesonderheiten, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myBestand, ( value == null ) ? -1 : value.Bestand,
                                                      HistorieFeldBestand, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.mybezeichnung,
                                                      ( value == null ) ? "-" : value.Bezeichnung,
                                                      HistorieFeldBezeichnung, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myfaerbung, ( value == null ) ? "-" : value.Faerbung,
                                                      HistorieFeldFaerbung, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.mylaenge1, ( value == null ) ? -1 : value.Laenge1,
                                                      HistorieFeldLaenge1, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.mylaenge2, ( value == null ) ? -1 : value.Laenge2,
                                                      HistorieFeldLaenge2, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myreserve, ( value != null ) && value.Reserve,
                                                      HistorieFeldReserve, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myausleihbar, ( value != null ) && value.Ausleihbar,
                                                      HistorieFeldAusleihbar, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.mySyncId, ( value == null ) ? "-" : value.SyncId,
                                                      HistorieFeldSyncId, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.mytyp, ( value == null ) ? "-" : value.Typ,
                                                      HistorieFeldTyp, rotate );
            if ( resItem != null )
                res.Add( resItem );

            // The location address is compared with an empty prefix, so its entries carry plain
            // names such as Ort next to the HistorieFeld-prefixed cylinder names. When value is
            // null, value?.Standort passes null and every address field is compared against "-".
            // The result of this call can be null.
            var temp = this.mystandort.Vergleiche( value?.Standort, rotate, "" );
            res = PropertyHelper.AddToCollection( res, temp );
            // The base fields are compared by PropertyHelper.VergleicheCompound after the cylinder
            // fields and the address, and their entries are added after those.
            var temp1 = PropertyHelper.VergleicheCompound( this, value, rotate );
            res = PropertyHelper.AddToCollection( res, temp1 );
            // Returns null instead of an empty collection, matching KeyAdresse.Vergleiche.
            return ( res.Count > 0 ) ? res : null;
        }

        #endregion //Methods
    }

    /// <summary>
    /// Klasse zur Beschreibung einer Person
    /// </summary>
    [Serializable]
    public class KeyPerson: KeyCompound
    {
        #region Fields

        /// <summary>
        /// History field names for person changes. Anrede has no constant here and is not compared
        /// in Vergleiche.
        /// </summary>
        private const string HistorieFeldAbteilung = "HistorieFeldAbteilung";
        private const string HistorieFeldAnrede = "HistorieFeldAnrede";
        private const string HistorieFeldAusgetreten = "HistorieFeldAusgetreten";
        private const string HistorieFeldAustritt = "HistorieFeldAustritt";
        private const string HistorieFeldAuthentisierung = "HistorieFeldAuthentisierung";
        private const string HistorieFeldBemerkung = "HistorieFeldBemerkung";
        private const string HistorieFeldEmail = "HistorieFeldEmail";
        private const string HistorieFeldHandy = "HistorieFeldHandy";
        private const string HistorieFeldPersonalnummer = "HistorieFeldPersonalnummer";
        private const string HistorieFeldSyncId = "HistorieFeldSyncId";
        private const string HistorieFeldTelefon = "HistorieFeldTelefon";

        /// <summary>
        /// myTsAnrede, myAuthentisierung and mySyncId are not set by the parameterless constructor
        /// and start as null. myBemerkung starts as "-", not as an empty string.
        /// </summary>
        private string myAbteilung;
        private bool myAusgetreten;
        private DateTime myAustritt;
        private string myAuthentisierung;
        private string myBemerkung;
        private string myEmail;
        private string myHandy;
        private KeyAdresse myKeyAdresse;
        private string myPersonalnummer;
        private string mySyncId;
        private string myTelefon;
        private string myTsAnrede;

        #endregion //Fields

        #region Constructors

        /// <summary>
        /// Initialisierung
        /// </summary>
        public KeyPerson( )
        {
            // Austritt is assigned DateTime.MaxValue and then DateTime.MinValue. The later
            // assignment wins, so a new person starts with MinValue, which AusgetretenAm shows as
            // "-".
            myKeyAdresse = new KeyAdresse( );
            myAbteilung = string.Empty;
            myAustritt = DateTime.MaxValue;
            myBemerkung = "-";
            myEmail = string.Empty;
            myHandy = string.Empty;
            myPersonalnummer = string.Empty;
            myTelefon = string.Empty;
            myAustritt = DateTime.MinValue;
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        }

        /// <summary>
        /// Takes over only the listed members of the extended person. Anrede, Authentisierung,
        /// SyncId, Ausgetreten, Creator, DateCreated and ElementTags keep their default values. A
        /// null person throws NullReferenceException on the first access.
        /// </summary>
        public KeyPerson( KeyPersonExtended person )
        {
            this.Id = person.Id;
            myKeyAdresse = person.Adresse;
            myAbteilung = person.Abteilung;
            myAustritt = person.Austritt;
            myBemerkung = person.Bemerkung;
            myEmail = person.Email;
            myHandy = person.Handy;
            myPersonalnummer = person.Personalnummer;
            myTelefon = person.Telefon;
            MandantId = person.MandantId;
            Version = person.Version;
            GroupId = person.GroupId;
            Barcode = person.Barcode;

        }
            /// <summary>
            /// Initialisierung mit einen Startwert (ID)
            /// </summary>
            /// <param name="id">ID</param>
            public KeyPerson( string id )
        {
            // Same initialisation as the parameterless constructor, including the final Austritt
            // of DateTime.MinValue, with the Id set first.
            this.Id = id;
            myKeyAdresse = new KeyAdresse( );
            myAbteilung = string.Empty;
            myAustritt = DateTime.MaxValue;
            myBemerkung = "-";
            myEmail = string.Empty;
            myHandy = string.Empty;
            myPersonalnummer = string.Empty;
            myTelefon = string.Empty;
            myAustritt = DateTime.MinValue;
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        }

        #endregion //Constructors

        #region Properties

        /// <summary>
        /// Selbsterklärend; Abeilung
        /// </summary>
        public string Abteilung
        {
            get { return myAbteilung; }
            set { myAbteilung = value; }
        }

        /// <summary>
        /// Selbsterklärend; Adresse
        /// </summary>
        public KeyAdresse Adresse
        {
            get { return myKeyAdresse; }
            set { myKeyAdresse = value; }
        }

        /// <summary>
        /// Selbsterklärend; Anrede
        /// </summary>
        public string Anrede
        {
            get { return myTsAnrede; }
            set { myTsAnrede = value; }
        }

        /// <summary>
        /// Anrede mit Namen
        /// </summary>
        public string AnredeName
        {
            // Joins the salutation, one space and Name1 of the address. For example, "Herr" and
            // "Muster" give "Herr Muster". A null salutation is concatenated as an empty string,
            // which leaves a leading space. A null Adresse throws NullReferenceException.
            get { return myTsAnrede + " " + myKeyAdresse.Name1; }
        }

        /// <summary>
        /// Selbsterklärend; Ist diese Person ausgetreten
        /// </summary>
        public bool Ausgetreten
        {
            get { return myAusgetreten; }
            set { myAusgetreten = value; }
        }

        /// <summary>
        /// Selbsterklärend; Austritt gesetzt
        /// </summary>
        public string AusgetretenAm
        {
            get
            {
                // Shows a date only when Austritt differs from DateTime.MinValue and Ausgetreten
                // is true. For example, a set Austritt with Ausgetreten false still yields "-".
                if( this.myAustritt == DateTime.MinValue )
                    return "-";
                if( myAusgetreten == false )
                    return "-";
                // ToShortDateString uses the current culture, so the text differs between
                // cultures.
                return myAustritt.ToShortDateString( );
            }
        }

        /// <summary>
        /// Selbsterklärend; Austrittsdatum falls eingegeben
        /// </summary>
        public DateTime Austritt
        {
            get { return myAustritt; }
            set { myAustritt = value; }
        }

        /// <summary>
        /// Selbsterklärend; Authentifizierung
        /// </summary>
        public string Authentisierung
        {
            get { return myAuthentisierung; }
            set { myAuthentisierung = value; }
        }

        /// <summary>
        /// Selbsterklärend; Bemerkung
        /// </summary>
        public string Bemerkung
        {
            get { return myBemerkung; }
            set { myBemerkung = value; }
        }

        /// <summary>
        /// Selbsterklärend; Email-Adresse
        /// </summary>
        public string Email
        {
            get { return myEmail; }
            set { myEmail = value; }
        }

        /// <summary>
        /// Selbsterklärend; Handynummer
        /// </summary>
        public string Handy
        {
            get { return myHandy; }
            set { myHandy = value; }
        }

        /// <summary>
        /// Selbsterklärend; Personalnummer
        /// </summary>
        public string Personalnummer
        {
            get { return myPersonalnummer; }
            set { myPersonalnummer = value; }
        }

        /// <summary>
        /// Id fuer die Integration
        /// </summary>
        public string SyncId
        {
            get { return mySyncId; }
            set { mySyncId = value; }
        }

        /// <summary>
        /// Selbsterklärend; Telefonnummer
        /// </summary>
        public string Telefon
        {
            get { return myTelefon; }
            set { myTelefon = value; }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Checkt die einzelnen Proeperties darauf hin das sie Null sind und ersetzt sie gebenenfalls mit String.Empty
        /// </summary>
        /// <returns>Aktuelles Person Element</returns>
        public KeyPerson CheckForEmpty( )
        {
            // Same in-place normalisation as for cylinders, on this very instance. Adresse must be
            // non-null for the final step.
            var res = this;
            res.Abteilung = this.KonvertEmptyString( this.myAbteilung );
            res.Anrede = this.KonvertEmptyString( this.myTsAnrede );
            res.Authentisierung = this.KonvertEmptyString( this.myAuthentisierung );
            // KonvertEmptyString maps only null, so the constructor's default Bemerkung of "-"
            // stays "-".
            res.Bemerkung = KonvertEmptyString( myBemerkung );
            res.Email = this.KonvertEmptyString( this.myEmail );
            // Handy is read through its property here, which returns the same field as myHandy.
            res.Handy = this.KonvertEmptyString( Handy );
            res.Personalnummer = this.KonvertEmptyString( this.myPersonalnummer );
            res.SyncId = this.KonvertEmptyString( this.mySyncId );
            res.Telefon = this.KonvertEmptyString( this.myTelefon );
            res.Adresse = res.Adresse.CheckForEmpty( );
            // Returns this, the same object as res.
            return this;
        }

        /// <summary>
        /// Ermittelt ob das Element valige Daten enthält
        /// </summary>
        /// <returns>True, false</returns>
        public bool IsValid( )
        {
            return Validiere().IsValid;
        }

        /// <summary>
        /// Erzeuge ein Dictionary entsprechend dem aktuellen Ojekt
        /// </summary>
        /// <returns>Ojektdaten als Dictionary</returns>
        public Dictionary< string, string > ToDictionary( )
        {
            // tmplPersonAustritt holds the display text from AusgetretenAm, so it is either "-" or
            // a culture-formatted short date, never the raw DateTime. Ausgetreten, Authentisierung
            // and SyncId are not included.
            var dict = new Dictionary< string, string >
                       {
                           { "tmplPersonAbteilung", this.Abteilung ?? string.Empty },
                           { "tmplPersonAnrede", this.Anrede ?? string.Empty },
                           { "tmplPersonAustritt", this.AusgetretenAm ?? string.Empty },
                           { "tmplPersonBemerkung", this.Bemerkung ?? string.Empty },
                           { "tmplPersonEmail", this.Email ?? string.Empty },
                           { "tmplPersonHandy", this.Handy ?? string.Empty },
                           { "tmplPersonTelefon", this.Telefon ?? string.Empty },
                           { "tmplPersonPersonalnummer", this.Personalnummer ?? string.Empty }
                       };
            // Adds the tmplAdresse keys of the person's address; they do not collide with the
            // tmplPerson keys. Adresse must be non-null.
            dict = DictionaryHelper.Add( dict, this.Adresse.ToDictionary( ) );
            return dict;
        }

        /// <summary>
        /// Erzeugt eine BsonDocument Instanz fuer Mongo
        /// </summary>
        /// <returns>BsonDocument</returns>
        public BsonDocument ToBson( )
        {
            // The address is flattened into elements named Adresse_ plus the field name instead of
            // using KeyAdresse.ToBson. Austritt is stored as the AusgetretenAm display text. Null
            // strings become empty strings, and a null Adresse throws NullReferenceException.
            var bson = new BsonDocument
                       {
                           { "Bemerkung", this.Bemerkung ?? string.Empty },
                           { "SyncId", this.SyncId ?? string.Empty },
                           { "Adresse_Name1", this.Adresse.Name1 ?? string.Empty },
                           { "Adresse_Name2", this.Adresse.Name2 ?? string.Empty },
                           { "Adresse_Adresse1", this.Adresse.Adresse1 ?? string.Empty },
                           { "Adresse_Adresse2", this.Adresse.Adresse2 ?? string.Empty },
                           { "Adresse_Land", this.Adresse.Land ?? string.Empty },
                           { "Adresse_Ort", this.Adresse.Ort ?? string.Empty },
                           { "Adresse_Postleitzahl", this.Adresse.Postleitzahl ?? string.Empty },
                           { "Abteilung", this.Abteilung ?? string.Empty },
                           { "Anrede", this.Anrede ?? string.Empty },
                           { "Austritt", this.AusgetretenAm ?? string.Empty },
                           { "Email", this.Email ?? string.Empty },
                           { "Handy", this.Handy ?? string.Empty },
                           { "Telefon", this.Telefon ?? string.Empty },
                           { "Personalnummer", this.Personalnummer ?? string.Empty }
                       };
            return bson;
        }

        public override ValidationResult Validiere( )
        {
            // Only the address is validated, so IsValid for a person reflects the
            // KeyAdresseValidator result alone. A null Adresse throws NullReferenceException.
            return Adresse.Validiere();
        }

        /// <summary>
        /// Vergleicht das aktuelle Objekt von Entitaeten.Person mit der geforderten Klasse Person
        /// </summary>
        /// <param name="value">Klasse</param>
        /// <param name="rotate"></param>
        /// <returns>Historie</returns>
        public KeyHistorieDataCollection Vergleiche( KeyPerson value, bool rotate )
        {
            var res = new KeyHistorieDataCollection( );
            // Same pattern as the cylinder comparison. Each own value is paired with value's
            // counterpart, or with "-", false or DateTime.MinValue when value is null. Only
            // non-null history items are kept.
            var resItem = PropertyHelper.ErzeugeHistorie( this.myAbteilung, ( value == null ) ? "-" : value.Abteilung,
                                                          HistorieFeldAbteilung, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myAusgetreten, ( value != null ) && value.Ausgetreten,
                                                      HistorieFeldAusgetreten, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myAuthentisierung,
                                                      ( value == null ) ? "-" : value.Authentisierung,
                                                      HistorieFeldAuthentisierung, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myBemerkung, ( value == null ) ? "-" : value.Bemerkung,
                                                      HistorieFeldBemerkung, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myEmail, ( value == null ) ? "-" : value.Email,
                                                      HistorieFeldEmail, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myHandy, ( value == null ) ? "-" : value.Handy,
                                                      HistorieFeldHandy, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myPersonalnummer,
                                                      ( value == null ) ? "-" : value.Personalnummer,
                                                      HistorieFeldPersonalnummer, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.mySyncId, ( value == null ) ? "-" : value.SyncId,
                                                      HistorieFeldSyncId, rotate );
            if ( resItem != null )
                res.Add( resItem );
            resItem = PropertyHelper.ErzeugeHistorie( this.myTelefon, ( value == null ) ? "-" : value.Telefon,
                                                      HistorieFeldTelefon, rotate );
            if ( resItem != null )
                res.Add( resItem );
            // DateTime.MinValue is the null counterpart for Austritt, which equals the start value
            // of a new person. A person whose Austritt was never set therefore passes MinValue
            // against MinValue when value is null.
            resItem = PropertyHelper.ErzeugeHistorie( this.myAustritt,
                                                      ( value == null ) ? DateTime.MinValue : value.Austritt,
                                                      HistorieFeldAustritt, rotate );
            if ( resItem != null )
                res.Add( resItem );

            // The address is compared with an empty prefix, so its entries use the plain address
            // field names. value?.Adresse is null when value is null, and the result may itself be
            // null before it reaches AddToCollection.
            var temp = this.myKeyAdresse.Vergleiche( value?.Adresse, rotate, "" );
            res = PropertyHelper.AddToCollection( res, temp );
            // The base fields are compared last, after the person fields and the address.
            var temp1 = PropertyHelper.VergleicheCompound( this, value, rotate );
            res = PropertyHelper.AddToCollection( res, temp1 );
            // Returns null when the collection is empty, matching the other Vergleiche methods.
            return ( res.Count > 0 ) ? res : null;
        }

        #endregion //Methods

    }
}
