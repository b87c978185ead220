using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Zylinder erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleZylinder : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // All cylinders are listed without a criterion and converted with the header and
            // title.
            var daten = DatenbankKeyZylinder.ListeAllerZylinder();

            SetData(KeyZylinderHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));


        }
    }

}
