using System;
using System.Globalization;
using System.IO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using YamlDotNet.Serialization;

namespace Rennorex.Schluesselverwaltung.Mongo
{
    /// <summary>
    /// Konfigurationsklasse
    /// </summary>
    public class YamlConfigDatabase
    {
        /// <summary>
        /// Konfigurationsinformationen
        /// </summary>
        private ConfigDatabase configFromFile;

        /// <summary>
        /// Dateipfad
        /// </summary>
        private string filepath;

        /// <summary>
        /// Konfigurationseigenschaft
        /// </summary>
        public ConfigDatabase ConfigFromFile => configFromFile;

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="noLoad">Datei laden: Ja/Nein</param>
        /// <param name="presetfile">Dateiname</param>
        public YamlConfigDatabase(bool noLoad, string presetfile)
        {
            // A default object is set first, so ConfigFromFile is never null, even with noLoad or
            // a failed read.
            configFromFile = new ConfigDatabase();
            filepath = presetfile;
            if (!noLoad)
            {
                GetPresets();
            }
        }

        /// <summary>
        /// Prüft, ob eine Konfigurationsdatei vorhanden ist
        /// </summary>
        /// <returns>Vorhanden: Ja/Nein</returns>
        public bool CheckForConfig()
        {
            //Prüfen der Ausgangslage
            FileInfo temp = new FileInfo(filepath); //Dateiobjekt zur Zieldatei erzeugen
            // Only existence is checked; the file is neither opened nor parsed.
            bool tempboo = temp.Exists; //prüfen auf Existenz

            //Rückgabe
            return tempboo;
        }

        /// <summary>
        /// lesen der Presetdatei und Eintragen der Informationen in die Konfigurationsvariable
        /// </summary>
        private void GetPresets()
        {
            //Prüfung ob Config vorhanden ist
            FileInfo temp = new FileInfo(filepath); //Dateiobjekt zur Zieldatei erzeugen
            // If the file is missing, demo defaults are written to filepath and also become the
            // current configuration.
            if (temp.Exists) //Datei vorhanden?
            {
                using (TextReader reader = File.OpenText(filepath))
                {
                    Deserializer deserializer = new Deserializer();
                    // A parse or read error is passed on to the caller.
                    configFromFile = deserializer.Deserialize<ConfigDatabase>(reader);
                }
            }
            else //Datei nicht vorhanden?
            {
                //Anlegen einer Demodatei
                WriteDemoFile();
            }
        }

        /// <summary>
        /// Erstellt eine Demodatei
        /// </summary>
        public void WriteDemoFile()
        {
            //Vorbelegung der Klasse mit Demowerten
            configFromFile = new ConfigDatabase { TxtIpAdresse = "localhost", IntPort = 27017, TxtUsername = "", TxtUserPassword = "", TxtDatabaseName = "schluesselverwaltung5", TxtClientcertificate = "clientcert.pfx" };

            //Datei schreiben
            Serializer serializer = new Serializer();
            // Serialized to memory first, so the file is created only once serialization has
            // succeeded.
            StringWriter serializedYaml = new StringWriter(CultureInfo.CurrentCulture);
            serializer.Serialize(serializedYaml, configFromFile);
            // File.CreateText overwrites an existing file at filepath.
            using (TextWriter writer = File.CreateText(filepath))
            {
                writer.Write(serializedYaml.ToString());
            }
        }
    }
}
