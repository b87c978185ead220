using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Zylinder, die sich mit einem bestimmten Schlüssel schließen lassen erzeugt und zur Verfügung stellt (XLSX)
    /// </summary>
    public class XlsxAusgabeWelchenZylinderSchliesstSchluesselX : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {

            // Only a KeySchluessel criterion is accepted. With null or any other type, SetData is
            // not called and no cylinders are listed.
            var suchbare = this.SuchKriterium as KeySchluessel;

            if (suchbare != null)
            {
                var daten = DatenbankKeyZylinder.AlleZylinderEinesSchluessel(suchbare);
                SetData(KeyZylinderHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));
            }
        }

    }
}
