/*
 * Keeps one SnapshotCollectionInfo and moves it between YAML and a zip archive. ReadFile replaces
 * the held instance with one deserialized from an archive entry, and WriteUserFile serializes the
 * held instance into a new "version.yml" entry. Both methods report failure by returning false.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security;
using Rennorex.Schluesselverwaltung.Entitaeten;
using YamlDotNet.Serialization;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Konfigurationsklasse
    /// </summary>
    public class YamlSnapshotCollectionInfo
    {
        /// <summary>
        /// Konfigurationsinformation
        /// </summary>
        private SnapshotCollectionInfo configFromFile;
        /// <summary>
        /// Konfigurationseigenschaft
        /// </summary>
        public SnapshotCollectionInfo ConfigFromFile => configFromFile;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public YamlSnapshotCollectionInfo()
        {
            // Starts with an empty instance, so WriteUserFile has something to serialize even if
            // no file was read first.
            configFromFile = new SnapshotCollectionInfo();
        }

        /// <summary>
        /// Datei einlesen
        /// </summary>
        /// <param name="entry">Dateiname</param>
        public bool ReadFile(ZipArchiveEntry entry)
        {
            bool erg = true;
            try
            {
                using (StreamReader reader = new StreamReader(entry.Open()))
                {
                    Deserializer deserializer = new Deserializer();
                    configFromFile = deserializer.Deserialize<SnapshotCollectionInfo>(reader);
                }
            }
            catch (Exception)
            {
                // Any failure while opening or parsing the entry lands here. The field is assigned
                // only after Deserialize returns, so the previously held info stays unchanged.
                erg = false;
            }
            return erg;
        }
        /// <summary>
        /// Datei schreiben
        /// </summary>
        /// <param name="archive">Ausgabearchiv</param>
        public bool WriteUserFile(ZipArchive archive)
        {
            // Serialization runs before the try, so an exception from it reaches the caller
            // instead of becoming a false return.
            Serializer serializer = new Serializer();
            StringWriter serializedYaml = new StringWriter(CultureInfo.CurrentCulture);
            serializer.Serialize(serializedYaml, configFromFile);
            try
            {
                //Erstellen der version.yml in der Ausgabedatei
                using (StreamWriter writer = new StreamWriter(archive.CreateEntry("version.yml", CompressionLevel.Optimal).Open()))
                {
                    // The YAML is built in memory first and then written in one piece to the entry
                    // stream, which the using block closes.
                    writer.Write(serializedYaml.ToString());
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (NotSupportedException)
            {
                return false;
            }
            catch (SecurityException)
            {
                return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            catch (Exception)
            {
                // Catches any exception type not caught above, so every failure in writing the
                // entry returns false.
                return false;
            }
            return true;
        }
    }
}
