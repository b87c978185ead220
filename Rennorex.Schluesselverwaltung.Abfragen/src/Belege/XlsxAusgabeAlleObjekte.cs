using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Objekte erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleObjekte : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {

            // All objects are listed without a criterion. The rows are converted along with the
            // header and title.
            var daten = DatenbankKeyObjekt.ListeAllerObjekte();

            SetData(KeyObjektHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }




    }
}
