using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über die gesamte Historie erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleHistorie : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // The whole history is loaded with no restriction to one subject, then converted with
            // the header and title.
            var daten = DatenbankKeyHistorie.CreateHistoryData();

            SetData(KeyHistorieReportEntryHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }




    }


}
