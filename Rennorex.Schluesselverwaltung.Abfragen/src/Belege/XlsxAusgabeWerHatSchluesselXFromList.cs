using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über wer einen bestimmten Schlüssel entliehen hat erzeugt und zur Verfügung stellt (XLSX)
    /// </summary>
    public class XlsxAusgabeWerHatSchluesselXFromList : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // The rows come from DataList, which must be exactly ObservableCollection of
            // KeyEntleiheInformationen. Otherwise SetData is skipped.
            var liste = DataList as ObservableCollection<KeyEntleiheInformationen>;
            if (liste != null)
            {
                SetData(KeyEntleiheInformationenHelper.ConvertCollectionToArray(liste, HeaderDaten, this.Titel));
            }

        }


    }
}
