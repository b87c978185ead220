using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Zylinder eines Objekts erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleZylinderEinesObjekts : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {

            // Only a KeyObjekt criterion is accepted. With null or any other type, SetData is not
            // called.
            var suchbare = this.SuchKriterium as KeyObjekt;


            if (suchbare != null)
            {

                var daten = DatenbankKeyZylinder.AlleZylinderEinesObjekts(suchbare);
                SetData(KeyZylinderHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));
            }
        }
    }

}
