/*
 * Builds a readable change record for one entity of the key management data, stored as BSON
 * documents. Each constructor overload takes a change list, the old and new state of one entity
 * type, the kind of entry and a user name. The overloads differ only in the KeyEntityTyp they
 * record. When a change list is given, the constructor does three things: it keeps two
 * whole-entity snapshots of each side, copies every listed field's old and new value into the
 * paired Before and After documents, and calls GetHostAndIp to note the machine it runs on.
 * Without a change list only the identifying fields are filled.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Texte;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// MandantId, Version and GroupId come from KeyCompound, and every constructor here sets them
    /// to the same fixed values. All properties declared here have private setters, so only the
    /// constructors assign them.
    /// </summary>
    public class KeyHistorieReadable : KeyCompound
    {
        /// <summary>
        /// Holds the old value of each changed field, keyed by the field name from the change list.
        /// After uses the same keys in the same order, so the two documents line up entry for
        /// entry.
        /// </summary>
        public BsonDocument Before { get; private set; }
        /// <summary>
        /// Holds the new value for each key in Before, taken from the same change list entry.
        /// </summary>
        public BsonDocument After { get; private set; }
        /// <summary>
        /// Holds both sides serialized through KeyCompound's static ToBson, kept beside the
        /// entity's own ToBson output in SetBefore and SetAfter. A missing side becomes an empty
        /// document rather than null.
        /// </summary>
        public BsonDocument CompoundBefore { get; private set; }
        public BsonDocument CompoundAfter { get; private set; }
        /// <summary>
        /// Holds the whole entity as its own ToBson method produces it. It is empty when that side
        /// is null; for example, SetBefore is empty for a newly created entity and SetAfter for a
        /// deleted one.
        /// </summary>
        public BsonDocument SetBefore { get; private set; }
        public BsonDocument SetAfter { get; private set; }
        /// <summary>
        /// Holds the host name plus numbered IPv4 and IPv6 addresses of the machine that built the
        /// record, as filled by GetHostAndIp.
        /// </summary>
        public BsonDocument ComputerData { get; private set; }
        /// <summary>
        /// Stays at its default value when the change list is null, because the constructors return
        /// before assigning it.
        /// </summary>
        public KeyEintragstyp Typ { get; private set; }
        public string Username { get; private set; }
        /// <summary>
        /// Tells which overload created the record, and so which kind of entity the id in SetEntity
        /// belongs to.
        /// </summary>
        public KeyEntityTyp Entity { get; private set; }
        public string SetEntity { get; private set; }

        /// <summary>
        /// Either alt or neu must be non-null, because SetEntity reads the Id of whichever is
        /// present and prefers alt's (if it has one). A null alt means a new entity, and a null neu
        /// means a deleted one.
        /// </summary>
        public KeyHistorieReadable(KeyHistorieDataCollection historie, KeyUser alt, KeyUser neu, KeyEintragstyp typ, string user )
        {
            // These three base values are written before the null check, so even a record built
            // without a change list carries them.
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            Username = user;
            // When both alt and neu are given, the id is taken from alt, so an update is filed
            // under the entity's existing id; a new record's blank template (no id yet) gives neu's.
            SetEntity = alt?.Id ?? neu.Id;
            Entity = KeyEntityTyp.KeyUser;
            // Without a change list, the record keeps only the user, entity id, entity type and
            // base values. Typ, the four snapshots, Before, After and ComputerData all stay null.
            if (historie == null) return;
            Typ = typ;
            // A null side is replaced by an empty document, so created and deleted entities still
            // yield a document on both sides instead of failing on the ToBson call.
            SetBefore = alt == null ? new BsonDocument() : alt.ToBson();
            SetAfter = neu == null ? new BsonDocument() : neu.ToBson();
            CompoundBefore = alt == null ? new BsonDocument() : KeyCompound.ToBson(alt);
            CompoundAfter = neu == null ? new BsonDocument() : KeyCompound.ToBson(neu);
            Before = new BsonDocument();
            After = new BsonDocument();
            // Resolves the host name and its addresses through DNS every time a record with a
            // change list is built. A failed lookup leaves the constructor as an exception.
            ComputerData = GetHostAndIp();
            // Each entry writes its field name into both documents. BsonDocument rejects duplicate
            // names by default, so a change list that names one field twice makes Add throw
            // partway through.
            foreach (KeyHistorieData element in historie)
            {
                Before.Add(element.FieldName, element.OldValue);
                After.Add(element.FieldName, element.NewValue);
            }
        }

        /// <summary>
        /// Runs the same steps as the KeyUser overload and records KeyEntityTyp.KeyGroup. A change
        /// to the shared steps must be repeated in every overload to keep records alike.
        /// </summary>
        public KeyHistorieReadable(KeyHistorieDataCollection historie, KeyGroup alt, KeyGroup neu, KeyEintragstyp typ, string user)
        {
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            Username = user;
            SetEntity = alt?.Id ?? neu.Id;
            Entity = KeyEntityTyp.KeyGroup;
            // As in every overload, everything from here on is skipped when the change list is
            // null.
            if (historie == null) return;

            Typ = typ;
            SetBefore = alt == null ? new BsonDocument() : alt.ToBson();
            SetAfter = neu == null ? new BsonDocument() : neu.ToBson();
            CompoundBefore = alt == null ? new BsonDocument() : KeyCompound.ToBson(alt);
            CompoundAfter = neu == null ? new BsonDocument() : KeyCompound.ToBson(neu);
            Before = new BsonDocument();
            After = new BsonDocument();
            ComputerData = GetHostAndIp();
            foreach (KeyHistorieData element in historie)
            {
                Before.Add(element.FieldName, element.OldValue);
                After.Add(element.FieldName, element.NewValue);
            }
        }

        /// <summary>
        /// Mirrors the KeyUser overload step for step and tags the record as KeyAnlage.
        /// </summary>
        public KeyHistorieReadable(KeyHistorieDataCollection historie, KeyAnlage alt, KeyAnlage neu, KeyEintragstyp typ, string user)
        {
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            Username = user;
            SetEntity = alt?.Id ?? neu.Id;
            Entity = KeyEntityTyp.KeyAnlage;
            // Returning here leaves Before and After null, not empty, so readers must tell a
            // record without a change list from an empty change list.
            if (historie == null) return;

            Typ = typ;
            SetBefore = alt == null ? new BsonDocument() : alt.ToBson();
            SetAfter = neu == null ? new BsonDocument() : neu.ToBson();
            CompoundBefore = alt == null ? new BsonDocument() : KeyCompound.ToBson(alt);
            CompoundAfter = neu == null ? new BsonDocument() : KeyCompound.ToBson(neu);
            Before = new BsonDocument();
            After = new BsonDocument();
            ComputerData = GetHostAndIp();
            foreach (KeyHistorieData element in historie)
            {
                Before.Add(element.FieldName, element.OldValue);
                After.Add(element.FieldName, element.NewValue);
            }
        }

        /// <summary>
        /// Mirrors the KeyUser overload and tags the record as KeyLiegenschaft.
        /// </summary>
        public KeyHistorieReadable(KeyHistorieDataCollection historie, KeyLiegenschaft alt, KeyLiegenschaft neu, KeyEintragstyp typ, string user)
        {
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            Username = user;
            SetEntity = alt?.Id ?? neu.Id;
            Entity = KeyEntityTyp.KeyLiegenschaft;
            if (historie == null) return;

            Typ = typ;
            // The entity's own ToBson and KeyCompound.ToBson produce two separate snapshots of the
            // same object. Both are kept so either form can be compared later.
            SetBefore = alt == null ? new BsonDocument() : alt.ToBson();
            SetAfter = neu == null ? new BsonDocument() : neu.ToBson();
            CompoundBefore = alt == null ? new BsonDocument() : KeyCompound.ToBson(alt);
            CompoundAfter = neu == null ? new BsonDocument() : KeyCompound.ToBson(neu);
            Before = new BsonDocument();
            After = new BsonDocument();
            ComputerData = GetHostAndIp();
            foreach (KeyHistorieData element in historie)
            {
                Before.Add(element.FieldName, element.OldValue);
                After.Add(element.FieldName, element.NewValue);
            }

        }
        /// <summary>
        /// Mirrors the KeyUser overload and tags the record as KeyObjekt.
        /// </summary>
        public KeyHistorieReadable(KeyHistorieDataCollection historie, KeyObjekt alt, KeyObjekt neu, KeyEintragstyp typ, string user)
        {
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            Username = user;
            SetEntity = alt?.Id ?? neu.Id;
            Entity = KeyEntityTyp.KeyObjekt;
            if (historie == null) return;

            Typ = typ;
            SetBefore = alt == null ? new BsonDocument() : alt.ToBson();
            SetAfter = neu == null ? new BsonDocument() : neu.ToBson();
            CompoundBefore = alt == null ? new BsonDocument() : KeyCompound.ToBson(alt);
            CompoundAfter = neu == null ? new BsonDocument() : KeyCompound.ToBson(neu);
            Before = new BsonDocument();
            After = new BsonDocument();
            ComputerData = GetHostAndIp();
            foreach (KeyHistorieData element in historie)
            {
                Before.Add(element.FieldName, element.OldValue);
                After.Add(element.FieldName, element.NewValue);
            }
        }

        /// <summary>
        /// Mirrors the KeyUser overload and tags the record as KeyTuer.
        /// </summary>
        public KeyHistorieReadable(KeyHistorieDataCollection historie, KeyTuer alt, KeyTuer neu, KeyEintragstyp typ, string user)
        {
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            Username = user;
            SetEntity = alt?.Id ?? neu.Id;
            Entity = KeyEntityTyp.KeyTuer;
            if (historie == null) return;

            Typ = typ;
            SetBefore = alt == null ? new BsonDocument() : alt.ToBson();
            SetAfter = neu == null ? new BsonDocument() : neu.ToBson();
            CompoundBefore = alt == null ? new BsonDocument() : KeyCompound.ToBson(alt);
            CompoundAfter = neu == null ? new BsonDocument() : KeyCompound.ToBson(neu);
            Before = new BsonDocument();
            After = new BsonDocument();
            ComputerData = GetHostAndIp();
            foreach (KeyHistorieData element in historie)
            {
                Before.Add(element.FieldName, element.OldValue);
                After.Add(element.FieldName, element.NewValue);
            }
        }

        /// <summary>
        /// Mirrors the KeyUser overload and tags the record as KeyZylinder.
        /// </summary>
        public KeyHistorieReadable(KeyHistorieDataCollection historie, KeyZylinder alt, KeyZylinder neu, KeyEintragstyp typ, string user)
        {
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            Username = user;
            SetEntity = alt?.Id ?? neu.Id;
            Entity = KeyEntityTyp.KeyZylinder;
            if (historie == null) return;
            Typ = typ;
            SetBefore = alt == null ? new BsonDocument() : alt.ToBson();
            SetAfter = neu == null ? new BsonDocument() : neu.ToBson();
            CompoundBefore = alt == null ? new BsonDocument() : KeyCompound.ToBson(alt);
            CompoundAfter = neu == null ? new BsonDocument() : KeyCompound.ToBson(neu);
            Before = new BsonDocument();
            After = new BsonDocument();
            ComputerData = GetHostAndIp();
            foreach (KeyHistorieData element in historie)
            {
                Before.Add(element.FieldName, element.OldValue);
                After.Add(element.FieldName, element.NewValue);
            }
        }
        /// <summary>
        /// Mirrors the KeyUser overload and tags the record as KeySchluessel.
        /// </summary>
        public KeyHistorieReadable(KeyHistorieDataCollection historie, KeySchluessel alt, KeySchluessel neu, KeyEintragstyp typ, string user)
        {
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            Username = user;
            SetEntity = alt?.Id ?? neu.Id;
            Entity = KeyEntityTyp.KeySchluessel;
            if (historie == null) return;

            Typ = typ;
            SetBefore = alt == null ? new BsonDocument() : alt.ToBson();
            SetAfter = neu == null ? new BsonDocument() : neu.ToBson();
            CompoundBefore = alt == null ? new BsonDocument() : KeyCompound.ToBson(alt);
            CompoundAfter = neu == null ? new BsonDocument() : KeyCompound.ToBson(neu);
            Before = new BsonDocument();
            After = new BsonDocument();
            ComputerData = GetHostAndIp();
            foreach (KeyHistorieData element in historie)
            {
                Before.Add(element.FieldName, element.OldValue);
                After.Add(element.FieldName, element.NewValue);
            }
        }

        /// <summary>
        /// Mirrors the KeyUser overload and tags the record as KeyPerson.
        /// </summary>
        public KeyHistorieReadable(KeyHistorieDataCollection historie, KeyPerson alt, KeyPerson neu, KeyEintragstyp typ, string user)
        {
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            Username = user;
            SetEntity = alt?.Id ?? neu.Id;
            Entity = KeyEntityTyp.KeyPerson;
            if (historie == null) return;

            Typ = typ;
            SetBefore = alt == null ? new BsonDocument() : alt.ToBson();
            SetAfter = neu == null ? new BsonDocument() : neu.ToBson();
            CompoundBefore = alt == null ? new BsonDocument() : KeyCompound.ToBson(alt);
            CompoundAfter = neu == null ? new BsonDocument() : KeyCompound.ToBson(neu);
            Before = new BsonDocument();
            After = new BsonDocument();
            ComputerData = GetHostAndIp();
            foreach (KeyHistorieData element in historie)
            {
                Before.Add(element.FieldName, element.OldValue);
                After.Add(element.FieldName, element.NewValue);
            }
        }
        /// <summary>
        /// Mirrors the KeyUser overload and tags the record as KeySchliessanlage.
        /// </summary>
        public KeyHistorieReadable(KeyHistorieDataCollection historie, KeySchliessanlage alt, KeySchliessanlage neu, KeyEintragstyp typ, string user)
        {
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            Username = user;
            SetEntity = alt?.Id ?? neu.Id;
            Entity = KeyEntityTyp.KeySchliessanlage;
            if (historie == null) return;

            Typ = typ;
            SetBefore = alt == null ? new BsonDocument() : alt.ToBson();
            SetAfter = neu == null ? new BsonDocument() : neu.ToBson();
            CompoundBefore = alt == null ? new BsonDocument() : KeyCompound.ToBson(alt);
            CompoundAfter = neu == null ? new BsonDocument() : KeyCompound.ToBson(neu);
            Before = new BsonDocument();
            After = new BsonDocument();
            ComputerData = GetHostAndIp();
            foreach (KeyHistorieData element in historie)
            {
                Before.Add(element.FieldName, element.OldValue);
                After.Add(element.FieldName, element.NewValue);
            }
        }
        /// <summary>
        /// Mirrors the KeyUser overload and tags the record as KeySchluesselkasten.
        /// </summary>
        public KeyHistorieReadable(KeyHistorieDataCollection historie, KeySchluesselkasten alt, KeySchluesselkasten neu, KeyEintragstyp typ, string user)
        {
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            Username = user;
            SetEntity = alt?.Id ?? neu.Id;
            Entity = KeyEntityTyp.KeySchluesselkasten;
            if (historie == null) return;

            Typ = typ;
            SetBefore = alt == null ? new BsonDocument() : alt.ToBson();
            SetAfter = neu == null ? new BsonDocument() : neu.ToBson();
            CompoundBefore = alt == null ? new BsonDocument() : KeyCompound.ToBson(alt);
            CompoundAfter = neu == null ? new BsonDocument() : KeyCompound.ToBson(neu);
            Before = new BsonDocument();
            After = new BsonDocument();
            ComputerData = GetHostAndIp();
            foreach (KeyHistorieData element in historie)
            {
                Before.Add(element.FieldName, element.OldValue);
                After.Add(element.FieldName, element.NewValue);
            }
        }

        /// <summary>
        /// Mirrors the KeyUser overload and tags the record as KeyLageplan.
        /// </summary>
        public KeyHistorieReadable(KeyHistorieDataCollection historie, KeyLageplan alt, KeyLageplan neu, KeyEintragstyp typ, string user)
        {
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            Username = user;
            SetEntity = alt?.Id ?? neu.Id;
            Entity = KeyEntityTyp.KeyLageplan;
            if (historie == null) return;

            Typ = typ;
            SetBefore = alt == null ? new BsonDocument() : alt.ToBson();
            SetAfter = neu == null ? new BsonDocument() : neu.ToBson();
            CompoundBefore = alt == null ? new BsonDocument() : KeyCompound.ToBson(alt);
            CompoundAfter = neu == null ? new BsonDocument() : KeyCompound.ToBson(neu);
            Before = new BsonDocument();
            After = new BsonDocument();
            ComputerData = GetHostAndIp();
            foreach (KeyHistorieData element in historie)
            {
                Before.Add(element.FieldName, element.OldValue);
                After.Add(element.FieldName, element.NewValue);
            }
        }
        /// <summary>
        /// Mirrors the KeyUser overload and tags the record as KeySchluesselgruppe.
        /// </summary>
        public KeyHistorieReadable(KeyHistorieDataCollection historie, KeySchluesselgruppe alt, KeySchluesselgruppe neu, KeyEintragstyp typ, string user)
        {
            MandantId = "9EE1914A-62AF-4B9F-90BD-133178E3A09E";
            Version = 1;
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            Username = user;
            SetEntity = alt?.Id ?? neu.Id;
            Entity = KeyEntityTyp.KeySchluesselgruppe;
            if (historie == null) return;

            Typ = typ;
            SetBefore = alt == null ? new BsonDocument() : alt.ToBson();
            SetAfter = neu == null ? new BsonDocument() : neu.ToBson();
            CompoundBefore = alt == null ? new BsonDocument() : KeyCompound.ToBson(alt);
            CompoundAfter = neu == null ? new BsonDocument() : KeyCompound.ToBson(neu);
            Before = new BsonDocument();
            After = new BsonDocument();
            ComputerData = GetHostAndIp();
            foreach (KeyHistorieData element in historie)
            {
                Before.Add(element.FieldName, element.OldValue);
                After.Add(element.FieldName, element.NewValue);
            }
        }

        /// <summary>
        /// Collects the local machine's name and addresses into one document, listing IPv4
        /// addresses first and IPv6 after them. With two IPv4 addresses and one IPv6 address the
        /// keys are Hostname, IP4_1, IP4_2 and IP6_3.
        /// </summary>
        private BsonDocument GetHostAndIp()
        {
            BsonDocument result = new BsonDocument();
            string hn = Dns.GetHostName();
            result.Add(new BsonElement("Hostname", hn));
            // Resolves the name just read, so the addresses belong to this machine as DNS reports
            // it. Their order within each family follows the order the lookup returns.
            IPAddress[] adrs = Dns.GetHostAddresses(hn);
            // Shared by both loops, so IPv6 numbering continues after the last IPv4 number instead
            // of restarting at 1.
            int i = 1;
            // Both filters skip addresses of any other family, so those never appear in the
            // result.
            foreach (var ip in from ip in adrs
                               where ip.AddressFamily == AddressFamily.InterNetwork
                               select ip)
            {
                result.Add(new BsonElement("IP4_" + i.ToString(), ip.ToString()));
                i++;
            }
            foreach (var ip in from ip in adrs
                               where ip.AddressFamily == AddressFamily.InterNetworkV6
                               select ip)
            {
                result.Add(new BsonElement("IP6_" + i.ToString(), ip.ToString()));
                i++;
            }
            return result;
        }
    }
}
