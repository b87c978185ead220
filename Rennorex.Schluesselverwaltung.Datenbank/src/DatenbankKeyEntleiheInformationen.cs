using System;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Mongo;


namespace Rennorex.Schluesselverwaltung.Datenbank
{
  /// <summary>
  /// Read-only facade over MongoKeyEntleiheInformationen returning
  /// KeyEntleiheInformationenCollection; errors surface only through its own LastError, separate
  /// from DatenbankKeyEntleihe.LastError.
  /// </summary>
  public static class DatenbankKeyEntleiheInformationen
  {
    #region EventHandler

    /// <summary>
    /// Keeps the event argument instance, so the next RemoveLastError clears that object's fields.
    /// </summary>
    static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
    {
      LastError = e;
    }

    /// <summary>
    /// Clears in place so a held LastError reference shows the reset.
    /// </summary>
    private static void RemoveLastError()
    {
      LastError.FehlerCode = 0;
      LastError.FehlerText = String.Empty;
    }

    #endregion EventHandler

    #region Dauerleihen

    /// <summary>
    /// Sucht alle Auschecks und erstellt eine Entleih-Klasse
    /// </summary>
    /// <returns></returns>
    public static KeyEntleiheInformationenCollection AlleDauerEntleihen()
    {
      RemoveLastError();

      // A new data object per call; the handler is attached before the query so errors of this
      // call reach LastError.
      MongoKeyEntleiheInformationen daten = new MongoKeyEntleiheInformationen();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleDauerEntleihen();
    }

    #endregion Dauerleihen

    #region AlleEntleihen

    /// <summary>
    /// Sucht alle Auschecks und erstellt eine Entleih-Klasse
    /// </summary>
    /// <returns></returns>
    public static KeyEntleiheInformationenCollection AlleEntleihen()
    {
      RemoveLastError();

      MongoKeyEntleiheInformationen daten = new MongoKeyEntleiheInformationen();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleEntleihen();
    }

    #endregion AlleEntleihen

    #region AlleEntleihenEinerEntitaet

    /// <summary>
    /// Gibt die gesammelten Entleihen einer Entität zurück. Es wird die EntitätsID mitgegeben.
    /// </summary>
    /// <param name="entitaet">Die EntitaetsID</param>
    /// <returns></returns>
    public static KeyEntleiheInformationenCollection AlleEntleihenEinerEntitaet(string entitaet)
    {
      RemoveLastError();

      MongoKeyEntleiheInformationen daten = new MongoKeyEntleiheInformationen();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleEntleihenEinerEntitaet(entitaet);
    }

    #endregion AlleEntleihenEinerEntitaet

    #region AlleEntleihenEinerPerson

    /// <summary>
    /// Gibt die gesammelten Entleihen einer Person zurück. Es wird die PersonsID mitgegeben.
    /// </summary>
    /// <param name="person">Die PersonsID</param>
    /// <returns></returns>
    public static KeyEntleiheInformationenCollection AlleEntleihenEinerPerson(string person)
    {
      RemoveLastError();

      MongoKeyEntleiheInformationen daten = new MongoKeyEntleiheInformationen();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleEntleihenEinerPerson(person);
    }

    #endregion AlleEntleihenEinerPerson

    #region AlleSchluesselEntleihen

    /// <summary>
    /// Sucht alle entliehenen Schlüssel, und gibt diese als Entleihe an den Aufrufer zurück.
    /// </summary>
    /// <returns></returns>
    public static KeyEntleiheInformationenCollection AlleSchluesselEntleihen()
    {
      RemoveLastError();

      MongoKeyEntleiheInformationen daten = new MongoKeyEntleiheInformationen();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleSchluesselEntleihen();
    }

    #endregion AlleSchluesselEntleihen

    #region AlleEntleihenVonZylinderX

    /// <summary>
    /// Wählt alle Verlihen die ein Zylinder in sich hat
    /// </summary>
    /// <returns></returns>
    public static KeyEntleiheInformationenCollection AlleEntleihenVonZylinderX(KeyZylinder zylinder)
    {
      // The zylinder is forwarded unchecked; handling of null is up to the data object.
      RemoveLastError();

      MongoKeyEntleiheInformationen daten = new MongoKeyEntleiheInformationen();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleEntleihenVonZylinderX(zylinder);
    }

    #endregion AlleEntleihenVonZylinderX

    #region AlleEntleihenVonSchluesselX

    /// <summary>
    /// Sucht alle Entleihen dieses Schlüssels, und erstellt eine Entleihliste für den Aufrufer
    /// </summary>
    /// <returns></returns>
    public static KeyEntleiheInformationenCollection AlleEntleihenVonSchluesselX(KeySchluessel schluessel)
    {
      // The schluessel is forwarded unchecked, like the cylinder variant.
      RemoveLastError();

      MongoKeyEntleiheInformationen daten = new MongoKeyEntleiheInformationen();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleEntleihenVonSchluesselX(schluessel);
    }

    #endregion AlleEntleihenVonSchluesselX

    #region AlleZylinderEntleihen

    /// <summary>
    /// Sucht alle Auschecks und erstellt eine Entleih-Klasse
    /// </summary>
    /// <returns></returns>
    public static KeyEntleiheInformationenCollection AlleZylinderEntleihen()
    {
      RemoveLastError();

      MongoKeyEntleiheInformationen daten = new MongoKeyEntleiheInformationen();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleZylinderEntleihen();
    }

    #endregion AlleZylinderEntleihen

    #region AlleSchluesselEntleihenEinerPerson

    /// <summary>
    /// Gibt alle Schlüssel zurück die einer Person entliehen sind.
    /// </summary>
    /// <param name="person">Die Person</param>
    /// <returns></returns>
    public static KeyEntleiheInformationenCollection AlleSchluesselEntleihenEinerPerson(KeyPerson person)
    {
      // LastError is cleared before each query, so it only reflects errors of the latest call into
      // this class.
      RemoveLastError();

      MongoKeyEntleiheInformationen daten = new MongoKeyEntleiheInformationen();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleSchluesselEntleihenEinerPerson(person);
    }

    #endregion AlleSchluesselEntleihenEinerPerson

    #region AlleZylinderEntleihenEinerPerson

    /// <summary>
    /// Gibt alle Zylinder zurück die einer Person entliehen sind.
    /// </summary>
    /// <param name="person">Die Person</param>
    /// <returns></returns>
    public static KeyEntleiheInformationenCollection AlleZylinderEntleihenEinerPerson(KeyPerson person)
    {
      RemoveLastError();

      MongoKeyEntleiheInformationen daten = new MongoKeyEntleiheInformationen();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleZylinderEntleihenEinerPerson(person);
    }

    #endregion AlleZylinderEntleihenEinerPerson

    /// <summary>
    /// Der letzte Fehler, der im Programm aufgetreten ist.
    /// </summary>
    public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, String.Empty);
  }

}
