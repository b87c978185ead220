/*
 * Reads the author, last author, keywords, subject, title and manager properties of a Word file
 * through Syncfusion DocIO into a BsonDocument with German keys. ReadProperties first checks the
 * result of KeyDateienMeta.CheckFileExtension and that the file exists, then adds only non-empty
 * values. Any load or read failure becomes an ErrorFired event with AbfragenDocxMetaError, and the
 * caller gets an empty document instead of an exception.
 */
using MongoDB.Bson;
using System;
using System.IO;
using Syncfusion.DocIO.DLS;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
    public class KeyMetaDocxReader
    {
        /// <summary>
        /// Starting with an empty delegate lets the catch block and Daten_ErrorFired raise the
        /// event directly, without a null check, even when nothing is subscribed.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Returns an empty document unless the extension check reports 2, the file exists and
        /// DocIO can load it; load failures raise AbfragenDocxMetaError.
        /// </summary>
        public BsonDocument ReadProperties(string fileName)
        {
            BsonDocument retval = new BsonDocument();
            if (KeyDateienMeta.CheckFileExtension(fileName) != 2)
            {
                return retval;
            }

            if (File.Exists(fileName))
            {
                try
                {
                    // The WordDocument is never closed here, so its resources stay held until it
                    // is collected.
                    WordDocument word = new WordDocument(fileName);
                    if (word != null)
                    {
                        // Result order follows these checks: Autor, Letzter Autor, Keywords,
                        // Thema, Titel, Manager. For example, a file with only Author "A" and
                        // Title "T" yields { Autor: "A", Titel: "T" }.
                        if (!string.IsNullOrEmpty(word.BuiltinDocumentProperties.Author))
                            retval.Add(new BsonElement("Autor", word.BuiltinDocumentProperties.Author));
                        if (!string.IsNullOrEmpty(word.BuiltinDocumentProperties.LastAuthor))
                            retval.Add(new BsonElement("Letzter Autor", word.BuiltinDocumentProperties.LastAuthor));
                        if (!string.IsNullOrEmpty(word.BuiltinDocumentProperties.Keywords))
                            retval.Add(new BsonElement("Keywords", word.BuiltinDocumentProperties.Keywords));
                        if (!string.IsNullOrEmpty(word.BuiltinDocumentProperties.Subject))
                            retval.Add(new BsonElement("Thema", word.BuiltinDocumentProperties.Subject));
                        if (!string.IsNullOrEmpty(word.BuiltinDocumentProperties.Title))
                            retval.Add(new BsonElement("Titel", word.BuiltinDocumentProperties.Title));
                        if (!string.IsNullOrEmpty(word.BuiltinDocumentProperties.Manager))
                            retval.Add(new BsonElement("Manager", word.BuiltinDocumentProperties.Manager));
                    }
                }
                catch (Exception ex)
                {
                    // Values already added to retval are dropped, because a fresh empty document
                    // is returned.
                    this.ErrorFired(this, new KeyErrorEventArg(AbfragenErrorClasses.AbfragenDocxMetaError, ex.Message));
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
