using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Schlüssel erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleSchluessel : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // The report list of keys uses the Plus helper, not KeySchluesselHelper.
            var daten = DatenbankKeySchluessel.ListeAllerSchluesselBericht();

            SetData(KeySchluesselPlusHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }
    }

}
