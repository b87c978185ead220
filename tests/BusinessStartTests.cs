using System.Linq;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Datenbank;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    [Collection("Business")]
    public class BusinessStartTests
    {
        private readonly BusinessStandIn standIn;

        public BusinessStartTests(BusinessStandIn standIn)
        {
            this.standIn = standIn;
        }

        /// <summary>
        /// The start as App runs it: the connection, the user and mandant in the singleton, and the
        /// demo data imported into the empty database, after which it no longer counts as empty.
        /// </summary>
        [Fact]
        public void StartFuelltLeereDatenbankMitDemodaten()
        {
            Assert.True(standIn.WarLeer);
            Assert.Empty(standIn.Fehler);
            Assert.NotNull(BusinessFunktionen.GetUserDetails().CurrentMandant);
            Assert.NotNull(BusinessFunktionen.Details);
            Assert.False(BusinessFunktionen.CheckForEmptyDatabase());
            Assert.NotEmpty(DatenbankKeySchluessel.ListeAllerSchluessel());
            Assert.NotEmpty(DatenbankKeyPerson.ListeAllerPersonen());
        }
    }
}
