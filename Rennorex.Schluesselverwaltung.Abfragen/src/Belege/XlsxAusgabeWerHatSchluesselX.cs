using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über wer einen bestimmten Schlüssel entliehen hat erzeugt und zur Verfügung stellt (XLSX)
    /// </summary>
    public class XlsxAusgabeWerHatSchluesselX : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {

            // Only a KeySchluessel criterion is accepted. With null or any other type, SetData is
            // not called and no loans are listed.
            var suchbare = this.SuchKriterium as KeySchluessel;

            if (suchbare != null)
            {
                var daten = DatenbankKeyEntleiheInformationen.AlleEntleihenVonSchluesselX(suchbare);
                SetData(KeyEntleiheInformationenHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));
            }
        }
    }
}
