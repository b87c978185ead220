/*
 * Builds a list of due dates for lent keys and cylinders within a date range. AlleEntleiheTermine
 * loads all lendings through MongoKeyEntleihe.Terminliste and keeps those that pass
 * MandantAndGroupCheck and whose return date lies in the range. It maps each one to a
 * KeyEntleiheTermin with AutoMapper, then adds the item description from the key or cylinder
 * store, chosen by AusleihTyp, and the borrower name from the person store. Errors from these
 * helper stores are forwarded through ErrorFired by FehlerAbfangen. Exceptions caught in the
 * method itself are reported through the same event, and the method then returns null.
 */
using AutoMapper;
using MongoDB.Driver;
using System;
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoKeyEntleiheTermin
    {
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        public event EventHandler<KeyErrorEventArg> ErrorFired;

        /// <summary>
        /// Relays an error raised by one of the helper stores, re-raising it with this instance as
        /// sender so that subscribers of this class receive it.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            ErrorFired?.Invoke(this, e);
        }

        /// <summary>
        /// Erzeugt den Mapper von KeyEntleihe auf KeyEntleiheTermin
        /// </summary>
        /// <returns>IMapper</returns>
        private static IMapper CreateMapper()
        {
            // Properties with matching names are copied by AutoMapper's convention.
            // AlleEntleiheTermine then sets the description and name fields itself after mapping.
            var config = new MapperConfiguration(cfg => {
                cfg.CreateMap<KeyEntleihe, KeyEntleiheTermin >();
            });

            return (config.CreateMapper());
        }

        /// <summary>
        /// Gibt alle Termine aller ausgeliehenen Schlüssel zurück.
        /// </summary>
        public KeyEntleiheTerminCollection AlleEntleiheTermine(DateTime start, DateTime ende)
        {
            KeyEntleiheTerminCollection entleihecollectio = new KeyEntleiheTerminCollection();
            MongoKeyPerson mongoKeyPerson = new MongoKeyPerson();
            // The helper stores report their own failures through events rather than exceptions,
            // so each one is hooked up here before use; otherwise their errors would be lost to
            // the caller.
            mongoKeyPerson.ErrorFired += FehlerAbfangen;
            MongoKeySchluessel mongokeyschluessel = new MongoKeySchluessel();
            mongokeyschluessel.ErrorFired += FehlerAbfangen;
            MongoKeyZylinder mongoKeyZylinder = new MongoKeyZylinder();
            mongoKeyZylinder.ErrorFired += FehlerAbfangen;
            MongoKeyEntleihe mongoKeyEntleihe = new MongoKeyEntleihe();
            mongoKeyEntleihe.ErrorFired += FehlerAbfangen;

            try
            {
                // A null result from Terminliste makes this method return null as well, unlike the
                // empty collection returned when nothing matches.
                ObservableCollection<KeyEntleihe> termine = mongoKeyEntleihe.Terminliste();

                if (termine == null)
                    return (null);

                // A new mapper is built on each call and reused for every lending in the loop.
                var mapper = CreateMapper();

                foreach (KeyEntleihe entleihe in termine)
                {
                    if (MandantAndGroupCheck.Check(entleihe))
                    {
                        if (MandantAndGroupCheck.Check(entleihe))
                        {
                            KeyEntleiheTermin entleiheTermin = mapper.Map<KeyEntleiheTermin>(entleihe);

                            // Only the date parts are compared, so times are ignored and both
                            // bounds are inclusive: a return at 18:00 on the end day still counts,
                            // while one on the day before start is skipped.
                            if (entleihe.RueckgabeDatum.Date >= start.Date)
                            {
                                if (entleihe.RueckgabeDatum.Date <= ende.Date)
                                {
                                    KeyPerson person;

                                    // AusleihTyp 1 looks the item up as a key and 2 as a cylinder.
                                    // For any other value, or when the lookup finds nothing,
                                    // ElementBezeichnung keeps whatever the mapping gave it.
                                    if (entleihe.AusleihTyp == 1)
                                    {
                                        KeySchluessel keySchluessel = mongokeyschluessel.LeseKeySchluessel(entleihe.AusgeliehenerArtikel);

                                        if (keySchluessel != null)
                                        {
                                            entleiheTermin.ElementBezeichnung = keySchluessel.Bezeichnung;
                                        }
                                    }

                                    if (entleihe.AusleihTyp == 2)
                                    {
                                        KeyZylinder keyZylinder = mongoKeyZylinder.LeseKeyZylinder(entleihe.AusgeliehenerArtikel);

                                        if (keyZylinder != null)
                                        {
                                            entleiheTermin.ElementBezeichnung = keyZylinder.Bezeichnung;
                                        }
                                    }

                                    // The borrower is always looked up by AusgeliehenAn. If no
                                    // person is found, AnredeName keeps its mapped value and the
                                    // entry is still added.
                                    person = mongoKeyPerson.LeseKeyPerson(entleihe.AusgeliehenAn);

                                    if (person != null)
                                        entleiheTermin.AnredeName = person.AnredeName;

                                    entleihecollectio.Add(entleiheTermin);
                                }
                            }
                        }
                    }
                }

                return (entleihecollectio);
            }
            catch (MongoWriteException write)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, write.Message));
            }
            catch (MongoWriteConcernException concern)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, concern.Message));
            }
            catch (TimeoutException timeout)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, timeout.Message));
            }
            catch (MongoConnectionException connection)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, connection.Message));
            }
            catch (Exception ex)
            {
                ErrorFired?.Invoke(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            // Reached only after one of the catch blocks has reported an exception.
            return (null);
        }

        #region Internal

        /// <summary>
        /// Lets other code raise an error through this instance's event.
        /// </summary>
        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }

        #endregion Internal
    }
}
