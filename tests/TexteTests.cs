using System.Globalization;
using System.Threading;
using Rennorex.Schluesselverwaltung.Texte;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    public class TexteTests
    {
        [Theory]
        [InlineData("GIBTESNICHT")]
        [InlineData("")]
        public void LokalisierterText_GivesFehlerForAnUnknownOrEmptyKey(string key)
        {
            Assert.Equal("Fehler", new Laden().LokalisierterText(key));
            // The dialogs' readers of DialogResource (Dialogs) answer the same way.
            Assert.Equal("Fehler", new OwnTextResource().LokalisierterText(key));
            Assert.Equal("Fehler", new LanguageSupport().LokalisierterText(key));
        }

        /// <summary>
        /// The language switch sets the UI culture: with "en" the texts of Texte (Laden) and of Dialogs
        /// (OwnTextResource, LanguageSupport) come from the English satellite assemblies, with "de"
        /// from the German resources.
        /// </summary>
        [Fact]
        public void LokalisierterText_FollowsTheUiCultureOfTheLanguageSwitch()
        {
            var vorher = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                Assert.Equal("Database access has been initialized.", new Laden().LokalisierterText("NLOGSTARTDATABASE"));
                Assert.Equal("Permanent loan", new OwnTextResource().LokalisierterText("DateConverterContinousLoan"));
                Assert.Equal("Permanent loan", new LanguageSupport().LokalisierterText("DateConverterContinousLoan"));

                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de");
                Assert.Equal("Datenbankzugriff wurde initialisiert.", new Laden().LokalisierterText("NLOGSTARTDATABASE"));
                Assert.Equal("Dauerleihe", new OwnTextResource().LokalisierterText("DateConverterContinousLoan"));
                Assert.Equal("Dauerleihe", new LanguageSupport().LokalisierterText("DateConverterContinousLoan"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = vorher;
            }
        }
    }
}
