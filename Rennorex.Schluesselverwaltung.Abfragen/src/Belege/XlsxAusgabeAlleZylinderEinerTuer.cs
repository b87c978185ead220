using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Zylinder einer tuer erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleZylinderEinerTuer : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // Only a KeyTuer criterion is accepted. With null or any other type, SetData is not
            // called.
            var suchbare = this.SuchKriterium as KeyTuer;

            if (suchbare != null)
            {


                var daten = DatenbankKeyZylinder.AlleZylinderEinerTuer(suchbare);
                SetData(KeyZylinderHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));
            }
        }

    }
}
