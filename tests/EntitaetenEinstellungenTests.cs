/*
 * Checks the four YAML-backed settings classes against their files on disk: built-in defaults when
 * a file is missing, writing those defaults out, a round trip of changed user values, a file that
 * lacks keys, and a file that cannot be parsed. xUnit creates a new instance of this class for
 * every test, so the sicherungen array is built before each test body and disposed after it, which
 * gives every test the starting state described in the class summary. Each settings class is read
 * through a new instance's ConfigFromFile, and AssertSameProperties compares whole configuration
 * objects property by property.
 */
using System;
using System.IO;
using System.Linq;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// The YAML settings files. Each test starts with all four files absent; the files (and any
    /// folder the test had to create) are put back as they were afterwards.
    /// </summary>
    public class EntitaetenEinstellungenTests : IDisposable
    {
        /// <summary>
        /// Shared parent folder of the two PDF signing files, XlsxFile and DocxFile.
        /// </summary>
        private static readonly string AppDataFolder =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "schluesselverwaltung5");

        /// <summary>
        /// The program options sit in a config subfolder of the test's base directory, not in the
        /// user profile like the other three files.
        /// </summary>
        private static readonly string ProgrammOptionenFile =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "progopt.yml");

        /// <summary>
        /// The user data file lives directly in the Personal folder, not in AppDataFolder.
        /// </summary>
        private static readonly string UserDataFile =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "schluesselverwaltung_configuser.yml");

        private static readonly string XlsxFile = Path.Combine(AppDataFolder, "pdfxlsxsign.yml");

        private static readonly string DocxFile = Path.Combine(AppDataFolder, "pdfdocxsign.yml");

        /// <summary>
        /// Built anew for each test, because xUnit constructs the class once per test.
        /// </summary>
        private readonly DateiSicherung[] sicherungen =
        {
            new DateiSicherung(ProgrammOptionenFile),
            new DateiSicherung(UserDataFile),
            new DateiSicherung(XlsxFile),
            new DateiSicherung(DocxFile),
        };

        /// <summary>
        /// Disposing every backup is what puts the four files back after a test.
        /// </summary>
        public void Dispose()
        {
            foreach (var sicherung in sicherungen)
            {
                sicherung.Dispose();
            }
        }

        [Fact]
        public void Constructors_UseTheDefaultsAndWriteThemOutWhenTheFileIsMissing()
        {
            // No file exists yet, so each value read here must be the built-in default.
            Assert.True(new YamlProgrammOptionen().ConfigFromFile.OneHookForKey);
            var user = new YamlConfigUserData().ConfigFromFile;
            Assert.True(user.StartExcel && user.StartWord && user.ConvertXlsToPdf && user.ConvertDocToPdf);
            Assert.False(user.UseInternalViewer);
            // The PDF converters sign without a time stamp when the server text is empty.
            Assert.Equal(string.Empty, new YamlConfigXlsxPdfSign().ConfigFromFile.TimeStampServer);
            Assert.Equal(string.Empty, new YamlConfigDocxPdfSign().ConfigFromFile.TimeStampServer);

            // Each CheckForConfig returns true right after construction, so the constructors above
            // wrote their defaults to disk.
            Assert.True(YamlProgrammOptionen.CheckForConfig());
            Assert.True(YamlConfigUserData.CheckForConfig());
            Assert.True(YamlConfigXlsxPdfSign.CheckForConfig());
            Assert.True(YamlConfigDocxPdfSign.CheckForConfig());
        }

        [Fact]
        public void ConfigUserData_WrittenValuesAreReadByANewInstance()
        {
            var config = new YamlConfigUserData();
            var user = config.ConfigFromFile;
            // Every user flag is moved away from its default, so the round trip cannot pass just
            // by reading defaults back.
            user.StartExcel = false;
            user.StartWord = false;
            user.UseInternalViewer = true;
            user.ConvertXlsToPdf = false;
            user.ConvertDocToPdf = false;
            // The values reach the file through this call; the new instance below reads them only
            // from disk.
            config.WriteUserFile();

            // A separate instance reads the file afresh, so equal properties show that writing and
            // reading agree.
            AssertSameProperties(user, new YamlConfigUserData().ConfigFromFile);
        }

        [Fact]
        public void ConfigUserData_KeepsTheDefaultForEveryKeyTheFileLacks()
        {
            // Only StartWord is present; every other key must keep its default of true and not
            // drop to false.
            File.WriteAllText(UserDataFile, "StartWord: false\n");

            var user = new YamlConfigUserData().ConfigFromFile;

            Assert.False(user.StartWord);
            Assert.True(user.StartExcel);
            Assert.True(user.ConvertDocToPdf);
        }

        [Fact]
        public void Constructors_FallBackToTheDefaultsForACorruptFileAndLeaveItUnchanged()
        {
            // An unclosed flow sequence, which the YAML reader cannot parse.
            const string kaputt = "StartExcel: [false\n";
            foreach (var file in new[] { ProgrammOptionenFile, UserDataFile, XlsxFile, DocxFile })
            {
                File.WriteAllText(file, kaputt);
            }

            Assert.True(new YamlProgrammOptionen().ConfigFromFile.OneHookForKey);
            Assert.True(new YamlConfigUserData().ConfigFromFile.StartExcel);
            // The signing configurations are compared with new default objects, so every property
            // is checked, not just one.
            AssertSameProperties(new ConfigPdfXlsxCreate(), new YamlConfigXlsxPdfSign().ConfigFromFile);
            AssertSameProperties(new ConfigPdfDocxCreate(), new YamlConfigDocxPdfSign().ConfigFromFile);
            foreach (var file in new[] { ProgrammOptionenFile, UserDataFile, XlsxFile, DocxFile })
            {
                // The unreadable text must still be there: a constructor that falls back to
                // defaults must not overwrite the file it could not read.
                Assert.Equal(kaputt, File.ReadAllText(file));
            }
        }

        /// <summary>
        /// Reads every public property of the static type T by reflection and compares each pair
        /// with Assert.Equal; properties that only a derived type declares are not compared.
        /// </summary>
        private static void AssertSameProperties<T>(T expected, T actual)
        {
            Assert.NotNull(actual);
            foreach (var property in typeof(T).GetProperties())
            {
                Assert.Equal(property.GetValue(expected), property.GetValue(actual));
            }
        }
    }
}
