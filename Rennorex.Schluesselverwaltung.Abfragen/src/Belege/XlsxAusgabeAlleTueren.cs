using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Tueren erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleTueren : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // All doors are listed without a criterion. The rows are converted with the header and
            // title.
            var daten = DatenbankKeyTuer.ListeAllerTueren();

            SetData(KeyTuerHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }
    }
}
