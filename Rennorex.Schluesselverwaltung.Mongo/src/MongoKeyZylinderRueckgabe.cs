using AutoMapper;
using MongoDB.Driver;
using System;
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Verwaltet die Rückgabe der Entleihungen der Zylinder
    /// </summary>
    public class MongoKeyZylinderRueckgabe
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
            // Forwards errors from the nested readers under this object as sender.
            ErrorFired(this, e);
        }
        /// <summary>
        /// Rückgabe des Mappers für die Umwandlung
        /// </summary>
        /// <returns>Mapper</returns>
        private static IMapper CreateMapper()
        {
            // A new mapper is built on every call; fields of KeyRueckgabe are copied by matching
            // name, and the cylinder and person are filled in by hand afterwards.
            return new MapperConfiguration(cfg => cfg.CreateMap<KeyRueckgabe, KeyZylinderRueckgabe>()).CreateMapper();
        }

        /// <summary>
        /// Lese alle Rückgaben
        /// </summary>
        /// <returns>Menge der Rückgaben</returns>
        public KeyZylinderRueckgabeCollection AlleZylinderRueckgaben()
        {
            //Alle Rückgaben abholen
            MongoKeyPerson mp = new MongoKeyPerson();
            mp.ErrorFired += FehlerAbfangen;
            MongoKeyRueckgabe mks = new MongoKeyRueckgabe();
            mks.ErrorFired += FehlerAbfangen;
            MongoKeyZylinder msz = new MongoKeyZylinder();
            msz.ErrorFired += FehlerAbfangen;
            try
            {
                // Null from the return reader is passed on as null; an empty result gives an empty
                // collection.
                ObservableCollection<KeyRueckgabe> rueck = mks.AlleZylinderRueckgaben();  //Lesen der Datenbankeinträge
                if (rueck == null)  //Abfragen des Rückgabewertes
                {
                    return null;
                }
                // The collection is created only after the null check, so no empty collection is
                // built when the reader fails.
                KeyZylinderRueckgabeCollection temp = new KeyZylinderRueckgabeCollection(); //Anlegen der Rückgabemenge
                IMapper mapper = CreateMapper();
                foreach (KeyRueckgabe spalte in rueck) //Füllen der Rückgabemenge
                {
                    KeyZylinderRueckgabe ausgabe = mapper.Map<KeyRueckgabe, KeyZylinderRueckgabe>(spalte);  //Übernahme der abweichenden Datenfelder
                    // Two lookups per returned row; a row that fails the filter below has still
                    // cost both reads.
                    ausgabe.BetroffenerZylinder = msz.LeseKeyZylinder(spalte.BetroffenerArtikel);  //Übernahme der Infos zum Schlüssel
                    ausgabe.BetroffenePerson = mp.LeseKeyPerson(spalte.RueckgabeVon);  //Übernahme der Infos zum Ausleiher
                    // The client and group filter is checked on the raw return row, not on the
                    // mapped result.
                    if (MandantAndGroupCheck.Check(spalte))
                    {
                        temp.Add(ausgabe);  //Hinzufügen zur Rückgabemenge
                    }
                }
                return temp;  //Rückgabe der fertigen Menge
            }
            catch (MongoWriteException ex)
            {
                // Write and connection errors are turned into error codes from MongoErrorClasses;
                // the message of the exception is passed along unchanged.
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
            // Reached only after an error event; callers cannot tell it apart from a null reader
            // result.
            return null;
        }

        /// <summary>
        /// Lese alle Rückgaben eines Benutzers
        /// </summary>
        /// <returns>Menge der Rückgaben eines Benutzers</returns>
        public KeyZylinderRueckgabeCollection AlleZylinderRueckgabenEinerPerson(KeyPerson person)
        {
            //Alle Rückgaben der Person abholen
            MongoKeyPerson mp = new MongoKeyPerson();
            mp.ErrorFired += FehlerAbfangen;
            MongoKeyRueckgabe mks = new MongoKeyRueckgabe();
            mks.ErrorFired += FehlerAbfangen;
            MongoKeyZylinder msz = new MongoKeyZylinder();
            msz.ErrorFired += FehlerAbfangen;
            try
            {
                // Unlike the loan class, the per-person read here is inside the try block, so its
                // exceptions are reported as events.
                ObservableCollection<KeyRueckgabe> rueck = mks.AlleZylinderRueckgabenEinerPerson(person);
                if (rueck == null)
                {
                    return null;
                }
                KeyZylinderRueckgabeCollection temp = new KeyZylinderRueckgabeCollection(); //Anlegen der Rückgabemenge
                IMapper mapper = CreateMapper();
                foreach (KeyRueckgabe spalte in rueck) //Füllen der Rückgabemenge
                {
                    KeyZylinderRueckgabe ausgabe = mapper.Map<KeyRueckgabe, KeyZylinderRueckgabe>(spalte);  //Übernahme der abweichenden Datenfelder
                    ausgabe.BetroffenerZylinder = msz.LeseKeyZylinder(spalte.BetroffenerArtikel);  //Übernahme der Infos zum Schlüssel
                    ausgabe.BetroffenePerson = mp.LeseKeyPerson(spalte.RueckgabeVon);  //Übernahme der Infos zum Ausleiher
                    if (MandantAndGroupCheck.Check(spalte))
                    {
                        temp.Add(ausgabe);  //Hinzufügen zur Rückgabemenge
                    }
                }
                return temp;  //Rückgabe der fertigen Menge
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
            // Null-safe variant; the catch blocks above do not use it and throw when nobody has
            // subscribed.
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
