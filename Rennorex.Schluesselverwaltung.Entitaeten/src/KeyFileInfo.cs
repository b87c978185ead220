namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  using MongoDB.Bson;
  using MongoDB.Bson.Serialization.Attributes;

  /// <summary>
  /// The key file info.
  /// </summary>
  public class KeyFileInfo
  {
    /// <summary>
    /// Gets or sets the filename.
    /// </summary>
    public string Filename { get; set; }

    /// <summary>
    /// Gets or sets the mandant id.
    /// </summary>
    [BsonDefaultValue("")]
    public string MandantId { get; set; }

    /// <summary>
    /// Gets or sets the enty id.
    /// </summary>
    [BsonDefaultValue("")]
    public string EntityId { get; set; }

    /// <summary>
    /// Gets or sets the file id.
    /// </summary>
    public string FileId { get; set; }

    /// <summary>
    /// Gets or sets the id.
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets the length.
    /// </summary>
    public long Length { get; set; }

    /// <summary>
    /// Gets the txt length.
    /// </summary>
    public string TxtLength
    {
      get
      {
        return this.ToFuzzyByteString(this.Length);
      }
    }

    /// <summary>
    /// Gets or sets the hash.
    /// </summary>
    public string Hash { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether is selected.
    /// </summary>
    public bool IsSelected { get; set; }

    /// <summary>
    /// Gets or sets the file time.
    /// </summary>
    public string FileTime { get; set; }

    /// <summary>
    /// Gets or sets the metadata.
    /// </summary>
    public BsonDocument Metadata { get; set; }

    /// <summary>
    /// Gets or sets the bln show metdata.
    /// </summary>
    [BsonIgnore]
    public bool? BlnShowMetdata { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="KeyFileInfo"/> class.
    /// </summary>
    public KeyFileInfo()
    {
    }

    /// <summary>
    /// Konstruktor.
    /// </summary>
    /// <param name="info">Übergabeparameter.</param>
    public KeyFileInfo(KeyImageFileInfo info)
    {
      this.EntityId = info.EntityId;
      this.MandantId = info.MandantId;
      this.FileId = info.FileId;
      this.Filename = info.Filename;
      this.Metadata = info.Metadata;
      this.FileTime = info.FileTime;
      this.Hash = info.Hash;
      this.Id = info.Id;
      this.Length = info.Length;
    }

    /// <summary>
    /// The to fuzzy byte string.
    /// </summary>
    /// <param name="bytes">
    /// The bytes.
    /// </param>
    /// <returns>
    /// The <see cref="string"/>.
    /// </returns>
    private string ToFuzzyByteString(long bytes)
    {
      double newBytes = bytes;
      string[] suffix =
        {
          "{0} bytes", "{0} KB", "{0} MB", "{0} GB", "{0} TB", "{0} PB", "{0} EB"
        };
      int i = 0;
      // The index never goes past the last suffix, so extremely large values stay in EB instead of
      // indexing out of range.
      while (i < suffix.Length && newBytes >= 1024)
      {
        // Each step divides by 1024 and cuts down to two decimals instead of rounding. For
        // example, 1536 bytes gives "1.5 KB", and 1 048 575 bytes gives 1023.99 KB, which stays
        // below 1024 and so is shown in KB.
        newBytes = (long)(100 * newBytes / 1024) / 100.0;
        i++;
      }

      // Uses the current culture, so the decimal separator follows the user's locale. A length of
      // 0 or a negative length shows as bytes.
      return string.Format(suffix[i], newBytes);
    }
  }
}
