// Stand-in for Syncfusion.Pdf (namespace Syncfusion.Pdf.Security), written from the program's
// callers in Abfragen (XlsxToPdf.cs, DocxToPdf.cs). Signing is handed on to PDFsharp 6.2.4
// (DigitalSignatureHandler with PdfSharpDefaultSigner: a PKCS#7 detached signature made with the
// certificate's private key, with reason, location, contact and the field's bounds). The signature
// is made when the document is saved. A time-stamp server is a remote service: its address is kept
// and never contacted. EnableLtv and the CAdES choice are kept only (PDFsharp writes a plain
// adbe.pkcs7.detached signature without revocation data). PDFsharp names the field "Signature1"; the
// name given to the constructor is kept only. Checked under Mono: poppler's pdfsig reports the
// signature as valid over the whole file.
using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using PdfSharp.Drawing;
using PdfSharp.Pdf.Annotations;
using PdfSharp.Pdf.Signatures;

namespace Syncfusion.Pdf.Security
{
    public enum DigestAlgorithm
    {
        SHA256,
        SHA512,
    }

    public enum CryptographicStandard
    {
        CMS,
        CADES,
    }

    public class PdfCertificate
    {
        public PdfCertificate(X509Certificate2 certificate)
        {
            this.Certificate = certificate;
        }

        internal X509Certificate2 Certificate { get; }
    }

    public class TimeStampServer
    {
        public TimeStampServer(Uri server)
        {
            this.Server = server;
        }

        internal Uri Server { get; }
    }

    public class PdfSignatureSettings
    {
        internal PdfSignatureSettings()
        {
        }

        public DigestAlgorithm DigestAlgorithm { get; set; }

        public CryptographicStandard CryptographicStandard { get; set; }
    }

    /// <summary>A signature field on the page; the document is signed when it is saved (one
    /// signature per document: a later one replaces an earlier one).</summary>
    public class PdfSignature
    {
        private readonly PdfDocument document;
        private readonly PdfPageBase page;
        private readonly PdfCertificate certificate;

        public PdfSignature(PdfDocument document, PdfPageBase page, PdfCertificate certificate, string signatureName)
        {
            this.document = document;
            this.page = page;
            this.certificate = certificate;
            this.Name = signatureName;
            document.Signature = this;
        }

        internal string Name { get; }

        /// <summary>Points from the page's top-left corner.</summary>
        public RectangleF Bounds { get; set; }

        public string ContactInfo { get; set; }

        public string LocationInfo { get; set; }

        public string Reason { get; set; }

        /// <summary>With false the field shows nothing; with true PDFsharp's default appearance
        /// (signer and reason in the bounds).</summary>
        public bool EnableValidationAppearance { get; set; }

        public bool EnableLtv { get; set; }

        public TimeStampServer TimeStampServer { get; set; }

        public PdfSignatureSettings Settings { get; } = new PdfSignatureSettings();

        /// <summary>Hands the signature to PDFsharp; beforeSigning runs when the file is written
        /// and its digest is about to be computed.</summary>
        internal void Apply(Action beforeSigning)
        {
            var pageIndex = this.document.PageList.IndexOf(this.page as PdfPage);
            var sharpPage = this.page.Sharp;
            var options = new DigitalSignatureOptions
            {
                ContactInfo = this.ContactInfo ?? string.Empty,
                Location = this.LocationInfo ?? string.Empty,
                Reason = this.Reason ?? string.Empty,
                AppName = "Syncfusion.Pdf stand-in (PDFsharp)",
                PageIndex = Math.Max(pageIndex, 0),
                // PDFsharp takes the field in PDF coordinates (origin at the bottom-left corner).
                Rectangle = new XRect(this.Bounds.X, sharpPage.Height.Point - this.Bounds.Bottom, this.Bounds.Width, this.Bounds.Height),
                AppearanceHandler = this.EnableValidationAppearance ? null : new NoAppearance(),
            };

            var digest = this.Settings.DigestAlgorithm == DigestAlgorithm.SHA512 ? PdfMessageDigestType.SHA512 : PdfMessageDigestType.SHA256;
            var signer = new PdfSharpDefaultSigner(this.certificate.Certificate, digest, null);
            DigitalSignatureHandler.ForDocument(this.document.Sharp, new SignerHook(signer, beforeSigning), options);
        }

        private sealed class SignerHook : IDigitalSigner
        {
            private readonly IDigitalSigner signer;
            private readonly Action beforeSigning;

            internal SignerHook(IDigitalSigner signer, Action beforeSigning)
            {
                this.signer = signer;
                this.beforeSigning = beforeSigning;
            }

            public string CertificateName => this.signer.CertificateName;

            public Task<int> GetSignatureSizeAsync() => this.signer.GetSignatureSizeAsync();

            public Task<byte[]> GetSignatureAsync(Stream stream)
            {
                this.beforeSigning();
                return this.signer.GetSignatureAsync(stream);
            }
        }

        private sealed class NoAppearance : IAnnotationAppearanceHandler
        {
            public void DrawAppearance(XGraphics gfx, XRect rect)
            {
            }
        }
    }
}
