/*
 * Backs ProgrammOptionen with progopt.yml in a config folder below the application's base
 * directory, not below a user profile. Construction starts from the ProgrammOptionen defaults,
 * replaces them with the file's contents when the file exists, and otherwise writes those defaults
 * as a new file.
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
    public class YamlProgrammOptionen
    {
        private ProgrammOptionen configFromFile;
        public ProgrammOptionen ConfigFromFile => configFromFile;

        public YamlProgrammOptionen()
        {
            // Set before GetPresets, so that a missing file is written with OneHookForKey true and
            // an empty BarcodeCertPassword, and a failed read keeps those same values.
            configFromFile = new ProgrammOptionen();
            GetPresets();
        }

        /// <summary>
        /// Static, so the file can be checked for without an instance, whose construction would
        /// create it.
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
            var ConfigFilepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");
            return Path.Combine(ConfigFilepath, "progopt.yml");
        }
        private void GetPresets()
        {
            FileInfo FiPresets = new FileInfo(FilePathAndName());
            if (FiPresets.Exists)
            {
                // An exception from opening or deserializing is ignored, leaving the defaults from
                // the constructor.
                try
                {
                    using (TextReader reader = File.OpenText(FilePathAndName()))
                    {
                        var deserializer = new Deserializer();
                        configFromFile = deserializer.Deserialize<ProgrammOptionen>(reader);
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
            // With no naming convention set, the YAML keys are the property names as they stand,
            // such as OneHookForKey, which matches what the plain Deserializer in GetPresets reads
            // back.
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
