using AutoMapper;
using MongoDB.Driver;
using System;
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Verwaltet die Entleihen der Zylinder
    /// </summary>
    public class MongoKeyZylinderEntleihe
    {
        /// <summary>
        /// Fehlerbehandlung im Datenbankzugriff
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        /// <summary>
        /// Sendet die Fehlermeldungen einer übergeordneten Klasse weiter
        /// </summary>
        /// <param name="sender">Objekt, welches das Ereignis ausgelöst hat</param>
        /// <param name="e">Eventparameter</param>
        private void FehlerAbfangen(object sender, KeyErrorEventArg e)
        {
            // Raises ErrorFired directly; its empty default handler keeps this safe with no
            // subscriber on this object.
            ErrorFired(this, e);
        }
        /// <summary>
        /// Rückgabe des Mappers für die Umwandlung
        /// </summary>
        /// <returns>Mapper</returns>
        private static IMapper CreateMapper()
        {
            return new MapperConfiguration(cfg => cfg.CreateMap<KeyEntleihe, KeyZylinderEntleihe>()).CreateMapper();
        }

        /// <summary>
        /// Lese alle Entleihen eines Benutzers
        /// </summary>
        /// <param name="person">Benutzer</param>
        /// <returns>Menge der Entleihen</returns>
        public KeyZylinderEntleiheCollection AlleZylinderEntleihenEinerPerson(KeyPerson person)
        {
            // The collection holds only entries that pass the client and group check, so it may be
            // empty even when the database returned rows.
            KeyZylinderEntleiheCollection tempCollection = new KeyZylinderEntleiheCollection();  //Anlegen der Rückgabekollektion
            MongoKeyEntleihe mss = new MongoKeyEntleihe();
            mss.ErrorFired += FehlerAbfangen;
            MongoKeyPerson mp = new MongoKeyPerson();
            mp.ErrorFired += FehlerAbfangen;
            MongoKeyZylinder msz = new MongoKeyZylinder();
            msz.ErrorFired += FehlerAbfangen;
            // This call is outside the try block, so an exception thrown here is not turned into
            // an error event and reaches the caller.
            ObservableCollection<KeyEntleihe> rueckgabe = mss.AlleZylinderEntleihenEinerPerson(person);
            // A null from the loan reader is passed on as null, not as an empty collection, so
            // callers must tell "no data" from "error".
            if (rueckgabe == null)
            {
                return null;
            }
            try
            {
                // A new mapper configuration is built on every call; only fields with matching
                // names are copied from KeyEntleihe.
                IMapper mapper = CreateMapper();
                foreach (KeyEntleihe spalte in rueckgabe)  //Füllen der Rückgabemenge
                {
                    KeyZylinderEntleihe ausgabe = mapper.Map<KeyEntleihe, KeyZylinderEntleihe>(spalte);  //Übernahme der abweichenden Datenfelder
                    // Cylinder and person are looked up once per row, so a list of n loans costs
                    // 2n extra reads.
                    ausgabe.BetroffenerZylinder = msz.LeseKeyZylinder(spalte.AusgeliehenerArtikel);  //Übernahme der Infos zum Schlüssel
                    ausgabe.BetroffenePerson = mp.LeseKeyPerson(spalte.AusgeliehenAn);  //Übernahme der Infos zum Ausleiher
                    // The filter is applied to the raw loan row, not the mapped one, and only
                    // after both lookups, so rejected rows still cost their reads.
                    if (MandantAndGroupCheck.Check(spalte))
                    {
                        tempCollection.Add(ausgabe);  //Hinzufügen zur Rückgabemenge
                    }
                }
                return tempCollection;  //Rückgabe der fertigen Menge
            }
            catch (MongoWriteException ex)
            {
                // Each catch raises ErrorFired without a null check, as the event starts with an
                // empty handler.
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            // Reached only after an exception was reported; the caller gets null, just as when the
            // reader returned null.
            return null;
        }

        /// <summary>
        /// Lesen aller Schlüsselentleihen
        /// </summary>
        /// <returns>Schlüsselentleihungen des aktuellen Benutzers</returns>
        public KeyZylinderEntleiheCollection AlleZylinderEntleihen()
        {
            // Same flow as the per-person read, but here the loan reader call is inside the try
            // block, so its exceptions become error events.
            KeyZylinderEntleiheCollection tempCollection = new KeyZylinderEntleiheCollection(); //neue leeren Menge anlegen
            MongoKeyEntleihe mss = new MongoKeyEntleihe();
            mss.ErrorFired += FehlerAbfangen;
            MongoKeyPerson mp = new MongoKeyPerson();
            mp.ErrorFired += FehlerAbfangen;
            MongoKeyZylinder msz = new MongoKeyZylinder();
            msz.ErrorFired += FehlerAbfangen;
            try
            {
                ObservableCollection<KeyEntleihe> rueckgabe = mss.AlleZylinderEntleihen();  //Protokollsätze lesen
                if (rueckgabe == null)  //Überprüfung auf Rückgabe
                {
                    return null;
                }
                IMapper mapper = CreateMapper();
                foreach (KeyEntleihe spalte in rueckgabe) //Füllen der Menge
                {
                    KeyZylinderEntleihe ausgabe = mapper.Map<KeyEntleihe, KeyZylinderEntleihe>(spalte);  //Übernahme der abweichenden Datenfelder
                    ausgabe.BetroffenerZylinder = msz.LeseKeyZylinder(spalte.AusgeliehenerArtikel);  //Übernahme der Infos zum Schlüssel
                    ausgabe.BetroffenePerson = mp.LeseKeyPerson(spalte.AusgeliehenAn);  //Übernahme der Infos zum Ausleiher
                    // Only rows for the current client and group are kept; the same rule as in the
                    // per-person read.
                    if (MandantAndGroupCheck.Check(spalte))
                    {
                        tempCollection.Add(ausgabe); //Element zur Menge hinzufügen
                    }
                }
                return tempCollection; //Menge zurückgeben
            }
            catch (MongoWriteException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteError, ex.Message));
            }
            catch (MongoWriteConcernException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.MongoWriteConcernError, ex.Message));
            }
            catch (TimeoutException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.TimeOut, ex.Message));
            }
            catch (MongoConnectionException ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.ConnectionError, ex.Message));
            }
            catch (Exception ex)
            {
                ErrorFired(this, new KeyErrorEventArg(MongoErrorClasses.UnknownError, ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Feuern des Ereignisses
        /// </summary>
        /// <param name="error">Eventparameter für den Ablauf</param>
        public void OnEventFired(KeyErrorEventArg error)
        {
            // Unlike the other places that raise the event, this one tolerates having no
            // subscriber.
            ErrorFired?.Invoke(this, error);
        }

        /// <summary>
        /// Datenstruktur zum Programmeingang
        /// </summary>
        /// <param name="sender">sendender Prozess</param>
        /// <param name="error">Eventparameter</param>
        public delegate void ErrorEventHandler(Object sender, KeyErrorEventArg error);
    }
}
