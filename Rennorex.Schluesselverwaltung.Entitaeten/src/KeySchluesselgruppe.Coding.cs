using FluentValidation.Results;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  /// <summary>
  /// A key group: only Bemerkung, Bezeichnung and SyncId plus the shared base fields, with the same
  /// default MandantId, GroupId and Version 1 as a key.
  /// </summary>
  [Serializable]
  public class KeySchluesselgruppe : KeyCompound
  {
    #region Konstanten

    private const string HistorieFeldBemerkung = "HistorieFeldBemerkung";
    private const string HistorieFeldBezeichnung = "HistorieFeldBezeichnung";
    private const string HistorieFeldSyncId = "HistorieFeldSyncId";

    #endregion Konstanten

    #region Felder

    private string myBemerkung;
    private string myBezeichnung;
    private string mySyncId;

    #endregion Felder

    #region Konstruktoren

    public KeySchluesselgruppe()
    {
      myBemerkung = string.Empty;
      myBezeichnung = string.Empty;
      mySyncId = string.Empty;
      MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
      Version = 1;
      GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
    }

    #endregion Konstruktoren

    #region Properties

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
    public KeySchluesselgruppe CheckForEmpty()
    {
      // Unlike KeySchluessel, this assigns through the public setters.
      Bemerkung = KonvertEmptyString(myBemerkung);
      Bezeichnung = KonvertEmptyString(myBezeichnung);
      SyncId = KonvertEmptyString(mySyncId);
      return this;
    }

    public bool IsValid()
    {
      return Validiere().IsValid;
    }

    /// <summary>
    /// Only name and remark go into the template; SyncId is exported only in ToBson.
    /// </summary>
    public Dictionary<string, string> ToDictionary()
    {
      return new Dictionary<string, string>
      {
          {"tmplSchluesselgruppeBezeichnung", Bezeichnung ?? string.Empty },
          {"tmplSchluesselgruppeBemerkung", Bemerkung ?? string.Empty }
      };
    }

    public BsonDocument ToBson()
    {
      var bson = new BsonDocument();
      bson.Add("Bezeichnung", Bezeichnung ?? string.Empty);
      bson.Add("Bemerkung", Bemerkung ?? string.Empty);
      bson.Add("SyncId", SyncId ?? string.Empty);
      return bson;
    }

    public override ValidationResult Validiere()
    {
      return new KeySchluesselgruppeValidator().Validate(this);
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
    public KeyHistorieDataCollection Vergleiche(KeySchluesselgruppe value, bool rotate)
    {
      var collection = new KeyHistorieDataCollection();

      // Bemerkung
      var h = PropertyHelper.ErzeugeHistorie(myBemerkung, value == null ? "-" : value.Bemerkung, HistorieFeldBemerkung, rotate);
      if (h != null)
        collection.Add(h);

      // Bezeichnung
      h = PropertyHelper.ErzeugeHistorie(myBezeichnung, value == null ? "-" : value.Bezeichnung, HistorieFeldBezeichnung, rotate);
      if (h != null)
        collection.Add(h);

      // SyncId
      h = PropertyHelper.ErzeugeHistorie(mySyncId, value == null ? "-" : value.SyncId, HistorieFeldSyncId, rotate);
      if (h != null)
        collection.Add(h);

      //Compound
      var col = PropertyHelper.VergleicheCompound(this, value, rotate);
      collection = PropertyHelper.AddToCollection(collection, col);

      // Rückgabe des Collections
      if (collection.Count > 0)
        return collection;
      return null;
    }

    #endregion Methoden
  }
}
