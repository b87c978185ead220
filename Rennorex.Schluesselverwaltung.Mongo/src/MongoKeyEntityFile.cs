/*
 * Reads, searches, writes and deletes KeyEntityFile documents in one MongoDB collection, whose
 * handle GetCollection fetches anew for every operation. Every read passes each document through
 * MandantAndGroupCheck.Check and drops the ones it rejects. The two search methods only build a
 * lazy query and hand it to MasterQueryKeyEntityFile, which runs it and applies that filter. Each
 * public data method catches exceptions, raises ErrorFired with a MongoErrorClasses category and
 * the exception message, and then returns null or simply returns. A null result therefore means
 * empty input or a reported error, and for LeseKeyEntityFile also a missing or rejected document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace Rennorex.Schluesselverwaltung.Mongo
{
  /// <summary>
  /// Holds no instance state besides the event subscribers, so each instance reports errors only to
  /// its own subscribers while all instances share the same collection.
  /// </summary>
  public class MongoKeyEntityFile
  {
    /// <summary>
    /// Used by GetCollection and RemoveAll; because the field is writable and static, reassigning
    /// it redirects every instance, including the drop, to another collection.
    /// </summary>
    internal static string CollectionName = "keyentityfiles";
    /// <summary>
    /// Starting with an empty handler keeps the invocation list non-empty, so the catch blocks can
    /// call ErrorFired directly without a null check.
    /// </summary>
    public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

    /// <summary>
    /// Matches the EventHandler&lt;KeyErrorEventArg&gt; signature, so it can be attached to another
    /// source's error event; it re-raises that argument with this instance as sender.
    /// </summary>
    private void FehlerAbfangen(object sender, KeyErrorEventArg e)
    {
      ErrorFired(this, e);
    }

    public KeyEntityFileCollection AlleKeyEntityFileMit(string suche)
    {
      // Null or empty input returns null at once without raising ErrorFired, so the result alone
      // does not tell it apart from a failure.
      if (string.IsNullOrEmpty(suche))
      {
        return null;
      }

      try
      {
        // Builds the query only; nothing runs until MasterQueryKeyEntityFile enumerates it, so
        // server errors during the search are caught and reported there. Example: suche "ab"
        // matches a document whose Bezeichnung is "Tab1" or whose FileIdFromFs is "ab-7".
        IQueryable<KeyEntityFile> query = GetCollection().AsQueryable().Where(e => e.Bezeichnung.Contains(suche) || e.FileIdFromFs.Contains(suche));
        return MasterQueryKeyEntityFile(query);
      }
      catch (MongoWriteException exMw)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, exMw.Message));
      }
      catch (MongoWriteConcernException exMwc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, exMwc.Message));
      }
      catch (TimeoutException exTo)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, exTo.Message));
      }
      catch (MongoConnectionException exMc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, exMc.Message));
      }
      catch (Exception ex)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
      }

      // Reached only after one of the catch blocks above has reported the exception.
      return null;
    }

    public KeyEntityFileCollection AlleKeyEntityFileEinerEntitaet(string entitaet)
    {
      if (string.IsNullOrEmpty(entitaet))
      {
        return null;
      }

      try
      {
        // The entity id must match exactly, so the search "12" does not return files of the
        // entities "123" and "412".
        IQueryable<KeyEntityFile> query = GetCollection().AsQueryable().Where(e => e.EntityId == entitaet);
        // Same lazy pattern as the text search: the equality filter is evaluated on the server
        // when MasterQueryKeyEntityFile enumerates the query.
        return MasterQueryKeyEntityFile(query);
      }
      catch (MongoWriteException exMw)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, exMw.Message));
      }
      catch (MongoWriteConcernException exMwc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, exMwc.Message));
      }
      catch (TimeoutException exTo)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, exTo.Message));
      }
      catch (MongoConnectionException exMc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, exMc.Message));
      }
      catch (Exception ex)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
      }

      return null;
    }

    public KeyEntityFileCollection AlleKeyEntityFile()
    {
      try
      {
        KeyEntityFileCollection keyEntityFileCollection = new KeyEntityFileCollection();
        // The always-true filter loads every document into memory before the access check, so time
        // and memory grow with the whole collection, not with the permitted result.
        foreach (KeyEntityFile k in GetCollection().Find(_ => true).ToList())
        {
          if (MandantAndGroupCheck.Check(k))
          {
            // When no document passes the check, an empty collection is returned, not null.
            keyEntityFileCollection.Add(k.CheckForEmpty());
          }
        }
        return keyEntityFileCollection;
      }
      catch (MongoWriteException exMw)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, exMw.Message));
      }
      catch (MongoWriteConcernException exMwc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, exMwc.Message));
      }
      catch (TimeoutException exTo)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, exTo.Message));
      }
      catch (MongoConnectionException exMc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, exMc.Message));
      }
      catch (Exception ex)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
      }

      return null;
    }

    public void RemoveAll()
    {
      try
      {
        // Drops the whole collection, indexes included, for every instance, regardless of what the
        // access check would allow; a later insert creates it again.
        GetCollection().Database.DropCollection(CollectionName);
      }
      catch (MongoWriteException exMw)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, exMw.Message));
      }
      catch (MongoWriteConcernException exMwc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, exMwc.Message));
      }
      catch (TimeoutException exTo)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, exTo.Message));
      }
      catch (MongoConnectionException exMc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, exMc.Message));
      }
      catch (Exception ex)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
      }
    }

    public KeyEntityFile LeseKeyEntityFile(string zeiger)
    {
      if (string.IsNullOrEmpty(zeiger))
      {
        return null;
      }

      try
      {
        // Exact match on Id; if several documents matched, only the first one returned is
        // considered.
        FilterDefinition<KeyEntityFile> filter = Builders<KeyEntityFile>.Filter.Eq(s => s.Id, zeiger);

        List<KeyEntityFile> esEntityFile = GetCollection().Find(filter).ToList();
        if (esEntityFile != null && esEntityFile.Any())
        {
          KeyEntityFile file = esEntityFile.FirstOrDefault();
          if (file != null)
          {
            // A document rejected by the access check yields the same null as a missing id.
            return MandantAndGroupCheck.Check(file) ? file : null;
          }
        }
        return null; // Nothing found
      }
      catch (MongoWriteException exMw)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, exMw.Message));
      }
      catch (MongoWriteConcernException exMwc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, exMwc.Message));
      }
      catch (TimeoutException exTo)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, exTo.Message));
      }
      catch (MongoConnectionException exMc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, exMc.Message));
      }
      catch (Exception ex)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
      }
      return null;
    }

    public void LoescheKeyEntityFile(string id)
    {
      try
      {
        IMongoCollection<KeyEntityFile> collection = GetCollection();
        // There is no access check and no empty-id guard: DeleteOne removes at most one document
        // with this Id, and when none matches it does nothing and raises no event.
        FilterDefinition<KeyEntityFile> filter = Builders<KeyEntityFile>.Filter.Eq(s => s.Id, id);
        collection.DeleteOne(filter);
      }
      catch (MongoWriteException exMw)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, exMw.Message));
      }
      catch (MongoWriteConcernException exMwc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, exMwc.Message));
      }
      catch (TimeoutException exTo)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, exTo.Message));
      }
      catch (MongoConnectionException exMc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, exMc.Message));
      }
      catch (Exception ex)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
      }
    }

    public void SchreibeKeyEntityFile(KeyEntityFile anlage, bool create)
    {
      try
      {
        IMongoCollection<KeyEntityFile> collection = GetCollection();
        // With create false a replace is expected, but a record without an Id falls through to an
        // insert instead.
        if (!create)
        {
          if (string.IsNullOrEmpty(anlage.Id))
          {
            collection.InsertOne(anlage.UpdateRecord()); // We come from error handling. 
                                                         // In real life there should never be a new record without id
          }
          else // An update with upsert(true) will result in inserting new records
          {
            FilterDefinition<KeyEntityFile> filter = Builders<KeyEntityFile>.Filter.Eq(s => s.Id, anlage.Id);
            // ReplaceOne without options does not upsert, so an Id not in the collection changes
            // nothing and raises no event; unlike the insert paths, UpdateRecord is not called, so
            // the document is stored as passed.
            collection.ReplaceOne(filter, anlage);
          }
        }
        else
        {
          // If the record returned by UpdateRecord carries an Id already stored, the insert fails
          // on the unique _id index and is reported as MongoWriteError.
          collection.InsertOne(anlage.UpdateRecord());
        }
      }
      catch (MongoWriteException exMw)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, exMw.Message));
      }
      catch (MongoWriteConcernException exMwc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, exMwc.Message));
      }
      catch (TimeoutException exTo)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, exTo.Message));
      }
      catch (MongoConnectionException exMc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, exMc.Message));
      }
      catch (Exception ex)
      {
        // A null anlage ends here as UnknownError, because the NullReferenceException from reading
        // its members reaches only this general catch.
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
      }
    }

    /// <summary>
    /// Public, so callers can pass their own query and still get the access filter and
    /// CheckForEmpty applied to each result.
    /// </summary>
    public KeyEntityFileCollection MasterQueryKeyEntityFile(IQueryable<KeyEntityFile> query)
    {
      if (query == null)
      {
        return null;
      }

      try
      {
        KeyEntityFileCollection keyEntityFileCollection = new KeyEntityFileCollection();
        // Enumerating sends the query to the server, which is why the driver exceptions below can
        // arise here rather than where the query was built.
        foreach (KeyEntityFile k in query)
        {
          if (MandantAndGroupCheck.Check(k))
          {
            keyEntityFileCollection.Add(k.CheckForEmpty());
          }
        }
        return keyEntityFileCollection;
      }
      catch (MongoWriteException exMw)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, exMw.Message));
      }
      catch (MongoWriteConcernException exMwc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, exMwc.Message));
      }
      catch (TimeoutException exTo)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, exTo.Message));
      }
      catch (MongoConnectionException exMc)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, exMc.Message));
      }
      catch (Exception ex)
      {
        ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
      }

      return null;
    }

    private static IMongoCollection<KeyEntityFile> GetCollection()
    {
      // Resolves the database through BaseSingle on each call and keeps no handle in this class.
      return BaseSingle.GetDatabase().MongoStore.GetCollection<KeyEntityFile>(CollectionName);
    }

    /// <summary>
    /// Lets code outside the class raise ErrorFired with this instance as sender, for example to
    /// pass errors on to the same subscribers.
    /// </summary>
    public void OnEventFired(KeyErrorEventArg error)
    {
      // Safe to call with no subscribers, like every raise of this class.
      ErrorFired?.Invoke(this, error);
    }

    /// <summary>
    /// Has the same shape as the handlers of ErrorFired, but the event is declared as
    /// EventHandler&lt;KeyErrorEventArg&gt;, so subscribers must match that type.
    /// </summary>
    public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
  }
}
