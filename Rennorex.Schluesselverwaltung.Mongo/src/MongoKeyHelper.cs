/*
 * Fills in creation metadata on entity records. Each UpdateRecord overload takes one entity type,
 * sets DateCreated to the current local time when it still holds DateTime.MinValue, and sets
 * Creator and MandantId when they are null or empty. Values that are already present are never
 * replaced, so a second call leaves the first stamp in place. The filled values come from
 * BaseSingle.GetCurrentUser.CurrentUser, with two exceptions: the KeyUser overload writes fixed
 * identifier strings, and the KeyHistorieReadable overload uses a fixed Creator when
 * GetCurrentUser is null. The compiler picks the overload from the argument's static type, and
 * every overload returns the record it was given.
 */
using MongoDB.Driver;

using System;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Five overloads are declared with this, so they can be called as extension methods, for
    /// example anlage.UpdateRecord(); all others must be called as
    /// MongoKeyHelper.UpdateRecord(record).
    /// </summary>
    public static class MongoKeyHelper
    {
        /// <summary>
        /// Example: a KeyEntityFile with DateCreated = DateTime.MinValue, Creator = "" and
        /// MandantId = null gets all three fields filled. With Creator = "abc", the record keeps
        /// "abc" and only the other two fields change. A null record fails at the first property
        /// read.
        /// </summary>
        public static KeyEntityFile UpdateRecord(this KeyEntityFile datensatz)
        {
            // DateTime.MinValue is the default of a DateTime, so it marks a date that was never
            // assigned. Any other value, even one far in the past, is kept.
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            // IsNullOrEmpty treats null and "" alike. A Creator of " " (one space) counts as set
            // and is not replaced.
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            // This check is independent of the Creator check, so a record that already names its
            // creator can still receive the current user's MandantId, and the other way round.
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Same three fill-ins as the KeyEntityFile overload, but without this, so it is called as
        /// MongoKeyHelper.UpdateRecord(data).
        /// </summary>
        public static KeyExternalData UpdateRecord(KeyExternalData datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// The current user is read once per missing field. When both Creator and MandantId are
        /// empty, BaseSingle.GetCurrentUser.CurrentUser is evaluated twice.
        /// </summary>
        public static KeyPerson UpdateRecord(KeyPerson datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Returns the record after filling, so the call result can be passed straight on to
        /// another method in one expression.
        /// </summary>
        public static KeyKastenHaken UpdateRecord(KeyKastenHaken datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// This is the only overload that tests BaseSingle.GetCurrentUser for null, and it does so
        /// only while Creator still needs a value.
        /// </summary>
        public static KeyHistorieReadable UpdateRecord(KeyHistorieReadable datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
            {
                // When there is no current-user object, Creator receives the fixed identifier
                // string below instead of a user id. If Creator is already set, this branch is
                // never reached.
                if (BaseSingle.GetCurrentUser == null)
                {
                    datensatz.Creator = "3F87E201-B03C-4B73-A767-259717245DE1";
                }
                else
                {
                    datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
                }
            }
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;
            return datensatz;
        }

        /// <summary>
        /// The order of the three checks does not matter, since each one reads and writes only its
        /// own field.
        /// </summary>
        public static KeyLiegenschaft UpdateRecord(KeyLiegenschaft datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;
            return datensatz;
        }

        /// <summary>
        /// Example: for a KeyObjekt whose DateCreated already holds a past date and whose ids are
        /// both null, only Creator and MandantId change, and the date stays as it was.
        /// </summary>
        public static KeyObjekt UpdateRecord(KeyObjekt datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Declared with this, so a KeyAnlage can be stamped with anlage.UpdateRecord().
        /// </summary>
        public static KeyAnlage UpdateRecord(this KeyAnlage datensatz)
        {
            // DateTime.Now already has local kind, so ToLocalTime returns the same value, and the
            // stamp matches what the other overloads write.
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now.ToLocalTime();
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Fills only the creation metadata; none of the record's other fields are read or changed.
        /// </summary>
        public static KeyEntleihe UpdateRecord(KeyEntleihe datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;
            return datensatz;
        }

        /// <summary>
        /// A group record is stamped like a single one: its own empty fields are filled, and
        /// nothing is passed on to any members it may have.
        /// </summary>
        public static KeyGroup UpdateRecord(KeyGroup datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Unlike the KeyHistorieReadable overload, Creator here always comes from the current
        /// user, with no fallback when GetCurrentUser is null.
        /// </summary>
        public static KeyHistorieData UpdateRecord(KeyHistorieData datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Not an extension method, so a plan is stamped with MongoKeyHelper.UpdateRecord(plan),
        /// while its elements can use element.UpdateRecord().
        /// </summary>
        public static KeyLageplan UpdateRecord(KeyLageplan datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Declared with this, so element.UpdateRecord() binds here.
        /// </summary>
        public static KeyLageplanElement UpdateRecord(this KeyLageplanElement datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Same rule as the others: an empty MandantId on this record is taken from the current
        /// user's MandantId.
        /// </summary>
        public static KeyMandant UpdateRecord(KeyMandant datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// DateTime.Now is read separately on every call, so records stamped one after another get
        /// slightly different creation times.
        /// </summary>
        public static KeyRueckgabe UpdateRecord(KeyRueckgabe datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// A record created with DateCreated set explicitly keeps that date, even when Creator and
        /// MandantId are filled here.
        /// </summary>
        public static KeySchliessanlage UpdateRecord(KeySchliessanlage datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Example: with DateCreated = DateTime.MinValue, Creator = null and MandantId = "m1", the
        /// record comes back with the current time and the current user's id, and MandantId stays
        /// "m1".
        /// </summary>
        public static KeySchluessel UpdateRecord(KeySchluessel datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Same fill rules as the KeySchluessel overload; the two overloads are chosen only by the
        /// argument's type.
        /// </summary>
        public static KeySchluesselgruppe UpdateRecord(KeySchluesselgruppe datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Declared with this, so kasten.UpdateRecord() binds here.
        /// </summary>
        public static KeySchluesselkasten UpdateRecord(this KeySchluesselkasten datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Declared with this, so tuer.UpdateRecord() binds here; like the others, it changes only
        /// fields that are still empty.
        /// </summary>
        public static KeyTuer UpdateRecord(this KeyTuer datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Reads no current user at all, so this overload works even when no user object exists.
        /// </summary>
        public static KeyUser UpdateRecord(KeyUser datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            // A KeyUser with a null or empty Creator gets this fixed string, while one with a
            // Creator already set keeps it.
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = "0755adaa-4114-4557-bbc7-ff1c717b6b1e";
            // MandantId is likewise filled from a fixed string, not from the current user, and an
            // existing value is kept.
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";

            return datensatz;
        }

        /// <summary>
        /// Each assignment here is guarded by its own check, so an already complete record is
        /// returned without any write.
        /// </summary>
        public static KeyZuordnung UpdateRecord(KeyZuordnung datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Uses the current user for both ids, like most overloads here.
        /// </summary>
        public static KeyZylinder UpdateRecord(KeyZylinder datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// Same fill rules as the other overloads that read the current user.
        /// </summary>
        public static KeyProfileData UpdateRecord(KeyProfileData datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

        /// <summary>
        /// A record whose three fields are already set comes back unchanged, so calling this again
        /// on a stored journal entry alters nothing.
        /// </summary>
        public static KeyJournal UpdateRecord(KeyJournal datensatz)
        {
            if (datensatz.DateCreated == DateTime.MinValue)
                datensatz.DateCreated = DateTime.Now;
            if (String.IsNullOrEmpty(datensatz.Creator))
                datensatz.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserId;
            if (String.IsNullOrEmpty(datensatz.MandantId))
                datensatz.MandantId = BaseSingle.GetCurrentUser.CurrentUser.MandantId;

            return datensatz;
        }

    }
}
