/*
 * Lists document error codes, each tagged with a German Description attribute that
 * System.ComponentModel reflection can read as display text. Apart from None, every code is a
 * large positive integer, counting upward by one member at a time.
 */
using System.ComponentModel;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
    /// <summary>
    ///     Listungsfehler
    /// </summary>
    public enum DokumentenFehlercode
    {
        /// <summary>
        /// None is 0, so default(DokumentenFehlercode) and an unassigned field of this type both
        /// mean no error.
        /// </summary>
        [Description("Kein Fehler")] None = 0,

        /// <summary>
        /// Error codes start here and rise by one per member, e.g. EntleiheDataNull is 1073741825 +
        /// 1 = 1073741826.
        /// </summary>
        [Description("Personendaten sind null.")] PersDataNull = 1073741825,

        [Description("Entleihedaten sind null.")] EntleiheDataNull = 1073741826,

        [Description("Keine Entleihedaten da.")] NoEntleiheData = 1073741827,

        [Description("Template ist null.")] TemplateIsNull = 1073741828,

        [Description("Zieldatei ist null.")] DestinationIsNull = 1073741829,

        [Description("Docx document ist null.")] DocxDocumentIsNull = 1073741830,

        [Description("Nicht genügend Headerdaten.")] NotEnoughHeaders = 1073741831,

        [Description("Nicht genügend Footerdaten.")] NotEnoughFooters = 1073741832,

        [Description("Property fehlerhaft.")] MissingProperty = 1073741833,

        [Description("Propertytext fehlerhaft.")] MissingPropertyText = 1073741834,

        [Description("Zu ersetzender Text ist null.")] NoReplacedText = 1073741835,

        [Description("Neuer Text ist null.")] NoReplacingText = 1073741836,

        [Description("Tabellendaten sind null.")] TabledataNull = 1073741837,

        [Description("Nicht genügend Reihen.")] NotEnoughRows = 1073741838,

        [Description("Nicht genügend Spalten.")] NotEnoughColumns = 1073741839,

        [Description("Keine Tabelle gefunden.")] NoTableFound = 1073741840,

        [Description("Adressdaten sind null.")] AddressdataNull = 1073741841,

        [Description("Headerdaten sind null.")] HeaderdataNull = 1073741842,

        [Description("Custom Properties sind null.")] CustomPropertiesNull = 1073741843,

        [Description("Fehler waehrend des Kopierens.")] ErrorDuringCopy = 1073741844,

        /// <summary>
        /// UnknownError is neither the last nor the highest value, so a range check that ends at it
        /// leaves out every later code.
        /// </summary>
        [Description("Unbekannter Fehler.")] UnknownError = 1073741845,

        [Description("Template ist fehlerhaft.")] TemplateError = 1073741846,

        [Description("Validation ist fehlerhaft.")] ValidationError = 1073741847,

        [Description("Rueckgabedaten sind null.")] RueckgabeDataNull = 1073741848,

        [Description("Keine Rückgabedaten da.")] NoRueckgabeData = 1073741849,

        [Description("Falscher Ident für Config")] WrongIdentifier = 1073741850,

        [Description("Fehler bei PDF Konvertierung")] ErrorPDFConvert = 1073741851,

        [Description("Keine Datei zum Öffnen gefunden")] NoOutputFile = 1073741852,

        /// <summary>
        /// The sequence skips 1073741853, so casting that integer to this enum gives a value with
        /// no named member and no Description.
        /// </summary>
        [Description("Kein Barcode möglich")] BarcodeNotPossible = 1073741854,

        [Description("Fehler bei PDF Erstellung")] ErrorCreationPdf = 1073741855,

        /// <summary>
        /// CommonErrorPdf at 1073741856 is the highest value; the trailing comma lets members be
        /// appended without editing this line.
        /// </summary>
        [Description("Allgemeiner Fehler bei PDF")] CommonErrorPdf = 1073741856,


    }
}
