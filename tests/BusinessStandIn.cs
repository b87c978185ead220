using Rennorex.Schluesselverwaltung.BusinessLayer;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// Starts the program on a fresh database stand-in as App does: BusinessFunktionen.DatenbankStarten,
    /// then the demo data when CheckForEmptyDatabase finds the database empty.
    /// </summary>
    public sealed class BusinessStandIn : DatenbankStandIn
    {
        public BusinessFunktionen Funktionen { get; private set; }

        public bool WarLeer { get; private set; }

        protected override void Starten()
        {
            Funktionen = new BusinessFunktionen();
            Funktionen.ErrorFired += (sender, e) => Fehler.Add(e);
            Assert.True(Funktionen.DatenbankStarten(true));
            WarLeer = BusinessFunktionen.CheckForEmptyDatabase();
            if (WarLeer)
            {
                BusinessFunktionen.DoImportDemoData();
            }
        }
    }

    [CollectionDefinition("Business")]
    public class BusinessCollection : ICollectionFixture<BusinessStandIn>
    {
    }
}
