// Stand-in for Syncfusion.Pdf (namespace Syncfusion.Pdf.Interactive), written from the program's
// callers in Abfragen (XlsxToPdf.cs, DocxToPdf.cs): a file attachment, handed on to PDFsharp as an
// embedded file (catalog /Names /EmbeddedFiles) with its description, MIME type, date and
// relationship.
using System;
using System.Globalization;
using System.IO;
using Sharp = PdfSharp.Pdf;

namespace Syncfusion.Pdf.Interactive
{
    /// <summary>
    /// This stub has only these two values, while Syncfusion's enum, like PDF's /AFRelationship,
    /// also has Data, Alternative and Supplement.
    /// </summary>
    public enum PdfAttachmentRelationship
    {
        Unspecified,
        Source,
    }

    public class PdfAttachment
    {
        private readonly string fileName;
        private readonly byte[] data;

        /// <summary>Reads the file now; it is embedded under its file name.</summary>
        public PdfAttachment(string fileName)
        {
            this.data = File.ReadAllBytes(fileName);
            this.fileName = Path.GetFileName(fileName);
        }

        public PdfAttachmentRelationship Relationship { get; set; }

        public DateTime ModificationDate { get; set; }

        public string Description { get; set; }

        public string MimeType { get; set; }

        internal void Embed(Sharp.PdfDocument document)
        {
            document.AddEmbeddedFile(this.fileName, new MemoryStream(this.data, false));
            var names = document.Internals.Catalog.Elements.GetDictionary("/Names").Elements.GetDictionary("/EmbeddedFiles").Elements.GetArray("/Names");
            Sharp.PdfDictionary spec = null;
            for (int i = 0; i + 1 < names.Elements.Count; i += 2)
            {
                if (names.Elements.GetString(i) == this.fileName)
                {
                    spec = (Sharp.PdfDictionary)((Sharp.Advanced.PdfReference)names.Elements[i + 1]).Value;
                }
            }

            if (this.Description != null)
            {
                spec.Elements.SetString("/Desc", this.Description);
            }

            spec.Elements.SetName("/AFRelationship", "/" + this.Relationship);
            var file = (Sharp.PdfDictionary)spec.Elements.GetDictionary("/EF").Elements.GetReference("/F").Value;
            if (!string.IsNullOrEmpty(this.MimeType))
            {
                file.Elements.SetName("/Subtype", "/" + this.MimeType);
            }

            var parameters = new Sharp.PdfDictionary(document);
            parameters.Elements.SetInteger("/Size", this.data.Length);
            if (this.ModificationDate != default(DateTime))
            {
                parameters.Elements.SetString("/ModDate", PdfDate(this.ModificationDate));
            }

            file.Elements["/Params"] = parameters;
        }

        private static string PdfDate(DateTime time)
        {
            var offset = TimeZoneInfo.Local.GetUtcOffset(time);
            return "D:" + time.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)
                + (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString("hh\\'mm\\'", CultureInfo.InvariantCulture);
        }
    }
}
