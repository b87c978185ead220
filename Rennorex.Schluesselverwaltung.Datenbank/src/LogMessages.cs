/*
 * German message texts as string constants, most of them following the pattern Key plus an entity
 * name plus IsNull, NotFound or NotValid, for a null argument, a failed lookup or an argument that
 * fails a check. Not every entity has all three variants: Compound and User have only IsNull,
 * Abfrage only NotValid, and Barcode and Document have IsNull and NotFound. Because these are
 * const fields, C# copies their values into any assembly that uses them at compile time. Changing
 * a text therefore only takes effect there after that assembly is rebuilt.
 */
namespace Rennorex.Schluesselverwaltung.Datenbank
{
  /// <summary>
  /// LogMessages
  /// </summary>
  public static class LogMessages
  {
    #region Felder

    /// <summary>
    /// This is the only text about the state of the database itself; all others describe an
    /// argument, a lookup, a search or a file.
    /// </summary>
    public const string DataBaseNotOpen = "Datenbank ist nicht offen.";

    public const string KeyAbfrageNotValid = "Die übergebene Abfrage ist ungültig.";

    public const string KeyAnlageIsNull = "Die übergebene Anlage ist null.";

    public const string KeyAnlageNotFound = "Die Anlage konnte nicht gefunden werden.";

    public const string KeyAnlageNotValid = "Die übergebene Anlage ist ungültig.";

    public const string KeyCompoundIsNull = "Das übergebene Keycompound ist null.";

    public const string KeyEntleiheIsNull = "Die übergebene Entleihe ist null.";

    public const string KeyEntleiheNotFound = "Die Entleihe konnte nicht gefunden werden.";

    public const string KeyEntleiheNotValid = "Die übergebene Entleihe ist ungültig.";

    public const string KeyHistorieIsNull = "Die übergebene Historie ist null.";

    /// <summary>
    /// Unlike KeyHistorieIsNull, this text refers to a whole list of history entries rather than a
    /// single one.
    /// </summary>
    public const string KeyHistorielistIsNull = "Die übergebene Historienliste ist null.";

    public const string KeyHistorieNotFound = "Die Historie konnte nicht gefunden werden.";

    public const string KeyHistorieNotValid = "Die übergebene Historie ist ungültig.";

    public const string KeyLageplanIsNull = "Der übergebene Lageplan ist null.";

    public const string KeyLageplanNotFound = "Der Lageplan konnte nicht gefunden werden.";

    public const string KeyLageplanNotValid = "Der übergebene Lageplan ist ungültig.";

    public const string KeyLiegenschaftIsNull = "Die übergebene Liegenschaft ist null.";

    public const string KeyLiegenschaftNotFound = "Die Liegenschaft konnte nicht gefunden werden.";

    public const string KeyLiegenschaftNotValid = "Die übergebene Liegenschaft ist ungültig.";

    public const string KeyObjektIsNull = "Das übergebene Objekt ist null.";

    public const string KeyObjektNotFound = "Das Objekt konnte nicht gefunden werden.";

    public const string KeyObjektNotValid = "Das übergebene Objekt ist ungültig.";

    /// <summary>
    /// This is a separate case from null, not found and invalid: it reports that the person still
    /// has loans.
    /// </summary>
    public const string KeyPersonHasItems = "Die übergebene Person hat noch Entleihen.";

    public const string KeyPersonIsNull = "Die übergebene Person ist null.";

    public const string KeyPersonNotFound = "Die Person konnte nicht gefunden werden.";

    public const string KeyPersonNotValid = "Die übergebene Person ist ungültig.";

    public const string KeyRueckgabeIsNull = "Die übergebene Rückgabe ist null.";

    public const string KeyRueckgabeNotFound = "Die Rückgabe konnte nicht gefunden werden.";

    public const string KeyRueckgabeNotValid = "Die übergebene Rückgabe ist ungültig.";

    public const string KeySchliessanlageIsNull = "Die übergebene Schliessanlage ist null.";

    public const string KeySchliessanlageNotFound = "Die Schliessanlage konnte nicht gefunden werden.";

    public const string KeySchliessanlageNotValid = "Die übergebene Schliessanlage ist ungültig.";

    public const string KeySchluesselgruppeIsNull = "Die übergebene Schlüsselgruppe ist null.";

    public const string KeySchluesselgruppeNotFound = "Die Schlüsselgruppe konnte nicht gefunden werden.";

