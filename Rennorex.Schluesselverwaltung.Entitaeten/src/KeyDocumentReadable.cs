/*
 * Turns a KeyDocument into display text. Name, report id, user, entity and recipient come from the
 * BSON metadata, with "-" where a key is absent, while the upload id, date and document type come
 * from the document itself. Instances sort by creation date through IComparable.
 */
using System;
using MongoDB.Bson;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Lesbare Darstellung eines Dokumentes.
    /// </summary>
    public class KeyDocumentReadable:IComparable
    {
        public string DocumentName { get; private set; }

        public string UploadId { get; private set; }

        public string DateText { get; private set; }

        public string ReportId { get; private set; }

        public string Username { get; private set; }

        public string Belegtyp { get; private set; }

        public string Empfaenger { get; private set; }

        public string Entitaet { get; private set; }

        public DateTime CreationDate { get; private set; }

        public KeyDocumentReadable(KeyDocument document)
        {
            BsonValue bson;
            // When Meta is null the type test fails, so DocumentName, ReportId, Username, Entitaet
            // and Empfaenger stay null instead of "-".
            if (document.Meta is BsonDocument)
            {
                // A ##reportname entry takes priority; only without it is the name derived from
                // ElementTyp, and any mode other than the two receipt types gives "-".
                if (document.Meta.TryGetValue("##reportname", out bson))
                {
                    DocumentName = bson.ToString();
                }
                else
                {
                    if (document.ElementTyp == (int) KeyBarcodeHelper.BarcodeMode.AusgabeBeleg)
                    {
                        DocumentName = "Ausgabebeleg";
                    }
                    else if (document.ElementTyp == (int) KeyBarcodeHelper.BarcodeMode.Rueckgabebeleg)
                    {
                        DocumentName = "Rueckgabebeleg";
                    }
                    else
                    {
                        DocumentName = "-";
                    }
                }
                if (document.Meta.TryGetValue("##reportid", out bson))
                {
                    ReportId = bson.ToString();
                }
                else
                {
                    ReportId = "-";
                }
                if (document.Meta.TryGetValue("##username", out bson))
                {
                    Username = bson.ToString();
                }
                else
                {
                    Username = "-";

                }

                if (document.Meta.TryGetValue("##entitaet", out bson))
                {
                    Entitaet = bson.ToString();
                }
                else
                {
                    Entitaet = "-";

                }
                if (document.Meta.TryGetValue("##empfaenger", out bson))
                {
                    Empfaenger = bson.ToString();
                }
                else
                {
                    Empfaenger = "-";

                }
            }

            UploadId = document.Uploadid;
            // ToLongDateString follows the current culture, so this text varies with the locale;
            // ordering uses CreationDate, not this string.
            DateText = document.DateCreated.ToLongDateString();
            CreationDate = document.DateCreated;

            // Belegtyp is set even without metadata; any mode outside the four listed cases,
            // including None and Document, becomes "Dokument".
            switch(document.ElementTyp)
            {
                case (int)KeyBarcodeHelper.BarcodeMode.AusgabeBeleg:
                    Belegtyp = "Ausgabebeleg";
                    break;

                case (int) KeyBarcodeHelper.BarcodeMode.Rueckgabebeleg:
                    Belegtyp = "Rückgabebeleg";
                    break;

                case (int)KeyBarcodeHelper.BarcodeMode.Bericht:
                    Belegtyp = "Bericht";
                    break;

                case (int)KeyBarcodeHelper.BarcodeMode.Schliessplan:
                    Belegtyp = "Schliessplan";
                    break;
                    
                default:
                    Belegtyp = "Dokument";
                    break;
            }
        }

        /// <summary>
        /// Orders ascending by CreationDate, so sorting a list puts the oldest document first. obj
        /// must be a KeyDocumentReadable: another type makes the cast throw InvalidCastException,
        /// and null makes the CreationDate access throw.
        /// </summary>
        public int CompareTo(object obj)
        {
            KeyDocumentReadable other = (KeyDocumentReadable) obj;
            return DateTime.Compare(this.CreationDate, other.CreationDate);
        }
    }
}
