using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Schliessanlagen erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleSchliessanlagen : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // All locking systems are listed without a criterion and converted with the header and
            // title.
            var daten = DatenbankKeySchliessanlage.ListeAllerSchliessanlagen();

            SetData(KeySchliessanlageHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }
    }
}
