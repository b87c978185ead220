using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Schlüssel eines Schlüsselkastens erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleSchluesselEinesSchluesselkastens : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // Only a KeySchluesselkasten criterion is accepted. With null or another type, SetData
            // is not called.
            var suchbare = this.SuchKriterium as KeySchluesselkasten;

            if (suchbare != null)
            {

                var daten = DatenbankKeySchluessel.AlleSchluesselEinesSchluesselkastens(suchbare);
                // Keys of a key box are converted with the Plus helper, unlike the other
                // per-criterion key reports.
                SetData(KeySchluesselPlusHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));
            }
        }

    }
}
