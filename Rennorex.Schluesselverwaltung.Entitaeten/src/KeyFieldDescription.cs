namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  /// <summary>
  /// The key field description.
  /// </summary>
  public class KeyFieldDescription
  {
    /// <summary>
    /// The options.
    /// </summary>
    public enum Options
    {
      /// <summary>
      /// The view.
      /// </summary>
      view,

      /// <summary>
      /// The hide.
      /// </summary>
      hide,

      /// <summary>
      /// The edit.
      /// </summary>
      edit
    }

    /// <summary>
    /// Gets or sets the id.
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets the titel.
    /// </summary>
    public string Titel { get; set; }

    /// <summary>
    /// Gets or sets the current option.
    /// </summary>
    public Options CurrentOption { get; set; }

    /// <summary>
    /// Gets or sets the title description.
    /// </summary>
    public string TitleDescription { get; set; }

    /// <summary>
    /// Gets or sets the pattern.
    /// </summary>
    public string Pattern { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="KeyFieldDescription"/> class.
    /// </summary>
    /// <param name="attr">
    /// The attr.
    /// </param>
    public KeyFieldDescription(KeyAttribute attr)
    {
      this.Titel = attr.Titel;
      this.TitleDescription = attr.Titel;
      // A pattern of "*" accepts any value.
      this.Pattern = "*";
      this.Id = attr.Id;
      // Hidden is the default for any Wert other than "2" or "3", including null, so the check for
      // "1" only confirms that default.
      this.CurrentOption = Options.hide;
      if (attr.Wert == "1") this.CurrentOption = Options.hide;
      // "2" maps to edit and "3" to view. These codes do not follow the order of the enum members.
      if (attr.Wert == "2") this.CurrentOption = Options.edit;
      if (attr.Wert == "3") this.CurrentOption = Options.view;
    }
  }
}
