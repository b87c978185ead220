/*
 * Creates and updates barcode-identified document records in Mongo, and lists them. A new document
 * gets a freshly generated barcode, retried until the lookup finds no match, and is then written
 * through SchreibeDocument. Updates find the first record with the given barcode, rebuild its BSON
 * metadata with one value set (and optionally a user field), and write it back. Accessor errors
 * reach the static LastError through ErrorFired, and SchreibeDocument uses that shared state to
 * judge success.
 */
using MongoDB.Bson;
using System.Linq;
using System.Reflection;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankKeyDocument
    {        
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        /// <summary>
        /// Keeps generating codes until the loan lookup returns null or an empty collection, so a
        /// null lookup result also ends the loop and the current code is accepted.
        /// </summary>
        private static string CreateUniqueBarcodeForDocument(KeyBarcodeHelper.BarcodeMode mode)
        {
            string neuDocid;
            //Das ist um Doppelte zu verhindern...
            KeyEntleiheCollection docs;
            do
            {
                neuDocid = KeyBarcodeHelper.GenerateCode(mode);

                MongoKeyEntleihe dbk = new MongoKeyEntleihe();
                dbk.ErrorFired += Daten_ErrorFired;

                docs = dbk.CheckForBarcode(neuDocid);
            } while (docs != null && docs.Any());

            return neuDocid;
        }

        /// <summary>
        /// Returns the new barcode only when SchreibeDocument reports no error; otherwise null.
        /// </summary>
        public static string CreateNewDocumentSet(KeyBarcodeHelper.BarcodeMode mode, KeyMergeData data)
        {
            string neuDocid = CreateUniqueBarcodeForDocument(mode);

            bool created = SchreibeDocument(new KeyDocument(neuDocid, data, mode), true);

            if(created)
                return neuDocid;

            return null;
        }

        /// <summary>
        /// Returns false if no document carries the barcode; otherwise updates the first match and
        /// returns true once the write has been issued, without checking LastError.
        /// </summary>
        public static bool UpdateDocumentSet(string docid, string filename, string uploadid, string name, string value)
        {
            MongoKeyDocument dbk = new MongoKeyDocument();
            dbk.ErrorFired += Daten_ErrorFired;

            KeyDocumentCollection docs = dbk.CheckForBarcode(docid);
            if (docs == null)
                return false;

            if(!docs.Any())
                return false;

            KeyDocument doc = docs.FirstOrDefault();
            if (doc == null)
                return false;
            
            // If Meta is null, ModifyOrAddToBson returns null, so Meta stays null.
            doc.Meta = ModifyOrAddToBson(doc.Meta, name, value);
            doc.Filename = filename;
            doc.Uploadid = uploadid;
            dbk.SchreibeKeyDocument(doc, false);

            return true;
        }

        /// <summary>
        /// Same as the overload above, but the metadata also gets the field named by user, set to
        /// username.
        /// </summary>
        public static bool UpdateDocumentSet(string docid, string filename, string uploadid, string name, string value, string user, string username)
        {
            MongoKeyDocument dbk = new MongoKeyDocument();
            dbk.ErrorFired += Daten_ErrorFired;

            KeyDocumentCollection docs = dbk.CheckForBarcode(docid);
            if (docs == null)
                return false;

            if (!docs.Any())
                return false;

            KeyDocument doc = docs.FirstOrDefault();
            if (doc == null)
                return false;

            doc.Meta = ModifyOrAddToBson(doc.Meta, name, value, user, username);
            doc.Filename = filename;
            doc.Uploadid = uploadid;
            dbk.SchreibeKeyDocument(doc, false);

            return true;
        }

        /// <summary>
        /// Copies the elements in their original order, replacing the value of the element called
        /// name with wert and the one called user with username; names not found are appended at
        /// the end. Example: {a:1, b:2} with name "b", wert "x", user "u", username "n" gives {a:1,
        /// b:"x", u:"n"}.
        /// </summary>
        private static BsonDocument ModifyOrAddToBson(BsonDocument doc, string name, string wert, string user, string username)
        {
            if(doc == null)
                return null;

            BsonDocument newDoc = new BsonDocument();
            bool present = false, benutzerpresent = false;
            
            BsonElement e = new BsonElement();
            foreach (BsonElement el in doc)
            {
                // An element matching name is handled first, so it never counts as the user
                // element.
                if(el.Name == name)
                {
                    e = new BsonElement(el.Name, wert);
                    present = true;
                }
                else if(el.Name == user)
                {
                    e = new BsonElement(el.Name, username);
                    benutzerpresent = true;
                }
                else
                {
                    e = new BsonElement(el.Name, el.Value);
                }
                newDoc.Add(e);
            }

            if (!present)
            {
                newDoc.Add(new BsonElement(name, wert));
            }

            if (!benutzerpresent)
            {
                newDoc.Add(new BsonElement(user, username));
            }

            return newDoc;
        }

        /// <summary>
        /// Example: {a:1} with name "b", wert "x" gives {a:1, b:"x"}; with name "a" it gives
        /// {a:"x"}.
        /// </summary>
        private static BsonDocument ModifyOrAddToBson(BsonDocument doc, string name, string wert)
        {
            if (doc == null)
                return null;

            BsonDocument newDoc = new BsonDocument();
            bool present = false;

            BsonElement e = new BsonElement();
            foreach(BsonElement el in doc)
            {
                if(el.Name == name)
                {
                    e = new BsonElement(el.Name, wert);
                    present = true;
                }
                else
                {
                    e = new BsonElement(el.Name, el.Value);
                }
                newDoc.Add(e);
            }

            if (!present)
            {
                newDoc.Add(new BsonElement(name, wert));
            }

            return newDoc;
        }

        public static KeyDocumentCollection AlleKeyDocuments()
        {
            RemoveLastError();

            MongoKeyDocument dbk = new MongoKeyDocument();
            dbk.ErrorFired += Daten_ErrorFired;            

            return dbk.AlleKeyDocuments();                        
        }

        /// <summary>
        /// A null document is only logged and rejected; LastError is not touched in that case.
        /// </summary>
        public static bool SchreibeDocument(KeyDocument entleihe, bool create)
        {
            if(entleihe == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(),
                    "Das übergebene Document ist null.");
                return false;
            }

            // Clearing first ensures that only an error raised during this write can make the
            // result false.
            RemoveLastError();
            
            MongoKeyDocument dbk = new MongoKeyDocument();
            dbk.ErrorFired += Daten_ErrorFired;
                        
            dbk.SchreibeKeyDocument(entleihe, create);

            // Success depends on the accessor raising ErrorFired synchronously during
            // SchreibeKeyDocument.
            return LastError.FehlerCode == 0;
        }

        public static KeyDocumentReadableCollection AlleBelegDokumente()
        {
            KeyDocumentReadableCollection doc = new KeyDocumentReadableCollection();
            RemoveLastError();

            MongoKeyDocument dbk = new MongoKeyDocument();
            dbk.ErrorFired += Daten_ErrorFired;

            // Each stored document is wrapped in a KeyDocumentReadable, in the order the accessor
            // returns them.
            foreach (KeyDocument dc in dbk.AlleKeyDocuments())
                doc.Add(new KeyDocumentReadable(dc));
                        
            return doc;
        }
    }
}
