/*
 * Reads a PDF's document information through Syncfusion's PdfLoadedDocument into a BsonDocument
 * with German keys. It follows the Word reader's pattern: a check on
 * KeyDateienMeta.CheckFileExtension, a file existence check, then one element for each non-empty
 * string property. The creation and modification dates are different: they are always added,
 * converted to local time and formatted with the current culture. Any failure raises ErrorFired
 * with AbfragenPdfMetaError and returns an empty document, so no exception reaches the caller. A
 * missing file or a wrong extension returns an empty document without raising any event.
 */
using MongoDB.Bson;
using System;
using System.IO;
using Syncfusion.Pdf.Parsing;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
    public class KeyMetaPdfReader
    {
        /// <summary>
        /// The empty delegate lets the catch block raise the event without checking for
        /// subscribers.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        public BsonDocument ReadProperties(string fileName)
        {
            BsonDocument retval = new BsonDocument();
            var test = Path.GetExtension(fileName);
            // The PDF reader accepts only extension check result 1.
            if (KeyDateienMeta.CheckFileExtension(fileName) != 1)
            {
                return retval;
            }

            if (File.Exists(fileName))
            {
                try
                {
                    // Loading parses the file, so a file that cannot be parsed throws here and
                    // goes to the catch below.
                    PdfLoadedDocument pdf = new PdfLoadedDocument(fileName);
                    if (pdf != null)
                    {
                        // Result order: Autor, Erstellt am, Bearbeitet am, Ersteller, Keywords,
                        // Thema, Titel, Produzent, Sprache. For example, a PDF with only a
                        // Producer set still yields three elements: the two dates plus Produzent.
                        if (!string.IsNullOrEmpty(pdf.DocumentInformation.Author))
                            retval.Add(new BsonElement("Autor", pdf.DocumentInformation.Author));
                        // Creation date keeps the time, but the modification date below is cut to
                        // the short date only.
                        retval.Add(new BsonElement("Erstellt am", pdf.DocumentInformation.CreationDate.ToLocalTime().ToString()));
                        retval.Add(new BsonElement("Bearbeitet am", pdf.DocumentInformation.ModificationDate.ToLocalTime().ToShortDateString()));

                        if (!string.IsNullOrEmpty(pdf.DocumentInformation.Creator))
                            retval.Add(new BsonElement("Ersteller", pdf.DocumentInformation.Creator));
                        if (!string.IsNullOrEmpty(pdf.DocumentInformation.Keywords))
                            retval.Add(new BsonElement("Keywords", pdf.DocumentInformation.Keywords));
                        if (!string.IsNullOrEmpty(pdf.DocumentInformation.Subject))
                            retval.Add(new BsonElement("Thema", pdf.DocumentInformation.Subject));
                        if (!string.IsNullOrEmpty(pdf.DocumentInformation.Title))
                            retval.Add(new BsonElement("Titel", pdf.DocumentInformation.Title));
                        if (!string.IsNullOrEmpty(pdf.DocumentInformation.Producer))
                            retval.Add(new BsonElement("Produzent", pdf.DocumentInformation.Producer));
                        if (!string.IsNullOrEmpty(pdf.DocumentInformation.Language))
                            retval.Add(new BsonElement("Sprache", pdf.DocumentInformation.Language));

                        // The document is closed only when every read succeeds; an exception
                        // before this line leaves it open.
                        pdf.Close(true);
                    }
                }
                catch (Exception ex)
                {
                    // Covers exceptions from loading, from reading any property and from Close
                    // itself. Elements collected before the failure are discarded.
                    this.ErrorFired(this, new KeyErrorEventArg(AbfragenErrorClasses.AbfragenPdfMetaError, ex.Message));
                    return new BsonDocument();
                }
                return retval;
            }
            return new BsonDocument();
        }

        /// <summary>
        /// Re-raises an incoming error with this reader as the sender, replacing the original
        /// sender.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            this.ErrorFired(this, e);
        }
    }
}
