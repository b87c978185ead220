using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über eine Liste an entliehenen Schlüsseln erzeugt und zur Verfügung stellt (XLSX)
    /// </summary>
    public class XlsxAusgabeEntlieheneSchluesselFromList : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // The data come from DataList, not the database. Any collection type other than
            // ObservableCollection of KeyEntleiheInformationen skips SetData.
            var liste = DataList as ObservableCollection<KeyEntleiheInformationen>;
            if (liste != null)
            {
                SetData(KeyEntleiheInformationenHelper.ConvertCollectionToArray(liste, HeaderDaten, this.Titel));
            }

        }


    }

}
