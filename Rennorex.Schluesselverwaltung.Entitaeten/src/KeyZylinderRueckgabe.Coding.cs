/*
 * Represents a cylinder return that ties a KeyRueckgabe to the affected cylinder and person and
 * turns all of it into one placeholder map. ToDictionary merges the return's own values with the
 * cylinder's and the person's maps, so both must be non-null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  [Serializable]
  public class KeyZylinderRueckgabe : KeyRueckgabe
  {
    #region Felder

    private KeyPerson myBetroffenePerson;
    private KeyZylinder myBetroffenerZylinder;

    #endregion Felder

    #region Konstruktoren

    public KeyZylinderRueckgabe()
    {
      // Initialized default objects, each passed through CheckForEmpty, let ToDictionary run
      // before the real cylinder and person are set.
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
      // Unlike the loan, this always formats the return date, using the current culture's short
      // date format.
      return DictionaryHelper.Add(DictionaryHelper.Add(new Dictionary<string, string>
      {
        {"tmplZylinderRueckgabeAnzahl" , Anzahl.ToString(CultureInfo.CurrentCulture) },
        {"tmplZylinderRueckgabeAusleihDatum" , AusleihDatum.ToShortDateString() },
        {"tmplZylinderRueckgabeBemerkung" , Bemerkung },
        {"tmplZylinderRueckgabeRueckgabeDatum" ,RueckgabeDatum.ToShortDateString() }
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
