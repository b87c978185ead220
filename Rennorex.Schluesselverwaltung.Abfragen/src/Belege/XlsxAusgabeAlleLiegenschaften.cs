using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Liegenschaften erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleLiegenschaften : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // All properties are listed without a criterion and converted together with
            // HeaderDaten and Titel.
            var daten = DatenbankKeyLiegenschaft.ListeAllerLiegenschaften();

            SetData(KeyLiegenschaftHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }
    }
}
