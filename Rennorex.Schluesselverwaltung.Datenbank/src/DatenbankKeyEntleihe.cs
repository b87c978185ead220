using System;
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank {
  /// <summary>
  /// Static facade over MongoKeyEntleihe: every call builds a fresh data object, hooks its
  /// ErrorFired to LastError and forwards; errors reach the caller only through LastError, not as
  /// exceptions.
  /// </summary>
  public static class DatenbankKeyEntleihe {
    /// <summary>
    /// Keeps the event argument object itself, so LastError then refers to that instance and a
    /// later RemoveLastError zeroes its fields.
    /// </summary>
    private static void Daten_ErrorFired(object sender, KeyErrorEventArg e) {
      LastError = e;
    }

    /// <summary>
    /// Resets fields in place rather than replacing the object, so anyone holding the LastError
    /// reference sees the cleared state.
    /// </summary>
    private static void RemoveLastError() {
      LastError.FehlerCode = 0;
      LastError.FehlerText = string.Empty;
    }

    /// <summary>
    ///   Sucht alle Auschecks und erstellt eine Entleih-Klasse
    /// </summary>
    /// <returns></returns>
    public static KeyEntleiheCollection AlleDauerEntleihen() {
      RemoveLastError();

      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleDauerEntleihen();
    }

    public static KeyEntleiheCollection AlleEntleihen() {
      RemoveLastError();

      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleEntleihen();
    }

    public static void RemoveAll() {
      RemoveLastError();

      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      daten.RemoveAll();
    }

    /// <summary>
    ///   Gibt die gesammelten Entleihen einer Entität zurück. Es wird die EntitätsID mitgegeben.
    /// </summary>
    /// <param name="entitaet">Die EntitaetsID</param>
    /// <returns></returns>
    public static KeyEntleiheCollection AlleEntleihenEinerEntitaet(string entitaet) {
      RemoveLastError();

      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleEntleihenEinerEntitaet(entitaet);
    }

    /// <summary>
    ///   Gibt eine Summe aller entliehenen Schlüssel einer Entität zurück.
    /// </summary>
    /// <param name="entitaet">Die EntitaetsID</param>
    /// <returns>Die summierte Anzahl, oder -1 wenn die Entitaet NULL ist.</returns>
    public static int BerechnetAlleEntleihenEinerEntitaet(string entitaet) {
      // -1 stays only when the lookup returns null; an empty collection yields 0. Example: loans
      // with Anzahl 2 and 3 give 5.
      int zaehler = -1;

      KeyEntleiheCollection entleihen = AlleEntleihenEinerEntitaet(entitaet);

      if (entleihen != null) {
        zaehler = 0;

        foreach (KeyEntleihe entleihe in entleihen) {
          zaehler += entleihe.Anzahl;
        }
      }

      return zaehler;
    }

    /// <summary>
    ///   Gibt die gesammelten Entleihen einer Person zurück. Es wird die PersonsID mitgegeben.
    /// </summary>
    /// <param name="person">Die PersonsID</param>
    /// <returns></returns>
    public static KeyEntleiheCollection AlleEntleihenEinerPerson(string person) {
      RemoveLastError();

      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleEntleihenEinerPerson(person);
    }

    /// <summary>
    ///   Sucht alle Auschecks und erstellt eine Entleih-Klasse
    /// </summary>
    /// <returns></returns>
    public static KeyEntleiheCollection AlleSchluesselEntleihen() {
      RemoveLastError();

      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleSchluesselEntleihen();
    }

    /// <summary>
    ///   Erstellt einen eindeutigen Barcode für die Tabelle
    /// </summary>
    /// <returns></returns>
    public static string CreateUniqueBarcodeForSchluesselEntleihe() {
      // Loops until CheckForBarcode finds no loan with the generated code; a null result also ends
      // the loop, so a failed lookup returns the code unchecked.
      string barcode;
      KeyEntleiheCollection result;

      do {
        barcode =
          KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.SchluesselEntleihe);

        var daten = new MongoKeyEntleihe();
        daten.ErrorFired += Daten_ErrorFired;

        result = daten.CheckForBarcode(barcode);
      } while (result != null && result.Any());

      return barcode;
    }

    /// <summary>
    ///   Erstellt einen eindeutigen Barcode für die Tabelle
    /// </summary>
    /// <returns></returns>
    public static string CreateUniqueBarcodeForZylinderEntleihe() {
      // Same uniqueness loop as the key barcode, with the cylinder barcode mode.
      string barcode;
      KeyEntleiheCollection result;

      do {
        barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.ZylinderEntleihe);

        var daten = new MongoKeyEntleihe();
        daten.ErrorFired += Daten_ErrorFired;

        result = daten.CheckForBarcode(barcode);
      } while (result != null && result.Any());

      return barcode;
    }

    /// <summary>
    ///   Erstellt einen eindeutigen Barcode für die Tabelle
    /// </summary>
    /// <returns></returns>
    public static string CreateUniqueBarcodeForHistorie() {
      // Same uniqueness loop, with the history barcode mode; it is still checked against the loan
      // collection.
      string barcode;
      KeyEntleiheCollection result;

      do {
        barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Historie);

        var daten = new MongoKeyEntleihe();
        daten.ErrorFired += Daten_ErrorFired;

        result = daten.CheckForBarcode(barcode);
      } while (result != null && result.Any());

      return barcode;
    }

    /// <summary>
    ///   Sucht eine Entleihe mit diesem Barcode.
    /// </summary>
    /// <param name="barcode"></param>
    /// <returns>Entleihe oder NULL</returns>
    public static KeyEntleiheCollection CheckForBarcode(string barcode) {
      // Does not clear LastError first, unlike the listing methods.
      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.CheckForBarcode(barcode);
    }

    /// <summary>
    ///   Sucht alle Auschecks und erstellt eine Entleih-Klasse
    /// </summary>
    /// <returns></returns>
    public static KeyEntleiheCollection AlleZylinderEntleihen() {
      RemoveLastError();

      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleZylinderEntleihen();
    }

    public static KeyEntleiheCollection AlleSchluesselEntleihenEinerPerson(KeyPerson person) {
      RemoveLastError();

      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleSchluesselEntleihenEinerPerson(person);
    }

    public static KeyEntleiheCollection AlleZylinderEntleihenEinerPerson(KeyPerson person) {
      RemoveLastError();

      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.AlleZylinderEntleihenEinerPerson(person);
    }

    /// <summary>
    /// Reduces a loan by neueAnzahl: equal to the stored count deletes the loan, smaller keeps the
    /// remainder, larger returns false without a change.
    /// </summary>
    public static bool AnzahlEntleiheVeraendern(KeyEntleihe entleihe, int neueAnzahl) {
      if (entleihe == null)
        return false;

      // Reloads the stored loan so the comparison uses the saved count, not the caller's copy.
      KeyEntleihe alteEntleihe = LeseEntleihe(entleihe.Id);

      if (alteEntleihe == null) {
        return false;
      }

      if (neueAnzahl == alteEntleihe.Anzahl) {
        if (!LoescheEntleihe(entleihe.Id)) {
          return false;
        }
      } else if (neueAnzahl < alteEntleihe.Anzahl) {
        // The stored count becomes the remainder. Example: Anzahl 5, neueAnzahl 2 leaves 3 on the
        // loan.
        int anzahlDifferenz = alteEntleihe.Anzahl - neueAnzahl;

        alteEntleihe.Anzahl = anzahlDifferenz;

        // The loan is saved before the history entry; if the history fails, false is returned but
        // the reduced count stays saved.
        if (!SchreibeEntleihe(alteEntleihe, false, KeyJournalTyp.AnzahlVeraendert)) {
          return false;
        }

        // eine Statusaenderung macht hier wenig Sinn, weil ich hier eine abgeschlossene Entität verändere.
        if (!DatenbankHistorieHelper.ErstelleHistorie(entleihe, alteEntleihe,
          KeyEintragstyp.EintragstypVeraenderung)) {
          return false;
        }
      } else {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Erfragt die Anzahl der gespeicherten Entleihen.
    /// </summary>
    /// <returns>Anzahl der gespeicherten Entleihen.</returns>
    public static long CountAllEntleihe() {
      RemoveLastError();

      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.CountAllKeyEntleihe();
    }

    /// <summary>
    /// Rebooks by setting AusgeliehenAn to the new holder's Id on the stored loan and writing it
    /// with journal type Umgebucht.
    /// </summary>
    public static bool EntleiheUmbuchen(KeyCompound entleihe, KeyCompound neu) {
      if (entleihe == null) {
        return false;
      }

      if (neu == null) {
        return false;
      }

      KeyEntleihe alteEntleihe = LeseEntleihe(entleihe.Id);

      if (alteEntleihe == null) {
        return false;
      }

      alteEntleihe.AusgeliehenAn = neu.Id;

      if (!SchreibeEntleihe(alteEntleihe, false, KeyJournalTyp.Umbuchung)) {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Returns null for an empty Id, a missing loan or one that fails validation; each case is
    /// logged, so callers cannot tell them apart by the result.
    /// </summary>
    public static KeyEntleihe LeseEntleihe(string entleihe) {
      if (string.IsNullOrEmpty(entleihe)) {
        LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                   "Die übergebene Entleihe ist null.");

        return null;
      }

      RemoveLastError();

      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      KeyEntleihe gefundeneEntleihe = daten.LeseKeyEntleihe(entleihe);

      if (gefundeneEntleihe == null) {
        LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                   "Die Entleihe konnte nicht gefunden werden.");

        LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                   entleihe);

        return null;
      }

      // A stored loan that no longer validates is treated as not found.
      if (!gefundeneEntleihe.Validiere().IsValid) {
        LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                   "Die übergebene Entleihe ist ungültig.");

        return null;
      }

      return gefundeneEntleihe;
    }

    /// <summary>
    /// Only null is rejected here, while LeseEntleihe also rejects an empty string.
    /// </summary>
    public static bool LoescheEntleihe(string entleihe) {
      if (entleihe == null) {
        LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                   "Die übergebene Entleihe ist null.");
        return false;
      }

      RemoveLastError();

      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      // The result of the delete is not checked; only the removal of the assignments decides the
      // return value, so false can mean the loan is already gone.
      daten.LoescheKeyEntleihe(entleihe);

      if (!DatenbankKeyZuordnung.LoescheZuordnungEinesSatzes(entleihe)) {
        return false;
      }

      return true;
    }

    public static bool RueckgabedatumVeraendern(KeyCompound entleihe, DateTime neuesDatum, bool dauerleihe) {
      if (entleihe == null) {
        return false;
      }

      KeyEntleihe alteEntleihe = LeseEntleihe(entleihe.Id);

      if (alteEntleihe == null) {
        return false;
      }

      // A date of MinValue counts as no date, so it is only accepted for a permanent loan.
      if (neuesDatum == DateTime.MinValue && !dauerleihe) {
        return false;
      }

      alteEntleihe.Dauerleihe = dauerleihe;
      // Permanent loans always store MinValue as return date, whatever date was passed.
      alteEntleihe.RueckgabeDatum = dauerleihe ? DateTime.MinValue : neuesDatum;

      if (!SchreibeEntleihe(alteEntleihe, false, KeyJournalTyp.DatumRueckgabe)) {
        return false;
      }

      return true;
    }

    /// <summary>
    ///   Schreibt die Daten in die Datenbank, und dabei besteht der Parameter canOverwrite
    /// </summary>
    /// <param name="entleihe"></param>
    /// <param name="canOverwrite"></param>
    /// <param name="mode"></param>
    /// <returns></returns>
    public static bool SchreibeEntleiheCheckOverwrite(KeyEntleihe entleihe, bool canOverwrite,
      KeyJournalTyp mode) {
      // wenn die Id leer ist, dann ist das eine neue Entleihe


      if (string.IsNullOrWhiteSpace(entleihe.Id)) {
        return SchreibeEntleihe(entleihe, false, mode);
      }

      // Wenn wir dürfen, dann speichere es
      if (canOverwrite) {
        return SchreibeEntleihe(entleihe, false, mode);
      }

      // suche die Entleihe zuerst, geschrieben wird nur, wenn es sie noch nicht gibt
      return LeseEntleihe(entleihe.Id) == null && SchreibeEntleihe(entleihe, false, mode);
    }

    /// <summary>
    /// Stamps the journal entry with the current local time.
    /// </summary>
    public static bool SchreibeEntleihe(KeyEntleihe entleihe, bool create, KeyJournalTyp mode) {
      return SchreibeEntleihe(entleihe, create, mode, DateTime.Now);
    }

    /// <summary>
    /// Validates, writes the loan, then adds a journal entry; true means validation passed, since
    /// neither the write nor the journal result is checked.
    /// </summary>
    public static bool SchreibeEntleihe(KeyEntleihe entleihe, bool create,
      KeyJournalTyp mode, DateTime datum) {
      if (entleihe == null) {
        LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                   "Die übergebene Entleihe ist null.");
        return false;
      }

      if (!entleihe.Validiere().IsValid) {
        LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                   "Die übergebene Entleihe ist ungültig.");

        return false;
      }

      RemoveLastError();

      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      daten.SchreibeKeyEntleihe(entleihe, create);

      // Eintrag in Journal ablegen
      KeyJournal jn = DatenbankKeyJournal.ConvertToJournal(entleihe, mode, datum);

      // ConvertToJournal may return null when the mode needs no journal entry; the loan is saved
      // either way.
      if (jn != null)   // wenn jn == null, dann muss nichts geschrieben werden.
      {
        DatenbankKeyJournal.SchreibeKeyJournal(jn, true);
      }

      return true;
    }

    /// <summary>
    ///   Gibt die Liste der ausstehenden Daten zurück.
    /// </summary>
    /// <returns></returns>
    public static KeyEntleiheCollection Terminliste() {
      RemoveLastError();

      var daten = new MongoKeyEntleihe();
      daten.ErrorFired += Daten_ErrorFired;

      return daten.Terminliste();
    }

    /// <summary>
    /// Der letzte Fehler, der im Programm aufgetreten ist.
    /// </summary>
    public static KeyErrorEventArg LastError =
      new KeyErrorEventArg(0, string.Empty);
  }
}
