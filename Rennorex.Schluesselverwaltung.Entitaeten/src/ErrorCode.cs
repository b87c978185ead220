namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Error codes passed as FehlerCode of a KeyErrorEventArg. They are int constants, so they can
    /// be passed to the KeyErrorEventArg constructor directly. Codes 1024 to 1299 are shown with
    /// the text MONGOFEHLER(code - 1024); codes above 1073741824 are report errors and are shown
    /// as the DokumentenFehlercode with the same value, so each IDS_ code below has the value of
    /// the DokumentenFehlercode member its callers set alongside it.
    /// </summary>
    public static class ErrorCode
    {
        /// <summary>
        /// Database write error (text MONGOFEHLER1).
        /// </summary>
        public const int E1025 = 1025;

        /// <summary>
        /// Database write concern error (text MONGOFEHLER2).
        /// </summary>
        public const int E1026 = 1026;

        /// <summary>
        /// Timeout of a database operation (text MONGOFEHLER3).
        /// </summary>
        public const int E1027 = 1027;

        /// <summary>
        /// No connection to the database (text MONGOFEHLER4).
        /// </summary>
        public const int E1028 = 1028;

        /// <summary>
        /// Any other error in a database operation (text MONGOFEHLER255).
        /// </summary>
        public const int E1279 = 1279;

        /// <summary>
        /// A report could not be converted or saved (DokumentenFehlercode.ErrorPDFConvert).
        /// </summary>
        public const int IDS_INTERNAL_ERROR = 1073741851;

        /// <summary>
        /// No document set could be created for a report (DokumentenFehlercode.UnknownError).
        /// </summary>
        public const int IDS_DOCUMENT_CREATE_ERROR = 1073741845;

        /// <summary>
        /// The barcode for a spreadsheet report could not be made
        /// (DokumentenFehlercode.BarcodeNotPossible).
        /// </summary>
        public const int IDS_CREATE_EXCEL_DOCUMENT_ERROR = 1073741854;

        /// <summary>
        /// The destination file name of a report is missing (DokumentenFehlercode.DestinationIsNull).
        /// </summary>
        public const int IDS_DOCUMENT_DESTINATIONFILENAME_MISSING = 1073741829;

        /// <summary>
        /// The template file name is missing or the file does not exist
        /// (DokumentenFehlercode.TemplateIsNull).
        /// </summary>
        public const int IDS_DOCUMENT_TEMPLATEFILENAME_MISSING = 1073741828;

        /// <summary>
        /// The report name is missing (DokumentenFehlercode.UnknownError).
        /// </summary>
        public const int IDS_DOCUMENT_REPORTNAME_MISSING = 1073741845;

        /// <summary>
        /// The template could not be copied to the destination file
        /// (DokumentenFehlercode.ErrorDuringCopy).
        /// </summary>
        public const int IDS_DOCUMENT_COPY_ERROR = 1073741844;

        /// <summary>
        /// The spreadsheet template could not be opened or read (DokumentenFehlercode.TemplateError).
        /// </summary>
        public const int IDS_DOCUMENT_EXCEL_TEMPLATE_ERROR = 1073741846;

        /// <summary>
        /// The spreadsheet template or the report data has no columns
        /// (DokumentenFehlercode.NotEnoughColumns).
        /// </summary>
        public const int IDS_DOCUMENT_EXCEL_TEMPLATE_NOT_ENOUGH_COLUMNS = 1073741839;

        /// <summary>
        /// The report data has no rows (DokumentenFehlercode.NotEnoughRows).
        /// </summary>
        public const int IDS_DOCUMENT_EXCEL_TEMPLATE_NOT_ENOUGH_ROWS = 1073741838;

        /// <summary>
        /// The template has no title row or there is no report data
        /// (DokumentenFehlercode.TabledataNull).
        /// </summary>
        public const int IDS_DOCUMENT_EXCEL_TEMPLATE_TABLE_TITEL_MISSING = 1073741837;
    }
}
