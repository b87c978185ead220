/*
 * Reads, writes and deletes rental records (KeyEntleihe) in one MongoDB collection, which each
 * method looks up again through GetCollection. Most lookups build a LINQ query with a server-side
 * filter and an ascending date sort, then pass it to MasterQueryKeyEntleihen. That method runs the
 * query and keeps only the entries that pass MandantAndGroupCheck.Check. Each method that touches
 * the database wraps that work in the same catch chain. The chain turns an exception into a
 * KeyErrorEventArg with an error code, raises it through ErrorFired, and then returns null,
 * long.MinValue or nothing instead of throwing. A caller therefore learns of a failure only by
 * subscribing to ErrorFired before the call.
 */
using System;
using System.Linq;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using MongoEntitaeten = Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Der Schluesselverleih, also wer hat was ausgeliehen.
    /// </summary>
    public class MongoKeyEntleihe
    {
        /// <summary>
        /// Name der Collection in der mongodb fuer die Entleihe.
        /// </summary>
        internal static string CollectionName = "keyentleihen";

        /// <summary>
        /// Delegattype im Fehlerfall.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="error"></param>
        public delegate void ErrorEventHandler(object sender, MongoEntitaeten.KeyErrorEventArg error);

        /// <summary>
        /// Im Fehlerfall eine Fehlerevent werfen.
        /// </summary>
        public event EventHandler<MongoEntitaeten.KeyErrorEventArg> ErrorFired;

        /// <summary>
        /// Im Fehlerfall eine Fehlerevent werfen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FehlerAbfangen(object sender, MongoEntitaeten.KeyErrorEventArg e)
        {
            // Raises ErrorFired with this instance as sender and ignores the sender passed in.
            // When nobody has subscribed, the null-conditional call does nothing and the error is
            // dropped.
            ErrorFired?.Invoke(this, e);
        }

        /// <summary>
        /// Alle Dauerleihen, sortiert nach dem Ausleihdatum.
        /// </summary>
        /// <returns></returns>
        public MongoEntitaeten.Liste.KeyEntleiheCollection AlleDauerEntleihen()
        {
            // The catches below map MongoWriteException to E1025, MongoWriteConcernException to
            // E1026, TimeoutException to E1027, MongoConnectionException to E1028 and anything
            // else to E1279. Each one raises ErrorFired and then falls through to the return after
            // the chain.
            try
            {
                // Builds a deferred LINQ query, so nothing is sent to MongoDB yet. The driver
                // turns the Dauerleihe filter and the ascending AusleihDatum sort into a server
                // query.
                var query = GetCollection().AsQueryable().Where(e => e.Dauerleihe == true).OrderBy(e => e.AusleihDatum);

                // The query only runs while MasterQueryKeyEntleihen enumerates it, and that call
                // sits inside this try. Server and connection errors raised during enumeration
                // therefore still reach the catch blocks below.
                return MasterQueryKeyEntleihen(query);
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                // The general Exception catch must stay last, because C# rejects a catch for a
                // more specific type placed after it.
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
            // This is reached only after a caught exception. Null here means failure, whereas a
            // successful query with no matches returns an empty collection.
            return null;
        }
        /// <summary>
        /// Alle Leihen durchsuchen und die finden die zum Barcode passen.
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public MongoEntitaeten.Liste.KeyEntleiheCollection CheckForBarcode(string barcode)
        {
            try
            {
                // Matches Barcode exactly with no type or Dauerleihe condition, so key and
                // cylinder rentals with that barcode are returned together, oldest AusleihDatum
                // first. A null barcode is not checked and goes into the filter as a null
                // comparison.
                var query = GetCollection().AsQueryable().Where(e => e.Barcode == barcode).OrderBy(e => e.AusleihDatum);

                return MasterQueryKeyEntleihen(query);
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
            return null;
        }
        /// <summary>
        /// Den kompletten Entleihbestand loeschen.
        /// </summary>
        public void RemoveAll()
        {
            try
            {
                // Drops the whole collection through its database rather than deleting documents,
                // so its indexes go too. No MandantAndGroupCheck is applied, so entries of every
                // mandant are removed.
                GetCollection().Database.DropCollection(CollectionName);
            }
            catch (MongoWriteException wex)
            {
                // RemoveAll has no return value, so ErrorFired is the only sign that the drop
                // failed.
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
        }
        /// <summary>
        /// Alle Leihdaten aus der mongodb auslesen.
        /// </summary>
        /// <returns>Liste der Leihen</returns>
        public MongoEntitaeten.Liste.KeyEntleiheCollection AlleEntleihen()
        {
            // The result is created before the try and filled inside it. After an exception the
            // partly filled collection is discarded and null is returned instead.
            MongoEntitaeten.Liste.KeyEntleiheCollection ret = new MongoEntitaeten.Liste.KeyEntleiheCollection();
            try
            {
                // Loads every document into memory with an always-true filter and filters on the
                // client side. Unlike the LINQ-based methods, no sort is requested, so entries
                // come in the order the server returns them.
                foreach (MongoEntitaeten.KeyEntleihe ks in GetCollection().Find(_ => true).ToList())
                {
                    // Only entries for which MandantAndGroupCheck.Check returns true are kept.
                    // What is added is the value CheckForEmpty returns for the entry.
                    if (MandantAndGroupCheck.Check(ks))
                    {
                        ret.Add(ks.CheckForEmpty());
                    }
                }
                return ret;
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
            return null;
        }
        /// <summary>
        /// Alle ausgeliehenen Zylinder auslesen auslesen.
        /// </summary>
        /// <returns>Liste der Leihen</returns>
        public MongoEntitaeten.Liste.KeyEntleiheCollection AllePersonenMitZylinderX(MongoEntitaeten.KeySchluessel schluessel)
        {
            // A null key returns null at once, without a database call and without raising
            // ErrorFired. The caller therefore sees the same null as after a failed query.
            if (schluessel is null)
            {
                return null;
            }

            try
            {
                // Both conditions must hold: AusgeliehenerArtikel equals schluessel.Id, and
                // AusleihTyp equals the Zylinder enum value cast to int. The stored type is
                // compared as a number, so changing the enum values would change which entries
                // match.
                var query = GetCollection().AsQueryable().Where(e => e.AusgeliehenerArtikel == schluessel.Id && e.AusleihTyp == (int)MongoEntitaeten.AusleihTyp.Zylinder).OrderBy(e => e.AusleihDatum);

                return MasterQueryKeyEntleihen(query);
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
            return null;
        }
        /// <summary>
        /// Alle ausgeliehenen Schluessel auslesen auslesen.
        /// </summary>
        /// <returns>Liste der Leihen</returns>
        public MongoEntitaeten.Liste.KeyEntleiheCollection AllePersonenMitSchluesselX(MongoEntitaeten.KeySchluessel schluessel)
        {
            if (schluessel is null)
            {
                return null;
            }

            try
            {
                // Same query as AllePersonenMitZylinderX, except that AusleihTyp must equal the
                // Schluessel value. For one article id the two methods therefore never return the
                // same entry.
                var query = GetCollection().AsQueryable().Where(e => e.AusgeliehenerArtikel == schluessel.Id && e.AusleihTyp == (int)MongoEntitaeten.AusleihTyp.Schluessel).OrderBy(e => e.AusleihDatum);

                return MasterQueryKeyEntleihen(query);
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
            return null;
        }
        /// <summary>
        /// Alle entleihen der ausgewaehlten entitaet auslesen.
        /// </summary>
        /// <returns>Liste der Leihen</returns>
        public MongoEntitaeten.Liste.KeyEntleiheCollection AlleEntleihenEinerEntitaet(string entitaet)
        {
            // Only null is rejected here; an empty string goes into the filter unchanged.
            if (entitaet is null)
            {
                return null;
            }
            try
            {
                // There is no AusleihTyp condition, so key and cylinder rentals of that article
                // come back together. The ...X methods add the type condition for one kind alone.
                var query = GetCollection().AsQueryable().Where(e => e.AusgeliehenerArtikel == entitaet).OrderBy(e => e.AusleihDatum);
                
                return MasterQueryKeyEntleihen(query);
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
            return null;
        }
        /// <summary>
        /// Alle Entleihen einer Person aus der mongodb auslesen.
        /// </summary>
        /// <returns>Liste von Entleihen</returns>
        public MongoEntitaeten.Liste.KeyEntleiheCollection AlleEntleihenEinerPerson(string person)
        {
            if (person is null)
            {
                return null;
            }
            try
            {
                // Compares AusgeliehenAn with the string passed in.
                // AlleSchluesselEntleihenEinerPerson and AlleZylinderEntleihenEinerPerson take a
                // KeyPerson instead and use its Id for the same field.
                var query = GetCollection().AsQueryable().Where(e => e.AusgeliehenAn == person).OrderBy(e => e.AusleihDatum);
                
                return MasterQueryKeyEntleihen(query);
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
            return null;
        }
        /// <summary>
        /// Alle Leihdaten aus der mongodb auslesen die Schluessel betreffen.
        /// </summary>
        /// <returns>Liste der Leihen</returns>
        public MongoEntitaeten.Liste.KeyEntleiheCollection AlleSchluesselEntleihen()
        {
            try
            {
                // Returns every key rental regardless of person or Dauerleihe, oldest AusleihDatum
                // first.
                var query = GetCollection().AsQueryable().Where(e => e.AusleihTyp == (int)MongoEntitaeten.AusleihTyp.Schluessel).OrderBy(e => e.AusleihDatum);

                return MasterQueryKeyEntleihen(query);
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
            return null;
        }
        /// <summary>
        /// Alle SchluesselLeihen einer Person aus der mongodb auslesen.
        /// </summary>
        /// <returns>Liste der Leihen</returns>
        public MongoEntitaeten.Liste.KeyEntleiheCollection AlleSchluesselEntleihenEinerPerson(MongoEntitaeten.KeyPerson person)
        {
            if (person is null)
            {
                return null;
            }
            try
            {
                // An entry is returned only when AusleihTyp equals the Schluessel value and
                // AusgeliehenAn equals person.Id. Cylinder rentals of the same person are left
                // out.
                var query = GetCollection().AsQueryable().Where(e => e.AusleihTyp == (int)MongoEntitaeten.AusleihTyp.Schluessel && e.AusgeliehenAn == person.Id).OrderBy(e => e.AusleihDatum);
                
                return MasterQueryKeyEntleihen(query);
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
            return null;
        }
        /// <summary>
        /// Alle Leihdaten aus der mongodb auslesen die Zylinder betreffen.
        /// </summary>
        /// <returns>Liste der Leihen</returns>
        public MongoEntitaeten.Liste.KeyEntleiheCollection AlleZylinderEntleihen()
        {
            try
            {
                // Returns every cylinder rental regardless of person or Dauerleihe, oldest
                // AusleihDatum first.
                var query = GetCollection().AsQueryable().Where(e => e.AusleihTyp == (int)MongoEntitaeten.AusleihTyp.Zylinder).OrderBy(e => e.AusleihDatum);

                return MasterQueryKeyEntleihen(query);
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
            return null;
        }
        /// <summary>
        /// Alle ZylinderLeihen einer Person aus der mongodb auslesen.
        /// </summary>
        /// <returns>Liste der Leihen</returns>
        public MongoEntitaeten.Liste.KeyEntleiheCollection AlleZylinderEntleihenEinerPerson(MongoEntitaeten.KeyPerson person)
        {
            // A null person returns null before any database access, just like a failure, and no
            // event is raised.
            if (person is null)
            {
                return null;
            }
            try
            {
                // Same as AlleSchluesselEntleihenEinerPerson, but restricted to the Zylinder value
                // of AusleihTyp.
                var query = GetCollection().AsQueryable().Where(e => e.AusleihTyp == (int)MongoEntitaeten.AusleihTyp.Zylinder && e.AusgeliehenAn == person.Id).OrderBy(e => e.AusleihDatum);
                
                return MasterQueryKeyEntleihen(query);
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Anzahl der gespeicherten Schluesselverleihe.
        /// </summary>
        /// <returns></returns>
        public long CountAllKeyEntleihe()
        {
            try
            {
                // Pulls every document into a list and counts it in memory. No
                // MandantAndGroupCheck is applied, so the figure can be higher than the number of
                // entries AlleEntleihen returns.
                return GetCollection().Find(_ => true).ToList().Count();
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
            // long.MinValue marks a failure, since no real count is negative. Callers must test
            // for it before using the result as a number.
            return Int64.MinValue;
        }

        /// <summary>
        /// Schluesselleihe aus der Datenbank ermitteln.
        /// </summary>
        /// <param name="zeiger"></param>
        /// <returns></returns>
        public MongoEntitaeten.KeyEntleihe LeseKeyEntleihe(string zeiger)
        {
            // A null or empty id returns null before any database access, without raising
            // ErrorFired.
            if (string.IsNullOrEmpty(zeiger))
            {
                return null;
            }

            try
            {
                var filter = Builders<MongoEntitaeten.KeyEntleihe>.Filter.Eq(s => s.Id, zeiger);

                // Fetches all documents whose Id equals zeiger; only the first one returned is
                // used below.
                var entleihelist = GetCollection().Find(filter).ToList();
                if (entleihelist is object && entleihelist.Any())
                {
                    var keyapplist = entleihelist.FirstOrDefault();
                    if (keyapplist is object)
                    {
                        // An entry that exists but fails MandantAndGroupCheck.Check comes back as
                        // null, just like a missing id, so callers cannot tell the two apart.
                        // Unlike the list methods, the entry is returned without passing through
                        // CheckForEmpty.
                        if (MandantAndGroupCheck.Check(keyapplist))
                        {
                            return keyapplist;
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
                return null;
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }

            // Reached only after a caught exception, which gives the same null as a missing or
            // rejected entry; only ErrorFired tells them apart.
            return null;
        }
        /// <summary>
        /// Alle gespeicherten Leihen loeschen.
        /// </summary>
        public void LoescheAlleKeyEntleihe()
        {
            try
            {
                var filterentl = GetCollection();

                // Filter.Empty matches every document, so DeleteMany empties the collection but
                // keeps the collection and its indexes, unlike RemoveAll, which drops it. No
                // mandant check limits what is deleted.
                var filter = Builders<MongoEntitaeten.KeyEntleihe>.Filter.Empty;
                filterentl.DeleteMany(filter);
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
        }
        /// <summary>
        /// Eine Leihe gemaess der Id loeschen.
        /// </summary>
        public void LoescheKeyEntleihe(string id)
        {
            try
            {
                var collection = GetCollection();
                // DeleteOne removes at most one document with this Id. An id with no match deletes
                // nothing and raises no event.
                var filter = Builders<MongoEntitaeten.KeyEntleihe>.Filter.Eq(s => s.Id, id);
                collection.DeleteOne(filter);
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
        }
        /// <summary>
        /// Schreibe eine Schluesselleihe in die Datenbank.
        /// </summary>
        /// <param name="keyentleihe"></param>
        /// <param name="create"></param>
        public void SchreibeKeyEntleihe(MongoEntitaeten.KeyEntleihe keyentleihe, bool create)
        {
            // The dates are converted to UTC on the caller's object before the try, so the change
            // stays even if the write fails. A null keyentleihe throws here as a
            // NullReferenceException to the caller rather than going through ErrorFired.
            keyentleihe.AusleihDatum = keyentleihe.AusleihDatum.ToUniversalTime();
            keyentleihe.RueckgabeDatum = keyentleihe.RueckgabeDatum.ToUniversalTime();

            try
            {
                var ent = GetCollection();
                // With create true the method always inserts. With create false it inserts when Id
                // is null or empty, and otherwise replaces the stored document that has the same
                // Id.
                if (!create)
                {
                    string id = keyentleihe.Id;
                    if (string.IsNullOrEmpty(id))
                    {
                        // What is stored is the value MongoKeyHelper.UpdateRecord returns for
                        // keyentleihe, here and in the other two write paths.
                        ent.InsertOne(MongoKeyHelper.UpdateRecord(keyentleihe));
                    }
                    else
                    {
                        var filter = Builders<MongoEntitaeten.KeyEntleihe>.Filter.Eq(s => s.Id, keyentleihe.Id);

                        // ReplaceOne runs without upsert. Example: with create false and an Id
                        // that is not in the collection, nothing matches, nothing is written and
                        // no event is raised.
                        ent.ReplaceOne(
                            filter: filter,
                            replacement: MongoKeyHelper.UpdateRecord(keyentleihe));
                    }
                }
                else
                {
                    // Inserting with an Id that already exists fails with a duplicate key
                    // MongoWriteException, which is reported as E1025.
                    ent.InsertOne(MongoKeyHelper.UpdateRecord(keyentleihe));
                }
            }
            catch (MongoWriteException wex)
            {
                // A failed insert or replace shows up only through ErrorFired, because the method
                // returns nothing.
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
        }
        /// <summary>
        /// Alle befristeten Leihen, sortiert nach dem Rueckgabedatum.
        /// </summary>
        /// <returns></returns>
        public MongoEntitaeten.Liste.KeyEntleiheCollection Terminliste()
        {
            try
            {
                // Returns only entries with Dauerleihe false, sorted by RueckgabeDatum ascending
                // so the earliest due return comes first. Permanent rentals are listed by
                // AlleDauerEntleihen instead.
                var query = GetCollection().AsQueryable().Where(e => e.Dauerleihe == false).OrderBy(e => e.RueckgabeDatum);
                
                return MasterQueryKeyEntleihen(query);
            }
            catch (MongoWriteException wex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1025, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1026, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1027, tex.Message));
            }
            catch (MongoConnectionException cex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1028, cex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new MongoEntitaeten.KeyErrorEventArg(MongoEntitaeten.ErrorCode.E1279, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Zugriff auf die Collection.
        /// </summary>
        /// <returns></returns>
        internal static IMongoCollection<MongoEntitaeten.KeyEntleihe> GetCollection()
        {
            // Looks up the collection by CollectionName on every call through
            // BaseSingle.GetDatabase().MongoStore. No collection reference is kept in this class,
            // so each method uses whatever that call returns at the time.
            return BaseSingle.GetDatabase().MongoStore.GetCollection<MongoEntitaeten.KeyEntleihe>(CollectionName);
        }

        /// <summary>
        /// Aufbereitung der Abfrageergebnisse.
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public MongoEntitaeten.Liste.KeyEntleiheCollection MasterQueryKeyEntleihen(IQueryable<MongoEntitaeten.KeyEntleihe> query)
        {
            // A null query returns null. Exceptions raised while the query runs are not caught
            // here and go to the caller; the lookup methods in this class call it inside their
            // try.
            if (query is null)
            {
                return null;
            }

            MongoEntitaeten.Liste.KeyEntleiheCollection ret = new MongoEntitaeten.Liste.KeyEntleiheCollection();

            // Enumerating the IQueryable is what sends the query to MongoDB. Results arrive in the
            // sort order the query asked for, and the loop keeps that order.
            foreach (MongoEntitaeten.KeyEntleihe entleihe in query)
            {
                if (MandantAndGroupCheck.Check(entleihe))
                {
                    // Example: the query yields A, B and C in date order, and Check rejects B; the
                    // collection then holds the CheckForEmpty results for A and C, in that order.
                    // With no matches the collection is empty, not null.
                    ret.Add(entleihe.CheckForEmpty());
                }
            }

            return ret;
        }

        /// <summary>
        /// Weiterleitung fuer Fehlerevent.
        /// </summary>
        /// <param name="error"></param>
        public void OnEventFired(MongoEntitaeten.KeyErrorEventArg error)
        {
            // Lets code outside this class raise ErrorFired on this instance, with this instance
            // as sender. Subscribers then receive errors reported from elsewhere through the same
            // event.
            ErrorFired?.Invoke(this, error);
        }
    }
}
