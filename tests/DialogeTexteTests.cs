using System.Globalization;
using System.Linq;
using System.Reflection;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// The dialogs' texts (part 002, DialogResource.resx), read as the dialogs and the main window
    /// read them. Only the resource classes are loaded: WPF does not run under Mono.
    /// </summary>
    public class DialogeTexteTests
    {
        /// <summary>
        /// A key that a list shows (the return date of a permanent loan) and a key that a caller
        /// formats (the title of the list of cylinders that a key locks) give their texts; an
        /// unknown or empty key gives "Fehler".
        /// </summary>
        [Fact]
        public void LokalisierterText_GivesTheDialogTextOfAKeyThatACallerUses()
        {
            var texte = new OwnTextResource();

            Assert.Equal("Dauerleihe", texte.LokalisierterText("DateConverterContinousLoan"));
            Assert.Contains("Haupttor", string.Format(CultureInfo.CurrentCulture, texte.LokalisierterText("FRMTITLESCHLIESSTZYLINDER"), "Haupttor"));
            Assert.Equal("Fehler", texte.LokalisierterText("GIBTESNICHT"));
            Assert.Equal("Fehler", new LanguageSupport().LokalisierterText(""));
        }

        /// <summary>
        /// Every text that the DialogResource class reads is in the resource, so no dialog shows an
        /// empty label.
        /// </summary>
        [Fact]
        public void DialogResource_HoldsEveryTextThatItsPropertiesRead()
        {
            var resource = typeof(OwnTextResource).Assembly.GetType("Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Properties.DialogResource");
            var properties = resource.GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(property => property.PropertyType == typeof(string)).ToList();

            Assert.True(properties.Count > 1500);
            Assert.Empty(properties.Where(property => string.IsNullOrEmpty((string)property.GetValue(null))).Select(property => property.Name));
        }
    }
}
