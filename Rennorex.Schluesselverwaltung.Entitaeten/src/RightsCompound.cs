/*
 * Extends KeyCompound with an active flag, an admin flag, a sync id and thirteen BSON documents
 * holding program rights and field rights. Each document has a matching BsonIgnore Meta property
 * that converts it through one BsonDocumentHelper, while MongoDB stores the documents themselves.
 * The constructor creates the helper and empty documents, so a newly constructed instance never
 * passes a null document to the Meta properties.
 */
using MongoDB.Bson;
using System.Collections.ObjectModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{  public class RightsCompound : KeyCompound
  {
    /// <summary>
    /// Created once in the constructor, used by every Meta property and not stored.
    /// </summary>
    private BsonDocumentHelper helper;
    /// <summary>
    /// Source of MandantTitle; the constructor sets it to a new KeyMandant.
    /// </summary>
    private KeyMandant AssignedMandant;

    public bool Active { get; set; }

    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public BsonDocumentHelper Helper { get { return helper; } }

    /// <summary>
    /// Not stored; returns the assigned mandant's Bezeichnung, or an empty string when no mandant
    /// object is held.
    /// </summary>
    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public string MandantTitle
    {
      get
      {
        if (AssignedMandant != null)
        {
          return AssignedMandant.Bezeichnung;
        }
        return string.Empty;
      }
    }

    public bool IsAdmin { get; set; }

    /// <summary>
    /// Stored as an embedded BSON document, as is each field-rights document below.
    /// </summary>
    public BsonDocument ProgramRights { get; set; }

    public BsonDocument PersonFieldRights { get; set; }

    public BsonDocument SchluesselFieldRights { get; set; }

    public BsonDocument ZylinderFieldRights { get; set; }

    public BsonDocument SchluesselkastenFieldRights { get; set; }

    public BsonDocument SchliessanlageFieldRights { get; set; }

    public BsonDocument LageplanFieldRights { get; set; }

    public BsonDocument TuerFieldRights { get; set; }

    public BsonDocument ObjektFieldRights { get; set; }

    public BsonDocument AnlageFieldRights { get; set; }

    public BsonDocument LiegenschaftFieldRights { get; set; }

    public BsonDocument SchluesselgruppeFieldRights { get; set; }

    public BsonDocument SchluesselbundFieldRights { get; set; }

    /// <summary>
    /// Not stored in the database.
    /// </summary>
    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public bool IsSelected { get; set; }

    /// <summary>
    /// Each read passes the current ProgramRights to helper.ToList with no caching, so replacing
    /// the document affects the next read; the Meta properties below work the same way.
    /// </summary>
    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public ObservableCollection<KeyAttribute> MetaProgramRights { get { return helper.ToList(ProgramRights); } }

    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public ObservableCollection<KeyAttribute> MetaPersonFieldRights { get { return helper.ToList(PersonFieldRights); } }

    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public ObservableCollection<KeyAttribute> MetaSchluesselFieldRights { get { return helper.ToList(SchluesselFieldRights); } }

    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public ObservableCollection<KeyAttribute> MetaZylinderFieldRights { get { return helper.ToList(ZylinderFieldRights); } }

    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public ObservableCollection<KeyAttribute> MetaSchluesselkastenFieldRights { get { return helper.ToList(SchluesselkastenFieldRights); } }

    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public ObservableCollection<KeyAttribute> MetaSchliessanlageFieldRights { get { return helper.ToList(SchliessanlageFieldRights); } }

    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public ObservableCollection<KeyAttribute> MetaLageplanFieldRights { get { return helper.ToList(LageplanFieldRights); } }

    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public ObservableCollection<KeyAttribute> MetaTuerFieldRights { get { return helper.ToList(TuerFieldRights); } }

    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public ObservableCollection<KeyAttribute> MetaObjektFieldRights { get { return helper.ToList(ObjektFieldRights); } }

    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public ObservableCollection<KeyAttribute> MetaAnlageFieldRights { get { return helper.ToList(AnlageFieldRights); } }

    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public ObservableCollection<KeyAttribute> MetaLiegenschaftFieldRights { get { return helper.ToList(LiegenschaftFieldRights); } }

    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public ObservableCollection<KeyAttribute> MetaSchluesselgruppeFieldRights { get { return helper.ToList(SchluesselgruppeFieldRights); } }

    [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
    public ObservableCollection<KeyAttribute> MetaSchluesselbundFieldRights { get { return helper.ToList(SchluesselbundFieldRights); } }

    /// <summary>
    /// A stored document without this field is read back with an empty string instead of null.
    /// </summary>
    [MongoDB.Bson.Serialization.Attributes.BsonDefaultValue("")]
    public string SyncId { get; set; }

    /// <summary>
    /// Sets all thirteen rights documents to empty documents and the mandant to a new KeyMandant;
    /// values assigned later, for example during deserialization, replace these defaults.
    /// </summary>
    public RightsCompound() : base()
    {
      helper = new BsonDocumentHelper();

      ProgramRights = new BsonDocument();
      PersonFieldRights = new BsonDocument();
      SchluesselFieldRights = new BsonDocument();
      ZylinderFieldRights = new BsonDocument();
      SchluesselkastenFieldRights = new BsonDocument();
      SchliessanlageFieldRights = new BsonDocument();
      LageplanFieldRights = new BsonDocument();
      TuerFieldRights = new BsonDocument();
      ObjektFieldRights = new BsonDocument();
      AnlageFieldRights = new BsonDocument();
      LiegenschaftFieldRights = new BsonDocument();
      SchluesselgruppeFieldRights = new BsonDocument();
      SchluesselbundFieldRights = new BsonDocument();
      AssignedMandant = new KeyMandant();
    }
  }
}
