using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Lageplaene erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleLageplaene : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // All site plans are listed without a criterion and converted with the header and
            // title.
            var daten = DatenbankKeyLageplan.ListeAllerLageplaene();

            SetData(KeyLageplanHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));

        }



}


}
