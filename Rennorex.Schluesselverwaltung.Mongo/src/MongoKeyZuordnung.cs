/*
 * Stores and queries typed links between two string values in one MongoDB collection; each record
 * has a left value, a right value, an integer type and, for some types, a Superior reference. Most
 * public methods follow one pattern: build a filter or LINQ query on the collection from
 * GetCollection, run it, and turn driver exceptions into an ErrorFired event with a
 * MongoErrorClasses category instead of throwing. Most list reads hand their query to
 * MasterQueryKeyZuordnungen, which runs it, can swap left and right, drops records that
 * MandantAndGroupCheck rejects, and collects what CheckForEmpty returns. Reads that take an
 * argument return null when it is null or empty, and every read returns null after a reported
 * error. An empty collection means nothing matched. Write and delete methods return nothing,
 * report failures only through the event, and apply no MandantAndGroupCheck.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using System;
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// MongoDB Zuordnungssystem (Key-Value-Prinzip)
    /// Linker Wert ist der Schluessel, rechter Wert der Wert
    /// Wenn der rechte Wert leer ist, wird als Schluessel der Inhalt des linkes Wertes genommen und der Typ in Zuordnung festgelegt
    /// Wenn der linke Wert leer ist, wird der Inhalt des rechten Wertes angezeigt und der Typsauf 0 gesetzt
    /// </summary>
    public class MongoKeyZuordnung
    {
        /// <summary>
        /// Name of the collection that GetCollection opens and RemoveAll drops. Every read and
        /// write in this class goes to this one collection, so changing the name moves all links at
        /// once.
        /// </summary>
        static internal string CollectionName = "keyzuordnungen";
        /// <summary>
        /// The event starts with an empty delegate, so each catch block can invoke ErrorFired(this,
        /// e) directly with no null check, even when no handler is subscribed.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };
        /// <summary>
        /// Has the same parameter list as EventHandler&lt;KeyErrorEventArg&gt;, the type ErrorFired
        /// is declared with.
        /// </summary>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        /// <summary>
        /// Matches the handler signature of ErrorFired, so it can be attached to another source's
        /// error event to pass that source's errors on to this instance's subscribers.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            // The original sender is replaced by this instance, so subscribers see this class as
            // the source whatever raised the error first.
            ErrorFired(this, e);
        }

        /// <summary>
        /// Liste aller Zuordnungen
        /// </summary>
        /// <returns></returns>
        public KeyZuordnungCollection AlleKeyZuordnungen()
        {
            // Created before the query runs, so an empty collection comes back when nothing
            // passes. Null is returned only after an exception has been reported.
            KeyZuordnungCollection alle = new KeyZuordnungCollection();
            try
            {
                // Find with an always-true filter reads every document of the collection into a
                // list in memory. The MandantAndGroupCheck filtering happens afterwards in this
                // process, not in the query, so the cost grows with the size of the whole
                // collection.
                var query = GetCollection().Find(_ => true).ToList();
                // By this point the driver has already turned each document into a KeyZuordnung,
                // so the loop only filters.
                foreach (KeyZuordnung eintrag in query)
                {
                    // Records for which MandantAndGroupCheck.Check returns false are left out.
                    // Unlike MasterQueryKeyZuordnungen, accepted records are added as read,
                    // without CheckForEmpty and without any swap of sides.
                    if (MandantAndGroupCheck.Check(eintrag))
                        alle.Add(eintrag);
                }
                // An empty collection, not null, when the collection holds no records or all of
                // them are rejected.
                return alle;
            }
            catch (MongoWriteException mwr)
            {
                // Each catch maps one exception type to a MongoErrorClasses category and raises
                // ErrorFired with the exception message. Execution then falls through to the final
                // return null.
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                // The general Exception clause must stay last: C# rejects a more specific catch
                // placed after it. Any exception type not listed above, including a
                // NullReferenceException, lands here as UnknownError.
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            // Reached only after a catch block, so null from this method always means an error was
            // reported through ErrorFired.
            return null;
        }

        /// <summary>
        /// RemoveAll, die gesamte Tabelle wird geloescht
        /// </summary>
        public void RemoveAll()
        {
            // Nothing is returned, so callers see a failed drop only through ErrorFired.
            try
            {
                var tmp = GetCollection();
                // DropCollection removes the whole collection with all its documents and indexes,
                // whatever MandantAndGroupCheck would say about them. MongoDB creates the
                // collection again on the next insert, but any indexes are not recreated here.
                tmp.Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException mwr)
            {
                // Drop failures use the same categories as reads, and the method then simply
                // returns.
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Alle Zuordnungen eines bestimmten Typs
        /// </summary>
        /// <param name="matrix">Zuordnungstyp</param>
        /// <returns></returns>
        public KeyZuordnungCollection AlleZuordnungenEinesTyps(KeyMatrix matrix)
        {
            // GetCollection runs before the try here, so an exception while obtaining the
            // collection reaches the caller instead of ErrorFired.
            var collection = GetCollection();
            try
            {
                // The query is only built here, not run. The driver turns the where clause into a
                // server-side filter when MasterQueryKeyZuordnungen enumerates it. The enum is
                // compared through its int value because Zuordnung holds the type as an int.
                var query = from e in collection.AsQueryable() where e.Zuordnung == (int)matrix select e;
                // The query runs inside MasterQueryKeyZuordnungen, so server errors during it are
                // caught and reported there, and this method only passes on the null it gets back.
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            // Reached only when building the query throws; errors while it runs never come back
            // here.
            return null;
        }

        /// <summary>
        /// Sucht im rechten und linken Wert nach einem Begriff
        /// </summary>
        /// <param name="suche">Suchbegriff</param>
        /// <returns></returns>
        public KeyZuordnungCollection AlleZuordnungenMit(string suche)
        {
            // Null or empty search text returns null without querying, so an empty string can't be
            // used to list every record.
            if (String.IsNullOrEmpty(suche))
                return null;
            try
            {
                // A record matches when the text occurs anywhere in either side, whatever its
                // type. For example, suche "12" matches a record with LinkerWert "A123" or
                // RechterWert "120". The driver translates the Contains calls and evaluates them
                // in MongoDB.
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.LinkerWert.Contains(suche) || e.RechterWert.Contains(suche) select e;
                // The sides are not swapped, so a hit on the right side still comes back with the
                // search text on the right.
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liste aller Anlagen einer Liegenschaft
        /// </summary>
        /// <param name="liegenschaft">Liegenschaft</param>
        /// <returns></returns>
        public KeyZuordnungCollection AnlagenEinerLiegenschaft(KeyLiegenschaft liegenschaft)
        {
            // A null Liegenschaft gives the same null as a reported error. A Liegenschaft without
            // links gives an empty collection.
            if (liegenschaft == null)
                return null;
            try
            {
                // AnlageLiegenschaft links keep the Liegenschaft's Id on the left, so it is looked
                // up on LinkerWert. Links of other types from the same Id are excluded by the type
                // condition.
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.LinkerWert == liegenschaft.Id && e.Zuordnung == (int)KeyMatrix.AnlageLiegenschaft select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Sucht nach einer bestimmten Zuordnung
        /// </summary>
        /// <param name="zuordnung">Zuordnung</param>
        /// <returns></returns>
        public KeyZuordnungCollection FindeZuordnungen(KeyZuordnung zuordnung)
        {
            // A null record returns null before any database access.
            if (zuordnung == null)
                return null;
            try
            {
                // Only the two values are compared, both exactly. The given record's type, Id and
                // Superior are ignored, so links of different types between the same pair all come
                // back. LoescheKeyZuordnung(KeyZuordnung) deletes this same set, but without
                // MandantAndGroupCheck.
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.LinkerWert == zuordnung.LinkerWert && e.RechterWert == zuordnung.RechterWert select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liste aller Zeichnungen eines Objekts
        /// </summary>
        /// <param name="objekt">Objekt</param>
        /// <returns></returns>
        public KeyZuordnungCollection LageplaeneEinesObjekts(KeyObjekt objekt)
        {
            // A null object returns null; an object without floor plans gives an empty collection.
            if (objekt == null)
                return null;
            try
            {
                // LageplanObjekt links with the object's Id on the left side.
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.LinkerWert == objekt.Id && e.Zuordnung == (int)KeyMatrix.LageplanObjekt select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liest einen Satz der KeyZuordnung
        /// </summary>
        /// <param name="zeiger">Zeiger auf den Satz, keine ObjectId</param>
        /// <returns></returns>
        public KeyZuordnung LeseKeyZuordnung(string zeiger)
        {
            // An empty pointer returns null before any database access.
            if (String.IsNullOrEmpty(zeiger))
                return null;
            try
            {
                // The pointer is compared as a string with the Id field, so it must be passed in
                // the form the records store it, not converted to an ObjectId.
                var filter = Builders<KeyZuordnung>.Filter.Eq(s => s.Id, zeiger);
                var result = GetCollection().Find(filter).ToList();
                // Null comes back when no record has this Id, and also when the record found fails
                // MandantAndGroupCheck. Callers therefore can't tell a missing record from a
                // rejected one.
                if (result != null && result.Any())
                {
                    // Any() has already ensured at least one element, so FirstOrDefault yields the
                    // first matched record.
                    KeyZuordnung zuordnung = result.FirstOrDefault();
                    if (zuordnung != null)
                    {
                        // Unlike the list reads, the record is returned as stored, without
                        // CheckForEmpty.
                        if (MandantAndGroupCheck.Check(zuordnung))
                            return zuordnung;
                        else
                            return null;
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            // Reached after a reported error; the caller gets the same null as for a missing or
            // rejected record.
            return null;
        }

        /// <summary>
        /// Loescht einen Satz aus der KeyZuordnung
        /// </summary>
        /// <param name="id">ID des Satzes</param>
        public void LoescheKeyZuordnung(string id)
        {
            // No empty check here: the id is used as given, and nothing reports whether a record
            // was actually removed.
            try
            {
                var collection = GetCollection();
                var filter = Builders<KeyZuordnung>.Filter.Eq(s => s.Id, id);
                // DeleteOne removes at most one record whose Id equals id. MandantAndGroupCheck is
                // not applied, so a record that LeseKeyZuordnung would hide can still be deleted.
                GetCollection().DeleteOne(filter);
            }
            catch (MongoWriteException mwr)
            {
                // A failed delete leaves the record in place, and the caller learns of it only
                // through ErrorFired.
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Loescht alle Zuordnungen, die mit dem Zuordnungssatz uebereinstimmen
        /// </summary>
        /// <param name="zuordnung">Zuordnungssatz</param>
        public void LoescheKeyZuordnung(KeyZuordnung zuordnung)
        {
            try
            {
                // & builds an AND, so both values must match exactly. Type and Id are not part of
                // the filter, so every link between exactly these two values is removed. A null
                // zuordnung throws when its fields are read for the filter and ends in the general
                // catch as UnknownError.
                var filter = Builders<KeyZuordnung>.Filter.Where(e => e.LinkerWert == zuordnung.LinkerWert) &
                            Builders<KeyZuordnung>.Filter.Where(e => e.RechterWert == zuordnung.RechterWert);
                // DeleteMany removes all matches in one call, regardless of MandantAndGroupCheck.
                GetCollection().DeleteMany(filter);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return;
        }

        /// <summary>
        /// Loescht alle Zuordnungen eines bestimmten Satzes (egal ob Wert links oder rechts)
        /// </summary>
        /// <param name="wert">Der zu löschende Wert</param>
        public void LoescheKeyZuordnungenEinesSatzes(string wert)
        {
            try
            {
                // | builds an OR filter: a record goes when wert is its left or its right value,
                // of any type. For example, wert "S3" removes both {Links "S3", Rechts "Z1"} and
                // {Links "SK7", Rechts "S3"}.
                var filter = Builders<KeyZuordnung>.Filter.Where(e => e.LinkerWert == wert) |
                            Builders<KeyZuordnung>.Filter.Where(e => e.RechterWert == wert);
                // Removes every match in one call and applies no MandantAndGroupCheck, so links
                // hidden from the read methods are deleted as well.
                GetCollection().DeleteMany(filter);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Loescht alle Zuordnungen einer Anlage
        /// </summary>
        /// <param name="anlage">Anlage</param>
        public void LoescheKeyZuordnungenEinerSchliessanlage(KeySchliessanlage anlage)
        {
            try
            {
                // This matches Superior and type Schliessplan together, so it deletes
                // exactly the set that ZuordnungenEinerSchliessanlage returns. Links of other
                // types that belong to the system stay in place.
                var filter = Builders<KeyZuordnung>.Filter.Where(e => e.Superior == anlage.Id) &
                            Builders<KeyZuordnung>.Filter.Where(e => e.Zuordnung == (int)KeyMatrix.Schliessplan);
                // A null anlage throws when anlage.Id is read for the filter and is reported as
                // UnknownError.
                GetCollection().DeleteMany(filter);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Loescht alle Zuordnungen eines bestimmten Satzes eines bestimmten Typs also nur die Zuordnung auf einen Satz (obere/untere Hierachie)
        /// </summary>
        /// <param name="wert">Der zu löschende Wert</param>
        /// <param name="typ">Der zu loeschender Typ</param>
        public void LoescheKeyZuordnungenEinesSatzesEinesTyps(string wert, KeyMatrix typ)
        {
            try
            {
                // Only the left side is matched. Links of this type with wert on the left go;
                // links with wert on the right, and links of other types, stay. Example: wert "O1"
                // with typ TuerObjekt removes the TuerObjekt links from O1 but keeps a
                // SchluesselObjekt link from O1.
                var filter = Builders<KeyZuordnung>.Filter.Where(e => e.LinkerWert == wert) &
                            Builders<KeyZuordnung>.Filter.Where(e => e.Zuordnung == (int)typ);
                // Removes all matching records at once; no records are read first, so no
                // MandantAndGroupCheck is applied.
                GetCollection().DeleteMany(filter);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Liste aller Objekte einer Anlage
        /// </summary>
        /// <param name="anlage">Anlage</param>
        /// <returns></returns>
        public KeyZuordnungCollection ObjekteEinerAnlage(KeyAnlage anlage)
        {
            // A null Anlage returns null before any query is built.
            if (anlage == null)
                return null;
            try
            {
                // ObjektAnlage links with the Anlage's Id on the left side.
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.LinkerWert == anlage.Id && e.Zuordnung == (int)KeyMatrix.ObjektAnlage select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liste aller Personen eines Objekts
        /// </summary>
        /// <param name="objekt">Objekt</param>
        /// <returns></returns>
        public KeyZuordnungCollection PersonenEinesObjekts(KeyObjekt objekt)
        {
            // A null object returns null; the same check opens each object-based read below.
            if (objekt == null)
                return null;
            try
            {
                // ObjektPerson links with the object's Id on the left side.
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.LinkerWert == objekt.Id && e.Zuordnung == (int)KeyMatrix.ObjektPerson select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liste aller Schliessanlagen eines Objekts
        /// </summary>
        /// <param name="objekt">Objekt</param>
        /// <returns></returns>
        public KeyZuordnungCollection SchliessanlagenEinesObjekts(KeyObjekt objekt)
        {
            if (objekt == null)
                return null;
            try
            {
                // SchliessanlageObjekt links with the object's Id on the left side.
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.LinkerWert == objekt.Id && e.Zuordnung == (int)KeyMatrix.SchliessanlageObjekt select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liest alle Schluessel einer Schliessanlage
        /// </summary>
        /// <param name="schliessanlage">Schliessanlage</param>
        /// <returns></returns>
        public KeyZuordnungCollection SchluesselEinerSchliessanlage(KeySchliessanlage schliessanlage)
        {
            // A null Schliessanlage returns null before any query is built.
            if (schliessanlage == null)
                return null;
            try
            {
                // SchluesselSchliessanlage links with the Schliessanlage's Id on the left side.
                var query = from e in GetCollection().AsQueryable() where e.LinkerWert == schliessanlage.Id && e.Zuordnung == (int)KeyMatrix.SchluesselSchliessanlage select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liest alle Schluessel eines Schluesselkastens
        /// </summary>
        /// <param name="schluesselkasten">Schluesselkasten</param>
        /// <returns></returns>
        public KeyZuordnungCollection SchluesselEinesSchluesselkastens(KeySchluesselkasten schluesselkasten)
        {
            if (schluesselkasten == null)
                return null;
            try
            {
                // SchluesselSchluesselkasten links keep the Schluesselkasten on the left and the
                // key on the right. SchluesselkastenEinesSchluessels reads the same records from
                // the other side.
                var query = from e in GetCollection().AsQueryable() where e.LinkerWert == schluesselkasten.Id && e.Zuordnung == (int)KeyMatrix.SchluesselSchluesselkasten select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liest alle Schluessel eines Zylinders
        /// </summary>
        /// <param name="zylinder">Zylinder</param>
        /// <returns></returns>
        public KeyZuordnungCollection SchluesselEinesZylinders(KeyZylinder zylinder)
        {
            if (zylinder == null)
                return null;
            try
            {
                // Schliessplan links with the Zylinder's Id on the left side. The filter is the
                // same as in the string overload, with the Id taken from the object.
                var query = from e in GetCollection().AsQueryable() where e.LinkerWert == zylinder.Id && e.Zuordnung == (int)KeyMatrix.Schliessplan select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liest alle Schluessel eines Zylinders
        /// </summary>
        /// <param name="id">Zylinder</param>
        /// <returns></returns>
        public KeyZuordnungCollection SchluesselEinesZylinders(string id)
        {
            // This overload takes the Id directly. Null or empty returns null.
            if (String.IsNullOrEmpty(id))
                return null;
            try
            {
                // Same filter as the KeyZylinder overload above, so both return the same records
                // for the same Id.
                var query = from e in GetCollection().AsQueryable() where e.LinkerWert == id && e.Zuordnung == (int)KeyMatrix.Schliessplan select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liest alle Zylinder einer Schliessanlage
        /// </summary>
        /// <param name="anlage"></param>
        /// <returns></returns>
        public KeyZuordnungCollection ZuordnungenEinerSchliessanlage(KeySchliessanlage anlage)
        {
            // A null Schliessanlage returns null before any query is built.
            if (anlage == null)
                return null;
            try
            {
                // This selects by Superior, not by LinkerWert. Only Schliessplan links whose
                // Superior is the given system's Id are returned.
                var query = from e in GetCollection().AsQueryable() where e.Superior == anlage.Id && e.Zuordnung == (int)KeyMatrix.Schliessplan select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liest alle Zylinder eines Schluessels
        /// </summary>
        /// <param name="schluessel">Schluessel</param>
        /// <returns></returns>
        public KeyZuordnungCollection ZylinderEinesSchluessels(KeySchluessel schluessel)
        {
            // A null key returns null before any query is built.
            if (schluessel == null)
                return null;
            try
            {
                // This filters on RechterWert with type Schliessplan. It is the reverse of
                // SchluesselEinesZylinders, which filters the same type on LinkerWert.
                var query = from e in GetCollection().AsQueryable() where e.RechterWert == schluessel.Id && e.Zuordnung == (int)KeyMatrix.Schliessplan select e;
                // The sides are not swapped, so each returned record still has the Zylinder on the
                // left and the key on the right.
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liest alle Schluesselkaesten eines Objektes
        /// </summary>
        /// <param name="objekt">Objekt</param>
        /// <returns></returns>
        public KeyZuordnungCollection SchluesselkastenEinesObjekts(KeyObjekt objekt)
        {
            if (objekt == null)
                return null;
            try
            {
                // SchluesselkastenObjekt links with the object's Id on the left side.
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.LinkerWert == objekt.Id && e.Zuordnung == (int)KeyMatrix.SchluesselkastenObjekt select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liest alle Schluesselkaesten die diesen Schluessel enthalten
        /// Adresse wird getauscht, der Datensatz zeigt in Wahrheit von Schluessel auf Schluesselkasten, was aber in der Oberflaeche anders dargestellt werden soll
        /// </summary>
        /// <param name="schluessel">Schluessel</param>
        /// <returns></returns>
        public KeyZuordnungCollection SchluesselkastenEinesSchluessels(KeySchluessel schluessel)
        {
            if (schluessel == null)
                return null;
            try
            {
                // The key is matched on the right side of SchluesselSchluesselkasten links, the
                // reverse of the lookup in SchluesselEinesSchluesselkastens.
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.RechterWert == schluessel.Id && e.Zuordnung == (int)KeyMatrix.SchluesselSchluesselkasten select e;
                // change true swaps the sides of each loaded object. A stored {Links "SK7", Rechts
                // "S3"} found for key "S3" comes back as {Links "S3", Rechts "SK7"}. Only the
                // in-memory objects change; passing one back to SchreibeKeyZuordnung with create
                // false would replace the stored record with the swapped sides.
                return MasterQueryKeyZuordnungen(query, true);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Schreibt eine KeyZuordnung (wenn create = fals ein upsert)
        /// </summary>
        /// <param name="keyzuordnung">KeyZuordnung</param>
        /// <param name="create">if false upsert</param>
        public void SchreibeKeyZuordnung(KeyZuordnung keyzuordnung, bool create)
        {
            try
            {
                var collection = GetCollection();
                // With create false, a record without an Id is inserted and one with an Id
                // replaces the stored record of that Id. With create true it is always inserted,
                // even when it already has an Id.
                if (!create)
                {
                    // A null keyzuordnung throws here when create is false and is reported as
                    // UnknownError.
                    if (String.IsNullOrEmpty(keyzuordnung.Id))
                        collection.InsertOne(MongoKeyHelper.UpdateRecord(keyzuordnung));
                    else
                    {
                        var filter = Builders<KeyZuordnung>.Filter.Eq(s => s.Id, keyzuordnung.Id);
                        // ReplaceOne is called without options, so the driver's default of no
                        // upsert applies. When no stored record has this Id, nothing is written
                        // and no error is raised.
                        collection.ReplaceOne(filter, MongoKeyHelper.UpdateRecord(keyzuordnung));
                    }
                }
                else
                    collection.InsertOne(MongoKeyHelper.UpdateRecord(keyzuordnung));
            }
            catch (MongoWriteException mwr)
            {
                // A write the server rejects is reported here, and the record is not stored.
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Schreibt eine KeyZuordnung-Liste
        /// </summary>
        /// <param name="liste">Liste</param>
        public void SchreibeListeKeyZuordnungen(KeyZuordnungCollection liste)
        {
            try
            {
                var collection = GetCollection();
                // Each element goes through SchreibeKeyZuordnung with create true, so every one is
                // inserted, including records that already carry an Id.
                foreach (KeyZuordnung keyzuordnung in liste)
                {
                    // Errors in a single write are caught and reported inside
                    // SchreibeKeyZuordnung, so the loop goes on with the next record and earlier
                    // records stay stored. The catches below see only failures outside those
                    // calls, such as a null liste, which foreach turns into a
                    // NullReferenceException reported as UnknownError.
                    SchreibeKeyZuordnung(keyzuordnung, true);
                }
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
        }

        /// <summary>
        /// Liest alle Tueren eines Objektes
        /// </summary>
        /// <param name="objekt">Objekt</param>
        /// <returns></returns>
        public KeyZuordnungCollection TuerenEinesObjekts(KeyObjekt objekt)
        {
            // A null object returns null before any query is built.
            if (objekt == null)
                return null;
            try
            {
                // TuerObjekt links with the object's Id on the left side.
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.LinkerWert == objekt.Id && e.Zuordnung == (int)KeyMatrix.TuerObjekt select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liest alle Schluessel eines Objektes
        /// </summary>
        /// <param name="objekt">Objekt</param>
        /// <returns></returns>
        public KeyZuordnungCollection SchluesselEinesObjekts(KeyObjekt objekt)
        {
            if (objekt == null)
                return null;
            try
            {
                // SchluesselObjekt links with the object's Id on the left side.
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.LinkerWert == objekt.Id && e.Zuordnung == (int)KeyMatrix.SchluesselObjekt select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liest alle Zylinder einer Schliessanlage
        /// </summary>
        /// <param name="schliessanlage">Schliessanlage</param>
        /// <returns></returns>
        public KeyZuordnungCollection ZylinderEinerSchliessanlage(KeySchliessanlage schliessanlage)
        {
            // A null Schliessanlage returns null before any query is built.
            if (schliessanlage == null)
                return null;
            try
            {
                // The type used here is ZylinderSchliessanlage with the system on the left side.
                // It differs from ZuordnungenEinerSchliessanlage, which uses Superior and
                // Schliessplan.
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.LinkerWert == schliessanlage.Id && e.Zuordnung == (int)KeyMatrix.ZylinderSchliessanlage select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liest alle Schliesszylinder einer Tuer
        /// </summary>
        /// <param name="tuer">Tuer</param>
        /// <returns></returns>
        public KeyZuordnungCollection ZylinderEinerTuer(KeyTuer tuer)
        {
            // A null door returns null before any query is built.
            if (tuer == null)
                return null;
            try
            {
                // ZylinderTuer links with the door's Id on the left side.
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.LinkerWert == tuer.Id && e.Zuordnung == (int)KeyMatrix.ZylinderTuer select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liest die Liste der Kind-Zuordnungen eines bestimmten Typs
        /// </summary>
        /// <param name="matrix">Typ</param>
        /// <param name="parent">Parent</param>
        /// <returns></returns>
        public KeyZuordnungCollection ListeZuordnungenEinesParent(KeyMatrix matrix, string parent)
        {
            // Null or empty parent returns null. Unlike AlleZuordnungenEinesTyps, this method
            // can't list a type across all parents.
            if (String.IsNullOrEmpty(parent))
                return null;
            try
            {
                // This is the generic form of the typed lookups above. For example, matrix
                // ObjektPerson with parent objekt.Id gives the same records as
                // PersonenEinesObjekts(objekt).
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.LinkerWert == parent && e.Zuordnung == (int)matrix select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Liest alle Schliesszylinder einer Tuer
        /// </summary>
        /// <param name="id">Tuer</param>
        /// <returns></returns>
        public KeyZuordnungCollection ZylinderEinerTuer(string id)
        {
            // This overload takes the door's Id directly. Null or empty returns null.
            if (String.IsNullOrEmpty(id))
                return null;
            try
            {
                // Same filter as the KeyTuer overload, so both give the same records for the same
                // Id.
                IQueryable<KeyZuordnung> query = from e in GetCollection().AsQueryable() where e.LinkerWert == id && e.Zuordnung == (int)KeyMatrix.ZylinderTuer select e;
                return MasterQueryKeyZuordnungen(query, false);
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }
        #region private functions

        /// <summary>
        /// Master Select Routine
        /// </summary>
        /// <param name="query">Query</param>
        /// <param name="change">If Change</param>
        /// <returns></returns>
        public KeyZuordnungCollection MasterQueryKeyZuordnungen(IQueryable<KeyZuordnung> query, bool change)
        {
            // A null query returns null without raising ErrorFired.
            if (query == null)
                return null;
            try
            {
                // Created inside the try, so a failure during enumeration discards the records
                // gathered so far and returns null instead of a partial list.
                KeyZuordnungCollection alle = new KeyZuordnungCollection();
                string temp = String.Empty;
                // Enumerating the IQueryable is what sends the query to MongoDB. Server exceptions
                // surface here and are reported by the catches below.
                foreach (KeyZuordnung zuordnung in query)
                {
                    // The sides are swapped before MandantAndGroupCheck and CheckForEmpty see the
                    // record, so both work on the swapped form.
                    if (change)
                    {
                        temp = zuordnung.LinkerWert;
                        zuordnung.LinkerWert = zuordnung.RechterWert;
                        zuordnung.RechterWert = temp;
                    }
                    // The collection gets whatever CheckForEmpty returns, not the raw record.
                    // As in AlleKeyZuordnungen and LeseKeyZuordnung, records that fail
                    // MandantAndGroupCheck are skipped.
                    if (MandantAndGroupCheck.Check(zuordnung))
                        alle.Add(zuordnung.CheckForEmpty());
                }
                // An empty collection when nothing matched or every record was rejected. Callers
                // can thus tell "no links" (empty) from bad input or an error (null).
                return alle;
            }
            catch (MongoWriteException mwr)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, mwr.Message));
            }
            catch (MongoWriteConcernException mtx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, mtx.Message));
            }
            catch (TimeoutException tmo)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tmo.Message));
            }
            catch (MongoConnectionException mcx)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcx.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            // The read methods return this null directly, so an error during a query is reported
            // once, here.
            return null;
        }

        /// <summary>
        /// Liefert den Eintrag der KeyZuordnungen innerhalb der Mongodb
        /// </summary>
        /// <returns></returns>
        private static IMongoCollection<KeyZuordnung> GetCollection()
        {
            // The collection handle is looked up on every call through
            // BaseSingle.GetDatabase().MongoStore. Typing it as KeyZuordnung makes the driver map
            // each document to that class and back. The method is static and uses no instance
            // state.
            var mongoCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<KeyZuordnung>(CollectionName);
            return mongoCollection;
        }

        #endregion private functions
        /// <summary>
        /// Lets other code raise ErrorFired for this instance, with this as sender, the same way
        /// the catch blocks do.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            // Raise the event by using the () operator.
            ErrorFired?.Invoke(this, error);
        }
    }
}
