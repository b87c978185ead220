using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle entliehenen Schlüssel erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleEntliehenenSchluessel : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {

            // All key loans are fetched without a filter, and the title and header are added on
            // conversion.
            var daten = DatenbankKeyEntleiheInformationen.AlleSchluesselEntleihen();

            SetData(KeyEntleiheInformationenHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }

    }
}
