/*
 * Resolves the creator, group and tenant records that a KeyCompound refers to and bundles them
 * into a KeyCompoundExtended. LeseDaten looks them up one after another through new MongoKeyUser,
 * MongoKeyGroup and MongoKeyMandant instances, forwarding their ErrorFired events to this class's
 * own. An empty reference is replaced by a fixed default id and logged; a lookup that finds
 * nothing is logged and ends the method with null.
 */
using Rennorex.Schluesselverwaltung.Entitaeten;
using MongoDB.Driver;
using System;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoKeyCompoundExtended
    {
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
        public event EventHandler<KeyErrorEventArg> ErrorFired;

        /// <summary>
        /// Returns null when comp is null or any lookup fails, so callers never get a partly filled
        /// result. The lookups run creator, group, tenant and stop at the first failure: if the
        /// creator is missing, group and tenant are never queried.
        /// </summary>
        public KeyCompoundExtended LeseDaten(KeyCompound comp)
        {
            if(comp == null)
                return null;
            // erst is reused for all three ids, so each block must load its own field from comp
            // before its lookup.
            string erst = comp.Creator;

            if (string.IsNullOrEmpty(erst))
            {
                erst = "e35e2850-1581-4532-9bec-0d02dbf965ca";
                Rennorex.Schluesselverwaltung.Logging.LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), comp.Id + ":CreatorID empty-using default");
            }

            MongoKeyUser mku = new MongoKeyUser();
            // Subscribed before the lookup so that errors raised by MongoKeyUser are forwarded
            // through MyUser_ErrorFired.
            mku.ErrorFired += MyUser_ErrorFired;
            KeyUser usr = mku.LeseKeyUserUserId(erst);
            if (usr == null)
            {
                Rennorex.Schluesselverwaltung.Logging.LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), erst + ":CreatorID not found");
                return null;
            }


            erst = comp.GroupId;
            if (string.IsNullOrEmpty(erst))
            {
                erst = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
                Rennorex.Schluesselverwaltung.Logging.LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), comp.Id + ":GroupID empty-using default");
            }

            MongoKeyGroup mongoGroup = new MongoKeyGroup();
            // Errors from the group lookup are forwarded to this class's ErrorFired.
            mongoGroup.ErrorFired += MyUser_ErrorFired;
            KeyGroup gruppe = mongoGroup.LeseKeyGroupGroupId(erst);
            if (gruppe == null)
            {
                Rennorex.Schluesselverwaltung.Logging.LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), erst + ":GroupID not found");
                return null;
            }


            erst = comp.MandantId;
            if(string.IsNullOrEmpty(erst))
            {
                erst = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
                Rennorex.Schluesselverwaltung.Logging.LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), erst + ":MandantID empty-using default");
            }

            MongoKeyMandant mon = new MongoKeyMandant();
            // Errors from the tenant lookup are forwarded to this class's ErrorFired.
            mon.ErrorFired += MyUser_ErrorFired;
            KeyMandant mand = mon.LeseKeyMandant(erst);
            if (mand == null)
            {
                Rennorex.Schluesselverwaltung.Logging.LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), erst + ":MandantId not found");
                return null;
            }


            return new KeyCompoundExtended()
            {
                AssignedCreator = usr,
                AssignedGroup = gruppe,
                AssignedMandant = mand
            };
        }
        /// <summary>
        /// Passes the original sender on, so subscribers see the inner MongoKeyUser, MongoKeyGroup
        /// or MongoKeyMandant instance rather than this object.
        /// </summary>
        void MyUser_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // Raises ErrorFired only when something is subscribed to this class.
            ErrorFired?.Invoke(sender, e);
        }

        public void OnEventFired(KeyErrorEventArg error)
        {
            ErrorFired?.Invoke(this, error);
        }
    }
}
