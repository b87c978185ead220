namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  using System;

  /// <summary>
  /// Die Ausleihinformationen in Kombination mit der Ausleihperson
  /// </summary>
  [Serializable]
  public class KeyEntleiheInformationenExtended : KeyEntleiheInformationen
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="KeyEntleiheInformationenExtended"/> class.
    /// </summary>
    public KeyEntleiheInformationenExtended()
    {
      // This creates a person of its own for Entleiher. It does not fill the inherited Person,
      // which stays null.
      this.myPerson = new KeyPerson();
    }

    /// <summary>
    /// Erweiterte Information zu Personen
    /// </summary>
    private KeyPerson myPerson;

    /// <summary>
    /// Personentreffer
    /// </summary>
    public KeyPerson Entleiher
    {
      get
      {
        return this.myPerson;
      }

      set
      {
        this.myPerson = value;
      }
    }
  }
}
