/*
 * Represents a cylinder loan that ties a KeyEntleihe to the affected cylinder and person and turns
 * all of it into one placeholder map for templates. ToDictionary merges the loan's own values with
 * the cylinder's and the person's maps, so both objects must be non-null when it runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  [Serializable]
  public class KeyZylinderEntleihe : KeyEntleihe
  {
    #region Felder

    private KeyPerson myBetroffenePerson;
    private KeyZylinder myBetroffenerZylinder;

    #endregion Felder

    #region Konstruktoren

    public KeyZylinderEntleihe()
    {
      // Starts with initialized cylinder and person objects, each passed through its
      // CheckForEmpty, so ToDictionary works before real objects are assigned.
      myBetroffenerZylinder = GetKeyZylinder();
      myBetroffenePerson = GetKeyPerson();
    }

    #endregion Konstruktoren

    #region Properties

    public KeyPerson BetroffenePerson
    {
      get => myBetroffenePerson;
      set => myBetroffenePerson = value;
    }

    public KeyZylinder BetroffenerZylinder
    {
      get => myBetroffenerZylinder;
      set => myBetroffenerZylinder = value;
    }

    #endregion Properties

    #region Methoden

    public override Dictionary<string, string> ToDictionary()
    {
      // Dates use the current culture's short date format. For a Dauerleihe, the return date shows
      // "-" instead of a date.
      return DictionaryHelper.Add(DictionaryHelper.Add(new Dictionary<string, string>
      {
        {"tmplZylinderEntleiheAnzahl" , Anzahl.ToString(CultureInfo.CurrentCulture) },
        {"tmplZylinderEntleiheAusleihDatum" , AusleihDatum.ToShortDateString() },
        {"tmplZylinderEntleiheBemerkung" , Bemerkung },
        {"tmplZylinderEntleiheDauerleihe" , Dauerleihe ? "Ja" : "Nein"},
        {"tmplZylinderEntleiheRueckgabeDatum" , Dauerleihe ? "-" :RueckgabeDatum.ToShortDateString() }
      }, myBetroffenerZylinder.ToDictionary()), myBetroffenePerson.ToDictionary());
    }

    private static KeyPerson GetKeyPerson()
    {
      var result = new KeyPerson();
      return result.CheckForEmpty();
    }

    private static KeyZylinder GetKeyZylinder()
    {
      var result = new KeyZylinder();
      return result.CheckForEmpty();
    }

    #endregion Methoden
  }
}
