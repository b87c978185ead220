/*
 * Models lending a key to a person, on top of the general lending data in the base class. Both the
 * person and the key start as fresh objects passed through CheckForEmpty. ToDictionary merges the
 * base tokens first, then the key tokens, then the person tokens.
 */
using System;
using System.Collections.Generic;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    [Serializable()]
    public class KeySchluesselEntleihe : KeyEntleihe
    {
        private KeyPerson myBetroffenePerson;
        private KeySchluessel myBetroffenerSchluessel;

        /// <summary>
        /// Fills both references at once, so ToDictionary works on a new instance without setting
        /// them first.
        /// </summary>
        public KeySchluesselEntleihe()
        {
            this.myBetroffenerSchluessel = GetSchluessel();
            this.myBetroffenePerson = GetPerson();
        }

        public KeyPerson BetroffenePerson
        {
            get { return this.myBetroffenePerson; }

            set { this.myBetroffenePerson = value; }
        }
        public KeySchluessel BetroffenerSchluessel
        {
            get { return this.myBetroffenerSchluessel; }
            set { this.myBetroffenerSchluessel = value; }
        }

        /// <summary>
        /// Both the key and the person are dereferenced directly, so neither may be set to null
        /// before this is called. How duplicate keys are treated depends on DictionaryHelper.Add.
        /// </summary>
        public override Dictionary<string, string> ToDictionary()
        {
            var res = new Dictionary<string, string>();
            res = DictionaryHelper.Add(res, base.ToDictionary());
            res = DictionaryHelper.Add( res, this.myBetroffenerSchluessel.ToDictionary());
            res = DictionaryHelper.Add( res, this.myBetroffenePerson.ToDictionary() );

            return res;
        }
        private static KeyPerson GetPerson()
        {
            var result = new KeyPerson();
            return result.CheckForEmpty();
        }

        private static KeySchluessel GetSchluessel()
        {
            var result = new KeySchluessel();
            return result.CheckForEmpty();
        }
    }
}
