/*
 * Builds enriched key-return records by reading raw returns from MongoKeyRueckgabe, copying each
 * into a KeySchluesselRueckgabe with AutoMapper, then resolving the key and the person it
 * references through MongoKeySchluessel and MongoKeyPerson. Each query creates its own three
 * stores and subscribes FehlerAbfangen to their ErrorFired, so errors they report reach this
 * object's subscribers. A record is kept only if MandantAndGroupCheck.Check accepts the raw
 * return. Failures are reported through ErrorFired and yield null, so callers must tell a null
 * result (error or no source list) from an empty collection (nothing passed the filters).
 */
using System;
using MongoDB.Driver;
using MongoDB.Driver.Core;
using System.Collections.ObjectModel;
using AutoMapper;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoKeySchluesselRueckgabe
    {
        #region Events

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        /// <summary>
        /// Starting with an empty anonymous handler keeps the event from ever being null, so the
        /// catch blocks invoke it directly; subscribers are added alongside that handler.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Forwards errors from the inner stores as if raised here. It invokes ErrorFired without a
        /// null check, as the event starts with an empty handler.
        /// </summary>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            this.ErrorFired(this, e);
        }

        #endregion

        /// <summary>
        /// Creates a new configuration on each call with the single map KeyRueckgabe to
        /// KeySchluesselRueckgabe; AutoMapper copies members by matching names, and the callers
        /// then set BetroffenerSchluessel and BetroffenePerson themselves.
        /// </summary>
        private static IMapper CreateMapper()
        {
            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<KeyRueckgabe, KeySchluesselRueckgabe>();
            });

            return config.CreateMapper();
        }

        /// <summary> Alle Schlüsselrückgaben auslesen </summary>
        /// <returns> Resultat Liste, null falls Fehler </returns>
        public KeySchluesselRueckgabeCollection AlleSchluesselRueckgaben()
        {
            KeySchluesselRueckgabeCollection result = new KeySchluesselRueckgabeCollection();

            // The stores exist only for this call and are wired to FehlerAbfangen before use, so
            // errors they raise during the reads below surface on this object's ErrorFired.
            MongoKeyRueckgabe mdb_rueckgabe = new MongoKeyRueckgabe();
            mdb_rueckgabe.ErrorFired += new EventHandler<KeyErrorEventArg>(this.FehlerAbfangen);

            MongoKeyPerson mdb_person = new MongoKeyPerson();
            mdb_person.ErrorFired += new EventHandler<KeyErrorEventArg>(this.FehlerAbfangen);

            MongoKeySchluessel mdb_schluessel = new MongoKeySchluessel();
            mdb_schluessel.ErrorFired += new EventHandler<KeyErrorEventArg>(this.FehlerAbfangen);

            try
            {
                ObservableCollection<KeyRueckgabe> partResult = mdb_rueckgabe.AlleSchluesselRueckgaben();
                // A null list from the return store ends the call with null, the same value as the
                // error path, and nothing is mapped.
                if (partResult == null)
                    return null;

                IMapper mapper = CreateMapper();
                foreach (KeyRueckgabe brief in partResult)
                {
                    KeySchluesselRueckgabe resultData = mapper.Map<KeyRueckgabe, KeySchluesselRueckgabe>(brief);

                    // Each return is joined by reference: BetroffenerArtikel selects the key and
                    // RueckgabeVon the person, one lookup each per record, so n returns cost 2n
                    // further reads.
                    resultData.BetroffenerSchluessel = mdb_schluessel.LeseKeySchluessel(brief.BetroffenerArtikel);
                    resultData.BetroffenePerson = mdb_person.LeseKeyPerson(brief.RueckgabeVon);

                    // Returns whose key or person did not resolve are dropped; e.g. three returns
                    // where one person lookup gives null yield at most two entries, then the
                    // mandant and group check on the raw record may remove more.
                    if (resultData.BetroffenePerson != null && resultData.BetroffenerSchluessel != null)
                    {
                        if (MandantAndGroupCheck.Check(brief) == true)
                            result.Add(resultData);
                    }
                }

                return result;
            }
            catch (MongoWriteException wex)
            {
                // Each exception is reported once with its MongoErrorClasses category and message,
                // after which control falls through to the final return null; the general
                // Exception handler has to stay last so the specific ones can match first.
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary> Alle Schlüsselrückgaben eines Schlüsselinhabers auslesen </summary>
        /// <returns> Resultat Liste, null falls Fehler </returns>
        public KeySchluesselRueckgabeCollection AlleSchluesselRueckgabenEinerPerson(KeyPerson person)
        {
            KeySchluesselRueckgabeCollection result = new KeySchluesselRueckgabeCollection();

            MongoKeyRueckgabe mdb_rueckgabe = new MongoKeyRueckgabe();
            mdb_rueckgabe.ErrorFired += new EventHandler<KeyErrorEventArg>(this.FehlerAbfangen);

            MongoKeyPerson mdb_person = new MongoKeyPerson();
            mdb_person.ErrorFired += new EventHandler<KeyErrorEventArg>(this.FehlerAbfangen);

            MongoKeySchluessel mdb_schluessel = new MongoKeySchluessel();
            mdb_schluessel.ErrorFired += new EventHandler<KeyErrorEventArg>(this.FehlerAbfangen);

            try
            {
                // Same join as AlleSchluesselRueckgaben, with the selection by person done by the
                // return store.
                ObservableCollection<KeyRueckgabe> partResult = mdb_rueckgabe.AlleSchluesselRueckgabenEinerPerson(person);
                if (partResult == null)
                    return null;

                IMapper mapper = CreateMapper();
                foreach (KeyRueckgabe brief in partResult)
                {
                    KeySchluesselRueckgabe resultData = mapper.Map<KeyRueckgabe, KeySchluesselRueckgabe>(brief);

                    resultData.BetroffenerSchluessel = mdb_schluessel.LeseKeySchluessel(brief.BetroffenerArtikel);
                    resultData.BetroffenePerson = mdb_person.LeseKeyPerson(brief.RueckgabeVon);

                    // Unlike AlleSchluesselRueckgaben, entries are kept even when the key or
                    // person lookup gave null; only the mandant and group check filters here, so
                    // callers may receive null BetroffenerSchluessel or BetroffenePerson.
                    if (MandantAndGroupCheck.Check(brief) == true)
                        result.Add(resultData);
                }

                return result;
            }
            catch (MongoWriteException wex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, wex.Message));
            }
            catch (MongoWriteConcernException wcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, wcex.Message));
            }
            catch (TimeoutException tex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, tex.Message));
            }
            catch (MongoConnectionException mcex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, mcex.Message));
            }
            catch (Exception ex)
            {
                this.ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }

            return null;
        }

        /// <summary> Event Auslösen </summary>
        /// <param name="error"> Error Argument </param>
        public void OnEventFired(KeyErrorEventArg error)
        {
            // Lets code outside the class raise ErrorFired on this object with an argument it has
            // built.
            this.ErrorFired?.Invoke(this, error);
        }
    }
}
