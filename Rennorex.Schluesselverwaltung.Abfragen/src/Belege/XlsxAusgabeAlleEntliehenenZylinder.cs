using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{

    /// <summary>
    /// Klasse, die die Daten für einen Report über alle entliehenen Zylinder erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleEntliehenenZylinder : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {

            // All cylinder loans are fetched without a filter. They share the loan converter used
            // for keys.
            var daten = DatenbankKeyEntleiheInformationen.AlleZylinderEntleihen();

            SetData(KeyEntleiheInformationenHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }
    }

}
