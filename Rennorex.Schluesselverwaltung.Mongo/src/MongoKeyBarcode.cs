/*
 * Reads, writes and deletes KeyBarcode documents in one MongoDB collection, and reports database
 * failures through the ErrorFired event instead of throwing them. Each public data method gets the
 * collection from GetCollection and runs its query or write inside the same chain of catch blocks.
 * On a caught error it raises ErrorFired with an error code and the exception message, then
 * returns null or nothing. Reads keep only the documents that MandantAndGroupCheck.Check accepts
 * and pass each through CheckForEmpty. The searches share MasterQueryKeyBarcode, which runs the
 * filtered query and builds the result.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoKeyBarcode
    {
        /// <summary>
        /// Shared by every instance and visible across the assembly; because it is neither const
        /// nor readonly, assigning it redirects both GetCollection and RemoveAll for all callers.
        /// </summary>
        internal static string CollectionName = "keybarcodes";

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        /// <summary>
        /// The empty initial handler means the event is never null. Subscribers receive this
        /// instance as sender and a KeyErrorEventArg holding the code and the exception message.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            // Raises ErrorFired directly; it starts with an empty handler, so nothing need be
            // subscribed. OnEventFired uses the null-conditional form instead.
            ErrorFired(this, e);
        }
        /// <summary>
        /// Finds barcodes whose BarcodeText or any of Feld1 to Feld5 contains suche as a substring;
        /// for example suche "A1" matches a record whose Feld3 is "XA1Y". Returns null for null or
        /// empty input or a caught error, and an empty collection when nothing matches or passes
        /// the check.
        /// </summary>
        public KeyBarcodeCollection AlleBarcodeMit(string suche)
        {
            if (string.IsNullOrEmpty(suche))
                return null;
            try
            {   
                // This only builds the filter; the database is queried when MasterQueryKeyBarcode
                // enumerates it, so that call must stay inside this try for its errors to be
                // caught.
                var filterable = GetCollection().AsQueryable()
                    .Where(e => e.BarcodeText.Contains(suche)
                        || e.Feld1.Contains(suche)
                        || e.Feld2.Contains(suche)
                        || e.Feld3.Contains(suche)
                        || e.Feld4.Contains(suche)
                        || e.Feld5.Contains(suche));
                return MasterQueryKeyBarcode(filterable);
            }
            catch (MongoWriteException mwe)
            {
                // Every catch block reads ErrorFired directly; its empty default handler keeps a
                // database error with no subscriber inside the catch.
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }
            // Reached only after a catch, so null here means an error was already reported through
            // ErrorFired.
            return null;
        }
        /// <summary>
        /// Drops the whole collection without MandantAndGroupCheck, so documents of every tenant
        /// and group are removed, not only the current user's.
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException mwe)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }
        }
        /// <summary>
        /// Matches a substring of ElementId, so suche "12" also returns barcodes of element "123",
        /// while LoescheKeyBarcodesFuerElement deletes only exact ElementId matches.
        /// </summary>
        public KeyBarcodeCollection FindeBarcodeFuerElement(string suche)
        {
            if (string.IsNullOrEmpty(suche))
                return null;
            try
            {
                var filterable = GetCollection().AsQueryable()
                    .Where(e => e.ElementId.Contains(suche));
                return MasterQueryKeyBarcode(filterable);
            }
            catch (MongoWriteException mwe)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }
            return null;
        }
        /// <summary>
        /// Loads every document into memory and filters by tenant and group on the client, so each
        /// call transfers the full collection.
        /// </summary>
        public KeyBarcodeCollection AlleKeyBarcode()
        {
            // Created before the try so it can be returned; on a caught error the partly filled
            // collection is dropped and null is returned instead.
            KeyBarcodeCollection cpl = new KeyBarcodeCollection();
            try
            {
                List<KeyBarcode> mcol = GetCollection().Find(_ => true).ToList();
                foreach (KeyBarcode s in mcol)
                {
                    if (MandantAndGroupCheck.Check(s))
                    {
                        cpl.Add(s.CheckForEmpty());
                    }
                }
                return cpl;
            }
            catch (MongoWriteException mwe)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }
            return null;
        }
        /// <summary>
        /// Returns the barcode with this Id only if it passes MandantAndGroupCheck.Check; a record
        /// of another tenant or group gives the same null as a missing one, an empty id or a caught
        /// error.
        /// </summary>
        public KeyBarcode LeseKeyBarcode(string zeiger)
        {
            if (string.IsNullOrEmpty(zeiger))
                return null;
            try
            {
                var filter = Builders<KeyBarcode>.Filter.Eq(s => s.Id, zeiger);

                List<KeyBarcode> items = GetCollection().Find(filter).ToList();

                if (items != null && items.Any())
                {
                    KeyBarcode tomove = items.FirstOrDefault();
                    if (tomove != null && MandantAndGroupCheck.Check(tomove))
                    {
                            return tomove;
                    }
                    return null;
                }
                return null;
            }
            catch (MongoWriteException mwe)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }
            return null;
        }

        /// <summary>
        /// Deletes at most one document whose Id equals id, without the tenant and group check; an
        /// id that matches nothing deletes nothing and raises no error.
        /// </summary>
        public void LoescheKeyBarcode(string id)
        {
            try
            {
                var coll = GetCollection();

                var filter = Builders<KeyBarcode>.Filter.Eq(s => s.Id, id);
                GetCollection().DeleteOne(filter);
            }
            catch (MongoWriteException mwe)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }
        }
        /// <summary>
        /// Deletes every barcode whose ElementId equals id exactly, again without the tenant and
        /// group check.
        /// </summary>
        public void LoescheKeyBarcodesFuerElement(string id)
        {
            try
            {                
                var filter = Builders<KeyBarcode>.Filter.Eq(s => s.ElementId, id);
                GetCollection().DeleteMany(filter);
            }
            catch (MongoWriteException mwe)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }
        }
        /// <summary>
        /// With create true, or with create false and an empty Id, the barcode is stamped with
        /// local time and the current user's UserId and MandantId and inserted. With create false
        /// and a set Id, the stored document is replaced unstamped, and nothing is written if no
        /// document has that Id, since ReplaceOne runs without upsert. A null barcode throws inside
        /// the try and is reported as E1279.
        /// </summary>
        public void SchreibeKeyBarcode(KeyBarcode barcode, bool create)
        {
            try
            {
                var coll = GetCollection();

                if (!create)
                {
                    if (string.IsNullOrEmpty(barcode.Id))
                    {
                        barcode.DateCreated = DateTime.Now;
                        barcode.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
                        barcode.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;
                        coll.InsertOne(barcode);
                    }
                    else
                    {
                        var filter = Builders<KeyBarcode>.Filter.Eq(s => s.Id, barcode.Id);
                        // Overwrites the whole stored document, so DateCreated, Creator and
                        // MandantId are stored exactly as they are on barcode.
                        coll.ReplaceOne(filter, barcode);
                    }
                }
                else
                {
                    barcode.DateCreated = DateTime.Now;
                    barcode.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
                    barcode.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

                    coll.InsertOne(barcode);
                }
            }
            catch (MongoWriteException mwe)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, mwe.Message));
            }
            catch (MongoWriteConcernException mwce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, mwce.Message));
            }
            catch (TimeoutException te)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, te.Message));
            }
            catch (MongoConnectionException mce)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, mce.Message));
            }
            catch (Exception e)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, e.Message));
            }
        }
        /// <summary>
        /// Enumerating query runs it against the database. It has no try block of its own, so when
        /// it is called directly a database error goes to the caller instead of ErrorFired. A null
        /// query returns null, and no accepted results give an empty collection.
        /// </summary>
        public KeyBarcodeCollection MasterQueryKeyBarcode(IQueryable<KeyBarcode> query)
        {
            if (query == null)
                return null;

            KeyBarcodeCollection ccol = new KeyBarcodeCollection();
            foreach (KeyBarcode file in query)
            {
                if (MandantAndGroupCheck.Check(file))
                {
                    ccol.Add(file.CheckForEmpty());
                }
            }
            return ccol;
        }
        /// <summary>
        /// Resolves the collection again on every call from BaseSingle.GetDatabase(), so this class
        /// caches no handle.
        /// </summary>
        private static IMongoCollection<KeyBarcode> GetCollection()
        {
            return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyBarcode>(CollectionName);
        }

        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }
    }
}
