/*
 * Reads and writes a ConfigPdfXlsxCreate as pdfxlsxsign.yml, kept next to pdfdocxsign.yml in
 * schluesselverwaltung5 under the roaming application data folder. On construction the defaults of
 * ConfigPdfXlsxCreate are loaded first; an existing file then replaces them, while a missing one
 * is created from them.
 */
using System;
using System.Globalization;
using System.IO;
using YamlDotNet.Core;
using YamlDotNet.RepresentationModel;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Rennorex.Schluesselverwaltung.Entitaeten

{
    public class YamlConfigXlsxPdfSign
    {
        private ConfigPdfXlsxCreate configFromFile;

        public ConfigPdfXlsxCreate ConfigFromFile => configFromFile;

        public YamlConfigXlsxPdfSign()
        {
            // GetPresets relies on this: both its error path and its write path use whatever
            // configFromFile holds at that point.
            configFromFile = new ConfigPdfXlsxCreate();
            GetPresets();
        }

        /// <summary>
        /// Static, so callers can learn whether the file exists before constructing an instance,
        /// which would write it.
        /// </summary>
        public static bool CheckForConfig()
        {
            FileInfo FiPresets = new FileInfo(FilePathAndName());
            if (FiPresets.Exists)
            {
                return true;
            }
            else
            {
                return false;
            }
            
        }
        private static string FilePathAndName()
        {
            var PresetsFilepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "schluesselverwaltung5");
            return Path.Combine(PresetsFilepath, "pdfxlsxsign.yml");
        }
        private void GetPresets()
        {
            FileInfo FiPresets = new FileInfo(FilePathAndName());
            if (FiPresets.Exists)
            {
                // Reading or parsing errors are caught and dropped, leaving the defaults from the
                // constructor in place.
                try
                {
                    using (TextReader reader = File.OpenText(FilePathAndName()))
                    {
                        var deserializer = new Deserializer();
                        configFromFile = deserializer.Deserialize<ConfigPdfXlsxCreate>(reader);
                    }
                }
                catch (Exception)
                {

                }
            }
            else
            {
                //wenn die Config-Datei noch nicht existiert, dann soll sie erzeugt werden.
                WriteUserFile();
            }
        }
        /// <summary>
        /// Serializes the current configFromFile into a string and then creates or overwrites the
        /// file with it, so a failed serialization never truncates the file.
        /// </summary>
        public void WriteUserFile()
        {
            Serializer serializer = new Serializer();
            StringWriter writer = new StringWriter(CultureInfo.CurrentCulture);
            serializer.Serialize(writer, configFromFile);
            using (TextWriter twriter = File.CreateText(FilePathAndName()))
            {
                twriter.Write(writer.ToString());
            }

        }
    }
}
