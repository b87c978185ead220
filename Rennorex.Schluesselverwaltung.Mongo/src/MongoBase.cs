/*
 * Opens a MongoDB database from a YAML preset file and a client certificate directory, and exposes
 * the database handle and a record limit. OpenDatabase first calls GetPresets, which copies only
 * non-blank preset values into a fresh ConfigDatabase and fills defaults for mode and URL. It then
 * builds TLS client settings with read preference, write concern and optional credentials, which
 * ATLAS mode replaces with a client built from a connection string. MongoStore stays null until
 * OpenDatabase has run, and NumberOfDataSets and Saetze share one field that OpenDatabase also
 * sets.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Logging;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    public class MongoBase
    {
        private const string DatabaseName = "schluesselverwaltung";
        private Laden meineResourcen;
        private IMongoDatabase myDatabase;
        /// <summary>
        /// Backs both NumberOfDataSets and Saetze; the value long.MaxValue is read by IsConstraint
        /// as no limit.
        /// </summary>
        private long myDatensaetze;

        public ProgramDetails Details { get; set; }

        public MongoBase()
        {
            meineResourcen = new Laden();
            Details = new ProgramDetails();
        }

        /// <summary>
        /// Each access builds a new WriteConcern with every option left unset, so server defaults
        /// apply; it is separate from the majority concern set in OpenDatabase.
        /// </summary>
        public static WriteConcern GetCurrentConcern
        {
            get
            {
                return new WriteConcern(default(Optional<WriteConcern.WValue>), default(Optional<TimeSpan?>), default(Optional<bool?>), default(Optional<bool?>));
            }
        }

        public IMongoDatabase MongoStore
        {
            get
            {
                return myDatabase;
            }
        }

        public long NumberOfDataSets
        {
            get { return myDatensaetze; }
            set { myDatensaetze = value; }
        }

        public long Saetze
        {
            get
            {
                return myDatensaetze;
            }
        }
        /// <summary>
        /// Any limit other than long.MaxValue counts as a constraint, e.g. 500 gives true while
        /// long.MaxValue gives false.
        /// </summary>
        public bool IsConstraint()
        {
            return !(NumberOfDataSets == long.MaxValue);
        }

        /// <summary>
        /// Datenbank öffnen
        /// </summary>
        public void OpenDatabase(long saetze, string presetfile, string certfile)
        {
            // Presets are read before any settings are built, so a failing preset file stops the
            // method before a client exists.
            ConfigDatabase cConfigDatabase = this.GetPresets(presetfile);

            MongoClientSettings settings2 = new MongoClientSettings();
            settings2 = new MongoClientSettings
            {
                Server = new MongoServerAddress(cConfigDatabase.TxtIpAdresse, cConfigDatabase.IntPort)
            };
            
            Tag tag = new Tag("tagName", "tagValue");
            TagSet tagSet = new TagSet(new List<Tag>() { tag });
            // Reads are sent to secondary members that match this tag set.
            settings2.ReadPreference = new ReadPreference(ReadPreferenceMode.Secondary, new List<TagSet>() { tagSet });

            // Writes wait for acknowledgement from a majority for up to 60 seconds, without
            // requiring journal or fsync.
            WriteConcern writeconcern = new WriteConcern("majority", wTimeout: TimeSpan.FromSeconds(60), journal: false, fsync: false);
            settings2.WriteConcern = writeconcern;

            // Client-zertifikat der Datenbank
            X509Certificate2 clientcert2 = new X509Certificate2(Path.Combine(certfile, cConfigDatabase.TxtClientcertificate), "CERTIFICATE_PASSWORD_PLACEHOLDER");

            // The certificate is loaded from the certfile directory combined with the file name
            // taken from the presets.
            SslSettings sslSettings = new SslSettings()
            {
                ClientCertificates = new[] { clientcert2 }
            };
            settings2.UseTls = true;
            settings2.AllowInsecureTls = false;
            settings2.SslSettings = sslSettings;


            // Credentials are authenticated against the admin database only when a username is
            // configured; with no username the client connects without credentials.
            if (!string.IsNullOrEmpty(cConfigDatabase.TxtUsername))
            {
                MongoCredential credential = MongoCredential.CreateCredential("admin", cConfigDatabase.TxtUsername, cConfigDatabase.TxtUserPassword);
                settings2.Credential = credential;
            }

            MongoClient WorkMongoClient;
            WorkMongoClient = new MongoClient(settings2);
            // The mode comparison ignores case; in ATLAS mode the settings-based client is
            // discarded, so the TLS, credential, read preference and write concern settings above
            // do not apply and everything comes from TxtUrl.
            if (cConfigDatabase.TxtModus.ToUpper() == "ATLAS")
            {
                WorkMongoClient = null;
                WorkMongoClient = new MongoClient(cConfigDatabase.TxtUrl);
            }

            // The database name comes from the presets.
            myDatabase = WorkMongoClient.GetDatabase(cConfigDatabase.TxtDatabaseName, null);
            myDatensaetze = saetze;

            BsonSerializer.RegisterIdGenerator(typeof(string), MongoDB.Bson.Serialization.IdGenerators.StringObjectIdGenerator.Instance);
            LogMain.LogDebug(MethodBase.GetCurrentMethod().DeclaringType.ToString(), meineResourcen.LokalisierterText("NLOGSTARTDATABASE"));
        }

        private static void DoLogError(string classname, string error)
        {
            LogMain.LogError(classname, error);
        }

        /// <summary>
        ///  die Parameter für die Datenbank festlegen
        /// </summary>
        private ConfigDatabase GetPresets(string presetfile)
        {
            YamlConfigDatabase cConfigDatabase = new YamlConfigDatabase(false, presetfile);
            ConfigDatabase cConfigDatabaseFile = cConfigDatabase.ConfigFromFile;
            ConfigDatabase Result = new ConfigDatabase();

            string w = cConfigDatabaseFile.TxtIpAdresse;
            if (!string.IsNullOrWhiteSpace(w))
            {
                Result.TxtIpAdresse = w;
            }
            string w1 = cConfigDatabaseFile.TxtUsername;
            if (!string.IsNullOrWhiteSpace(w1))
            {
                Result.TxtUsername = w1;
            }
            string w2 = cConfigDatabaseFile.TxtUserPassword;
            if (!string.IsNullOrWhiteSpace(w2))
            {
                Result.TxtUserPassword = w2;
            }
            // A port of 0 counts as not set and leaves the default of the new ConfigDatabase in
            // place.
            int w3 = cConfigDatabaseFile.IntPort;
            if (w3 != 0)
            {
                Result.IntPort = w3;
            }
            string w4 = cConfigDatabaseFile.TxtDatabaseName;
            if (!string.IsNullOrWhiteSpace(w4))
            {
                Result.TxtDatabaseName = w4;
            }
            string w5 = cConfigDatabaseFile.TxtClientcertificate;
            if (!string.IsNullOrWhiteSpace(w5))
            {
                Result.TxtClientcertificate = w5;
            }

            // A blank mode falls back to IPSERVER, so the ToUpper call in OpenDatabase always gets
            // a non-null string.
            string w6 = cConfigDatabaseFile.TxtModus;
            if (!string.IsNullOrWhiteSpace(w6))
            {
                Result.TxtModus = w6;
            }
            else
            {
                Result.TxtModus = "IPSERVER";
            }

            // A blank URL becomes string.Empty, so TxtUrl is never null after this method.
            string w7 = cConfigDatabaseFile.TxtUrl;
            if (!string.IsNullOrWhiteSpace(w7))
            {
                Result.TxtUrl = w7;
            }
            else
            {
                Result.TxtUrl = string.Empty;
            }

            return Result;
        }
    }
}
