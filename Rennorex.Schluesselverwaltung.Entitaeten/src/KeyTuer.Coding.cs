/*
 * Models a door as a KeyCompound entity with names, a remark, a sync id and an embedded
 * KeyAdresse, and converts it into template placeholders, a flat BSON document, validation results
 * and change history. The address is treated as part of the door throughout: CheckForEmpty,
 * ToDictionary, ToBson and Vergleiche all reach into it, so each of them needs Adresse to be
 * non-null. Vergleiche compares the door's own fields first, then the address, then the compound
 * data.
 */
using FluentValidation.Results;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  [Serializable]
  public class KeyTuer : KeyCompound
  {
    #region Konstanten

    /// <summary>
    /// Labels passed to PropertyHelper.ErzeugeHistorie to tag each history entry with the field it
    /// concerns.
    /// </summary>
    private const string HistorieFeldBemerkung = "HistorieFeldBemerkung";
    private const string HistorieFeldBezeichnung = "HistorieFeldBezeichnung";
    private const string HistorieFeldKurzbezeichnung = "HistorieFeldKurzbezeichnung";
    private const string HistorieFeldSyncId = "HistorieFeldSyncId";

    #endregion Konstanten

    #region Felder

    private string myBemerkung;
    private string myBezeichnung;
    private KeyAdresse myKeyAdresse;
    private string myKurzbezeichnung;
    private string mySyncId;

    #endregion Felder

    #region Konstruktoren

    /// <summary>
    /// Creates the address object so that the address-based methods work on a new door. Unlike the
    /// text fields, mySyncId is not set here and stays null until it is assigned.
    /// </summary>
    public KeyTuer()
    {
      myKeyAdresse = new KeyAdresse();
      myBemerkung = string.Empty;
      myBezeichnung = string.Empty;
      myKurzbezeichnung = string.Empty;
      MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
      Version = 1;
      GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
    }

    #endregion Konstruktoren

    #region Properties

    /// <summary>
    /// The setter accepts null; after that, CheckForEmpty, ToDictionary, ToBson and Vergleiche
    /// throw a NullReferenceException when they reach the address.
    /// </summary>
    public KeyAdresse Adresse
    {
      get => myKeyAdresse;

      set => myKeyAdresse = value;
    }

    public string Bemerkung
    {
      get => myBemerkung;

      set => myBemerkung = value;
    }

    public string Bezeichnung
    {
      get => myBezeichnung;

      set => myBezeichnung = value;
    }

    public string Kurzbezeichnung
    {
      get => myKurzbezeichnung;

      set => myKurzbezeichnung = value;
    }

    public string SyncId
    {
      get => mySyncId;

      set => mySyncId = value;
    }

    #endregion Properties

    #region Methoden

    /// <summary>
    /// Prüft die Werte und setzt sie auf empty wenn null oder whitespace enthalten ist
    /// </summary>
    public KeyTuer CheckForEmpty()
    {
      // Goes through the property setters and replaces the address with the object returned by the
      // address's own CheckForEmpty.
      Adresse = Adresse.CheckForEmpty();
      Bemerkung = KonvertEmptyString(myBemerkung);
      Bezeichnung = KonvertEmptyString(myBezeichnung);
      Kurzbezeichnung = KonvertEmptyString(myKurzbezeichnung);
      SyncId = KonvertEmptyString(mySyncId);
      return this;
    }

    public bool IsValid()
    {
      return Validiere().IsValid;
    }

    public virtual Dictionary<string, string> ToDictionary()
    {
      // Merges the three door placeholders with the address placeholders through
      // DictionaryHelper.Add, so one template can use door and address fields together.
      return DictionaryHelper.Add(new Dictionary<string, string>
      {
        {"tmplTuerBemerkung", Bemerkung ?? string.Empty },
        {"tmplTuerBezeichnung", Bezeichnung ?? string.Empty },
        {"tmplTuerKurzbezeichnung", Kurzbezeichnung ?? string.Empty },
          }, Adresse.ToDictionary());
    }

    public BsonDocument ToBson()
    {
      // Flattens the address into top-level keys prefixed with Adresse_ instead of a nested
      // document. Null strings become empty, so all eleven keys are always present.
      var bson = new BsonDocument();
      bson.Add("Bezeichnung", Bezeichnung ?? string.Empty);
      bson.Add("Kurzbezeichnung", Kurzbezeichnung ?? string.Empty);
      bson.Add("Bemerkung", Bemerkung ?? string.Empty);
      bson.Add("SyncId", SyncId ?? string.Empty);
      bson.Add("Adresse_Name1", Adresse.Name1 ?? string.Empty);
      bson.Add("Adresse_Name2", Adresse.Name2 ?? string.Empty);
      bson.Add("Adresse_Adresse1", Adresse.Adresse1 ?? string.Empty);
      bson.Add("Adresse_Adresse2", Adresse.Adresse2 ?? string.Empty);
      bson.Add("Adresse_Land", Adresse.Land ?? string.Empty);
      bson.Add("Adresse_Ort", Adresse.Ort ?? string.Empty);
      bson.Add("Adresse_Postleitzahl", Adresse.Postleitzahl ?? string.Empty);
      return bson;
    }

    public override ValidationResult Validiere()
    {
      // Creates a new KeyTuerValidator on each call.
      return new KeyTuerValidator().Validate(this);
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
    public KeyHistorieDataCollection Vergleiche(KeyTuer value, bool rotate)
    {
      // When value is null, strings are compared against "-" as a placeholder; only non-null
      // results from ErzeugeHistorie are added.
      var collection = new KeyHistorieDataCollection();

      // Bemerkung
      var h = PropertyHelper.ErzeugeHistorie(myBemerkung, value == null ? "-" : value.Bemerkung, HistorieFeldBemerkung, rotate);
      if (h != null)
        collection.Add(h);

      // Bezeichnung
      h = PropertyHelper.ErzeugeHistorie(myBezeichnung, value == null ? "-" : value.Bezeichnung, HistorieFeldBezeichnung, rotate);
      if (h != null)
        collection.Add(h);

      // Kurzbezeichnung
      h = PropertyHelper.ErzeugeHistorie(myKurzbezeichnung, value == null ? "-" : value.Kurzbezeichnung, HistorieFeldKurzbezeichnung, rotate);
      if (h != null)
        collection.Add(h);

      // SyncId
      h = PropertyHelper.ErzeugeHistorie(mySyncId, value == null ? "-" : value.SyncId, HistorieFeldSyncId, rotate);
      if (h != null)
        collection.Add(h);
      //Objekte
      var object1 = myKeyAdresse.Vergleiche(value?.Adresse, rotate, "");
      // The address compares itself against value?.Adresse, which is null when value is null, with
      // an empty string as the extra argument. Its differences are appended after the door's own
      // fields.
      collection = PropertyHelper.AddToCollection(collection, object1);

      //Compound
      var col = PropertyHelper.VergleicheCompound(this, value, rotate);
      // Compound differences come last; the returned collection replaces the local one.
      collection = PropertyHelper.AddToCollection(collection, col);

      // Rückgabe des Collections
      if (collection.Count > 0)
        return collection;
      // Returns null instead of an empty collection when nothing differs.
      return null;
    }

    #endregion Methoden
  }
}
