/*
 * Converts a workbook into a PDF/A-2b file beside it with Syncfusion. It optionally embeds the
 * source workbook, writes Dublin Core XMP metadata, and signs the PDF when both the certificate
 * file and the image file named in PathAndFiles exist. Options such as the attachment flag,
 * certificate password, signature details, timestamp server and CAdES come from
 * YamlConfigXlsxPdfSign.ConfigFromFile. Execute reports failures through ErrorFired and returns
 * null instead of throwing.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Syncfusion.ExcelToPdfConverter;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Security;
using Syncfusion.XlsIO;
using System.Drawing;
using System.IO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Datenbank;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
    public class XlsxToPdf
    {

        /// <summary>
        /// No default handler is set, so every raise uses ?.Invoke and does nothing without
        /// subscribers.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;

        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            this.ErrorFired?.Invoke(this, e);
        }

        /// <summary>
        /// Converts the workbook at path to a PDF beside it with the same name and returns that
        /// path, or null after raising error CommonErrorPdf.
        /// </summary>
        public string Execute(string path)
        {
            try
            {
                // The configuration object is created again on every call, so changes to the
                // settings file take effect on the next conversion.
                YamlConfigXlsxPdfSign cfg = new YamlConfigXlsxPdfSign();
                //Instantiate the spreadsheet creation engine.
                ExcelEngine excelEngine = new ExcelEngine();
                IWorkbook workbook = excelEngine.Excel.Workbooks.Open(path);

                ExcelToPdfConverter converter = new ExcelToPdfConverter(workbook);
                // Only the extension changes: "C:\x\report.xlsx" becomes "C:\x\report.pdf".
                string pdfPath = Path.ChangeExtension(path, ".pdf");
                ExcelToPdfConverterSettings settings = new ExcelToPdfConverterSettings();
                // All columns of a sheet are fitted onto one page width, and headers and footers
                // are printed. Fonts are embedded, as PDF/A requires.
                settings.LayoutOptions = LayoutOptions.FitAllColumnsOnOnePage;
                settings.HeaderFooterOption.ShowFooter = true;
                settings.HeaderFooterOption.ShowHeader = true;
                settings.EmbedFonts = true;
                settings.ExportBookmarks = false;
                // The converter makes the document, so the PDF/A-2b level is given in its settings.
                PdfDocument pdfDocument = new PdfDocument(PdfConformanceLevel.Pdf_A2B);
                pdfDocument.FileStructure.Version = PdfVersion.Version1_7;
                settings.PdfConformanceLevel = PdfConformanceLevel.Pdf_A2B;
                pdfDocument = converter.Convert(settings);

                if (cfg.ConfigFromFile.AddAttachment)
                {
                    // The source workbook is embedded with relationship Source. Its description
                    // and MIME type are fixed literals, whatever the actual file name is.
                    PdfAttachment attachment = new PdfAttachment(path)
                    {
                        Relationship = PdfAttachmentRelationship.Source,
                        ModificationDate = DateTime.Now,
                        Description = "Report.xlsx",
                        MimeType = "application/xlsx"
                    };
                    pdfDocument.Attachments.Add(attachment);
                }

                //Apply custom XMP metadata.
                var dublinCoreMetadata = pdfDocument.DocumentInformation.XmpMetadata.DublinCoreSchema;
                // All metadata values are fixed literals except the date, which is the current
                // time.
                dublinCoreMetadata.Creator.Add("Schlüsselverwaltung TSObjektkey 5");
                dublinCoreMetadata.Description.Add("Title", "Bericht");
                dublinCoreMetadata.Title.Add("Resource name", "Bericht");
                dublinCoreMetadata.Type.Add("PDF");
                dublinCoreMetadata.Publisher.Add("Schlüsselverwaltung TSObjektkey 5");
                dublinCoreMetadata.Date.Add(DateTime.Now);

                #region SigningSignature
                // When either file is missing, the PDF is saved unsigned and no error is raised.
                if (File.Exists(PathAndFiles.PdfSignCertFileName)
                    && File.Exists(PathAndFiles.PdfSignImage))
                {
                    // A wrong password or an unreadable certificate throws into the outer catch.
                    // Nothing is saved, CommonErrorPdf is raised and null is returned.
                    var cert = new X509Certificate2(PathAndFiles.PdfSignCertFileName, cfg.ConfigFromFile.CertificatePassword);

                    //Create certificate from X509Certificate 2.
                    PdfCertificate certificate = new PdfCertificate(cert);

                    //Creates a  page instance and adding the page to PDF document.
                    PdfPageBase pdfPage = pdfDocument.Pages.Add();

                    //Create graphics in the page.
                    PdfGraphics graphics = pdfPage.Graphics;

                    //Draw digital signature using PDF page, certificate, and name of the Signature.
                    PdfSignature signature = new PdfSignature(pdfDocument, pdfPage, certificate, "Unterschrift");

                    #region sign with image and field
                    // The signature goes on a page appended after the converted content, so a
                    // signed PDF has one extra last page.
                    PdfBitmap image = new PdfBitmap(PathAndFiles.PdfSignImage);
                    // The signature field covers 20 by 20 points at the top-left corner of that
                    // new page.
                    signature.Bounds = new RectangleF(new PointF(0, 0), new SizeF(20, 20));
                    #endregion

                    //Set metadata properties with respect to the digital signature using PdfSignature
                    signature.ContactInfo = cfg.ConfigFromFile.SignatureContact;
                    signature.LocationInfo = cfg.ConfigFromFile.SignatureLocation;
                    signature.EnableValidationAppearance = cfg.ConfigFromFile.SignatureAppearance;


                    signature.EnableLtv = cfg.ConfigFromFile.EnableLTV;

                    // An empty setting leaves out timestamping. A string that is not a valid URI
                    // makes new Uri throw, which ends in the outer catch.
                    if (!string.IsNullOrEmpty(cfg.ConfigFromFile.TimeStampServer))
                    {
                        signature.TimeStampServer = new TimeStampServer(new Uri(cfg.ConfigFromFile.TimeStampServer));
                    }

                    signature.Reason = cfg.ConfigFromFile.SignatureReason;
                    PdfSignatureSettings settings1 = signature.Settings;
                    // SHA-512 is always the digest. CAdES is set only when UseCADES is true;
                    // otherwise the library default standard stays.
                    settings1.DigestAlgorithm = DigestAlgorithm.SHA512;
                    if (cfg.ConfigFromFile.UseCADES)
                    {
                        settings1.CryptographicStandard = CryptographicStandard.CADES;
                    }

                    try
                    {
                        // A failure to draw the image raises ErrorCreationPdf but the PDF is still saved
                        // and signed.
                        graphics.DrawImage(image, 0, 0);
                    }
                    catch (Exception ex)
                    {
                        this.ErrorFired?.Invoke(this, new KeyErrorEventArg((int)DokumentenFehlercode.ErrorCreationPdf, ex.Message));
                    }
                }

                #endregion

                //Save the PDF document.
                pdfDocument.Save(pdfPath);
                // Closing and disposing run in this order and only after a successful save.
                pdfDocument.Close();
                converter.Dispose();
                workbook.Close();
                excelEngine.Dispose();
                //return the saved PDF path.
                return pdfPath;
            }
            catch (Exception ex)
            {
                this.ErrorFired?.Invoke(this, new KeyErrorEventArg((int)DokumentenFehlercode.CommonErrorPdf, ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Lets outside code raise ErrorFired with this converter as the sender.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
    }
}
