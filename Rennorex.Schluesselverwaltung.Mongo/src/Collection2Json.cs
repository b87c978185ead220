/*
 * Backs up and restores a MongoDB database as a ZIP archive. On export, CreateZipFileCompleteAsync
 * lists every collection through GetCollections and writes a version entry through
 * YamlSnapshotCollectionInfo. It then hands each collection to ExportCollectionWithName, which
 * writes one entry per collection; the entry name and each document line are UTF-8 Base64 text
 * made by Encode. On import, LoadZipFileComplete checks the version.yml entry first and then
 * passes each other entry to ImportCollection, which reverses the encoding with Decode, parses the
 * lines back into BsonDocuments and, unless only verifying, drops and refills the collection
 * through RemoveCollection. All database access goes through BaseSingle.GetDatabase().MongoStore,
 * and failures are caught and reported through the ErrorFired event instead of being rethrown.
 */
using Microsoft.Win32;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Mongo
{
	/// <summary>
	/// Holds no database connection of its own; each method fetches the store from BaseSingle when
	/// it runs, so one instance can serve several exports and imports.
	/// </summary>
	public class Collection2Json
	{

		#region Error Handling

		private int myFehlercode;

		public int Fehlercode
		{
			get { return myFehlercode; }
		}



		/// <summary>
		/// tritt auf bei einem Fehler
		/// </summary>
		public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

		public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);
		#endregion



		/// <summary>
		/// Liste aller Collections in der MongoDB ermitteln
		/// </summary>
		/// <returns></returns>
		public List<String> GetCollections()
		{
			List<String> lstCollections = new List<String>();

			// Both async driver calls are awaited synchronously through Result, so this method
			// blocks. Each returned document describes one collection and carries its name in the
			// name field. An exception from the driver arrives wrapped in an AggregateException.
			foreach ( BsonDocument collection in BaseSingle.GetDatabase().MongoStore.ListCollectionsAsync().Result.ToListAsync().Result )
			{
				string collectionName = collection["name"].AsString;
				lstCollections.Add( collectionName );
			}

			return lstCollections;
		}



		/// <summary>
		/// Daten-Archivdatei erstellen
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool CreateZipFileCompleteAsync( String fileName, String info )
		{
			// Names are listed before the try block and before the file is opened. A failure while
			// listing therefore reaches the caller instead of ErrorFired, and any existing file at
			// fileName is left untouched.
			List<String> lstCollections = GetCollections();


			YamlSnapshotCollectionInfo yamlVersionInfo = new YamlSnapshotCollectionInfo();

			//Schreibt die aktuellen UserKonfigDaten



			yamlVersionInfo.ConfigFromFile.InfoText = info;
			yamlVersionInfo.ConfigFromFile.CreationDate = DateTime.Now;
			yamlVersionInfo.ConfigFromFile.Creator = BaseSingle.GetCurrentUser.CurrentUser.UserName;
			yamlVersionInfo.ConfigFromFile.ProgVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

			try
			{
				// FileMode.Create replaces an existing file at fileName. The archive is complete
				// on disk only once both using blocks have disposed.
				using ( FileStream zipToCreate = new FileStream( fileName, FileMode.Create ) )
				{
					using ( ZipArchive archive = new ZipArchive( zipToCreate, ZipArchiveMode.Create ) )
					{
						// A false result from WriteUserFile becomes a plain Exception, which only
						// the last catch matches, so it is reported as ERR_DATEIEN_EXCEPTION and
						// no collection is written.
						if ( !yamlVersionInfo.WriteUserFile( archive ) )
						{
							throw new Exception();
						}

						foreach ( String collName in lstCollections )
						{
							// ExportCollectionWithName reports its own failures through ErrorFired
							// and returns false. That result is not checked here, so one failing
							// collection does not stop the others and this method still returns
							// true.
							ExportCollectionWithName( archive, collName );

						}
					}
				}
			}
			catch ( ArgumentException ex )
			{
				// ArgumentException also covers its subclasses, such as ArgumentNullException from
				// a null fileName, and all of them are reported as ERR_GROESSE_UEBERSCHRITTEN.
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_GROESSE_UEBERSCHRITTEN, ex.Message ) );
				return false;
			}
			catch ( NotSupportedException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_FORMAT_NICHT_ERLAUBT, ex.Message ) );
				return false;
			}
			catch ( System.Security.SecurityException ex )
			{
				//Benutzer hat nicht die Erlaubnis, die Datei zu bearbeiten
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEI_IST_GESCHUETZT, ex.Message ) );
				return false;
			}
			catch ( FileNotFoundException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEI_NICHT_GEFUNDEN, ex.Message ) );
				return false;
			}
			catch ( IOException ex )
			{
				// FileNotFoundException derives from IOException, so it must be caught first; C#
				// rejects a general catch placed before a more specific one.
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_I_O_IN_DATEI, ex.Message ) );
				return false;
			}
			catch ( Exception ex )
			{
				//sonstiger Fehler beim Zugriff
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEIEN_EXCEPTION, ex.Message ) );
				return false;
			}



			// Reached after both using blocks have disposed, which is when ZipArchive writes its
			// central directory.
			return true;
		}



		/// <summary>
		/// Daten-Archivdatei laden
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool LoadZipFileComplete( String fileName, bool VerifyOnly )
		{
			// The version info is only used to validate the archive; nothing read from it affects
			// the import below.
			YamlSnapshotCollectionInfo yamlVersionInfo = new YamlSnapshotCollectionInfo();

			try
			{
				using ( ZipArchive archive = ZipFile.OpenRead( fileName ) )
				{
					foreach ( ZipArchiveEntry entry in archive.Entries )
					{
						// Matching is exact and case-sensitive. An archive without a version.yml
						// entry raises nothing here and goes straight on to the import pass.
						if ( entry.FullName == "version.yml" )
						{
							if ( !yamlVersionInfo.ReadFile( entry ) )
							{
								// Caught by the first catch below, so a missing or unreadable
								// version file gets its own error code.
								throw new NoSnapshotVersionFileException();
							}
						}
					}


					// The version file is checked in a complete pass before any entry is imported,
					// so a bad version file stops the load before any collection is dropped or
					// rewritten.
					foreach ( ZipArchiveEntry entry in archive.Entries )
					{
						if ( entry.FullName != "version.yml" )
						{
							// VerifyOnly is passed as the verify flag and, negated, as removeOld.
							// Verifying parses every entry without dropping or inserting, while a
							// real load replaces each collection. Errors inside ImportCollection
							// are reported and swallowed there and do not make this method return
							// false. A name that is not valid Base64, however, fails in Decode
							// before that method's try block and ends the whole load through the
							// generic catch here.
							ImportCollection( entry, VerifyOnly, entry.FullName, !VerifyOnly );
						}
					}
					// Returning inside the using block still closes the archive as the method
					// leaves.
					return true;
				}
			}
			catch ( NoSnapshotVersionFileException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_NOSNAPSHOTVERSIONFILEEXCEPTION, ex.Message ) );
				return false;
			}
			catch ( ArgumentException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_GROESSE_UEBERSCHRITTEN, ex.Message ) );
				return false;
			}
			catch ( NotSupportedException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_FORMAT_NICHT_ERLAUBT, ex.Message ) );
				return false;
			}
			catch ( System.Security.SecurityException ex )
			{
				//Benutzer hat nicht die Erlaubnis, die Datei zu bearbeiten
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEI_IST_GESCHUETZT, ex.Message ) );
				return false;
			}
			catch ( FileNotFoundException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEI_NICHT_GEFUNDEN, ex.Message ) );
				return false;
			}
			catch ( IOException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_I_O_IN_DATEI, ex.Message ) );
				return false;
			}
			catch ( Exception ex )
			{
				//sonstiger Fehler beim Zugriff
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEIEN_EXCEPTION, ex.Message ) );
				return false;
			}
		}



		/// <summary>
		/// speichert die übergebene Collection in die angegebene Datei in der Backup-Datei
		/// </summary>
		/// <param name="archive">Zip-Datei, in die die json-Dateien geschrieben werden</param>
		/// <param name="collid">ID der Collection von der die Daten genommen werden sollen</param>
		private async void ExportCollection( ZipArchive archive, KeyEnum.CollectionId collid )
		{
			String fileName = null;
			IMongoCollection<BsonDocument> myCollection = GetCollectionFromId( collid );

			try
			{
				ZipArchiveEntry zipFile = archive.CreateEntry( fileName, CompressionLevel.Optimal );

				//jetzt ein Streamwrite holen
				using ( StreamWriter streamWriter = new StreamWriter( zipFile.Open() ) )
				{
					await myCollection.Find( new BsonDocument() ).ForEachAsync( async ( document ) =>
				   {
					   using ( StringWriter stringWriter = new StringWriter() )
					   {
						   using ( JsonWriter jsonWriter = new JsonWriter( stringWriter ) )
						   {
							   BsonSerializationContext context;
							   context = BsonSerializationContext.CreateRoot( jsonWriter );
							   myCollection.DocumentSerializer.Serialize( context, document );

							   String BSonString = stringWriter.ToString();
							   await streamWriter.WriteLineAsync( BSonString );
						   }
					   }
				   } );

				};

				return;
			}
			catch ( ArgumentException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_ARGUMENTEXCEPTION, ex.Message ) );
			}
			catch ( NotSupportedException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_NOTSUPPORTEDEXCEPTION, ex.Message ) );
			}
			catch ( System.Security.SecurityException ex )
			{
				//Benutzer hat nicht die Erlaubnis, die Datei zu bearbeiten
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEI_IST_GESCHUETZT, ex.Message ) );
			}
			catch ( FileNotFoundException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEI_NICHT_GEFUNDEN, ex.Message ) );
			}
			catch ( IOException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_I_O_IN_DATEI, ex.Message ) );
			}
			catch ( Exception ex )
			{
				//sonstiger Fehler beim Zugriff
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEIEN_EXCEPTION, ex.Message ) );
			}

		}



		/// <summary>
		/// speichert die übergebene Collection in die angegebene Datei in der Backup-Datei
		/// </summary>
		/// <param name="archive">Zip-Datei, in die die json-Dateien geschrieben werden</param>
		/// <param name="collName">Name der Collection von der die Daten genommen werden sollen</param>
		private bool ExportCollectionWithName( ZipArchive archive, String collName )
		{
			String fileName = collName;
			var dbstore = BaseSingle.GetDatabase().MongoStore;

			// GetCollection only creates a handle; the server is not contacted until the documents
			// are enumerated.
			IMongoCollection<BsonDocument> myCollection = dbstore.GetCollection<BsonDocument>( collName );

			try
			{
				// The entry name is the Base64 form of the collection name. For example, a
				// collection named ab becomes the entry YWI=, which ImportCollection decodes back
				// to ab.
				ZipArchiveEntry zipFile = archive.CreateEntry( Encode( fileName ), CompressionLevel.Optimal );

				//jetzt ein Streamwrite holen
				using ( StreamWriter streamWriter = new StreamWriter( zipFile.Open() ) )
				{
					//alle Dokumente durchgehen
					foreach ( BsonDocument document in myCollection.AsQueryable() )
					{
						// AsQueryable without a filter yields every document of the collection.
						// Each document gets a fresh StringWriter, so the text holds exactly one
						// serialized document.
						using ( StringWriter stringWriter = new StringWriter() )
						{
							using ( JsonWriter jsonWriter = new JsonWriter( stringWriter ) )
							{
								BsonSerializationContext context;
								context = BsonSerializationContext.CreateRoot( jsonWriter );
								// The collection's own document serializer writes the BsonDocument
								// as JSON through the JsonWriter. ImportCollection reads it back
								// through the same serializer with a JsonReader.
								myCollection.DocumentSerializer.Serialize( context, document );

								String BSonString = stringWriter.ToString();
								// Base64 output contains no line breaks, so a newline inside the
								// JSON cannot split a document. This keeps the
								// one-document-per-line format that ImportCollection reads with
								// ReadLine.
								BSonString = Encode( BSonString );
								streamWriter.WriteLine( BSonString );
							}
						}
					}

				};
			}
			catch ( ArgumentException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_ARGUMENTEXCEPTION, ex.Message ) );
				return false;
			}
			catch ( NotSupportedException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_NOTSUPPORTEDEXCEPTION, ex.Message ) );
				return false;
			}
			catch ( System.Security.SecurityException ex )
			{
				//Benutzer hat nicht die Erlaubnis, die Datei zu bearbeiten
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEI_IST_GESCHUETZT, ex.Message ) );
				return false;
			}
			catch ( FileNotFoundException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEI_NICHT_GEFUNDEN, ex.Message ) );
				return false;
			}
			catch ( IOException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_I_O_IN_DATEI, ex.Message ) );
				return false;
			}
			catch ( Exception ex )
			{
				//sonstiger Fehler beim Zugriff
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEIEN_EXCEPTION, ex.Message ) );
				return false;
			}

			// Reached only when every document was written. An empty collection also ends here,
			// with a zero-length entry that ImportCollection treats as a deliberately empty
			// collection.
			return true;
		}



		/// <summary>
		/// Converts the text to UTF-8 bytes and then to Base64. For example, ab gives the bytes
		/// 0x61 0x62 and the string YWI=.
		/// </summary>
		private String Encode( String str )
		{
			Byte[] encbuff = Encoding.UTF8.GetBytes( str );
			return Convert.ToBase64String( encbuff );
		}



		/// <summary>
		/// Reverses Encode. Input that is not valid Base64 throws FormatException, which is not an
		/// ArgumentException, so the callers' generic catch blocks report it as
		/// ERR_DATEIEN_EXCEPTION.
		/// </summary>
		private String Decode( String str )
		{
			Byte[] decbuff = Convert.FromBase64String( str );
			return Encoding.UTF8.GetString( decbuff );
		}



		/// <summary>
		/// liest Daten aus einem ZipEntry und überschreibt die aktuellen Einstellungen
		/// </summary>
		/// <param name="entry">ZipEntry in dem Daten zu finden sind</param>
		private void ImportCollection( ZipArchiveEntry entry, Boolean VerifyOnly, String fileName, Boolean removeOld )
		{
			var dbstore = BaseSingle.GetDatabase().MongoStore;

			// The entry name holds the Base64 form of the collection name that
			// ExportCollectionWithName wrote. Decoding happens outside the try block below, so a
			// bad name propagates to the caller.
			String decodedFilename = Decode( fileName );

			IMongoCollection<BsonDocument> myCollection = dbstore.GetCollection<BsonDocument>( decodedFilename );

			// Length is the uncompressed size. On a real load, a zero-length entry drops the
			// current collection, so an empty collection in the archive replaces the existing data
			// instead of keeping it.
			if ( removeOld && entry.Length == 0 )
			{
				RemoveCollection( decodedFilename );
			}

			myCollection = dbstore.GetCollection<BsonDocument>( decodedFilename );

			// An empty entry needs no parsing or inserting, both when verifying and after the drop
			// above.
			if ( entry.Length == 0 )
			{
				//Collection ist absichtlich leer, dann ist auch nix zu tun
				return;
			}

			try
			{
				// Every line is parsed into this list before the collection is touched. A line
				// that fails to decode or parse therefore jumps to the catch blocks while the
				// existing collection is still intact.
				List<BsonDocument> documents = new List<BsonDocument>();

				//jetzt einen Streamreader holen
				using ( StreamReader streamReader = new StreamReader( entry.Open() ) )
				{
					String line;
					while ( ( line = streamReader.ReadLine() ) != null )
					{
						using ( JsonReader jsonReader = new JsonReader( Decode( line ) ) )
						{
							BsonDeserializationContext context;
							context = BsonDeserializationContext.CreateRoot( jsonReader );
							// Uses the same serializer that ExportCollectionWithName used for
							// writing, so each line becomes one BsonDocument.
							BsonDocument document = myCollection.DocumentSerializer.Deserialize( context );

							documents.Add( document );
						}
					}
				}

				// The drop happens only after a successful parse. The handle is fetched again
				// afterwards so the inserts go to the fresh collection, which MongoDB creates on
				// the first insert.
				if ( removeOld )
				{
					RemoveCollection( decodedFilename );
					myCollection = dbstore.GetCollection<BsonDocument>( decodedFilename );
				}

				if ( !VerifyOnly )
				{
					// Documents are inserted one at a time. If an insert fails, for example on a
					// duplicate _id within the file, the documents inserted before it stay, and
					// the error is reported through the generic catch.
					foreach ( BsonDocument doc in documents )
					{
						myCollection.InsertOne( doc );
					}
				}
			}
			catch ( ArgumentException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_ARGUMENTEXCEPTION, ex.Message ) );
			}
			catch ( NotSupportedException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_NOTSUPPORTEDEXCEPTION, ex.Message ) );
			}
			catch ( System.Security.SecurityException ex )
			{
				//Benutzer hat nicht die Erlaubnis, die Datei zu bearbeiten
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEI_IST_GESCHUETZT, ex.Message ) );
			}
			catch ( FileNotFoundException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEI_NICHT_GEFUNDEN, ex.Message ) );
			}
			catch ( IOException ex )
			{
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_I_O_IN_DATEI, ex.Message ) );
			}
			catch ( Exception ex )
			{
				//sonstiger Fehler beim Zugriff
				ErrorFired( null,
					new KeyErrorEventArg( (Int32)KeyErrorTexte.ERR_DATEIEN_EXCEPTION, ex.Message ) );
			}
		}



		/// <summary>
		/// gibt alle Collections (von allen Collektionsgruppen) zurück --> Import/Export
		/// </summary>
		/// <param name="collid"></param>
		/// <returns></returns>
		private IMongoCollection<BsonDocument> GetCollectionFromId( KeyEnum.CollectionId collid )
		{
			// Maps a CollectionId to a handle on the collection named by the matching entity
			// class's CollectionName. Paths, Db, OtherFiles, None and any value without a case
			// give null.
			IMongoCollection<BsonDocument> myCollection = null;

			// Paths leaves before the switch but ends with the same null result as the cases that
			// set nothing.
			if ( collid == KeyEnum.CollectionId.Paths )
			{
				return null;
			}

			switch ( collid )
			{
				case KeyEnum.CollectionId.KeyRueckgaben:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyRueckgabe.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyAnlagen:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyAnlage.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyDocuments:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyDocument.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyEntleihen:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyEntleihe.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyGroup:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyGroup.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyHistorien:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyHistorieReadable.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyJournal:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyJournal.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyLiegenschaften:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyLiegenschaft.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyMandant:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyMandant.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyObjekte:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyObjekt.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyPersonen:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyPerson.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyProfile:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyProfileData.CollectionName );
					break;
				case KeyEnum.CollectionId.KeySchliessanlagen:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeySchliessanlage.CollectionName );
					break;
				case KeyEnum.CollectionId.KeySchluessel:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeySchluessel.CollectionName );
					break;
				case KeyEnum.CollectionId.KeySchluesselkasten:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeySchluesselkasten.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyTueren:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyTuer.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyUser:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyUser.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyUserGroup:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyUserGroup.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyZuordnungen:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyZuordnung.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyZylinder:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyZylinder.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyLageplaene:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyLageplan.CollectionName );
					break;
				case KeyEnum.CollectionId.KeyLageplanElemente:
					myCollection = BaseSingle.GetDatabase().MongoStore.GetCollection<BsonDocument>( MongoKeyLageplanElement.CollectionName );
					break;
				case KeyEnum.CollectionId.Db:
					break;
				case KeyEnum.CollectionId.OtherFiles:
					break;
				case KeyEnum.CollectionId.None:
					break;
			}

			return myCollection;

		}



		/// <summary>
		/// gibt alle Collections (von allen Collektionsgruppen) zurück --> Import/Export
		/// </summary>
		/// <param name="collid"></param>
		/// <returns></returns>
		private String GetDatNameFromId( KeyEnum.CollectionId collid )
		{
			String collName = null;

			if ( collid == KeyEnum.CollectionId.Paths )
			{
				return null;
			}

			return collName;

		}



		public void OnEventFired( KeyErrorEventArg error )
		{
			// Copying the event to a local makes the null check and the call use the same delegate
			// list. The sender here is this, while most catch blocks in this class raise
			// ErrorFired directly with a null sender.
			EventHandler<KeyErrorEventArg> handler = ErrorFired;

			handler?.Invoke( this, error );
		}



		/// <summary>
		/// Collection aus Datenbank löschen
		/// </summary>
		/// <param name="collName">der zu löschende Collection</param>
		public void RemoveCollection( String collName )
		{
			try
			{
				// Errors are reported through ErrorFired with ErrorCode values and not rethrown.
				// Because the method returns void, callers cannot tell whether the collection was
				// actually dropped.
				BaseSingle.GetDatabase().MongoStore.DropCollection( collName );
			}
			catch ( MongoWriteException ex )
			{
				ErrorFired( this,
					new KeyErrorEventArg( ErrorCode.E1025, ex.Message ) );
			}
			catch ( MongoWriteConcernException ex )
			{
				ErrorFired( this,
						new KeyErrorEventArg( ErrorCode.E1026, ex.Message ) );
			}
			catch ( TimeoutException ex )
			{
				// The driver throws TimeoutException when it cannot select a server in time, so an
				// unreachable database ends up here rather than in MongoConnectionException.
				ErrorFired( this,
					new KeyErrorEventArg( ErrorCode.E1027, ex.Message ) );
			}
			catch ( MongoConnectionException ex )
			{
				ErrorFired( this,
					new KeyErrorEventArg( ErrorCode.E1028, ex.Message ) );
			}
			catch ( Exception ex )
			{
				// Any exception not matched above, including other driver exceptions, is reported
				// with the generic code.
				ErrorFired( this,
					new KeyErrorEventArg( ErrorCode.E1279, ex.Message ) );
			}

		}

	}
}
