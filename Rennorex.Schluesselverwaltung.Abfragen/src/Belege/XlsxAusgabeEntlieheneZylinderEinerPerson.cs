using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{

    /// <summary>
    /// Klasse, die die Daten für einen Report über alle Zylinder einer Person erzeugt und zur Verfügung stellt (XLSX)
    /// </summary>
    public class XlsxAusgabeEntlieheneZylinderEinerPerson : XlsXMaster
    {


        /// <summary>
        /// Methode holt die Daten
        /// </summary>
        public override void GetData()
        {


            // Only a KeyPerson criterion is accepted. With null or any other type, SetData is not
            // called for this person report.
            var suchbare = this.SuchKriterium as KeyPerson;

            if (suchbare != null)
            {

                var daten = DatenbankKeyEntleiheInformationen.AlleZylinderEntleihenEinerPerson(suchbare);
                SetData(KeyEntleiheInformationenHelper.ConvertCollectionToArray(daten, HeaderDaten, this.Titel));
            }
        }
    }
}
