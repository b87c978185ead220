/*
 * Loads a ConfigUserData from schluesselverwaltung_configuser.yml, which sits directly in the
 * user's Personal folder with no subfolder. A new instance starts from the type's defaults and
 * overlays them with the file's contents, or saves the defaults as the file when it does not exist
 * yet. WriteUserFile can be called later to store whatever ConfigFromFile then holds.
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
    public class YamlConfigUserData
    {
        private ConfigUserData configFromFile;
        public ConfigUserData ConfigFromFile => configFromFile;

        public YamlConfigUserData()
        {
            // Set before GetPresets so that a missing or unreadable file still leaves a usable
            // object.
            configFromFile = new ConfigUserData();
            GetPresets();
        }

        /// <summary>
        /// Constructing an instance creates the file when it is absent, so this static check is the
        /// way to ask without that side effect.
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
            var ConfigUserFile = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return Path.Combine(ConfigUserFile, "schluesselverwaltung_configuser.yml");
        }
        private void GetPresets()
        {
            FileInfo FiPresets = new FileInfo(FilePathAndName());
            if (FiPresets.Exists)
            {
                // Any exception while reading is swallowed, so a malformed file silently yields
                // the defaults.
                try
                {
                    using (TextReader reader = File.OpenText(FilePathAndName()))
                    {
                        var deserializer = new Deserializer();
                        configFromFile = deserializer.Deserialize<ConfigUserData>(reader);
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
        /// File.CreateText replaces an existing file completely; the YAML is built in memory
        /// beforehand, so a serialization error leaves the old file untouched.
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
