/*
 * Turns a Word template into a read-only document and registers it. A new document set record
 * supplies docid, which is encrypted into reportid. DocxMergeHelper fills the fields, and
 * InsertBarcode draws QR codes for the id fields. The file is then optionally converted to PDF,
 * uploaded and recorded under docid. A second overload writes plain text lines into a fresh
 * document.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.Pdf.Barcode;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
	public class DocxTextMerge
	{
		public event EventHandler<KeyErrorEventArg> ErrorFired;

		/// <summary>
		/// Re-raises errors from DatenbankKeyBarcode and DocxToPdf with this instance as sender.
		/// </summary>
		private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
		{
			ErrorFired?.Invoke(this, e);
		}

		public string CreateBeleg(string templateName, string newFileName, KeyMergeData daten, KeyBarcodeHelper.BarcodeMode mode)
		{
			return CreateBeleg(templateName, newFileName, daten, mode, false);
		}

		/// <summary>
		/// Returns the final file path, which is the PDF when createPdf is set, or null at the
		/// first step that fails; no later step runs after a failure.
		/// </summary>
		public string CreateBeleg(string templateName, string newFileName, KeyMergeData daten, KeyBarcodeHelper.BarcodeMode mode, bool createPdf)
		{

			string username = Datenfunktionen.GetCurrentUserName();

			string docid = DatenbankKeyDocument.CreateNewDocumentSet(mode, daten);
			if (docid == null)
			{
				ErrorFired?.Invoke(this, new KeyErrorEventArg((int)HRESULTS.E_DOKUMENTID, "No Docid"));
				return null;
			}

			DatenbankKeyBarcode db = new DatenbankKeyBarcode();
			db.ErrorFired += Daten_ErrorFired;
			// The encrypted id names the temp file and goes into the document, while the plain
			// docid stays the key for upload and update.
			string reportid = db.EncryptBarcodeForReport(docid);
			if (reportid == null)
			{
				ErrorFired?.Invoke(this, new KeyErrorEventArg((int)HRESULTS.E_BARCODE, ""));
				return null;
			}

			if (newFileName == null)
			{
				// For reportid R1 the name is the temp path, then R1###, a new GUID and .docx.
				newFileName = Path.GetTempPath() + reportid + "###" + Guid.NewGuid() + ".docx";
			}

			using (WordDocument document = new WordDocument(templateName))
			{
				document.MailMerge.MergeImageField += InsertBarcode;

				DocxMergeHelper dmh = new DocxMergeHelper();

				// The merged value for "dokumentid" is reportid, not docid, so the QR code carries
				// the encrypted id.
				// The greeting follows the recipient's "anrede" (none: the neutral greeting).
				int anrede = Array.IndexOf(daten.FieldNames, "anrede");
				KeyMergeData data = dmh.GenderData(anrede < 0 ? string.Empty : daten.FieldValues[anrede], daten, reportid);

				if (data != null)
				{
					document.MailMerge.Execute(data.FieldNames, data.FieldValues);
				}

				// The password is a new GUID that is kept nowhere here, so the saved file opens
				// read-only.
				document.Protect(ProtectionType.AllowOnlyReading, Guid.NewGuid().ToString());
				document.Save(newFileName);
			}

			if (createPdf)
			{
				try
				{
					DocxToPdf dp = new DocxToPdf();
					dp.ErrorFired += Daten_ErrorFired;
					// On success newFileName now names the converted file, which is what gets
					// uploaded and returned.
					newFileName = dp.Execute(newFileName);
				}
				catch (Exception ex)
				{
					ErrorFired?.Invoke(this, new KeyErrorEventArg((int)HRESULTS.E_PDF, ex.Message));
					return null;
				}
				if (String.IsNullOrEmpty(newFileName))
				{
					ErrorFired?.Invoke(this, new KeyErrorEventArg((int)HRESULTS.E_PDF, "No File"));
					return null;
				}
			}

			// A failed upload or update returns null without raising ErrorFired from this method.
			string stream = DatenbankBuckets.UploadDocument(newFileName, docid);
			if (stream == null)
			{
				return null;
			}

			bool worked = DatenbankKeyDocument.UpdateDocumentSet(docid, newFileName, stream, "##reportid", reportid, "##username", username);

			if (!worked)
			{
				return null;
			}

			return newFileName;
		}

		/// <summary>
		/// Each string becomes a black Calibri 12 run followed by a line break, while "$$$$$"
		/// writes nothing and starts a new paragraph: A, B, $$$$$, C puts A and B in the first
		/// paragraph and C in the second.
		/// </summary>
		public bool CreateBeleg(string newFileName, ObservableCollection<string> daten)
		{
			using (WordDocument document = new WordDocument())
			{
				IWSection section = document.AddSection();
				IWParagraph paragraph = section.AddParagraph();

				foreach (string key1 in daten)
				{
					if (key1 == "$$$$$")
					{
						paragraph = section.AddParagraph();
						continue;
					}
					IWTextRange teschtRange = paragraph.AppendText(key1);
					teschtRange.CharacterFormat.FontSize = 12f;
					teschtRange.CharacterFormat.FontName = "Calibri";
					teschtRange.CharacterFormat.Bold = false;
					teschtRange.CharacterFormat.TextColor = Color.Black;
					paragraph.AppendBreak(BreakType.LineBreak);
				}
				document.Protect(ProtectionType.AllowOnlyReading, Guid.NewGuid().ToString());
				document.Save(newFileName);
			}

			return true;
		}


		/// <summary>
		/// Only the suchid and dokumentid image fields get an 80 by 80 QR code of their merged
		/// value; other image fields are left as they are.
		/// </summary>
		private static void InsertBarcode(object sender, MergeImageFieldEventArgs args)
		{
			if (args.FieldName == "suchid")
			{
				Image newimage = GenerateBarcodeImage(args.FieldValue.ToString(), 80, 80);
				args.Image = newimage;
			}
			else if (args.FieldName == "dokumentid")
			{
				Image newimage = GenerateBarcodeImage(args.FieldValue.ToString(), 80, 80);
				args.Image = newimage;
			}
		}

		private static Image GenerateBarcodeImage(string barcodeText, int x, int y)
		{
			PdfQRBarcode barcode = new PdfQRBarcode
			{
				Text = barcodeText, Size = new SizeF(x, y), XDimension = 7
			};
			barcode.ErrorCorrectionLevel = PdfErrorCorrectionLevel.High;
			return barcode.ToImage();
		}

		public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

		public void OnEventFired(KeyErrorEventArg error)
		{
			ErrorFired?.Invoke(this, error);
		}
	}
}
