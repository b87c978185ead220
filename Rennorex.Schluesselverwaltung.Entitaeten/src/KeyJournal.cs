/*
 * Defines a general-purpose journal entry stored as BSON. It has five numbered slots each for
 * text, int, bool, long and date values, plus a Metadata document and five Storage documents.
 * Metaliste presents Metadata as a collection of KeyAttribute through a BsonDocumentHelper that
 * both constructors create. Entries sort by DateFeld5 through IComparable.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public class KeyJournal : KeyCompound, IComparable
    {
        /// <summary>
        /// Converts between Metadata and Metaliste. Both constructors create it, and any new
        /// constructor must too, because Metaliste uses it without a null check.
        /// </summary>
        private BsonDocumentHelper helper;

        public string TxtFeld1 { get; set; }
        public string TxtFeld2 { get; set; }
        public string TxtFeld3 { get; set; }
        public string TxtFeld4 { get; set; }
        public string TxtFeld5 { get; set; }
        public int IntFeld1 { get; set; }
        public int IntFeld2 { get; set; }
        public int IntFeld3 { get; set; }
        public int IntFeld4 { get; set; }
        public int IntFeld5 { get; set; }
        public bool BoolFeld1 { get; set; }
        public bool BoolFeld2 { get; set; }
        public bool BoolFeld3 { get; set; }
        public bool BoolFeld4 { get; set; }
        public bool BoolFeld5 { get; set; }
        public long LongFeld1 { get; set; }
        public long LongFeld2 { get; set; }
        public long LongFeld3 { get; set; }
        public long LongFeld4 { get; set; }
        public long LongFeld5 { get; set; }
        /// <summary>
        /// The driver stores dates in UTC; this option turns them back into local time when they
        /// are read.
        /// </summary>
        [BsonDateTimeOptions(Kind = DateTimeKind.Local)]
        public DateTime DateFeld1 { get; set; }
        [BsonDateTimeOptions(Kind = DateTimeKind.Local)]
        public DateTime DateFeld2 { get; set; }
        [BsonDateTimeOptions(Kind = DateTimeKind.Local)]
        public DateTime DateFeld3 { get; set; }
        [BsonDateTimeOptions(Kind = DateTimeKind.Local)]
        public DateTime DateFeld4 { get; set; }
        [BsonDateTimeOptions(Kind = DateTimeKind.Local)]
        public DateTime DateFeld5 { get; set; }
        public BsonDocument Metadata { get; set; }
        public BsonDocument Storage1 { get; set; }
        public BsonDocument Storage2 { get; set; }
        public BsonDocument Storage3 { get; set; }
        public BsonDocument Storage4 { get; set; }
        public BsonDocument Storage5 { get; set; }
        /// <summary>
        /// Not stored itself; Metadata holds the data, and only the setter rewrites it through
        /// helper.ToBson. To persist changed attributes, assign a collection back.
        /// </summary>
        [BsonIgnore]
        public ObservableCollection<KeyAttribute> Metaliste
        {
            get
            {
                return helper.ToList(Metadata);
            }
            set
            {
                Metadata = helper.ToBson(value);
            }
        }

        /// <summary>
        /// MemberwiseClone copies references, so the copy shares Metadata, the Storage documents
        /// and helper with the original. Changing one of those documents shows in both.
        /// </summary>
        public KeyJournal ShallowCopy()
        {
            return (KeyJournal)this.MemberwiseClone();
        }
        /// <summary>
        /// Orders entries by DateFeld5 alone. An entry dated earlier returns a negative value and
        /// sorts first, and equal dates return 0. A null argument throws on the dereference, and
        /// any other type throws on the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            KeyJournal self = this;
            KeyJournal other = (KeyJournal)obj;
            return DateTime.Compare(self.DateFeld5, other.DateFeld5);
        }
        /// <summary>
        /// Storage1 to Storage5 stay null here; only the KeyEntleihe overload creates them.
        /// </summary>
        public KeyJournal()
        {
            helper = new BsonDocumentHelper();
            Version = 1;
            Metadata = new MongoDB.Bson.BsonDocument();
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
        }
        /// <summary>
        /// Does the same base setup as the parameterless constructor and also creates the five
        /// Storage documents empty.
        /// </summary>
        public KeyJournal(KeyEntleihe entleihe)
        {
            helper = new BsonDocumentHelper();
            Version = 1;
            Metadata = new MongoDB.Bson.BsonDocument();
            GroupId = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            Storage1 = new MongoDB.Bson.BsonDocument();
            Storage2 = new MongoDB.Bson.BsonDocument();
            Storage3 = new MongoDB.Bson.BsonDocument();
            Storage4 = new MongoDB.Bson.BsonDocument();
            Storage5 = new MongoDB.Bson.BsonDocument();
        }
    }
}
