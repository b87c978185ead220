using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über das gesamte Journal erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleJournal : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // The whole journal is loaded with no restriction to one subject, then converted with
            // the header and title.
            var daten = DatenbankKeyJournal.CreateJournalData();

            SetData(KeyJournalReportEntryHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }




    }


}
