/*
 * Builds a Schliessplan workbook for one KeySchliessanlage by loading its Schluessel as the X data
 * and its Zylinder as the Y data, then handing both to the XlsXPlanMaster base through SetXData
 * and SetYData.
 */
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
    /// <summary>
    /// XlsxSchliessplan class
    /// </summary>
    /// <seealso cref="XlsXPlanMaster" />
    /// <inheritdoc />
    public class XlsxSchliessplan : XlsXPlanMaster
    {
        
        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="suche">The suche.</param>
        /// <inheritdoc />
        public override void GetData(object suche)
        {
            // The as cast yields null when suche is not a KeySchliessanlage, and that null is
            // passed to both database queries.
            KeySchluesselCollection schluesselCollection = DatenbankKeySchluessel.AlleSchluesselEinerSchliessanlage(suche as KeySchliessanlage);

            SetXData(schluesselCollection);

            KeyZylinderCollection zylinderCollection = DatenbankKeyZylinder.AlleZylinderEinerSchliessanlage(suche as KeySchliessanlage);

            SetYData(zylinderCollection);
        }
    }
}
