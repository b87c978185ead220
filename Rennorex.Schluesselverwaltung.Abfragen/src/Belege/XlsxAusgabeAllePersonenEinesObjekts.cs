using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Personen eines Objekts erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAllePersonenEinesObjekts : XlsXMaster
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

                var daten = DatenbankKeyPerson.AllePersonEinesObjekts(suchbare);
                SetData(KeyPersonHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));
            }
        }

    }
}
