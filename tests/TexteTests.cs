using System.Globalization;
using Rennorex.Schluesselverwaltung.Texte;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    public class TexteTests
    {
        [Fact]
        public void LokalisierterText_GivesTheResourceTextOfAKeyThatACallerUses()
        {
            var laden = new Laden();

            Assert.Equal("Datenbankzugriff wurde initialisiert.", laden.LokalisierterText("NLOGSTARTDATABASE"));
            // The delete question is formatted with the record's name by its callers.
            Assert.Equal("Möchten Sie den Datensatz „Haupttor“ wirklich löschen?",
                string.Format(CultureInfo.CurrentCulture, laden.LokalisierterText("DatensatzLoeschenFrage"), "Haupttor"));
        }

        [Theory]
        [InlineData("GIBTESNICHT")]
        [InlineData("")]
        public void LokalisierterText_GivesFehlerForAnUnknownOrEmptyKey(string key)
        {
            Assert.Equal("Fehler", new Laden().LokalisierterText(key));
        }
    }
}
