// Stand-in for Syncfusion.DocIO, written from the program's callers (Abfragen Belege/DocxTextMerge.cs, DocxToPdf.cs,
// KeyMetaDocxReader.cs). It holds only the types and members those callers use. The work (opening, building and
// saving .docx files, their document properties and protection) is handed on to DocumentFormat.OpenXml; the mail
// merge is in MailMergeOpenXml.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Ext = DocumentFormat.OpenXml.ExtendedProperties;
using W = DocumentFormat.OpenXml.Wordprocessing;

[assembly: InternalsVisibleTo("Syncfusion.DocToPDFConverter")]

namespace Syncfusion.DocIO
{
    public enum FormatType
    {
        Docx,
    }
}

namespace Syncfusion.DocIO.DLS
{
    public enum ProtectionType
    {
        AllowOnlyReading,
    }

    public enum BreakType
    {
        LineBreak,
    }

    /// <summary>A Word document, held in memory as an OpenXml package; the source file is only read.</summary>
    public class WordDocument : IDisposable
    {
        private MemoryStream stream;

        internal WordprocessingDocument Package { get; private set; }

        public WordDocument()
        {
            this.stream = new MemoryStream();
            this.Package = WordprocessingDocument.Create(this.stream, WordprocessingDocumentType.Document);
            this.Package.AddMainDocumentPart().Document = new W.Document(new W.Body());
            this.Init();
        }

        public WordDocument(string path)
            : this(path, Syncfusion.DocIO.FormatType.Docx)
        {
        }

        public WordDocument(string path, Syncfusion.DocIO.FormatType formatType)
        {
            // This stub opens the file only as a .docx package and ignores formatType, whereas
            // DocIO's path constructor can also open other Word formats such as .doc and .rtf.
            this.Reopen(File.ReadAllBytes(path));
            if (this.Package.MainDocumentPart == null)
            {
                // Mono's packaging opens any bytes as an empty editable package; DocIO rejects them.
                throw new IOException("Not a Word document: " + path);
            }

            this.Init();
        }

        public BuiltinDocumentProperties BuiltinDocumentProperties { get; private set; }

        public MailMerge MailMerge { get; private set; }

        internal W.Body Body => this.Package.MainDocumentPart.Document.Body;

        /// <summary>Adds a section at the end; an earlier section is closed by a paragraph carrying its settings.</summary>
        public IWSection AddSection()
        {
            W.Body body = this.Body;
            W.SectionProperties last = body.Elements<W.SectionProperties>().LastOrDefault();
            if (last == null)
            {
                body.Append(new W.SectionProperties(
                    new W.PageSize { Width = 11906U, Height = 16838U },
                    new W.PageMargin { Top = 1417, Right = 1417U, Bottom = 1134, Left = 1417U, Header = 708U, Footer = 708U, Gutter = 0U }));
            }
            else if (body.ChildElements.Count > 1)
            {
                body.InsertBefore(new W.Paragraph(new W.ParagraphProperties((W.SectionProperties)last.CloneNode(true))), last);
            }

            return new DocxSection(body);
        }

        /// <summary>Read-only protection, enforced, with a SHA-512 spin hash (100000 rounds) of the password.</summary>
        public void Protect(ProtectionType type, string password)
        {
            MainDocumentPart main = this.Package.MainDocumentPart;
            DocumentSettingsPart part = main.DocumentSettingsPart ?? main.AddNewPart<DocumentSettingsPart>();
            if (part.Settings == null)
            {
                part.Settings = new W.Settings();
            }

            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }

            const int spinCount = 100000;
            part.Settings.RemoveAllChildren<W.DocumentProtection>();
            part.Settings.AddChild(new W.DocumentProtection
            {
                Edit = W.DocumentProtectionValues.ReadOnly,
                Enforcement = true,
                AlgorithmName = "SHA-512",
                HashValue = Convert.ToBase64String(HashPassword(password ?? string.Empty, salt, spinCount)),
                SaltValue = Convert.ToBase64String(salt),
                SpinCount = spinCount,
            }, true);
        }

        /// <summary>H0 = SHA512(salt + UTF-16LE password), Hn = SHA512(Hn-1 + n as 4-byte little endian).</summary>
        internal static byte[] HashPassword(string password, byte[] salt, int spinCount)
        {
            using (SHA512 sha = SHA512.Create())
            {
                byte[] hash = sha.ComputeHash(salt.Concat(Encoding.Unicode.GetBytes(password)).ToArray());
                byte[] buffer = new byte[hash.Length + 4];
                for (int i = 0; i < spinCount; i++)
                {
                    Buffer.BlockCopy(hash, 0, buffer, 0, hash.Length);
                    Buffer.BlockCopy(BitConverter.GetBytes(i), 0, buffer, hash.Length, 4);
                    hash = sha.ComputeHash(buffer);
                }

                return hash;
            }
        }

        /// <summary>Writes the document as .docx; the document stays open for further changes.</summary>
        public void Save(string path)
        {
            this.Package.Dispose();
            byte[] bytes = this.stream.ToArray();
            File.WriteAllBytes(path, bytes);
            this.Reopen(bytes);
        }

        public void Close()
        {
            if (this.Package != null)
            {
                this.Package.Dispose();
                this.Package = null;
                this.stream.Dispose();
            }
        }

        public void Dispose()
        {
            this.Close();
        }

        /// <summary>For the DOCX-to-PDF converter: the body's text, one string per paragraph (tabs and breaks as \t and \n).</summary>
        internal IList<string> ParagraphTexts()
        {
            List<string> texts = new List<string>();
            foreach (W.Paragraph paragraph in this.Body.Descendants<W.Paragraph>())
            {
                StringBuilder text = new StringBuilder();
                foreach (OpenXmlElement e in paragraph.Descendants())
                {
                    if (e is W.Text t)
                    {
                        text.Append(t.Text);
                    }
                    else if (e is W.TabChar)
                    {
                        text.Append('\t');
                    }
                    else if (e is W.Break || e is W.CarriageReturn)
                    {
                        text.Append('\n');
                    }
                }

                texts.Add(text.ToString());
            }

            return texts;
        }