    public const string KeySchluesselgruppeNotValid = "Die übergebene Schlüsselgruppe ist ungültig.";

    /// <summary>
    /// The key exists and is valid but is currently on loan, which is its own state apart from the
    /// null, not found and invalid variants.
    /// </summary>
    public const string KeySchluesselIsHandedOut = "Der übergebene Schlüssel ist ausgeliehen.";

    public const string KeySchluesselIsNull = "Der übergebene Schlüssel ist null.";

    public const string KeySchluesselkastenIsNull = "Der übergebene Schlüsselkasten ist null.";

    public const string KeySchluesselkastenNotFound = "Der Schlüsselkasten konnte nicht gefunden werden.";

    public const string KeySchluesselkastenNotValid = "Der übergebene Schlüsselkasten ist ungültig.";

    public const string KeySchluesselNotFound = "Der Schlüssel konnte nicht gefunden werden.";

    public const string KeySchluesselNotValid = "Der übergebene Schlüssel ist ungültig.";

    public const string KeyTuerIsNull = "Die übergebene Tür ist null.";

    public const string KeyTuerNotFound = "Die Tür konnte nicht gefunden werden.";

    public const string KeyTuerNotValid = "Die übergebene Tür ist ungültig.";

    public const string KeyZuordnungIsNull = "Die übergebene Zuordnung ist null.";

    public const string KeyZuordnungNotFound = "Die Zuordnung konnte nicht gefunden werden.";

    public const string KeyZuordnungNotValid = "Die übergebene Zuordnung ist ungültig.";

    /// <summary>
    /// Zylinder is the only entity besides Schluessel with a handed-out message, alongside its
    /// null, not found and invalid texts.
    /// </summary>
    public const string KeyZylinderIsHandedOut = "Der übergebene Zylinder ist ausgeliehen.";

    public const string KeyZylinderIsNull = "Der übergebene Zylinder ist null.";

    public const string KeyBarcodeIsNull = "Der übergebene barcode ist null.";

    public const string KeyBarcodeNotFound = "Der Barcode konnte nicht gefunden werden.";

    public const string KeyZylinderNotFound = "Der Zylinder konnte nicht gefunden werden.";

    public const string KeyZylinderNotValid = "Der übergebene Zylinder ist ungültig.";

    /// <summary>
    /// Despite the IsNull suffix, the text reports an empty search term.
    /// </summary>
    public const string SearchIsNull = "Der Suchbegriff ist leer.";

    public const string KeyLageplanElementIsNull = "Das übergebene LageplanElement ist null.";

    public const string KeyLageplanElementNotFound = "Das LageplanElement konnte nicht gefunden werden.";

    public const string KeyLageplanElementNotValid = "Das übergebene LageplanElement ist ungültig.";

    /// <summary>
    /// A general file message that names no specific file, unlike BarCodeCertNotFound below.
    /// </summary>
    public const string FileNotFound = "Die Datei konnte nicht gefunden werden.";

    /// <summary>
    /// The certificate file name barcodepublic.pfx is written directly into the text, so renaming
    /// that file also means editing this message.
    /// </summary>
    public const string BarCodeCertNotFound = "Das Zertifikat barcodepublic.pfx konnte nicht gefunden werden.";

    /// <summary>
    /// One message covers both a profile that does not exist and one that is empty.
    /// </summary>
    public const string ProfileDataEmpty = "Das angegebene Profil ist nicht vorhanden oder leer.";

    /// <summary>
    /// Like ProfileDataEmpty, one text covers both a missing and an empty file name.
    /// </summary>
    public const string UploadFileNameEmpty = "Der Dateiname ist nicht vorhanden oder leer.";

    public const string KeyDocumentIsNull = "Das übergebene Document ist null.";

    public const string KeyDocumentNotFound = "Das Document konnte nicht gefunden werden.";

    public const string KeyJournalIsNull = "Das übergebene Journal ist null.";

    /// <summary>
    /// Journal has all three variants, null, not found and invalid, while Document above has no
    /// invalid text.
    /// </summary>
    public const string KeyJournalNotFound = "Das Journal konnte nicht gefunden werden.";

    public const string KeyJournalNotValid = "Das übergebene Journal ist ungültig.";

    /// <summary>
    /// User has only this null text, with no not found or invalid variant.
    /// </summary>
    public const string KeyUserIsNull = "Der übergebene User ist null.";

    #endregion
  }
}
