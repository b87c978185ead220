using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Schluesselgruppen erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleSchluesselgruppen : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // All key groups are listed without a criterion and converted with the header and
            // title.
            var daten = DatenbankKeySchluesselgruppe.ListeAllerSchluesselgruppen();

            SetData(KeySchluesselgruppeHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }
    }
}
