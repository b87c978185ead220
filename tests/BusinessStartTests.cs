using System.Linq;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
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
        /// demo data imported into the empty database with their history, after which it no longer
        /// counts as empty. The free edition stores all 20 demo persons but lists only 15 (keys and
        /// cylinders: DatenbankSchliessanlageTests).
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
            Assert.Equal(15, DatenbankKeyPerson.ListeAllerPersonen().Count);
            Assert.True(DatenbankKeyPerson.CountAllPerson() >= 20);
            Assert.Contains(DatenbankKeyHistorie.AlleHistorienMit("{a44ba073-da75-4126-a9d8-7bdea0ae86c1}"), h => h.Typ == KeyEintragstyp.EintragstypNeuAnlage);
        }
    }
}
