/*
 * Tests that DocxTextMerge turns the shipped templates into read-only Word receipts carrying QR
 * codes, and that with PDF output it also writes a signed PDF that is registered as a document
 * set. Further tests check that KeyDateienMeta picks a metadata reader by file extension. Helpers
 * write a new person to the database, read a saved .docx back as body text, decoded pictures and
 * protection state, find a receipt's document set by file name, and collect every error code that
 * a metadata read raises. Temp files and folders made by a test are deleted at its end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using DocumentFormat.OpenXml.Packaging;
using MongoDB.Bson;
using Rennorex.Schluesselverwaltung.Abfragen;
using Rennorex.Schluesselverwaltung.Abfragen.Belege;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Xunit;
using ZXing;
using static Rennorex.Schluesselverwaltung.Tests.AbfragenDaten;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;
using Ext = DocumentFormat.OpenXml.ExtendedProperties;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// Abfragen's receipts (DocxTextMerge with the shipped templates, as BusinessSchluesselBewegung and
    /// BusinessZylinderBewegung call it) and its file metadata readers (through KeyDateienMeta, as
    /// BusinessDaten.GetFileInfoBsonDocument calls them).
    /// </summary>
    [Collection("Datenbank")]
    public class AbfragenBelegTests
    {
        /// <summary>
        /// The shared "Datenbank" fixture is accepted but not stored; the tests reach the database
        /// through the static Datenbank classes.
        /// </summary>
        public AbfragenBelegTests(DatenbankStandIn standIn)
        {
        }

        private static KeyPerson NeuePerson(string anrede)
        {
            // Department and name get a Unique() suffix, so a per-person query later finds only
            // the rows made for this person.
            var person = new KeyPerson { Anrede = anrede, Abteilung = "Technik " + Unique() };
            person.Adresse.Name1 = "Muster " + Unique();
            // The write must succeed, otherwise the merge would work on a person that was never
            // saved.
            Assert.True(DatenbankKeyPerson.SchreibePerson(person, false));
            return person;
        }

        /// <summary>
        /// The body text of a saved .docx, its pictures decoded as QR codes (in document order) and
        /// whether it is protected read-only.
        /// </summary>
        private static (string Text, List<string> Codes, bool NurLesen) LeseDocx(string datei)
        {
            using (var doc = WordprocessingDocument.Open(datei, false))
            {
                var main = doc.MainDocumentPart;
                // Each Blip points by relationship id to an embedded image part, which is opened
                // as a Bitmap and decoded with ZXing. A picture that is not a readable code gives
                // null, so the list still counts every picture.
                var codes = main.Document.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().Select(blip =>
                {
                    using (var stream = main.GetPartById(blip.Embed.Value).GetStream())
                    using (var bild = new Bitmap(stream))
                    {
                        return new BarcodeReader().Decode(bild)?.Text;
                    }
                }).ToList();
                // A document without a settings part gives null here, so it counts as not
                // protected.
                var schutz = main.DocumentSettingsPart?.Settings.GetFirstChild<W.DocumentProtection>();
                // Read-only counts only when the edit mode is ReadOnly and enforcement is switched
                // on.
                bool nurLesen = schutz != null && schutz.Edit.Value == W.DocumentProtectionValues.ReadOnly && schutz.Enforcement.Value;
                // InnerText joins all runs with no separator between paragraphs, so callers check
                // for substrings.
                return (main.Document.Body.InnerText, codes, nurLesen);
            }
        }

        /// <summary>
        /// The document set registered for a receipt; its QR code "dokumentid" holds the set's
        /// encrypted barcode.
        /// </summary>
        private static KeyDocument Dokumentsatz(string datei)
        {
            // Single fails the test when no document set, or more than one, is registered under
            // this file name.
            var satz = DatenbankKeyDocument.AlleKeyDocuments().Single(d => d.Filename == datei);
            Assert.NotNull(satz.Uploadid);
            // The stored "##reportid" must decrypt back to the set's own barcode.
            Assert.Equal(satz.Barcode, new DatenbankKeyBarcode().DecryptBarcode(satz.Meta["##reportid"].AsString));
            Assert.Equal(Datenfunktionen.GetCurrentUserName(), satz.Meta["##username"].AsString);
            return satz;
        }

        /// <summary>
        /// A return receipt of a cylinder with createPdf, as ErstellenZylinderRueckgabeBelegFromCollection
        /// makes it: the .docx is merged (greeting for "Frau"), the PDF beside it holds its text, is
        /// signed with the user's pdfsign.pfx and is the file that is registered.
        /// </summary>
        [Fact]
        public void Rueckgabebeleg_ACylinderReturnGivesASignedPdf()
        {
            // "Frau" selects the greeting that is checked in the merged text.
            var person = NeuePerson("Frau");
            var zylinder = new KeyZylinder { Bezeichnung = "Zylinder " + Unique(), Bestand = 4, Ausleihbar = true };
            Assert.True(DatenbankKeyZylinder.SchreibeZylinder(zylinder, false));
            var rueckgabe = new KeyRueckgabe
            {
                Anzahl = 1, AusleihDatum = Heute, AusleihTyp = (int)AusleihTyp.Zylinder, BetroffenerArtikel = zylinder.Id,
                RueckgabeDatum = Heute.AddDays(3), RueckgabeVon = person.Id,
                Barcode = DatenbankKeyRueckgabe.CreateUniqueBarcodeForZylinderRueckgabe(),
            };
            Assert.True(DatenbankKeyRueckgabe.SchreibeRueckgabe(rueckgabe, false));
            var info = new KeyRueckgabeBelegInformationen { Person = person };
            // The person is new, so exactly one cylinder return belongs to them.
            info.ZylinderRueckgabe.Add(DatenbankKeyZylinderRueckgabe.AlleZylinderRueckgabenEinerPerson(person).Single());
            // Signing needs the certificate and the signature image, so both are checked before
            // the merge.
            Assert.True(File.Exists(PathAndFiles.PdfSignCertFileName) && File.Exists(PathAndFiles.PdfSignImage));

            // The second argument is null and the last one asks for a PDF; the returned path is
            // the PDF's.
            string datei = new DocxTextMerge().CreateBeleg(Vorlage("templaterueckgabezylinder.docx"), null, new KeyMergeData(info),
                KeyBarcodeHelper.BarcodeMode.Rueckgabebeleg, true);

            Assert.EndsWith(".pdf", datei);
            // The merged .docx stays beside the PDF under the same name.
            var (text, codes, nurLesen) = LeseDocx(Path.ChangeExtension(datei, ".docx"));
            Assert.Contains("Sehr geehrte Frau " + person.Adresse.Name1 + ",", text);
            Assert.Contains("Zylinder: " + zylinder.Bezeichnung, text);
            Assert.Contains("Rückgabedatum: " + Heute.AddDays(3).ToShortDateString(), text);
            // The first picture decodes to the return's barcode; the second picture is the
            // document set's code.
            Assert.Equal(rueckgabe.Barcode, codes[0]);
            Assert.Equal(2, codes.Count);
            Assert.True(nurLesen);
            using (var pdf = PdfSharp.Pdf.IO.PdfReader.Open(datei, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
            {
                var felder = pdf.AcroForm.Fields;
                // The first form field must be a signature field, whose field type is /Sig.
                Assert.Equal("/Sig", felder[0].Elements.GetName("/FT"));
            }
            // ISO-8859-1 maps each byte to exactly one character, so the raw PDF bytes can be
            // searched as text for the detached PKCS#7 signature filter name.
            string inhalt = System.Text.Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(datei));
            Assert.Contains("adbe.pkcs7.detached", inhalt);
            // The recipient stored in the set's metadata is the person's first name line.
            Assert.Equal(person.Adresse.Name1, Dokumentsatz(datei).Meta["##empfaenger"].AsString);
            File.Delete(datei);
            File.Delete(Path.ChangeExtension(datei, ".docx"));
        }

        /// <summary>
        /// Error path and the second overload: a missing template throws FileNotFoundException out of
        /// CreateBeleg (after the document set was made); the import report's lines become paragraphs
        /// ("$$$$$" starts a new one) of a read-only document.
        /// </summary>
        [Fact]
        public void CreateBeleg_MissingTemplateThrowsAndTheLineListIsWritten()
        {
            var info = new KeyAusgabeBelegInformationen { Person = NeuePerson("Herr") };
            // The missing template is only detected inside CreateBeleg, so the call throws instead
            // of returning a path.
            Assert.Throws<FileNotFoundException>(() => new DocxTextMerge().CreateBeleg(Vorlage("fehlt.docx"), null,
                new KeyMergeData(info), KeyBarcodeHelper.BarcodeMode.AusgabeBeleg, false));

            string datei = Path.Combine(Path.GetTempPath(), Unique() + ".docx");
            // This overload writes a list of lines into the given file and reports success as a
            // bool.
            Assert.True(new DocxTextMerge().CreateBeleg(datei, new ObservableCollection<string> { "Import gestartet", "12 Personen", "$$$$$", "Fertig" }));
            using (var doc = WordprocessingDocument.Open(datei, false))
            {
                var absaetze = doc.MainDocumentPart.Document.Body.Elements<W.Paragraph>().Select(p => p.InnerText).ToList();
                // "Import gestartet" and "12 Personen" share one paragraph, whose InnerText joins
                // them. "$$$$$" closes that paragraph and is not written itself, and "Fertig"
                // starts the second paragraph.
                Assert.Equal(new[] { "Import gestartet12 Personen", "Fertig" }, absaetze);
            }
            Assert.True(LeseDocx(datei).NurLesen);
            File.Delete(datei);
        }

        /// <summary>
        /// Each call uses a fresh reader and subscribes before reading, so the list holds exactly
        /// the codes raised by this one file.
        /// </summary>
        private static (BsonDocument, List<int>) Metadaten(string datei)
        {
            var fehler = new List<int>();
            var meta = new KeyDateienMeta();
            meta.ErrorFired += (sender, e) => fehler.Add(e.FehlerCode);
            return (meta.GetMetaDatei(datei), fehler);
        }

        /// <summary>
        /// The metadata of a .docx, .pdf, .xlsx and .jpg made here are read by the reader for each
        /// type under the program's German names.
        /// </summary>
        [Fact]
        public void Metadaten_EachFileTypeGivesItsProperties()
        {
            // A per-test folder keeps the four sample files apart from other runs.
            string ordner = Path.Combine(Path.GetTempPath(), "meta-" + Unique());
            Directory.CreateDirectory(ordner);
            string docx = Path.Combine(ordner, "a.docx"), pdf = Path.Combine(ordner, "a.pdf"), xlsx = Path.Combine(ordner, "a.xlsx"), jpg = Path.Combine(ordner, "a.jpg");
            using (var doc = WordprocessingDocument.Create(docx, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                doc.AddMainDocumentPart().Document = new W.Document(new W.Body(new W.Paragraph()));
                doc.PackageProperties.Creator = "Anna";
                doc.PackageProperties.LastModifiedBy = "Bernd";
                doc.PackageProperties.Title = "Schlüsselordnung";
                // Manager is an extended property, so it needs its own part next to the core
                // package properties.
                doc.AddExtendedFilePropertiesPart().Properties = new Ext.Properties(new Ext.Manager("Chef"));
            }
            using (var doc = new PdfSharp.Pdf.PdfDocument())
            {
                doc.AddPage();
                doc.Info.Author = "Carla";
                doc.Info.Subject = "Anlage";
                doc.Info.Keywords = "tür, zylinder";
                // Only the day of this value is compared later.
                doc.Info.ModificationDate = new DateTime(2024, 5, 6, 12, 0, 0);
                doc.Save(pdf);
            }
            using (var book = new XLWorkbook())
            {
                // One cell value gives the workbook content to save.
                book.AddWorksheet("Tabelle1").Cell(1, 1).Value = 1;
                book.Properties.Author = "Dora";
                book.Properties.Title = "Bestand";
                book.Properties.Manager = "Emil";
                book.SaveAs(xlsx);
            }
            using (var bild = new Bitmap(16, 8))
            {
                bild.Save(jpg, ImageFormat.Jpeg);
            }
            using (var datei = (TagLib.Image.File)TagLib.File.Create(jpg))
            {
                // A freshly saved JPEG has no tag blocks yet; EnsureAvailableTags creates them so
                // that ImageTag can be written.
                datei.EnsureAvailableTags();
                datei.ImageTag.Comment = "Eingang Nord";
                datei.ImageTag.Make = "Rennorex";
                datei.ImageTag.Keywords = new[] { "Tür", "Zylinder" };
                datei.Save();
            }

            var (meta, fehler) = Metadaten(docx);
            // BsonDocument equality compares the elements in order, so the .docx reader must give
            // exactly these four entries in this order.
            Assert.Equal(new BsonDocument { { "Autor", "Anna" }, { "Letzter Autor", "Bernd" }, { "Titel", "Schlüsselordnung" }, { "Manager", "Chef" } }, meta);
            (meta, _) = Metadaten(pdf);
            Assert.Equal(new[] { "Carla", "Anlage", "tür, zylinder" }, new[] { "Autor", "Thema", "Keywords" }.Select(n => meta[n].AsString));
            // PDFsharp writes its own producer entry when it saves.
            Assert.StartsWith("PDFsharp", meta["Produzent"].AsString);
            // The modification date comes back as a short date string, so the time of day is
            // dropped.
            Assert.Equal(new DateTime(2024, 5, 6).ToShortDateString(), meta["Bearbeitet am"].AsString);
            (meta, _) = Metadaten(xlsx);
            Assert.Equal(new[] { "Dora", "Bestand", "Emil" }, new[] { "Autor", "Titel", "Manager" }.Select(n => meta[n].AsString));
            // Only the presence of the creation date is checked, not its value.
            Assert.True(meta.Contains("Erstellt am"));
            (meta, _) = Metadaten(jpg);
            // Every value is read as a string: the keywords are joined with ", ", and width and
            // height come from the 16 by 8 bitmap.
            Assert.Equal(new[] { "Eingang Nord", "Rennorex", "Tür, Zylinder", "16", "8" }, new[] { "Kommentar", "Make", "Keywords", "Width", "Height" }.Select(n => meta[n].AsString));
            // The error list belongs to the last read; an error during it would show up here.
            Assert.Empty(fehler);
            Directory.Delete(ordner, true);
        }

        /// <summary>
        /// Files that are not of the type their name says give an empty document and the reader's
        /// error code from AbfragenErrorClasses; a missing file or a type no reader knows gives an
        /// empty document without an error.
        /// </summary>
        [Fact]
        public void Metadaten_UnreadableFilesReportTheReadersErrorCode()
        {
            string ordner = Path.Combine(Path.GetTempPath(), "meta-" + Unique());
            Directory.CreateDirectory(ordner);
            var erwartet = new Dictionary<string, int>
            {
                { "b.pdf", AbfragenErrorClasses.AbfragenPdfMetaError },
                { "b.docx", AbfragenErrorClasses.AbfragenDocxMetaError },
                { "b.xlsx", AbfragenErrorClasses.AbfragenXlsxMetaError },
                { "b.jpg", AbfragenErrorClasses.AbfragenTaglibMetaError },
            };
            // Each file holds plain text, so the reader chosen by its extension fails on it.
            foreach (var paar in erwartet)
            {
                string datei = Path.Combine(ordner, paar.Key);
                File.WriteAllText(datei, "kein Inhalt dieser Art");
                var (meta, fehler) = Metadaten(datei);
                Assert.Empty(meta);
                // Exactly one code is raised per file, and it is the code of the reader for that
                // extension.
                Assert.Equal(new[] { paar.Value }, fehler);
            }

            File.WriteAllText(Path.Combine(ordner, "c.txt"), "Text");
            // A missing .pdf and an extension with no reader both give an empty result and raise
            // no error.
            foreach (string datei in new[] { Path.Combine(ordner, "fehlt.pdf"), Path.Combine(ordner, "c.txt") })
            {
                var (meta, fehler) = Metadaten(datei);
                Assert.Empty(meta);
                Assert.Empty(fehler);
            }
            // Called directly, the PDF reader also returns an empty result for a file that does
            // not exist.
            Assert.Empty(new KeyMetaPdfReader().ReadProperties(Path.Combine(ordner, "fehlt.pdf")));
            Directory.Delete(ordner, true);
        }
    }
}
