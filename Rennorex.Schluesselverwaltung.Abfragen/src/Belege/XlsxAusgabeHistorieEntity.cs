using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über die gesamte Historie eines Sujbekts erzeugt und zur Verfügung stellt

    /// </summary>
    public class XlsxAusgabeHistorieEntity : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {

            // The criterion here is a string, not an entity. A null value or any non-string object
            // skips the query and SetData.
            var suchbare = this.SuchKriterium as string;

            if (suchbare != null)
            {
                var daten = DatenbankKeyHistorie.CreateHistorieDataEntity(suchbare);

                SetData(KeyHistorieReportEntryHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));
            }


        }




    }


}
