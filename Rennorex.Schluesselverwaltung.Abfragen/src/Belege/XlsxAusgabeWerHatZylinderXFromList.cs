/*
 * Fills the same loan list from a collection that is already loaded in DataList, instead of
 * querying the database.
 */
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    public class XlsxAusgabeWerHatZylinderXFromList : XlsXMaster
    {
        /// <summary>
        /// Daten aus der Abfrage abholen.
        /// </summary>
        public override void GetData()
        {
            // DataList must be an ObservableCollection of KeyEntleiheInformationen; any other
            // value leaves the data unset.
            ObservableCollection<KeyEntleiheInformationen> entleihinformationen = DataList as ObservableCollection<KeyEntleiheInformationen>;
            if (entleihinformationen != null)
            {
                SetData(KeyEntleiheInformationenHelper.ConvertCollectionToArray(entleihinformationen, HeaderDaten, Titel));
            }
        }
    }
}
