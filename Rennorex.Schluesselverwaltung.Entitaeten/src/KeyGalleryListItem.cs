namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  using System;

  /// <summary>
  /// The key gallery list item.
  /// </summary>
  public class KeyGalleryListItem
  {
    /// <summary>
    /// Gets or sets the txt title.
    /// </summary>
    public string TxtTitle { get; set; }

    /// <summary>
    /// Gets or sets the txt tool tip.
    /// </summary>
    public string TxtToolTip { get; set; }

    /// <summary>
    /// Gets or sets the txt tool tip description.
    /// </summary>
    public string TxtToolTipDescription { get; set; }

    /// <summary>
    /// Gets or sets the txt command id.
    /// </summary>
    public string TxtCommandId { get; set; }

    /// <summary>
    /// Gets or sets the image uri.
    /// </summary>
    public Uri ImageUri { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="KeyGalleryListItem"/> class.
    /// </summary>
    /// <param name="text">
    /// The text.
    /// </param>
    /// <param name="cmd">
    /// The cmd.
    /// </param>
    /// <param name="title">
    /// The title.
    /// </param>
    /// <param name="desc">
    /// The desc.
    /// </param>
    /// <param name="typ">
    /// The typ.
    /// </param>
    public KeyGalleryListItem(string text, string cmd, string title, string desc, int typ)
    {
      this.TxtTitle = text;
      this.TxtCommandId = cmd;
            this.TxtToolTip = title;
            this.TxtToolTipDescription = desc;
      // Any typ from 1 to 6 replaces this default image. Other values keep the default.
      this.ImageUri = new Uri("pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/large/reporting.png", UriKind.Absolute);
            // Pack URIs resolve to resources in the dialogs assembly. Renaming that assembly or an
            // image breaks these paths when they are loaded.
            if (typ == 1) this.ImageUri = new Uri(
                        "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/large/reportpdf.png",
                        UriKind.Absolute);
      if (typ == 2) 
              this.ImageUri = new Uri(
                "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/large/exportcsv.png",
                UriKind.Absolute);
      if (typ == 3) 
              this.ImageUri = new Uri(
                "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/large/importcsv.png",
                UriKind.Absolute);
      if (typ == 4) this.ImageUri = new Uri("pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/large/importsoft.png", UriKind.Absolute);
      if (typ == 5) this.ImageUri = new Uri(
        "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/large/importprev.png",
        UriKind.Absolute);
      if (typ == 6) this.ImageUri = new Uri(
        "pack://application:,,,/Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;component/images/large/exportnext.png",
        UriKind.Absolute);
    }
  }
}
