/*
 * Models a key as a KeyCompound entity with display, stock and lending data, and converts it into
 * template placeholders, a BSON document, validation results and change history. Both constructors
 * set the same defaults: lendable, suffix "1", a loan period of 31, version 1 and fixed tenant and
 * group ids. Several getters depend on KeyMainVorgaben.HasGroupFeatures, so Nummer is shown either
 * together with its suffix or as the group name. Vergleiche checks the key's own fields in a fixed
 * order, then the compound data, and gathers every reported difference into one history
 * collection.
 */
using FluentValidation.Results;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  [Serializable]
  public class KeySchluessel : KeyCompound
  {
    #region Konstanten

    /// <summary>
    /// Labels passed to PropertyHelper.ErzeugeHistorie so that each history entry records which
    /// field it concerns; each value equals the constant's own name.
    /// </summary>
    private const string HistorieFeldArt = "HistorieFeldArt";
    private const string HistorieFeldAusleihbar = "HistorieFeldAusleihbar";
    private const string HistorieFeldBemerkung = "HistorieFeldBemerkung";
    private const string HistorieFeldBestand = "HistorieFeldBestand";
    private const string HistorieFeldBezeichnung = "HistorieFeldBezeichnung";
    private const string HistorieFeldLeihfrist = "HistorieFeldLeihfrist";
    private const string HistorieFeldNummer = "HistorieFeldNummer";
    private const string HistorieFeldPraegung = "HistorieFeldPraegung";
    private const string HistorieFeldSuffix = "HistorieFeldSuffix";
    private const string HistorieFeldSyncId = "HistorieFeldSyncId";
    private const string HistorieFeldTyp = "HistorieFeldTyp";
    private const string HistorieFeldHaken = "HistorieFeldHaken";

    #endregion Konstanten

    #region Felder

    private string myArt;
    private bool myAusleihbar;
    private string myBemerkung;
    private int myBestand;
    private string myBezeichnung;
    private int myLeihfrist;
    private string myNummer;
    private string myPraegung;
    private string mySuffix;
    private string mySyncId;
    private string myHaken;
    private string mytyp;

    #endregion Felder

    #region Konstruktoren

    /// <summary>
    /// Writes the fields directly, so myBestand stays 0 without going through the clamping in the
    /// Bestand setter. myHaken stays null, which lets BsonIgnoreIfNull leave it out of serialized
    /// documents.
    /// </summary>
    public KeySchluessel()
    {
      myArt = string.Empty;
      myBemerkung = string.Empty;
      myBezeichnung = string.Empty;
      myNummer = string.Empty;
      myPraegung = string.Empty;
      mytyp = string.Empty;
      myAusleihbar = true;
      mySuffix = "1";
      myLeihfrist = 31;
      mySyncId = string.Empty;
      MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
      Version = 1;
      GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
    }

    /// <summary>
    /// Sets the same defaults as the parameterless constructor, plus the given id. The two bodies
    /// are copies of each other, so a new default must be added to both.
    /// </summary>
    public KeySchluessel(string id)
    {
      Id = id;
      myArt = string.Empty;
      myBemerkung = string.Empty;
      myBezeichnung = string.Empty;
      myNummer = string.Empty;
      myPraegung = string.Empty;
      mytyp = string.Empty;
      myAusleihbar = true;
      mySuffix = "1";
      myLeihfrist = 31;
      mySyncId = string.Empty;
      MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
      Version = 1;
      GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
    }

    #endregion Konstruktoren

    #region Properties
    /// <summary>
    /// Joins Nummer and Suffix with " - " only when group features are off; for example, Nummer
    /// "12" and Suffix "1" give "12 - 1". With group features on it returns null, and
    /// Schluesselgruppe carries Nummer instead.
    /// </summary>
    public string AnzeigeNummerSuffix
    {
      get
      {
        if (!KeyMainVorgaben.HasGroupFeatures)
        {
          return myNummer + " - " + mySuffix;
        }

        return null;
      }
    }

    public string Art
    {
      get => myArt;

      set => myArt = value;
    }

    public bool Ausleihbar
    {
      get => myAusleihbar;

      set => myAusleihbar = value;
    }

    public string Bemerkung
    {
      get => myBemerkung;

      set => myBemerkung = value;
    }

    /// <summary>
    /// Clamps the value into the range KeyMainVorgaben.MinBestandSchluessel to
    /// MaxBestandSchluessel, checking the maximum first. With a maximum of 10, setting 15 stores
    /// 10; with a minimum of 0, setting -3 stores 0.
    /// </summary>
    public int Bestand
    {
      get => myBestand;

      set
      {
        if (value > KeyMainVorgaben.MaxBestandSchluessel)
        {
          myBestand = KeyMainVorgaben.MaxBestandSchluessel;
          return;
        }

        if (value < KeyMainVorgaben.MinBestandSchluessel)
        {
          myBestand = KeyMainVorgaben.MinBestandSchluessel;
          return;
        }

        myBestand = value;
      }
    }

    public string Bezeichnung
    {
      get => myBezeichnung;

      set => myBezeichnung = value;
    }

    public int Leihfrist
    {
      get => myLeihfrist;

      set => myLeihfrist = value;
    }

    public string Nummer
    {
      get => myNummer;

      set => myNummer = value;
    }

    public string Praegung
    {
      get => myPraegung;

      set => myPraegung = value;
    }

    /// <summary>
    /// The constructors leave this null, and while it is null BsonIgnoreIfNull omits it from
    /// serialized documents.
    /// </summary>
    [BsonIgnoreIfNull]
    public string Haken
    {
      get => myHaken;
      set => myHaken = value;
    }

    /// <summary>
    /// Returns Nummer when group features are on and null otherwise, the opposite case to
    /// AnzeigeNummerSuffix. ToDictionary and ToBson turn the null into an empty string.
    /// </summary>
    public string Schluesselgruppe
    {
      get
      {
        if (KeyMainVorgaben.HasGroupFeatures)
        {
          return myNummer;
        }

        return null;
      }
    }

    public string Suffix
    {
      get => mySuffix;

      set => mySuffix = value;
    }

    public string SyncId
    {
      get => mySyncId;

      set => mySyncId = value;
    }

    public string Typ
    {
      get => mytyp;

      set => mytyp = value;
    }

    #endregion Properties

    #region Methoden

    /// <summary>
    /// Prüft die Werte und setzt sie auf empty wenn null oder whitespace enthalten ist
    /// </summary>
    public KeySchluessel CheckForEmpty()
    {
      // Assigns the fields rather than the properties and leaves Bestand, Leihfrist and Ausleihbar
      // untouched. Returning this lets callers chain the call after construction.
      myArt = KonvertEmptyString(myArt);
      myBemerkung = KonvertEmptyString(myBemerkung);
      myBezeichnung = KonvertEmptyString(myBezeichnung);
      myNummer = KonvertEmptyString(myNummer);
      myPraegung = KonvertEmptyString(myPraegung);
      mySuffix = KonvertEmptyString(mySuffix);
      mySyncId = KonvertEmptyString(mySyncId);
      mytyp = KonvertEmptyString(mytyp);
      // Haken is included although the constructors leave it null, so after this call its value
      // depends on what KonvertEmptyString returns for null.
      myHaken = KonvertEmptyString(myHaken);
      return this;
    }

    public bool IsValid()
    {
      // Runs a full validation on every call; the result is not cached.
      return Validiere().IsValid;
    }

    public virtual Dictionary<string, string> ToDictionary()
    {
      // Builds the placeholder map for templates. Ausleihbar becomes "Ja" or "Nein", numbers use
      // ToString in the current culture, and Schluesselgruppe is empty unless group features are
      // on. Barcode comes from the base type. The method is virtual, so subclasses can replace the
      // map.
      return new Dictionary<string, string>
      {
        {"tmplSchluesselBestand", myBestand.ToString() },
        {"tmplSchluesselArt", myArt ?? string.Empty },
        {"tmplSchluesselAusleihbar", myAusleihbar ? "Ja" : "Nein" },
        {"tmplSchluesselBemerkung", myBemerkung ?? string.Empty },
        {"tmplSchluesselBezeichnung", myBezeichnung ?? string.Empty },
        {"tmplSchluesselLeihfrist", myLeihfrist.ToString() },
        {"tmplSchluesselPraegung", myPraegung ?? string.Empty},
        {"tmplSchluesselNummer", myNummer ?? string.Empty},
        {"tmplSchluesselSchluesselgruppe", Schluesselgruppe ?? string.Empty},
        {"tmplSchluesselSuffix", mySuffix ?? string.Empty},
        {"tmplSchluesselTyp", mytyp },
        {"tmplSchluesselHaken", myHaken },
        {"tmplSchluesselBarcode", Barcode ?? string.Empty }
      };
    }

    public BsonDocument ToBson()
    {
      // Builds the document by hand with every value as a string, so Bestand, Leihfrist and the
      // Ja/Nein flag are stored as text. Null strings are replaced by empty ones, so all thirteen
      // keys are always present; Barcode and other base data are not included.
      var bson = new BsonDocument();
      bson.Add("SyncId", SyncId ?? string.Empty);
      bson.Add("Bestand", myBestand.ToString());
      bson.Add("Art", myArt ?? string.Empty);
      bson.Add("Ausleihbar", myAusleihbar ? "Ja" : "Nein");
      bson.Add("Bemerkung", myBemerkung ?? string.Empty);
      bson.Add("Bezeichnung", myBezeichnung ?? string.Empty);
      bson.Add("Leihfrist", myLeihfrist.ToString());
      bson.Add("Praegung", myPraegung ?? string.Empty);
      bson.Add("Nummer", myNummer ?? string.Empty);
      bson.Add("Schluesselgruppe", Schluesselgruppe ?? string.Empty);
      bson.Add("Suffix", mySuffix ?? string.Empty);
      bson.Add("Typ", mytyp ?? string.Empty);
      bson.Add("Haken", myHaken ?? string.Empty);
      return bson;
    }

    public override ValidationResult Validiere()
    {
      // Creates a new KeySchluesselValidator on each call and applies it to this instance.
      return new KeySchluesselValidator().Validate(this);
    }

    /// <summary>
    /// Erstellt eine Kopie des Schlüssels
    /// </summary>
    public KeySchluessel Copy()
    {
      // MemberwiseClone copies each field's value, so the strings and numbers of this class are
      // independent afterwards, while any objects referenced by base fields are shared with the
      // original.
      return MemberwiseClone() as KeySchluessel;
    }

    /// <summary>
    /// Vergleichs dieses Objektes mit dem Übergebenen Objekt
    /// Es werden alle Felder des Objektes mit dem übergebenen Objekt verglichen und alle Unterschiede
    /// als Historie zurückgegeben
    /// </summary>
    /// <param name="value">
    /// Objekt welches mit diesem Objekt verglichen wird
    /// </param>
    /// <param name="rotate">
    /// Werte werden umgedreht, bedeutet, dass die Quelle und das Ziel vertauscht werden. Dadurch kann man
    /// die Werte sehen die hinzugefügt über gelöscht wurden.
    /// </param>
    /// <returns>
    /// Gibt alle gefundenen Unterschiede anhand der verglichenen Objekte zurück
    /// </returns>
    public KeyHistorieDataCollection Vergleiche(KeySchluessel value, bool rotate)
    {
      // Starts empty; only non-null results from ErzeugeHistorie are added, in the order of the
      // blocks below.
      var collection = new KeyHistorieDataCollection();

      // Art
      var h = PropertyHelper.ErzeugeHistorie(myArt, value == null ? "-" : value.Art, HistorieFeldArt, rotate);
      // When value is null, string fields are compared against "-" as a placeholder for the
      // missing counterpart.
      if (h != null)
        collection.Add(h);

      // Ausleihbar
      h = PropertyHelper.ErzeugeHistorie(myAusleihbar, value != null && value.Ausleihbar, HistorieFeldAusleihbar, rotate);
      // Ausleihbar has no separate placeholder: a null value is read as false, so it cannot be
      // told apart from a real false.
      if (h != null)
        collection.Add(h);

      // Bemerkung
      h = PropertyHelper.ErzeugeHistorie(myBemerkung, value == null ? "-" : value.Bemerkung, HistorieFeldBemerkung, rotate);
      if (h != null)
        collection.Add(h);

      // Bestand
      h = PropertyHelper.ErzeugeHistorie(myBestand, value == null ? -1 : value.Bestand, HistorieFeldBestand, rotate);
      // Numeric fields use -1 as the placeholder. For example, a default key compared with null
      // passes Bestand 0 against -1.
      if (h != null)
        collection.Add(h);

      // Bezeichnung
      h = PropertyHelper.ErzeugeHistorie(myBezeichnung, value == null ? "-" : value.Bezeichnung, HistorieFeldBezeichnung, rotate);
      if (h != null)
        collection.Add(h);

      // Leihfrist
      h = PropertyHelper.ErzeugeHistorie(myLeihfrist, value == null ? -1 : value.Leihfrist, HistorieFeldLeihfrist, rotate);
      if (h != null)
        collection.Add(h);

      // Nummer
      h = PropertyHelper.ErzeugeHistorie(myNummer, value == null ? "-" : value.Nummer, HistorieFeldNummer, rotate);
      if (h != null)
        collection.Add(h);

      // Praegung
      h = PropertyHelper.ErzeugeHistorie(myPraegung, value == null ? "-" : value.Praegung, HistorieFeldPraegung, rotate);
      if (h != null)
        collection.Add(h);

      // Suffix
      h = PropertyHelper.ErzeugeHistorie(mySuffix, value == null ? "-" : value.Suffix, HistorieFeldSuffix, rotate);
      if (h != null)
        collection.Add(h);

      // SyncId
      h = PropertyHelper.ErzeugeHistorie(mySyncId, value == null ? "-" : value.SyncId, HistorieFeldSyncId, rotate);
      if (h != null)
        collection.Add(h);

      // Haken
      h = PropertyHelper.ErzeugeHistorie(myHaken, value == null ? "-" : value.Haken, HistorieFeldHaken, rotate);
      // Haken is compared before Typ, unlike the order of the constants and of ToBson.
      if (h != null)
        collection.Add(h);

      // Typ
      h = PropertyHelper.ErzeugeHistorie(mytyp, value == null ? "-" : value.Typ, HistorieFeldTyp, rotate);
      if (h != null)
        collection.Add(h);

      //Compound
      var col = PropertyHelper.VergleicheCompound(this, value, rotate);
      // Appends the differences of the shared KeyCompound data after the key's own fields. The
      // returned collection replaces the local one, so the result of AddToCollection must be kept.
      collection = PropertyHelper.AddToCollection(collection, col);

      // Rückgabe des Collections
      if (collection.Count > 0)
        return collection;
      // When nothing differs, the method returns null rather than an empty collection, so callers
      // must check for null.
      return null;
    }

    #endregion Methoden
  }
}
