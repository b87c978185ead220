using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über eine Liste an entliehenen Zylindern erzeugt und zur Verfügung stellt (XLSX)
    /// </summary>
    public class XlsxAusgabeEntlieheneZylinderFromList : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // The data come from DataList, not the database. It must be exactly
            // ObservableCollection of KeyEntleiheInformationen, otherwise SetData is skipped.
            var liste = DataList as ObservableCollection<KeyEntleiheInformationen>;
            if (liste != null)
            {
                SetData(KeyEntleiheInformationenHelper.ConvertCollectionToArray(liste, HeaderDaten, this.Titel));
            }

        }


    }

}
