/*
 * Stores a profile as a generic record for MongoDB: a kind, a name, five slots each of text, int,
 * bool, long and date, plus free BSON documents. Metadata holds key/value attributes, which
 * Metaliste converts to and from a collection through a helper. The second constructor builds a
 * barcode-credentials profile with the two barcode strings in the first text slots. It also gives
 * the profile a fixed group id and empty storage documents.
 */
using System;
using System.Collections.ObjectModel;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public class KeyProfileData : KeyCompound
    {
        /// <summary>
        /// Converter between Metadata and the attribute collection; each constructor creates one.
        /// </summary>
        private BsonDocumentHelper helper;
        /// <summary>
        /// Leaves Storage1 to Storage5 null, unlike the credentials constructor, so readers of
        /// those documents must allow for null.
        /// </summary>
        public KeyProfileData() : base()
        {
            this.helper = new BsonDocumentHelper();
            this.Version       = 1;
            this.Metadata      = new BsonDocument();
        }

        /// <summary>
        /// TxtFeld1 receives the IV string and TxtFeld2 the key string; the other slots keep their
        /// defaults.
        /// </summary>
        public KeyProfileData( string barcodeIV, string barcodeKey ) : base()
        {
            this.helper = new BsonDocumentHelper();
            this.Version       = 1;
            this.Metadata      = new BsonDocument();
            this.GroupId       = "4711d46e-524d-49d8-84dc-7a8fec182d9b";
            this.Typ           = KeyEnum.KeyProfileKind.BarcodeCredentials;
            this.TxtFeld1      = barcodeIV;
            this.TxtFeld2      = barcodeKey;
            this.Storage1      = new BsonDocument();
            this.Storage2      = new BsonDocument();
            this.Storage3      = new BsonDocument();
            this.Storage4      = new BsonDocument();
            this.Storage5      = new BsonDocument();
        }

        /// <summary>
        /// Not persisted itself, since only Metadata is stored. The getter converts on every read,
        /// so an edited collection must be assigned back through the setter to reach Metadata.
        /// </summary>
        [BsonIgnore]
        public ObservableCollection<KeyAttribute> Metaliste
        {
            get { return this.helper.ToList(this.Metadata); }
            set { this.Metadata = this.helper.ToBson(value); }
        }
        /// <summary>
        /// Tells how the generic slots are to be read, for example BarcodeCredentials for the
        /// barcode constructor.
        /// </summary>
        public KeyEnum.KeyProfileKind Typ { get; set; }
        public string                 Bezeichnung { get; set; }
        public string                 TxtFeld1 { get; set; }
        public string                 TxtFeld2 { get; set; }
        public string                 TxtFeld3 { get; set; }
        public string                 TxtFeld4 { get; set; }
        public string                 TxtFeld5 { get; set; }
        public int                    IntFeld1 { get; set; }
        public int                    IntFeld2 { get; set; }
        public int                    IntFeld3 { get; set; }
        public int                    IntFeld4 { get; set; }
        public int                    IntFeld5 { get; set; }

        public bool                                         BoolFeld1 { get; set; }
        public bool                                         BoolFeld2 { get; set; }
        public bool                                         BoolFeld3 { get; set; }
        public bool                                         BoolFeld4 { get; set; }
        public bool                                         BoolFeld5 { get; set; }
        public long                                         LongFeld1 { get; set; }
        public long                                         LongFeld2 { get; set; }
        public long                                         LongFeld3 { get; set; }
        public long                                         LongFeld4 { get; set; }
        public long                                         LongFeld5 { get; set; }
        /// <summary>
        /// The driver stores dates in UTC; this option makes these five dates come back as local
        /// time when read.
        /// </summary>
        [BsonDateTimeOptions(Kind = DateTimeKind.Local)] public DateTime DateFeld1 { get; set; }
        [BsonDateTimeOptions(Kind = DateTimeKind.Local)] public DateTime DateFeld2 { get; set; }
        [BsonDateTimeOptions(Kind = DateTimeKind.Local)] public DateTime DateFeld3 { get; set; }
        [BsonDateTimeOptions(Kind = DateTimeKind.Local)] public DateTime DateFeld4 { get; set; }
        [BsonDateTimeOptions(Kind = DateTimeKind.Local)] public DateTime DateFeld5 { get; set; }

        /// <summary>
        /// Backing document for Metaliste; it starts empty in both constructors.
        /// </summary>
        public BsonDocument Metadata { get; set; }
        public BsonDocument Storage1 { get; set; }
        public BsonDocument Storage2 { get; set; }
        public BsonDocument Storage3 { get; set; }
        public BsonDocument Storage4 { get; set; }
        public BsonDocument Storage5 { get; set; }
    }
}
