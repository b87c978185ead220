using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{

    /// <summary>
    /// Klasse, die die Daten für einen Report über die Bestandliste aller Schlüssel erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeBestandlisteSchluessel : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {

            // The key inventory list shares KeyBestandElementHelper with the cylinder inventory
            // report.
            var daten = DatenbankKeyBestandElement.BestandslisteSchluessel();

            SetData(KeyBestandElementHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }
    }
}
