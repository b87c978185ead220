/*
 * Reads all lending appointments between start and end through a new MongoKeyEntleiheTermin
 * accessor whose ErrorFired events are routed into the static LastError field. LastError is reset
 * before the query, so afterwards it holds only errors raised during this query.
 */
using System;
using System.Reflection;

using FluentValidation;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankKeyEntleiheTermin
    {
        /// <summary>
        /// Shared by every call of this class; holds the latest ErrorFired argument, or code 0 and
        /// empty text after a reset.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);

        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        /// <summary>
        /// Clears the fields in place on whatever instance LastError currently references, which
        /// after an error is the event argument object itself.
        /// </summary>
        private static void RemoveLastError()
        {
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        #region KeyEntleiheTermin

        /// <summary>
        /// Retourniert alle Entlehntermine einer Zeitspanne von/bis
        /// </summary>
        /// <remarks>An- /Abwesenheitsliste</remarks>
        /// <returns>Eine List von Entleihterminen bzw. null</returns>
        public static KeyEntleiheTerminCollection AlleEntleiheTermine(DateTime start, DateTime ende)
        {
            RemoveLastError();

            var mongoDb = new MongoKeyEntleiheTermin();
            mongoDb.ErrorFired += Daten_ErrorFired;
            
            var list = mongoDb.AlleEntleiheTermine(start, ende);
            // A null list is logged and returned as null; LastError tells whether the accessor
            // also raised an error event.
            if (list == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), "Die übergebene Abfrage ist ungültig.");
                return null;
            }

            return list;
        }

        #endregion KeyEntleiheTermin
    }
}
