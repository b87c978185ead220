using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Zylinder, die sich für eine Liste an Schlüsseln schließen lassen erzeugt und zur Verfügung stellt (XLSX)
    /// </summary>
    public class XlsxAusgabeWelchenZylinderSchliesstSchluesselXFromList : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // The rows come from DataList, which must be exactly ObservableCollection of
            // KeyZylinder. Otherwise SetData is skipped.
            var liste = DataList as ObservableCollection<KeyZylinder>;
            if (liste != null)
            {
                SetData(KeyZylinderHelper.ConvertCollectionToArray(liste, HeaderDaten, this.Titel));
            }

        }


    }
}
