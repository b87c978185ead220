// Stand-in for Syncfusion.Pdf (namespace Syncfusion.Pdf.Xmp), written from the program's callers in
// Abfragen (XlsxToPdf.cs, DocxToPdf.cs): the Dublin Core values, written by PdfDocument.Save as a real
// XMP packet in the catalog's /Metadata stream. PDFsharp writes its own packet there on every save
// (about 1.4 KB, uncompressed); Overwrite replaces it in the saved bytes with the Dublin Core packet,
// padded to the same length, so offsets and a signature's byte range stay right. A Dublin Core
// packet longer than PDFsharp's cannot be written and makes Save throw.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;

namespace Syncfusion.Pdf.Xmp
{
    public partial class XmpMetadata
    {
        internal XmpMetadata()
        {
        }

        public DublinCoreSchema DublinCoreSchema { get; } = new DublinCoreSchema();

        /// <summary>The XMP packet, or null when no value was set.</summary>
        internal string ToPacket()
        {
            var dc = this.DublinCoreSchema;
            var body = new StringBuilder();
            dc.Creator.Write(body, "creator", "Seq");
            dc.Description.Write(body, "description");
            dc.Title.Write(body, "title");
            dc.Type.Write(body, "type", "Bag");
            dc.Publisher.Write(body, "publisher", "Bag");
            dc.Date.Write(body, "date", "Seq");
            if (body.Length == 0)
            {
                return null;
            }

            return "<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>\n"
                + "<x:xmpmeta xmlns:x=\"adobe:ns:meta/\">\n"
                + "<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">\n"
                + "<rdf:Description rdf:about=\"\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\">\n"
                + body
                + "</rdf:Description>\n</rdf:RDF>\n</x:xmpmeta>\n" + Trailer;
        }
    }

    public partial class XmpMetadata
    {
        private const string Trailer = "<?xpacket end=\"w\"?>";

        /// <summary>Overwrites the last XMP packet in the saved PDF (PDFsharp's catalog metadata,
        /// written last) with the given packet, or does nothing when it is null or already there.</summary>
        internal static void Overwrite(MemoryStream pdf, string packet)
        {
            if (packet == null)
            {
                return;
            }

            var bytes = pdf.GetBuffer();
            var text = Encoding.GetEncoding("ISO-8859-1").GetString(bytes, 0, (int)pdf.Length);
            int start = text.LastIndexOf("<?xpacket begin=", StringComparison.Ordinal);
            int end = start < 0 ? -1 : text.IndexOf(Trailer, start, StringComparison.Ordinal);
            int obj = start < 0 ? -1 : text.LastIndexOf(" obj", start, StringComparison.Ordinal);
            if (end < 0 || obj < 0 || text.IndexOf("/Type/Metadata", obj, start - obj, StringComparison.Ordinal) < 0)
            {
                throw new InvalidOperationException("PDFsharp wrote no XMP packet to replace.");
            }

            end += Trailer.Length;
            var head = Encoding.UTF8.GetBytes(packet.Substring(0, packet.Length - Trailer.Length));
            int padding = end - start - head.Length - Trailer.Length;
            if (padding < 0)
            {
                throw new InvalidOperationException("The Dublin Core metadata is too long for the XMP packet.");
            }

            var replacement = new MemoryStream();
            replacement.Write(head, 0, head.Length);
            for (int i = 0; i < padding; i++)
            {
                replacement.WriteByte(i % 100 == 99 ? (byte)'\n' : (byte)' ');
            }

            var trailer = Encoding.ASCII.GetBytes(Trailer);
            replacement.Write(trailer, 0, trailer.Length);
            Buffer.BlockCopy(replacement.ToArray(), 0, bytes, start, end - start);
        }
    }

    public class DublinCoreSchema
    {
        internal DublinCoreSchema()
        {
        }

        public XmpArray Creator { get; } = new XmpArray();

        public XmpLangArray Description { get; } = new XmpLangArray();

        public XmpLangArray Title { get; } = new XmpLangArray();

        public XmpArray Type { get; } = new XmpArray();

        public XmpArray Publisher { get; } = new XmpArray();

        public XmpArray Date { get; } = new XmpArray();
    }

    /// <summary>An ordered (rdf:Seq) or unordered (rdf:Bag) list of values.</summary>
    public class XmpArray
    {
        private readonly List<string> items = new List<string>();

        internal XmpArray()
        {
        }

        public void Add(string value)
        {
            this.items.Add(value);
        }

        public void Add(DateTime value)
        {
            this.items.Add(value.ToString("yyyy-MM-ddTHH:mm:ss.fffK", CultureInfo.InvariantCulture));
        }

        internal void Write(StringBuilder xml, string name, string kind)
        {
            if (this.items.Count == 0)
            {
                return;
            }

            xml.Append("<dc:").Append(name).Append("><rdf:").Append(kind).Append('>');
            foreach (var item in this.items)
            {
                xml.Append("<rdf:li>").Append(SecurityElement.Escape(item)).Append("</rdf:li>");
            }

            xml.Append("</rdf:").Append(kind).Append("></dc:").Append(name).Append(">\n");
        }
    }

    /// <summary>Alternative texts by language (rdf:Alt with xml:lang).</summary>
    public class XmpLangArray
    {
        private readonly List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();

        internal XmpLangArray()
        {
        }

        public void Add(string language, string value)
        {
            this.items.Add(new KeyValuePair<string, string>(language, value));
        }

        internal void Write(StringBuilder xml, string name)
        {
            if (this.items.Count == 0)
            {
                return;
            }

            xml.Append("<dc:").Append(name).Append("><rdf:Alt>");
            foreach (var item in this.items)
            {
                xml.Append("<rdf:li xml:lang=\"").Append(SecurityElement.Escape(item.Key)).Append("\">")
                    .Append(SecurityElement.Escape(item.Value)).Append("</rdf:li>");
            }

            xml.Append("</rdf:Alt></dc:").Append(name).Append(">\n");
        }
    }
}
