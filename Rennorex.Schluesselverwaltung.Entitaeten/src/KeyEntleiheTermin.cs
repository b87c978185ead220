namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  /// <summary>
  /// Die Datenbank Klasse <c>KeyEntleiheTermin</c> beschreibt einen Entleihtermin.
  /// </summary>
  public class KeyEntleiheTermin : KeyEntleihe
  {
    /// <summary>
    /// Konstruktor der Datenbankklasse.
    /// </summary>
    public KeyEntleiheTermin()
    {
      // Both display fields start empty rather than null for appointment lists.
      this.myElementBezeichnung = string.Empty;
      this.myAnredeName = string.Empty;
    }

    private string myAnredeName;
    private string myElementBezeichnung;

    /// <summary>
    /// Gets or sets the anrede name.
    /// </summary>
    public string AnredeName
    {
      get
      {
        return this.myAnredeName;
      }

      set
      {
        this.myAnredeName = value;
      }
    }

    /// <summary>
    /// Gets or sets the element bezeichnung.
    /// </summary>
    public string ElementBezeichnung
    {
      get
      {
        return this.myElementBezeichnung;
      }

      set
      {
        this.myElementBezeichnung = value;
      }
    }
  }
}
