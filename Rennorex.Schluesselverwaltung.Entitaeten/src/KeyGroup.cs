namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  using System;
  using MongoDB.Bson;
  using MongoDB.Bson.Serialization.Attributes;
  using Liste;

  /// <summary>
  /// Die Datenbank-Klasse <c>KeyGroup</c> beschreibt eine Anwendergruppe.
  /// </summary>
  public class KeyGroup : RightsCompound
  {
    /// <summary>
    /// The constant values are the keys stored with each history entry, so changing them separates
    /// new entries from existing ones.
    /// </summary>
    private const string HistorieFeldActive = "HistorieFeldAktiv";

    private const string HistorieFeldGroupId = "HistorieFeldGroupId";

    private const string HistorieFeldGroupName = "HistorieFeldGroupName";

    private const string HistorieFeldMandantId = "HistorieFeldMandantId";

    private const string HistorieFeldeMail = "HistorieFeldEMail";

    private const string HistorieFeldSyncid = "HistorieFeldSyncid";

    /// <summary>
    /// Gets or sets the group name.
    /// </summary>
    public string GroupName { get; set; }

    /// <summary>
    /// Mit dieser Funktion soll der Indexwert neu gesetzt werden.
    /// Das ist beispielsweise bei einem Insert der Fall.
    /// </summary>
    /// <param name="id">die Id des Datensatzes.</param>
    public void SetGroupId(string id)
    {
      // Used after an insert to take over the record id that was assigned.
      GroupId = id;
    }

    /// <summary>
    /// Gets or sets the email.
    /// </summary>
    [BsonDefaultValue("")]
    public string Email { get; set; }

    /// <summary>
    /// Konstruktor der Klasse <c>KeyGroup</c>.
    /// </summary>
    /// <param name="groupname">Gruppenname.</param>
    public KeyGroup(string groupname)
    {
      this.Active = true;
      // A new random id is generated here, whereas the parameterless constructor leaves the id
      // empty until SetGroupId runs.
      this.GroupId = Guid.NewGuid().ToString();
      this.GroupName = groupname;
      this.Email = string.Empty;
      this.SyncId = string.Empty;
      // Every constructor assigns this fixed tenant id. The two-argument constructor leaves Email
      // and SyncId null.
      this.MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
    }

    /// <summary>
    /// Konstruktor der Klasse <c>KeyGroup</c>.
    /// </summary>
    /// <param name="groupname">Bezeichnung der Anwendergruppe.</param>
    /// <param name="groupid">Id der Anwendergruppe.</param>
    public KeyGroup(string groupname, string groupid)
    {
      this.Active = true;
      this.GroupId = groupid;
      this.GroupName = groupname;
      this.MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
    }

    /// <summary>
    /// Konstruktor der Klasse <c>KeyGroup</c>.
    /// </summary>
    public KeyGroup()
    {
      this.Active = true;
      this.GroupId = string.Empty;
      this.GroupName = string.Empty;
      this.Email = string.Empty;
      this.SyncId = string.Empty;
      this.MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
    }

    /// <summary>
    /// Die Konvertierung zu einem BSON-Dokument.
    /// </summary>
    /// <returns>Das BSON-Dokument.</returns>
    public BsonDocument ToBson()
    {
      BsonDocument myBson = new BsonDocument();
      // Active is stored as the text "Ja"/"Nein", not as a boolean. Null strings become empty so
      // each field is always present.
      myBson.Add("Active", this.Active ? "Ja" : "Nein");
      myBson.Add("GroupId", this.GroupId ?? string.Empty);
      myBson.Add("GroupName", this.GroupName ?? string.Empty);
      myBson.Add("EMail", this.Email ?? string.Empty);
      myBson.Add("MandantId", this.MandantId ?? string.Empty);
      myBson.Add("SyncId", this.SyncId ?? string.Empty);

      return myBson;
    }

    /// <summary>
    /// The check for empty.
    /// </summary>
    /// <returns>
    /// The <see cref="KeyGroup"/>.
    /// </returns>
    public KeyGroup CheckForEmpty()
    {
      // Returns the same instance unchanged.
      return this;
    }

    /// <summary>
    /// Vergleicht die Instanz mit einer weiteren Instanz auf Werteunterschiede. Die Anwender werden
    /// zeilenweise nach Anwender-Id verglichen.
    /// </summary>
    /// <param name="value">Die zu vergleichende Instanz.</param>
    /// <param name="rotate">true - Stellt die Sichten um. Es wird agesehen durch das das neuere Objekt auf das Alte</param>
    /// <returns>KeyHistorieDataCollection.
    /// false - Es wird angesehen, mit welchem alten Wert das aktuelle Objekt verändert wurde.</returns>
    public KeyHistorieDataCollection Vergleiche(KeyGroup value, bool rotate)
    {
      KeyHistorieDataCollection items = new KeyHistorieDataCollection();
      // A null comparison object counts as inactive for Active and as "-" for the text fields, so
      // comparing against null records every set field as a change.
      KeyHistorieData item = PropertyHelper.ErzeugeHistorie(this.Active, value != null && value.Active, HistorieFeldActive, rotate);
      if (item != null)
      {
        items.Add(item);
      }

      item = PropertyHelper.ErzeugeHistorie(this.Email, value == null ? "-" : value.Email, HistorieFeldeMail, rotate);
      if (item != null)
      {
        items.Add(item);
      }

      item = PropertyHelper.ErzeugeHistorie(this.GroupId, value == null ? "-" : value.GroupId, HistorieFeldGroupId, rotate);
      if (item != null)
      {
        items.Add(item);
      }

      item = PropertyHelper.ErzeugeHistorie(this.GroupName, value == null ? "-" : value.GroupName, HistorieFeldGroupName, rotate);
      if (item != null)
      {
        items.Add(item);
      }

      item = PropertyHelper.ErzeugeHistorie(this.MandantId, value == null ? "-" : value.MandantId, HistorieFeldMandantId, rotate);
      if (item != null)
      {
        items.Add(item);
      }

      item = PropertyHelper.ErzeugeHistorie(this.SyncId, value == null ? "-" : value.SyncId, HistorieFeldSyncid, rotate);
      if (item != null)
      {
        items.Add(item);
      }

      // Differences in rights are compared by the shared helper and appended after the group's own
      // fields.
      var rechte = PropertyHelper.VergleicheCompound(this, value, rotate);
      items = PropertyHelper.AddToCollection(items, rechte);
      // Returns null rather than an empty collection when nothing differs. Callers must check for
      // null.
      if (items.Count > 0)
      {
        return items;
      }

      return null;
    }
  }
}