        private void Reopen(byte[] bytes)
        {
            this.stream = new MemoryStream();
            this.stream.Write(bytes, 0, bytes.Length);
            this.stream.Position = 0;
            this.Package = WordprocessingDocument.Open(this.stream, true);
        }

        private void Init()
        {
            this.BuiltinDocumentProperties = new BuiltinDocumentProperties(this);
            this.MailMerge = new MailMerge(this);
        }
    }

    /// <summary>The package's core properties (docProps/core.xml) and, for Manager, its extended ones (docProps/app.xml).</summary>
    public class BuiltinDocumentProperties
    {
        private readonly WordDocument document;

        internal BuiltinDocumentProperties(WordDocument document)
        {
            this.document = document;
        }

        public string Author
        {
            get => this.document.Package.PackageProperties.Creator;
            set => this.document.Package.PackageProperties.Creator = value;
        }

        public string LastAuthor
        {
            get => this.document.Package.PackageProperties.LastModifiedBy;
            set => this.document.Package.PackageProperties.LastModifiedBy = value;
        }

        public string Keywords
        {
            get => this.document.Package.PackageProperties.Keywords;
            set => this.document.Package.PackageProperties.Keywords = value;
        }

        public string Subject
        {
            get => this.document.Package.PackageProperties.Subject;
            set => this.document.Package.PackageProperties.Subject = value;
        }

        public string Title
        {
            get => this.document.Package.PackageProperties.Title;
            set => this.document.Package.PackageProperties.Title = value;
        }

        public string Manager
        {
            get => this.document.Package.ExtendedFilePropertiesPart?.Properties?.GetFirstChild<Ext.Manager>()?.Text;
            set
            {
                ExtendedFilePropertiesPart part = this.document.Package.ExtendedFilePropertiesPart
                    ?? this.document.Package.AddExtendedFilePropertiesPart();
                if (part.Properties == null)
                {
                    part.Properties = new Ext.Properties();
                }

                part.Properties.RemoveAllChildren<Ext.Manager>();
                part.Properties.Append(new Ext.Manager(value ?? string.Empty));
            }
        }
    }

    public interface IWSection
    {
        IWParagraph AddParagraph();
    }

    public interface IWParagraph
    {
        IWTextRange AppendText(string text);

        void AppendBreak(BreakType type);
    }

    public interface IWTextRange
    {
        WCharacterFormat CharacterFormat { get; }
    }

    /// <summary>Run formatting; every change rewrites the run's w:rPr in schema order.</summary>
    public class WCharacterFormat
    {
        private readonly W.Run run;
        private float? fontSize;
        private string fontName;
        private bool? bold;
        private System.Drawing.Color? textColor;

        internal WCharacterFormat(W.Run run)
        {
            this.run = run;
        }

        public float FontSize
        {
            get => this.fontSize ?? 11f;
            set { this.fontSize = value; this.Apply(); }
        }

        public string FontName
        {
            get => this.fontName;
            set { this.fontName = value; this.Apply(); }
        }

        public bool Bold
        {
            get => this.bold ?? false;
            set { this.bold = value; this.Apply(); }
        }

        public System.Drawing.Color TextColor
        {
            get => this.textColor ?? System.Drawing.Color.Empty;
            set { this.textColor = value; this.Apply(); }
        }

        private void Apply()
        {
            W.RunProperties rPr = new W.RunProperties();
            if (this.fontName != null)
            {
                rPr.Append(new W.RunFonts { Ascii = this.fontName, HighAnsi = this.fontName, ComplexScript = this.fontName, EastAsia = this.fontName });
            }

            if (this.bold.HasValue)
            {
                rPr.Append(new W.Bold { Val = this.bold.Value });
            }

            if (this.textColor.HasValue)
            {
                System.Drawing.Color c = this.textColor.Value;
                rPr.Append(new W.Color { Val = c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2") });
            }

            if (this.fontSize.HasValue)
            {
                string halfPoints = ((int)Math.Round(this.fontSize.Value * 2)).ToString();
                rPr.Append(new W.FontSize { Val = halfPoints }, new W.FontSizeComplexScript { Val = halfPoints });
            }

            this.run.RunProperties = rPr;
        }
    }

    internal class DocxSection : IWSection
    {
        private readonly W.Body body;

        internal DocxSection(W.Body body)
        {
            this.body = body;
        }

        public IWParagraph AddParagraph()
        {
            W.Paragraph paragraph = new W.Paragraph();
            this.body.InsertBefore(paragraph, this.body.Elements<W.SectionProperties>().Last());
            return new DocxParagraph(paragraph);
        }
    }

    internal class DocxParagraph : IWParagraph
    {
        private readonly W.Paragraph paragraph;

        internal DocxParagraph(W.Paragraph paragraph)
        {
            this.paragraph = paragraph;
        }

        public IWTextRange AppendText(string text)
        {
            W.Run run = this.paragraph.AppendChild(new W.Run(new W.Text(text ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve }));
            return new DocxTextRange(run);
        }

        public void AppendBreak(BreakType type)
        {
            this.paragraph.AppendChild(new W.Run(new W.Break()));
        }
    }

    internal class DocxTextRange : IWTextRange
    {
        internal DocxTextRange(W.Run run)
        {
            this.CharacterFormat = new WCharacterFormat(run);
        }

        public WCharacterFormat CharacterFormat { get; }
    }
}
