/*
 * Extends KeyZylinder with one boolean flag, IsChecked, which starts false and can be read and
 * written freely; everything else is inherited.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  public class KeyZylinderChecked : KeyZylinder
  {
    #region Felder

    private bool myIsChecked;

    #endregion Felder

    #region Konstruktoren

    public KeyZylinderChecked() : base()
    {
    }

    #endregion Konstruktoren

    #region Properties

    public bool IsChecked
    {
      get => myIsChecked;

      set => myIsChecked = value;
    }

    #endregion Properties
  }
}
