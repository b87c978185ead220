using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über die Bestandliste aller Zylinder erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeBestandlisteZylinder : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // The cylinder inventory list uses the same element helper as the key inventory
            // report.
            var daten = DatenbankKeyBestandElement.BestandslisteZylinder();

            SetData(KeyBestandElementHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }




    }
}
