// Stand-in for Syncfusion.Pdf (namespace Syncfusion.Pdf.Parsing), written from the program's caller
// Abfragen KeyMetaPdfReader.cs: reading an existing PDF's document information, handed on to PDFsharp's
// PdfReader.
using System;
using PdfSharp.Pdf.IO;
using Sharp = PdfSharp.Pdf;

namespace Syncfusion.Pdf.Parsing
{
    public class PdfLoadedDocument
    {
        private readonly Sharp.PdfDocument document;

        /// <summary>Reads the file; a file that is no PDF throws.</summary>
        public PdfLoadedDocument(string fileName)
        {
            this.document = PdfReader.Open(fileName, PdfDocumentOpenMode.Import);
            this.DocumentInformation = new PdfLoadedDocumentInformation(this.document);
        }

        public PdfLoadedDocumentInformation DocumentInformation { get; }

        public void Close(bool completely)
        {
            this.document.Dispose();
        }
    }

    /// <summary>The /Info dictionary (absent texts are ""; absent dates DateTime.MinValue) and the
    /// catalog's /Lang.</summary>
    public class PdfLoadedDocumentInformation
    {
        private readonly Sharp.PdfDocument document;

        internal PdfLoadedDocumentInformation(Sharp.PdfDocument document)
        {
            this.document = document;
        }

        public string Author => this.document.Info.Author;

        public string Creator => this.document.Info.Creator;

        public string Keywords => this.document.Info.Keywords;

        public string Subject => this.document.Info.Subject;

        public string Title => this.document.Info.Title;

        public string Producer => this.document.Info.Producer;

        public string Language => this.document.Language;

        public DateTime CreationDate => this.document.Info.CreationDate;

        public DateTime ModificationDate => this.document.Info.ModificationDate;
    }
}
