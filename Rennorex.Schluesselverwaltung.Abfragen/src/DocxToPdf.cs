using System;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Security;
using Syncfusion.Pdf.Xmp;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
    public class DocxToPdf
    {
		/// <summary>
		/// Wandeln des Wordfiles im PDF Format
		/// </summary>
		/// <param name="path">Wordfile, erhält aber die Endung PDF</param>
		/// <returns></returns>
		public string Execute(string path)
		{
			try
			{
				YamlConfigDocxPdfSign convertSettings = new YamlConfigDocxPdfSign();

				WordDocument document = new WordDocument(path, FormatType.Docx);

				//Initialize DocToPdfConverter.
				DocToPDFConverter converter = new DocToPDFConverter();
				// Destinationfilename
				string destination = System.IO.Path.ChangeExtension(path, ".pdf");

				converter.Settings.EmbedFonts = true;
				converter.Settings.ImageQuality = 100;

				// Festlegungen für PDF erstellen
				// Bookmark setzen
				if (convertSettings.ConfigFromFile.HeadingsToBookmarks)
				{
					converter.Settings.ExportBookmarks = ExportBookmarkType.Headings;
				}
				// PDF/A-2b Compliant gestalten
				PdfDocument pdfDocument = new PdfDocument(PdfConformanceLevel.Pdf_A2B);
				pdfDocument.FileStructure.Version = PdfVersion.Version1_7;
				converter.Settings.PdfConformanceLevel = PdfConformanceLevel.Pdf_A2B;
				pdfDocument = converter.ConvertToPDF(document); // Convert Word to PDF.

				// Den XML Bereich findet man im DocumentInformation, dort das XML einbauen
				if (convertSettings.ConfigFromFile.AddAttachment)
				{
					// Anfügen einer Attachmentdatei, natürlich muss man erstmal eine Datei ausgeben
					PdfAttachment attachment = new PdfAttachment(path)
					{
						Relationship = PdfAttachmentRelationship.Source,
						ModificationDate = DateTime.Now,
						Description = @"Document.docx",
						MimeType = @"application/docx"
					};
					pdfDocument.Attachments.Add(attachment);
				}

				// Mit XML für Dokuname(Title), Creator, ...
				//Access XMP metadata
				DublinCoreSchema dublinCore = pdfDocument.DocumentInformation.XmpMetadata.DublinCoreSchema;

				//Set Creator name
				dublinCore.Creator.Add(@"Schlüsselverwaltung TSObjektkey 5");

				//Set description.
				dublinCore.Description.Add("Title", @"Dokument");

				//Set resource name.
				dublinCore.Title.Add("Resource name", @"Dokument");

				//Set type
				dublinCore.Type.Add(@"PDF");

				//Set publisher
				dublinCore.Publisher.Add(@"Schlüsselverwaltung TSObjektkey 5");

				//Set date
				dublinCore.Date.Add(DateTime.Now);

				// Nur vornehmen wenn Zertifikat und Unterschriftbild vorhanden sind
				if (File.Exists(PathAndFiles.PdfSignCertFileName) && File.Exists(PathAndFiles.PdfSignImage))
				{
					// Signing only runs when both the certificate file and the signature image
					// exist; otherwise the PDF is saved unsigned.
					var certificate = new PdfCertificate(new X509Certificate2(PathAndFiles.PdfSignCertFileName, convertSettings.ConfigFromFile.CertificatePassword));

					// The signature field and image go on the last page; a document with no pages
					// would throw here and end in the outer catch.
					PdfPageBase page = pdfDocument.Pages[pdfDocument.Pages.Count - 1];
					PdfGraphics graphics = page.Graphics;

					// Einbinden der Unterschrift
					PdfSignature signature = new PdfSignature(pdfDocument,
						page,
						certificate,
						@"Unterschrift");
					PdfBitmap signatureImage = new PdfBitmap(PathAndFiles.PdfSignImage);

					int xPosition = convertSettings.ConfigFromFile.SignatureX;
					int yPosition = convertSettings.ConfigFromFile.SignatureY;

					// The field is fixed at 20x20 at the page origin, independent of the
					// configured image position.
					signature.Bounds = new RectangleF(new PointF(0, 0), new SizeF(20, 20));
					signature.ContactInfo = convertSettings.ConfigFromFile.SignatureContact;
					signature.LocationInfo = convertSettings.ConfigFromFile.SignatureLocation;
					// Die Hand mit der Unterschrift darf nur angezeigt werden, wenn man sie dazu eingibt, sonst bricht das Ding ab, deshalb in die Config damit flexibel ist.
					signature.EnableValidationAppearance = convertSettings.ConfigFromFile.SignatureAppearance;
					signature.EnableLtv = convertSettings.ConfigFromFile.EnableLTV;

					if (!string.IsNullOrEmpty(convertSettings.ConfigFromFile.TimeStampServer))
					{
						signature.TimeStampServer = new TimeStampServer(
							new Uri(convertSettings.ConfigFromFile.TimeStampServer)
						);
					}
					signature.Reason = convertSettings.ConfigFromFile.SignatureReason;

					PdfSignatureSettings signatureSettings = signature.Settings;
					signatureSettings.DigestAlgorithm = DigestAlgorithm.SHA512;
					if (convertSettings.ConfigFromFile.UseCADES)
					{
						signatureSettings.CryptographicStandard = CryptographicStandard.CADES;
					}

					// Zur Sicherheit in einen Errorblock, falls wieder Fehler auftauchen
					try
					{
						//Add the signature image to the signature field
						graphics.DrawImage(signatureImage, xPosition, yPosition);
					}
					catch (Exception e)
					{
						ErrorFired?.Invoke(this,
							new KeyErrorEventArg((int)DokumentenFehlercode.ErrorCreationPdf,
								e.Message));
					}
				}

				// Save happens after the signature is set up, so the signature applies to the
				// saved content.
				pdfDocument.Save(destination);
				pdfDocument.Close(); //Close the document.

				converter.Dispose(); //Dispose the DocToPDFConverter.
				document.Close(); //Close the Word document.

				return destination;
			}
			catch (Exception e)
			{
				// Any failure returns null and leaves document and converter open.
				ErrorFired?.Invoke(this,
					new KeyErrorEventArg((int)DokumentenFehlercode.CommonErrorPdf,
						e.Message));
				return null;
			}

		}

		public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
		public event EventHandler<KeyErrorEventArg> ErrorFired;

		private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
		{
			// Durchreichen des Fehlers aus der Statemachine
			ErrorFired?.Invoke(this, e);
		}

		public void OnEventFired(KeyErrorEventArg error)
		{
			ErrorFired?.Invoke(this, error);
		}
    }
}
