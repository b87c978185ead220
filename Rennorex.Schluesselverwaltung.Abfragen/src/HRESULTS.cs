using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
    /// <summary>
    /// Error codes of the receipts (DocxTextMerge), with the values of the ErrorCode texts shown for
    /// the same failures of the spreadsheet reports.
    /// </summary>
    public enum HRESULTS
    {
        /// <summary>
        /// No document set could be created.
        /// </summary>
        E_DOKUMENTID = ErrorCode.IDS_DOCUMENT_CREATE_ERROR,

        /// <summary>
        /// The document id could not be encrypted for the barcode.
        /// </summary>
        E_BARCODE = ErrorCode.IDS_CREATE_EXCEL_DOCUMENT_ERROR,

        /// <summary>
        /// The receipt could not be converted to PDF.
        /// </summary>
        E_PDF = ErrorCode.IDS_INTERNAL_ERROR,
    }
}
