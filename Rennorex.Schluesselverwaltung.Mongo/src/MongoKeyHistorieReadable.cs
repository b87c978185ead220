/*
 * Reads and writes key-history records in the MongoDB collection named by CollectionName. Every
 * record returned by a read first passes MandantAndGroupCheck.Check, so callers see only records
 * that pass that check. The lookups by set entity and by barcode build a lazy LINQ query and hand
 * it to MasterQueryKeyHistorien, which runs it and filters it. AlleKeyHistorien and
 * LeseKeyHistorie fetch with Find and filter the results themselves. No public method throws for
 * Mongo or other exceptions; each raises ErrorFired with an error code and returns null or
 * nothing, so a null result can mean bad input, no match, a filtered-out record or a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoKeyHistorieReadable
    {
        /// <summary>
        /// GetCollection reads this on every call, and it is neither const nor readonly, so code in
        /// the same assembly that reassigns it redirects all later reads and writes to another
        /// collection.
        /// </summary>
        internal static string CollectionName = "keyhistorien";

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        /// <summary>
        /// The empty delegate added here can never be removed by callers, so the direct
        /// ErrorFired(...) calls in the catch blocks never hit a null event, even with no
        /// subscribers.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Re-raises an error received from another source as this instance's own ErrorFired,
        /// replacing the original sender with this.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            ErrorFired(this, e);
        }


        public KeyHistorieReadableCollection AlleHistorienMit(string suche)
        {
            // Null or empty input returns null at once, without a query and without raising
            // ErrorFired, so callers cannot tell it apart from a failure.
            if (string.IsNullOrEmpty(suche))
            {
                return null;
            }
            try
            {
                // The query is lazy and only goes to the server when MasterQueryKeyHistorien
                // enumerates it. Errors raised during that enumeration are handled and reported by
                // MasterQueryKeyHistorien itself, which returns null. The catches below therefore
                // mostly see errors from getting the collection or building the query.
                var query = GetCollection().AsQueryable().Where(e => e.SetEntity == suche);
                return MasterQueryKeyHistorien(query);
            }
            catch (MongoWriteException error)
            {
                // All catch blocks in this class map exceptions the same way: write error to
                // E1025, write concern to E1026, timeout to E1027, connection to E1028, anything
                // else to E1279. The specific catches must stay above the general Exception catch,
                // or they would never be reached.
                ErrorFired(
                    this,
                    new KeyErrorEventArg(ErrorCode.E1025, error.Message));
            }
            catch (MongoWriteConcernException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1026,
                        error.Message));
            }
            catch (TimeoutException toError)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(ErrorCode.E1027, toError.Message));
            }
            catch (MongoConnectionException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1028,
                        error.Message));
            }
            catch (Exception error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1279,
                        error.Message));
            }

            // Reached only after one of the catch blocks has reported an error.
            return null;
        }

        /// <summary>
        /// Unlike the other lookups, this does not check its input first, so a null barcode is
        /// placed into the equality filter as it stands.
        /// </summary>
        public KeyHistorieReadableCollection CheckForBarcode(string barcode)
        {
            try
            {
                // Results are sorted ascending by DateCreated, oldest first.
                // MasterQueryKeyHistorien adds records in enumeration order, so the filtered
                // result keeps this order.
                var query = GetCollection().AsQueryable().Where(e => e.Barcode == barcode)
                   .OrderBy(e => e.DateCreated);
                return MasterQueryKeyHistorien(query);
            }
            catch (MongoWriteException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(ErrorCode.E1025, error.Message));
            }
            catch (MongoWriteConcernException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1026,
                        error.Message));
            }
            catch (TimeoutException toError)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(ErrorCode.E1027, toError.Message));
            }
            catch (MongoConnectionException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1028,
                        error.Message));
            }
            catch (Exception error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1279,
                        error.Message));
            }

            return null;
        }

        public KeyHistorieReadableCollection AlleKeyHistorien()
        {
            // Created before the try, but if any exception occurs, the method returns null rather
            // than this partly filled collection.
            KeyHistorieReadableCollection zurück = new KeyHistorieReadableCollection();

            try
            {
                // Loads the whole collection into memory before filtering on the client, so time
                // and memory grow with the total number of stored histories, not with the number
                // returned.
                List<KeyHistorieReadable> historien = GetCollection().Find(_ => true).ToList();
                foreach (KeyHistorieReadable historie in historien)
                {
                    if(MandantAndGroupCheck.Check(historie))
                        zurück.Add(historie);
                }
                return zurück;
            }
            catch (MongoWriteException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(ErrorCode.E1025, error.Message));
            }
            catch (MongoWriteConcernException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1026,
                        error.Message));
            }
            catch (TimeoutException toError)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(ErrorCode.E1027, toError.Message));
            }
            catch (MongoConnectionException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1028,
                        error.Message));
            }
            catch (Exception error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1279,
                        error.Message));
            }

            return null;
        }

        /// <summary>
        /// The argument is matched against the record's Id; null or empty returns null without a
        /// query or an error event.
        /// </summary>
        public KeyHistorieReadable LeseKeyHistorie(string zeiger)
        {
            if (string.IsNullOrEmpty(zeiger))
            {
                return null;
            }

            try
            {
                FilterDefinition<KeyHistorieReadable> filter =
                    Builders<KeyHistorieReadable>.Filter.Eq(s => s.Id, zeiger);
                // If several records match, only the first one in the returned list is used.
                List<KeyHistorieReadable> historien = GetCollection().Find(filter).ToList();

                // When nothing matches, control falls out of the try to the final return null, the
                // same result as a failure.
                if (historien != null && historien.Any())
                {
                    var result = historien.FirstOrDefault();

                    if (result != null)
                    {
                        // A record that fails the check returns null, so callers cannot tell it
                        // apart from a missing record.
                        if(MandantAndGroupCheck.Check(result))
                            return result;
                        else
                            return null; // Records, die nicht im Mandanten oder Gruppe sind... da ist nichts
                    }
                }
            }

            catch (MongoWriteException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(ErrorCode.E1025, error.Message));
            }
            catch (MongoWriteConcernException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1026,
                        error.Message));
            }
            catch (TimeoutException toError)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(ErrorCode.E1027, toError.Message));
            }
            catch (MongoConnectionException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1028,
                        error.Message));
            }
            catch (Exception error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1279,
                        error.Message));
            }

            return null;
        }

        /// <summary>
        /// With create true, the record is always inserted. With create false, an empty Id also
        /// leads to an insert, and a set Id replaces the stored record with that Id. The object
        /// sent to Mongo is whatever MongoKeyHelper.UpdateRecord returns for historie. The method
        /// has no return value, so failures are visible only through ErrorFired.
        /// </summary>
        public void SchreibeKeyHistorie(KeyHistorieReadable historie, bool create)
        {
            try
            {
                var collection = GetCollection();

                if (!create)
                {
                    // With create false, a null historie throws here, and the general catch
                    // reports it as E1279.
                    if (string.IsNullOrEmpty(historie.Id))
                    {
                        collection.InsertOne(MongoKeyHelper.UpdateRecord(historie));
                    }
                    else
                    {
                        var filter = Builders<KeyHistorieReadable>.Filter.Eq(s => s.Id, historie.Id);
                        // ReplaceOne is called without upsert, so if no stored record has this Id,
                        // nothing is written and no exception is raised.
                        collection.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(historie));
                    }
                }
                else
                {
                    collection.InsertOne(MongoKeyHelper.UpdateRecord(historie));
                }
            }

            catch (MongoWriteException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(ErrorCode.E1025, error.Message));
            }
            catch (MongoWriteConcernException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1026,
                        error.Message));
            }
            catch (TimeoutException toError)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(ErrorCode.E1027, toError.Message));
            }
            catch (MongoConnectionException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1028,
                        error.Message));
            }
            catch (Exception error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1279,
                        error.Message));
            }
        }


        /// <summary>
        /// Public, so callers can pass any query over this record type. A null query returns null
        /// without raising ErrorFired, while an empty query returns an empty collection.
        /// </summary>
        public KeyHistorieReadableCollection MasterQueryKeyHistorien(IQueryable<KeyHistorieReadable> query)
        {
            try
            {
                if (query == null)
                {
                    return null;
                }
                else
                {
                    KeyHistorieReadableCollection historien = new KeyHistorieReadableCollection();
                    // Enumerating the query is the point where it actually runs against the
                    // server, so this is where Mongo, timeout and connection exceptions from the
                    // lazy queries above surface.
                    foreach (KeyHistorieReadable historie in query)
                    {
                        // Records that fail the check are skipped rather than causing an error, so
                        // the result may hold fewer items than the server returned.
                        if(MandantAndGroupCheck.Check(historie))
                            historien.Add(historie);
                    }

                    return historien;
                }
            }
            catch (MongoWriteException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(ErrorCode.E1025, error.Message));
            }
            catch (MongoWriteConcernException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1026,
                        error.Message));
            }
            catch (TimeoutException toError)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(ErrorCode.E1027, toError.Message));
            }
            catch (MongoConnectionException error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1028,
                        error.Message));
            }
            catch (Exception error)
            {
                ErrorFired(
                    this,
                    new KeyErrorEventArg(
                        ErrorCode.E1279,
                        error.Message));
            }

            return null;
        }

        /// <summary>
        /// Each call fetches a fresh collection handle through BaseSingle.GetDatabase().MongoStore,
        /// so a change to CollectionName takes effect on the next call.
        /// </summary>
        private static IMongoCollection<KeyHistorieReadable> GetCollection()
        {
            return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyHistorieReadable>(CollectionName);
        }

        /// <summary>
        /// Lets outside code raise ErrorFired on this instance with its own error argument; the
        /// sender is always this instance.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }
    }
}
