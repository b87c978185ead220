/*
 * Resolves the signed-in Windows user to a stored key-user record, keeps it as the shared
 * current-user context and answers permission checks against its program rights. Every data call
 * creates a fresh MongoKeyUser, subscribes Daten_ErrorFired and then reads LastError, so success
 * is judged from shared static state that RemoveLastError has to clear first. GetCurrentUser must
 * run before the rights checks; until it sets the context they return false. A profile is created
 * on first login, taking its rights from the record stored under a fixed id by
 * UserSchreibenAlsDefault when such a record exists.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using MongoDB.Bson;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Mongo;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Datenbank
{
    public static class DatenbankKeyUser
    {
        #region Membervariablen

        /// <summary>
        /// Set only by GetCurrentUser; stays null until a user is found or created, and keeps its
        /// earlier value when the user lookup returns null.
        /// </summary>
        private static KeyUserContext myCurrentUser;
        /// <summary>
        /// Shared by every method here; the handler swaps in the event argument, and a FehlerCode
        /// of 0 means no error since the last reset.
        /// </summary>
        public static KeyErrorEventArg LastError = new KeyErrorEventArg(0, string.Empty);
        public static KeyUserContext CurrentUser => myCurrentUser;

        #endregion

        #region Eventhandler

        private static void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            LastError = e;
        }

        private static void RemoveLastError()
        {
            // Resets the instance LastError currently refers to in place, so a later FehlerCode
            // check only sees errors fired after this call.
            LastError.FehlerCode = 0;
            LastError.FehlerText = string.Empty;
        }

        #endregion

        #region Methoden

        private static bool GetElement(string right)
        {
            // A right counts only when ProgramRights has an element of that name whose value is
            // exactly the string YES; a missing name or other text such as yes gives false. This
            // dereferences the context directly, so callers check it for null first.
            if (myCurrentUser.CurrentUser.ProgramRights.TryGetElement(right, out var element))
                if (element.Value.AsString == @"YES")
                    return true;

            return false;
        }

        public static bool UserHasRight(string right)
        {
            // Without a loaded context or rights document the answer is false rather than an
            // exception.
            var rightAccessKeyUser = false;
            if (myCurrentUser != null && myCurrentUser.CurrentUser != null && myCurrentUser.CurrentUser.ProgramRights != null)
                rightAccessKeyUser = GetElement(right);
            return rightAccessKeyUser;
        }

        public static bool UserHasRight(bool another, string right)
        {
            var rightAccessKeyUser = false;
            if (myCurrentUser != null && myCurrentUser.CurrentUser != null && myCurrentUser.CurrentUser.ProgramRights != null)
                rightAccessKeyUser = GetElement(right);
            // The flag is ANDed after the lookup, so another=false gives false even when the right
            // is YES.
            return rightAccessKeyUser && another;
        }

        public static bool UserHas2Rights(string right1, string right2)
        {
            var rightAccessKeyUser1 = false;
            var rightAccessKeyUser2 = false;
            if (myCurrentUser != null && myCurrentUser.CurrentUser != null && myCurrentUser.CurrentUser.ProgramRights != null)
            {
                rightAccessKeyUser1 = GetElement(right1);
                rightAccessKeyUser2 = GetElement(right2);
            }
            // Both must be YES; for example right1 YES and right2 missing gives false.
            return rightAccessKeyUser1 && rightAccessKeyUser2;
        }

        public static bool UserHas3Rights(string right1, string right2, string right3)
        {
            var rightAccessKeyUser1 = false;
            var rightAccessKeyUser2 = false;
            var rightAccessKeyUser3 = false;
            if (myCurrentUser != null && myCurrentUser.CurrentUser != null && myCurrentUser.CurrentUser.ProgramRights != null)
            {
                rightAccessKeyUser1 = GetElement(right1);
                rightAccessKeyUser2 = GetElement(right2);
                rightAccessKeyUser3 = GetElement(right3);
            }
            // All three lookups run; any one that is not YES makes the result false.
            return rightAccessKeyUser1 && rightAccessKeyUser2 && rightAccessKeyUser3;
        }

        public static long CountAllUser()
        {
            // Cleared so a caller can inspect LastError after the count.
            RemoveLastError();
            var mongodata = new MongoKeyUser();
            mongodata.ErrorFired += Daten_ErrorFired;
            return mongodata.CountAllKeyUser();
        }

        // Load and write.
        public static KeyUser UserLaden(string user)
        {
            var mongodata = new MongoKeyUser();
            mongodata.ErrorFired += Daten_ErrorFired;
            // The string is passed straight to LeseKeyUser; CreateUserProfile uses this to fetch
            // the default record by its fixed id.
            return mongodata.LeseKeyUser(user);
        }

        public static bool SchreibeUser(KeyUser user, bool create)
        {
            // Check if values are defined.
            if (user == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Der übergebene User ist null.");
                return false;
            }

            // Reset before writing so the check below reflects only errors fired during this
            // write.
            RemoveLastError();
            var mongodata = new MongoKeyUser();
            mongodata.ErrorFired += Daten_ErrorFired;
            mongodata.SchreibeKeyUser(user, create);
            // The write returns nothing, so success is inferred: any ErrorFired during it sets a
            // non-zero FehlerCode and this returns false.
            return LastError.FehlerCode == 0;
        }

        public static void UserSchreibenAlsDefault(KeyUser defaultuser)
        {
            // Overwrites the caller's object with the fixed id that CreateUserProfile loads, so
            // this record's rights become the template for new users.
            defaultuser.Id = @"e35e2850-1581-4532-9bec-0d02dbf965ca";
            defaultuser.UserName = @"Standard";

            var datendefault = new MongoKeyUser();
            datendefault.ErrorFired += Daten_ErrorFired;
            // Written with create set to true; failures show only through LastError, which is not
            // reset beforehand.
            datendefault.SchreibeKeyUser(defaultuser, true);
        }

        public static KeyUserCollection AlleUserMitUserName(string user)
        {
            var mongo = new MongoKeyUser();
            mongo.ErrorFired += Daten_ErrorFired;
            return mongo.AlleUserMitUserName(user);
        }

        public static KeyUserCollection AlleUser()
        {
            var mongo = new MongoKeyUser();
            mongo.ErrorFired += Daten_ErrorFired;
            return mongo.AlleKeyUser();
        }

        // Check user and get rights.
        public static void GetCurrentUser()
        {
            var mongoUser = new MongoKeyUser();
            mongoUser.ErrorFired += Daten_ErrorFired;
            var mongoUserGroup = new MongoKeyUserGroup();
            mongoUserGroup.ErrorFired += Daten_ErrorFired;

            // Suche den Benutzernamen.
            KeyUser currentUser = null;
            var currentWindowsUser = WindowsIdentity.GetCurrent();
            var currentWindowsUserName = currentWindowsUser != null ? currentWindowsUser.Name : @"Unknown";
            // Matching is by the full Windows account name, or Unknown when no identity is
            // returned; a null result leaves the user unset and the previous context in place.
            var users = mongoUser.AlleUserMitUserName(currentWindowsUserName);
            if (users != null)
            {
                if (!users.Any())
                {
                    // No stored match means first login, so a profile is created and persisted.
                    currentUser = CreateUserProfile(currentWindowsUserName);
                }
                else
                {
                    // With duplicate names the first record returned wins.
                    var findUser = users.First();
                    if (findUser != null)
                    {
                        currentUser = findUser;
                    }
                }
                if (currentUser != null)
                {
                    // Mandantendaten.
                    var groups = mongoUserGroup.KeyUserGroupEinesUsers(currentUser.UserId);
                    // Groups are looked up by UserId and bundled with the user into the context
                    // the rights checks read.
                    myCurrentUser = new KeyUserContext(currentUser, groups);

                    // Admin rechte.
                    if (new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"x3m4ad.mn")).Exists)
                    {
                        currentUser.ProgramRights = ProgrammRightHelper.GetProgramRights(true);
                    }
                }
            }
            // A missing MandantId is filled with the fixed value on the in-memory object only;
            // nothing is written back here.
            if (currentUser != null && string.IsNullOrEmpty(currentUser.MandantId))
            {
                currentUser.MandantId = @"9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            }
        }

        // Create user.
        public static KeyUser CreateUserProfile(string username)
        {
            var datenUser = new MongoKeyUser();
            datenUser.ErrorFired += Daten_ErrorFired;
            // Create new user.
            var user = new KeyUser(username)
            {
                MandantId = @"9EE1914A-62AF-4B9F-90BD-133178E3A09E"
            };
            // IsAdmin becomes true only when the user list is non-null and empty; a null list
            // leaves IsAdmin as the constructor set it.
            var users = datenUser.AlleKeyUser();
            if (users != null)
            {
                // The first user is the admin.
                user.IsAdmin = false;
                if (!users.Any())
                {
                    user.IsAdmin = true;
                }
            }
            // These rights stay only if no default record is found; otherwise the step below
            // replaces them.
            user.ProgramRights = ProgrammRightHelper.GetProgramRights(user.IsAdmin);

            // Load the default user.
            var defaultUser = UserLaden(@"e35e2850-1581-4532-9bec-0d02dbf965ca");

            // if we have a default user, we overtake his right entry.
            if (defaultUser != null)
            {
                // IsAdmin keeps the value chosen above while the rights now come from the default
                // record.
                user.ProgramRights = defaultUser.ProgramRights;
            }

            // Schreibe an den User an die Datenbank.
            datenUser.SchreibeKeyUser(user, false);

            // Erstelle eine Historie.
            DatenbankHistorieHelper.ErstelleHistorie(null, user, KeyEintragstyp.EintragstypNeuAnlage);

            // The history entry has no previous state; the returned object is the one just
            // written.
            return user;
        }

        public static bool LoescheUser(string anlage)
        {
            // Check if values are defined.
            if (anlage == null)
            {
                LogMain.LogError(MethodBase.GetCurrentMethod().DeclaringType.ToString(), @"Die übergebene Anlage ist null.");
                return false;
            }

            RemoveLastError();

            // Delete of User.
            var mongodata = new MongoKeyUser();
            mongodata.ErrorFired += Daten_ErrorFired;
            // The argument is passed unchanged as the key of the user to delete; the result is
            // true unless an error fired during the delete.
            mongodata.LoescheKeyUser(anlage);
            return LastError.FehlerCode == 0;
        }

        #endregion
    }
}
