/*
 * Fills an Excel loan list with everyone holding a cylinder. GetData reads the cylinder from
 * SuchKriterium, loads its loan records and hands the converted rows to the base class.
 */
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{

    /// <summary>
    /// Excel Schlüsselausgabeliste X
    /// </summary>
    public class XlsxAusgabeWerHatZylinderX : XlsXMaster
    {
        /// <summary>
        /// Daten aus der Abfrage abholen.
        /// </summary>
        public override void GetData()
        {
            // A criterion that is not a KeyZylinder leaves the data unset, so no rows are
            // supplied.
            KeyZylinder x = SuchKriterium as KeyZylinder;
            if (x != null)
            {
                ObservableCollection<KeyEntleiheInformationen> entleihinformationen = DatenbankKeyEntleiheInformationen.AlleEntleihenVonZylinderX(x);
                SetData(KeyEntleiheInformationenHelper.ConvertCollectionToArray(entleihinformationen, HeaderDaten, Titel));
            }
        }
    }
}
