using System.Collections.Generic;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    [Collection("Datenbank")]
    public class DatenbankBarcodeTests
    {
        private readonly List<KeyErrorEventArg> fehler = new List<KeyErrorEventArg>();

        public DatenbankBarcodeTests(DatenbankStandIn standIn)
        {
        }

        [Fact]
        public void Barcode_AnEncryptedBarcodeIsDecryptedBack()
        {
            var barcode = new DatenbankKeyBarcode();
            barcode.ErrorFired += (sender, e) => fehler.Add(e);

            string verschluesselt = barcode.EncryptBarcode("KY12345");

            Assert.NotEqual("KY12345", verschluesselt);
            Assert.Equal("KY12345", barcode.DecryptBarcode(verschluesselt));
            Assert.Empty(fehler);
        }
    }
}
