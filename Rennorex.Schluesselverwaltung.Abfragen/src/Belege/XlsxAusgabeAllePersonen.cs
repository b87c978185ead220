using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{

    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Personen erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAllePersonen : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            var daten = DatenbankKeyPerson.ListeAllerPersonen();

            SetData(KeyPersonHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }




    }
}
