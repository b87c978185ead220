namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Settings for signing the PDF files made from spreadsheets, serialized to pdfxlsxsign.yml
    /// (and the base of the document settings).
    /// </summary>
    public class ConfigPdfXlsxCreate
    {
        /// <summary>
        /// Gets or sets a value indicating whether the source spreadsheet is attached to the PDF.
        /// </summary>
        public bool AddAttachment { get; set; }

        /// <summary>
        /// Gets or sets the contact information stored in the signature.
        /// </summary>
        public string SignatureContact { get; set; }

        /// <summary>
        /// Gets or sets the location stored in the signature.
        /// </summary>
        public string SignatureLocation { get; set; }

        /// <summary>
        /// Gets or sets the reason stored in the signature.
        /// </summary>
        public string SignatureReason { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the viewer shows the validation appearance of
        /// the signature.
        /// </summary>
        public bool SignatureAppearance { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether long-term validation data is embedded.
        /// </summary>
        public bool EnableLTV { get; set; }

        /// <summary>
        /// Gets or sets the URL of the time stamp server; empty means no time stamp.
        /// </summary>
        public string TimeStampServer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the signature uses CAdES instead of CMS.
        /// </summary>
        public bool UseCADES { get; set; }

        /// <summary>
        /// Gets or sets the password of the signing certificate, pdfsign.pfx.
        /// </summary>
        public string CertificatePassword { get; set; }

        /// <summary>
        /// Keys missing from the YAML keep these defaults: no attachment, empty texts, no time
        /// stamp, no certificate password, and validation appearance, long-term validation and
        /// CAdES switched off.
        /// </summary>
        public ConfigPdfXlsxCreate()
        {
            SignatureContact = string.Empty;
            SignatureLocation = string.Empty;
            SignatureReason = string.Empty;
            TimeStampServer = string.Empty;
            CertificatePassword = string.Empty;
        }
    }
}
