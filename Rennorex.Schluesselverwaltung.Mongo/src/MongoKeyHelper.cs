using MongoDB.Driver;

using System;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Fills in creation time, creator and tenant on records before they are stored. Every overload
    /// changes the record it is given and returns that same record, so the caller may ignore the
    /// return value. Fields that already hold a value are never overwritten, so calling an overload
    /// again on a stored record leaves its original creation data alone.
    /// </summary>
    public static class MongoKeyHelper
    {
        /// <summary>
        /// The steps here are the same in each overload: a DateCreated of DateTime.MinValue counts
        /// as never set, and a null or empty Creator or MandantId counts as missing. Apart from the
        /// user and history overloads, a missing creator or tenant is read from the session, so a
        /// current user must be logged in, or a NullReferenceException is thrown when either field
        /// is empty.
        /// </summary>
        public static KeyEntityFile UpdateRecord(this KeyEntityFile person)
        {
            // DateTime.MinValue is the default of an unset DateTime, so it serves as the "not yet
            // created" marker. A record created at that exact instant cannot be told apart from
            // one that was never set.
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeyExternalData UpdateRecord(KeyExternalData person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeyPerson UpdateRecord(KeyPerson person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeyKastenHaken UpdateRecord(KeyKastenHaken person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        /// <summary>
        /// History entries can be written without a logged-in user, so only the creator step checks
        /// for a missing session.
        /// </summary>
        public static KeyHistorieReadable UpdateRecord(KeyHistorieReadable person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
            {
                // Only the creator has a fallback when there is no current user; the tenant step
                // below still dereferences GetCurrentUser, so a record lacking a tenant needs a
                // session here too.
                if (BaseSingle.GetCurrentUser == null)
                {
                    // Fixed creator for history entries written without a logged-in session. Keep
                    // this identifier stable, since stored records already carry it.
                    person.Creator = "3F87E201-B03C-4B73-A767-259717245DE1";
                }
                else
                {
                    person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
                }
            }
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;
            return person;
        }

        public static KeyLiegenschaft UpdateRecord(KeyLiegenschaft person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;
            return person;
        }

        public static KeyObjekt UpdateRecord(KeyObjekt person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeyAnlage UpdateRecord(this KeyAnlage person)
        {
            // ToLocalTime on a value that already has Kind Local returns it unchanged, so this
            // stores the same value as the other overloads.
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now.ToLocalTime();
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeyEntleihe UpdateRecord(KeyEntleihe person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;
            return person;
        }

        public static KeyGroup UpdateRecord(KeyGroup person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        /// <summary>
        /// Same filling rules as the other entity overloads. Unlike the readable history overload
        /// above, this one has no fallback for a missing session.
        /// </summary>
        public static KeyHistorieData UpdateRecord(KeyHistorieData person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeyLageplan UpdateRecord(KeyLageplan person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeyLageplanElement UpdateRecord(this KeyLageplanElement person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeyMandant UpdateRecord(KeyMandant person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeyRueckgabe UpdateRecord(KeyRueckgabe person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeySchliessanlage UpdateRecord(KeySchliessanlage person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeySchluessel UpdateRecord(KeySchluessel person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeySchluesselgruppe UpdateRecord(KeySchluesselgruppe person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeySchluesselkasten UpdateRecord(this KeySchluesselkasten person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeyTuer UpdateRecord(this KeyTuer person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeyUser UpdateRecord(KeyUser person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            // User records never read the session, so they can be filled in before anyone is
            // logged in. Fixed identifiers are used for creator and tenant instead.
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = "0755adaa-4114-4557-bbc7-ff1c717b6b1e";
            // The tenant fallback is a fixed identifier as well; a user record saved without a
            // tenant is assigned to this one, not to the tenant of whoever is logged in.
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";

            return person;
        }

        public static KeyZuordnung UpdateRecord(KeyZuordnung person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeyZylinder UpdateRecord(KeyZylinder person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeyProfileData UpdateRecord(KeyProfileData person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

        public static KeyJournal UpdateRecord(KeyJournal person)
        {
            if (person.DateCreated == DateTime.MinValue)
                person.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(person.Creator))
                person.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(person.MandantId))
                person.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return person;
        }

    }
}
