using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Schlüssel einer Schliessanlage erzeugt und zur Verfügung stellt
    /// </summary>
    public class XlsxAusgabeAlleSchluesselEinerSchliessanlage : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // Only a KeySchliessanlage criterion is accepted. With null or any other type, SetData
            // is not called at all.
            var suchbare = this.SuchKriterium as KeySchliessanlage;

            if (suchbare != null)
            {


                var daten = DatenbankKeySchluessel.AlleSchluesselEinerSchliessanlage(suchbare);
                SetData(KeySchluesselHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));
            }
        }

    }
}
