/*
 * Reads loan records (KeyEntleihe) from the MongoDB collection that
 * MongoKeyEntleihe.GetCollection() returns and turns them into KeyEntleiheInformationen entries
 * whose key, cylinder and person references are replaced by full records. Most public query
 * methods only build a filtered IQueryable sorted by AusleihDatum and pass it to
 * MasterQueryKeyEntleihenInformationen. That method runs the query, keeps the records that pass
 * MandantAndGroupCheck.Check, and loads the linked records through MongoKeySchluessel,
 * MongoKeyZylinder and MongoKeyPerson. AlleEntleihen does the same work over a full in-memory read
 * of the collection. Failures are not thrown to the caller: each one is reported through the
 * ErrorFired event with an ErrorCode chosen by exception type, and the method returns null.
 */
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using System;
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Callers can tell the two kinds of null result apart by subscribing to ErrorFired. A null
    /// argument or null query returns null without raising the event, while a failed read raises
    /// the event first and then returns null.
    /// </summary>
    public class MongoKeyEntleiheInformationen
    {
        #region Error

        /// <summary>
        /// The event starts with an empty handler, so the catch blocks can call ErrorFired(this, e)
        /// directly, with no null check, even when nobody has subscribed.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Has the same signature as EventHandler&lt;KeyErrorEventArg&gt;, which is the type the
        /// ErrorFired event itself is declared with.
        /// </summary>
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Attached to the ErrorFired events of the helper readers created in AlleEntleihen and
        /// MasterQueryKeyEntleihenInformationen. It re-raises their error with this instance as
        /// sender, so subscribers here also see failures that happen while linked records are
        /// loaded.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            ErrorFired(this, e);
        }

        #endregion Error


        /// <summary>
        /// Returns the loans whose Dauerleihe flag is true, earliest AusleihDatum first, or null on
        /// failure.
        /// </summary>
        public KeyEntleiheInformationenCollection AlleDauerEntleihen()
        {
            try
            {
                // The query is deferred and nothing is sent to the server here. It runs when
                // MasterQueryKeyEntleihenInformationen enumerates it, so errors raised at that
                // point are caught and reported inside that method, and its null is passed back
                // unchanged.
                var result = from e in MongoKeyEntleihe.GetCollection().AsQueryable()
                             where e.Dauerleihe == true
                             orderby e.AusleihDatum
                             select e;

                return MasterQueryKeyEntleihenInformationen(result);
            }

            #region catch_Exceptions

            catch (MongoDB.Driver.MongoWriteException exc)
            {
                // The catches go from specific driver exceptions to the general Exception, so each
                // type gets its own code: MongoWriteException E1025, MongoWriteConcernException
                // E1026, TimeoutException E1027, MongoConnectionException E1028, and anything else
                // E1279. Every query method in this class uses this same mapping.
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, exc.Message));
            }
            catch (MongoDB.Driver.MongoWriteConcernException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, exc.Message));
            }
            catch (TimeoutException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, exc.Message));
            }
            catch (MongoDB.Driver.MongoConnectionException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, exc.Message));
            }
            catch (Exception exc)
            {
                // Any exception not matched above is reported as E1279, whatever its origin,
                // including exceptions that are not from the driver.
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, exc.Message));
            }

            #endregion catch_Exceptions

            // Reached only after one of the catch blocks has raised ErrorFired.
            return null;
        }


        /// <summary>
        /// Does the same enrichment as MasterQueryKeyEntleihenInformationen, but over every
        /// document in the collection. Entries come back in the order the server returns them, not
        /// sorted by AusleihDatum.
        /// </summary>
        public KeyEntleiheInformationenCollection AlleEntleihen()
        {
            var eknc = new KeyEntleiheInformationenCollection();

            // New helper readers are created on every call, and FehlerAbfangen is attached to each
            // one so their errors come out through this instance's ErrorFired.
            var mperson = new MongoKeyPerson();
            mperson.ErrorFired += new EventHandler<KeyErrorEventArg>(FehlerAbfangen);

            var mschluessel = new MongoKeySchluessel();
            mschluessel.ErrorFired += new EventHandler<KeyErrorEventArg>(FehlerAbfangen);

            var mzylinder = new MongoKeyZylinder();
            mzylinder.ErrorFired += new EventHandler<KeyErrorEventArg>(FehlerAbfangen);

            try
            {
                // Find(_ => true).ToList() reads the whole collection into a list before the loop
                // starts, so a timeout or connection error comes up here before any entry is
                // built. Filtering by MandantAndGroupCheck happens afterwards, on the client.
                foreach (var c in MongoKeyEntleihe.GetCollection().Find(_ => true).ToList())
                {
                    // A record that fails MandantAndGroupCheck.Check is skipped before any linked
                    // record is loaded for it.
                    if (MandantAndGroupCheck.Check(c))
                    {
                        // The entry is built from the record that CheckForEmpty() returns. The
                        // Schluessel, Zylinder and Person references it then holds are read below
                        // only for their Id.
                        KeyEntleiheInformationen eki = new KeyEntleiheInformationen(c.CheckForEmpty());
                        // Each reference the entry holds is replaced by the record its helper
                        // reader loads by that Id. A null reference is left null and causes no
                        // read.
                        if (eki.Schluessel != null)
                        {
                            eki.Schluessel = mschluessel.LeseKeySchluessel(eki.Schluessel.Id);
                        }
                        if (eki.Zylinder != null)
                        {
                            eki.Zylinder = mzylinder.LeseKeyZylinder(eki.Zylinder.Id);
                        }
                        if (eki.Person != null)
                        {
                            eki.Person = mperson.LeseKeyPerson(eki.Person.Id);
                        }
                        // The entry is added only when the check on the raw record c passes.
                        if (MandantAndGroupCheck.Check(c))
                        {
                            eknc.Add(eki);
                        }
                    }
                }
                // When no record passes the check, an empty collection is returned, not null.
                return eknc;
            }

            #region catch_Exceptions

            catch (MongoDB.Driver.MongoWriteException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, exc.Message));
            }
            catch (MongoDB.Driver.MongoWriteConcernException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, exc.Message));
            }
            catch (TimeoutException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, exc.Message));
            }
            catch (MongoDB.Driver.MongoConnectionException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, exc.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, exc.Message));
            }

            #endregion catch_Exceptions

            // On any caught failure, the partly built collection is dropped and null is returned.
            return null;
        }

        /// <summary>
        /// Both conditions must hold: AusgeliehenerArtikel equals the key's Id, and AusleihTyp
        /// equals AusleihTyp.Schluessel. The result is ordered by AusleihDatum.
        /// </summary>
        public KeyEntleiheInformationenCollection AlleEntleihenVonSchluesselX(KeySchluessel schluessel)
        {
            // A null key returns null without raising ErrorFired.
            if (schluessel == null)
            {
                return null;
            }
            try
            {
                // AusleihTyp is compared as an int, so the enum value is cast to match the field's
                // type on KeyEntleihe.
                var result = MongoKeyEntleihe.GetCollection().AsQueryable().Where(e => e.AusgeliehenerArtikel ==
                                                                                       schluessel.Id &&
                                                                                        e.AusleihTyp == (int)AusleihTyp.Schluessel).OrderBy(e => e.AusleihDatum);
                return MasterQueryKeyEntleihenInformationen(result);
            }

            #region catch_Exceptions

            catch (MongoDB.Driver.MongoWriteException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, exc.Message));
            }
            catch (MongoDB.Driver.MongoWriteConcernException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, exc.Message));
            }
            catch (TimeoutException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, exc.Message));
            }
            catch (MongoDB.Driver.MongoConnectionException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, exc.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, exc.Message));
            }

            #endregion catch_Exceptions

            return null;
        }

        /// <summary>
        /// The cylinder counterpart of AlleEntleihenVonSchluesselX: the article Id must match
        /// zylinder.Id and AusleihTyp must equal AusleihTyp.Zylinder. A null cylinder returns null
        /// without an event.
        /// </summary>
        public KeyEntleiheInformationenCollection AlleEntleihenVonZylinderX(KeyZylinder zylinder)
        {
            if (zylinder == null)
            {
                return null;
            }
            try
            {
                var result = MongoKeyEntleihe.GetCollection().AsQueryable().Where(e => e.AusgeliehenerArtikel ==
                                                                                       zylinder.Id &&
                                                                                        e.AusleihTyp == (int)AusleihTyp.Zylinder).OrderBy(e => e.AusleihDatum);
                return MasterQueryKeyEntleihenInformationen(result);
            }

            #region catch_Exceptions

            catch (MongoDB.Driver.MongoWriteException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, exc.Message));
            }
            catch (MongoDB.Driver.MongoWriteConcernException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, exc.Message));
            }
            catch (TimeoutException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, exc.Message));
            }
            catch (MongoDB.Driver.MongoConnectionException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, exc.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, exc.Message));
            }

            #endregion catch_Exceptions

            return null;
        }

        /// <summary>
        /// Matches only on the article Id string and has no AusleihTyp condition, so loans of every
        /// type whose AusgeliehenerArtikel equals the given string are returned.
        /// </summary>
        public KeyEntleiheInformationenCollection AlleEntleihenEinerEntitaet(string entitaet)
        {
            // A null string returns null without raising ErrorFired.
            if (entitaet == null)
            {
                return null;
            }
            try
            {
                var result = MongoKeyEntleihe.GetCollection().AsQueryable().Where(e => e.AusgeliehenerArtikel == entitaet).OrderBy(e => e.AusleihDatum);
                return MasterQueryKeyEntleihenInformationen(result);
            }

            #region catch_Exceptions

            catch (MongoDB.Driver.MongoWriteException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, exc.Message));
            }
            catch (MongoDB.Driver.MongoWriteConcernException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, exc.Message));
            }
            catch (TimeoutException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, exc.Message));
            }
            catch (MongoDB.Driver.MongoConnectionException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, exc.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, exc.Message));
            }

            #endregion catch_Exceptions

            return null;
        }

        /// <summary>
        /// Takes the borrower's Id as a plain string and compares it with AusgeliehenAn. Unlike
        /// AlleSchluesselEntleihenEinerPerson, it needs no KeyPerson and includes every loan type.
        /// </summary>
        public KeyEntleiheInformationenCollection AlleEntleihenEinerPerson(string person)
        {
            // A null Id returns null without raising ErrorFired.
            if (person == null)
            {
                return null;
            }
            try
            {
                var result = MongoKeyEntleihe.GetCollection().AsQueryable().Where(e => e.AusgeliehenAn == person).OrderBy(e => e.AusleihDatum);

                return MasterQueryKeyEntleihenInformationen(result);
            }

            #region catch_Exceptions

            catch (MongoDB.Driver.MongoWriteException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, exc.Message));
            }
            catch (MongoDB.Driver.MongoWriteConcernException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, exc.Message));
            }
            catch (TimeoutException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, exc.Message));
            }
            catch (MongoDB.Driver.MongoConnectionException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, exc.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, exc.Message));
            }

            #endregion catch_Exceptions

            return null;
        }

        /// <summary>
        /// Returns all key loans regardless of borrower, earliest AusleihDatum first.
        /// </summary>
        public KeyEntleiheInformationenCollection AlleSchluesselEntleihen()
        {
            try
            {
                var result = from e in MongoKeyEntleihe.GetCollection().AsQueryable()
                             where e.AusleihTyp == (int)AusleihTyp.Schluessel
                             orderby e.AusleihDatum
                             select e;

                return MasterQueryKeyEntleihenInformationen(result);
            }

            #region catch_Exceptions

            catch (MongoDB.Driver.MongoWriteException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, exc.Message));
            }
            catch (MongoDB.Driver.MongoWriteConcernException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, exc.Message));
            }
            catch (TimeoutException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, exc.Message));
            }
            catch (MongoDB.Driver.MongoConnectionException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, exc.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, exc.Message));
            }

            #endregion catch_Exceptions

            return null;
        }

        /// <summary>
        /// Combines the type filter for AusleihTyp.Schluessel with AusgeliehenAn equal to
        /// person.Id. A null person returns null before person.Id is read, without an event.
        /// </summary>
        public KeyEntleiheInformationenCollection AlleSchluesselEntleihenEinerPerson(KeyPerson person)
        {
            if (person == null)
            {
                return null;
            }
            try
            {
                var result = MongoKeyEntleihe.GetCollection().AsQueryable().Where(e => e.AusleihTyp == (int)AusleihTyp.Schluessel && e.AusgeliehenAn == person.Id).OrderBy(e => e.AusleihDatum);

                return MasterQueryKeyEntleihenInformationen(result);
            }

            #region catch_Exceptions

            catch (MongoDB.Driver.MongoWriteException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, exc.Message));
            }
            catch (MongoDB.Driver.MongoWriteConcernException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, exc.Message));
            }
            catch (TimeoutException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, exc.Message));
            }
            catch (MongoDB.Driver.MongoConnectionException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, exc.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, exc.Message));
            }

            #endregion catch_Exceptions

            return null;
        }

        /// <summary>
        /// The cylinder counterpart of AlleSchluesselEntleihen: all loans with AusleihTyp.Zylinder,
        /// ordered by AusleihDatum.
        /// </summary>
        public KeyEntleiheInformationenCollection AlleZylinderEntleihen()
        {
            try
            {
                var result = from e in MongoKeyEntleihe.GetCollection().AsQueryable()
                             where e.AusleihTyp == (int)AusleihTyp.Zylinder
                             orderby e.AusleihDatum
                             select e;

                return MasterQueryKeyEntleihenInformationen(result);
            }

            #region catch_Exceptions

            catch (MongoDB.Driver.MongoWriteException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, exc.Message));
            }
            catch (MongoDB.Driver.MongoWriteConcernException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, exc.Message));
            }
            catch (TimeoutException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, exc.Message));
            }
            catch (MongoDB.Driver.MongoConnectionException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, exc.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, exc.Message));
            }

            #endregion catch_Exceptions

            return null;
        }

        /// <summary>
        /// The cylinder counterpart of AlleSchluesselEntleihenEinerPerson, with the same null
        /// handling.
        /// </summary>
        public KeyEntleiheInformationenCollection AlleZylinderEntleihenEinerPerson(KeyPerson person)
        {
            if (person == null)
            {
                return null;
            }
            try
            {
                var result = MongoKeyEntleihe.GetCollection().AsQueryable().Where(e => e.AusleihTyp == (int)AusleihTyp.Zylinder && e.AusgeliehenAn == person.Id).OrderBy(e => e.AusleihDatum);

                return MasterQueryKeyEntleihenInformationen(result);
            }

            #region catch_Exceptions

            catch (MongoDB.Driver.MongoWriteException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, exc.Message));
            }
            catch (MongoDB.Driver.MongoWriteConcernException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, exc.Message));
            }
            catch (TimeoutException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, exc.Message));
            }
            catch (MongoDB.Driver.MongoConnectionException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, exc.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, exc.Message));
            }

            #endregion catch_Exceptions

            return null;
        }

        /// <summary>
        /// The shared back end of the filtered queries. It runs the given query, checks each
        /// record, loads the linked records and collects the entries in query order. Callers pass a
        /// query sorted by AusleihDatum, so records with dates t3, t1 and t2 come out as t1, t2,
        /// t3.
        /// </summary>
        public KeyEntleiheInformationenCollection MasterQueryKeyEntleihenInformationen(IQueryable<KeyEntleihe> query)
        {
            // A null query returns null without raising ErrorFired.
            if (query == null)
            {
                return null;
            }
            var eknc = new KeyEntleiheInformationenCollection();

            // Each call creates new helper readers and routes their errors into this instance's
            // ErrorFired through FehlerAbfangen.
            var mperson = new MongoKeyPerson();
            mperson.ErrorFired += new EventHandler<KeyErrorEventArg>(FehlerAbfangen);

            var mschluessel = new MongoKeySchluessel();
            mschluessel.ErrorFired += new EventHandler<KeyErrorEventArg>(FehlerAbfangen);

            var mzylinder = new MongoKeyZylinder();
            mzylinder.ErrorFired += new EventHandler<KeyErrorEventArg>(FehlerAbfangen);

            try
            {
                // Enumerating the IQueryable is what sends the query to the server. Errors from
                // the query itself are therefore raised inside this try and mapped by the catch
                // blocks below.
                foreach (var c in query)
                {
                    // The record is checked before linked records are loaded, so a record that
                    // fails the check causes no extra reads.
                    if (MandantAndGroupCheck.Check(c))
                    {
                        // Schluessel, Zylinder and Person are replaced below by the records their
                        // helper readers load by Id. A null reference is kept as null.
                        KeyEntleiheInformationen eki = new KeyEntleiheInformationen(c.CheckForEmpty());
                        if (eki.Schluessel != null)
                        {
                            eki.Schluessel = mschluessel.LeseKeySchluessel(eki.Schluessel.Id);
                        }
                        if (eki.Zylinder != null)
                        {
                            eki.Zylinder = mzylinder.LeseKeyZylinder(eki.Zylinder.Id);
                        }
                        if (eki.Person != null)
                        {
                            eki.Person = mperson.LeseKeyPerson(eki.Person.Id);
                        }
                        // The entry is added only when the check on the raw record c passes.
                        if (MandantAndGroupCheck.Check(c))
                        {
                            eknc.Add(eki);
                        }
                    }
                }
                // Returns an empty collection, not null, when the query yields no record or none
                // passes the check.
                return eknc;
            }

            #region catch_Exceptions

            catch (MongoDB.Driver.MongoWriteException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1025, exc.Message));
            }
            catch (MongoDB.Driver.MongoWriteConcernException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1026, exc.Message));
            }
            catch (TimeoutException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1027, exc.Message));
            }
            catch (MongoDB.Driver.MongoConnectionException exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1028, exc.Message));
            }
            catch (Exception exc)
            {
                ErrorFired(this, new KeyErrorEventArg(ErrorCode.E1279, exc.Message));
            }

            #endregion catch_Exceptions

            // On any caught failure, the partly filled collection is discarded and null is
            // returned after the event has been raised.
            return null;
        }

        /// <summary>
        /// Lets other code raise ErrorFired with this instance as sender. The ?. guards against a
        /// null event, although the field starts with an empty handler.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }
    }


}
