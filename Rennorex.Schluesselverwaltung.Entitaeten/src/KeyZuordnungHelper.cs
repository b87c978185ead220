using System.Collections.Generic;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
  /// <summary>
  /// Helpers for assignment lists.
  /// </summary>
  public static class KeyZuordnungHelper
  {
    #region Methoden

    /// <summary>
    /// Erstellt ein Dictionary mit allen rechten Werten der Zuordnungen
    /// Jeder Wert ist nur einmal enthalten
    /// </summary>
    public static Dictionary<string, string> ConvertToDictionary(this KeyZuordnungCollection liste)
    {
      var result = new Dictionary<string, string>();
      foreach (KeyZuordnung zuordnung in liste)
      {
        // Duplicate right-hand values are skipped, because Dictionary.Add throws on a repeated
        // key. A null RechterWert would throw here.
        if (!result.ContainsKey(zuordnung.RechterWert))
        {
          result.Add(zuordnung.RechterWert, zuordnung.RechterWert);
        }
      }
      return result;
    }
    #endregion Methoden
  }
}
