using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Schlüssel, die einen bestimmten Zylinder schließen erzeugt (XLSX)
    /// </summary>
    public class XlsxAusgabeWelcherSchluesselSchliesstZylinderX : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {

            // Only a KeyZylinder criterion is accepted. With null or any other type, SetData is
            // not called and no keys are listed.
            var suchbare = this.SuchKriterium as KeyZylinder;
            if (suchbare != null)
            {

                var daten = DatenbankKeySchluessel.AlleSchluesselEinesZylinders(suchbare);
                SetData(KeySchluesselHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));

            }
        }
    }
}
