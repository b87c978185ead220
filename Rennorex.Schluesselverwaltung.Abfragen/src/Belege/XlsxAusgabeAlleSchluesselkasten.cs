using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Schlüsselkästen erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleSchluesselkasten : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // All key boxes are listed without a criterion and converted with the header and
            // title.
            var daten = DatenbankKeySchluesselkasten.ListeAllerSchluesselkasten();

            SetData(KeySchluesselkastenHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }
    }
}
