/*
 * Keeps a ConfigPdfDocxCreate in step with pdfdocxsign.yml in the schluesselverwaltung5 folder
 * under the roaming application data folder. Construction fills in the type's defaults, then reads
 * the file over them, or writes those defaults out as a new file when none exists.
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
    public class YamlConfigDocxPdfSign
    {
        private ConfigPdfDocxCreate configFromFile;

        public ConfigPdfDocxCreate ConfigFromFile => configFromFile;

        public YamlConfigDocxPdfSign()
        {
            // The defaults must be in place before GetPresets, which keeps them when reading fails
            // and writes them when the file is missing.
            configFromFile = new ConfigPdfDocxCreate();
            GetPresets();
        }

        /// <summary>
        /// Static, so the file can be tested for without constructing an instance, which would
        /// create it when missing.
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
            return Path.Combine(PresetsFilepath, "pdfdocxsign.yml");
        }
        private void GetPresets()
        {
            FileInfo FiPresets = new FileInfo(FilePathAndName());
            if (FiPresets.Exists)
            {
                // If opening or parsing throws, the assignment never happens and configFromFile
                // keeps its defaults, since the exception is swallowed.
                try
                {
                    using (TextReader reader = File.OpenText(FilePathAndName()))
                    {
                        var deserializer = new Deserializer();
                        configFromFile = deserializer.Deserialize<ConfigPdfDocxCreate>(reader);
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
        public void WriteUserFile()
        {
            Serializer serializer = new Serializer();
            // Serializing to a string first means the file is only created or overwritten once the
            // YAML text is complete.
            StringWriter writer = new StringWriter(CultureInfo.CurrentCulture);
            serializer.Serialize(writer, configFromFile);
            using (TextWriter twriter = File.CreateText(FilePathAndName()))
            {
                twriter.Write(writer.ToString());
            }

        }
    }
}
