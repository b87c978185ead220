using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Zylinder einer Liegenschaft erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleZylinderEinerLiegenschaft : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // Only a KeyLiegenschaft criterion is accepted. With null or any other type, SetData
            // is not called.
            var suchbare = this.SuchKriterium as KeyLiegenschaft;

            if (suchbare != null)
            {

                var daten = DatenbankKeyZylinder.AlleZylinderEinerLiegenschaft(suchbare);
                SetData(KeyZylinderHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));
            }
        }

    }
}
