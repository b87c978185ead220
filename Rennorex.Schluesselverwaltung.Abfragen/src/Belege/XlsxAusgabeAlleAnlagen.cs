using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Anlagen erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleAnlagen : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // Every plant is listed and no search criterion is used.
            var daten = DatenbankKeyAnlage.ListeAllerAnlagen();

            // Header, title and rows are turned into the array handed to SetData.
            SetData(KeyAnlageHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }



    }


}
