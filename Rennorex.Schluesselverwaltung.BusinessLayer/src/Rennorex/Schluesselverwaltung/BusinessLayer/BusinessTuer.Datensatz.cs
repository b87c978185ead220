namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    using System.Collections.Generic;
    using Rennorex.Schluesselverwaltung.Datenbank;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

    /// <summary>
    /// Businesslayer für Methoden der Tuer.
    /// </summary>
    public static partial class BusinessTuer
    {
        #region Methoden

        /// <summary>
        /// Ordne eine Tuer einem Objekt zu.
        /// </summary>
        /// <param name="tuer">Tuerdatensatz</param>
        /// <param name="objekt">Objektdatensatz</param>
        /// <returns>True wenn erfolgreich Zuordnung durchgeführt wurde; andernfalls false.</returns>
        public static bool EinemObjektZuordnen(KeyTuer tuer, KeyObjekt objekt)
        {
            // Both records must be present; either null returns false before an assignment object
            // is made.
            if (tuer == null)
            {
                return false;
            }

            if (objekt == null)
            {
                return false;
            }

            BusinessZuordnungenTuer zuordnungTuer = new BusinessZuordnungenTuer();

            return zuordnungTuer.TuerZuObjektZuordnen(tuer, objekt);
        }

        /// <summary>
        /// Tuerdatensatz laden.
        /// </summary>
        /// <param name="id">Key-ID des Datensatzes</param>
        /// <returns>Tuer Objekt</returns>
        public static KeyTuer LadeDatensatz(string id)
        {
            // Only null is rejected here; an empty or unknown id is passed to the database read.
            if (id == null)
            {
                return null;
            }

            return DatenbankKeyTuer.LeseTuer(id);
        }

        /// <summary>
        /// Erstellt eine Protokolldatei des aktuellen Datensatzes.
        /// </summary>
        /// <param name="alt">Tueren vor der Bearbeitung.</param>
        /// <param name="neu">Tueren nach der Bearbeitung.</param>
        /// <param name="mode">Bearbeitungstyp des Tuerendatensatzes.</param>
        /// <returns>True wenn Protokoll erstellt wurde; andernfalls false.</returns>
        public static bool ErstelleDatensatzHistorie(KeyTuer alt, KeyTuer neu, KeyEintragstyp mode)
        {
            return DatenbankHistorieHelper.ErstelleHistorie(alt, neu, mode);
        }

        /// <summary>
        /// Löscht eine Tuer.
        /// </summary>
        /// <param name="tuer">Tuer mit Id des zu löschenden Datensatzes.</param>
        /// <returns>True wenn Datensatz gelöscht wurde; andernfalls false.</returns>
        public static bool LoescheDatensatz(KeyCompound tuer)
        {
            if (tuer == null)
            {
                return false;
            }

            // Only the Id is used, so any KeyCompound with the door's Id deletes it.
            return DatenbankKeyTuer.LoescheTuer(tuer.Id);
        }

        /// <summary>
        /// Erzeugt einen neuen Tuerdatensatz.
        /// </summary>
        /// <returns>KeyTuer.</returns>
        public static KeyTuer NeueTuer()
        {
            return new KeyTuer();
        }

        /// <summary>
        /// Schreibt einen Tuerdatensatz in die Datenbank.
        /// </summary>
        /// <param name="tuer">Türe als Objekt.</param>
        /// <param name="create">Erstmaliges Schreiben des Objektes oder aktualisieren des Objektes.</param>
        /// <returns>True wenn Tuer erstellt oder aktualisiert werden konnte; andernfalls false.</returns>
        public static bool SchreibeDatensatz(KeyTuer tuer, bool create)
        {
            if (tuer == null)
            {
                return false;
            }

            return DatenbankKeyTuer.SchreibeTuer(tuer, create);
        }

        /// <summary>
        /// Erzeugt aus einer Liste an Turen- und Verlinkung zu einer Tuer eine KeyZuordnungCollection.
        /// </summary>
        /// <param name="daten">Infomation welche Tuerdaten geprüft wurden.</param>
        /// <param name="assignTo">Tuer der Daten zugeordnet werden sollen.</param>
        /// <param name="typ">Matrixtyp als Option.</param>
        /// <returns>Zuordnung von Tuerdaten zu einer Tuer.</returns>
        public static KeyZuordnungCollection ConvertToZuordnung(IEnumerable<KeyTuerChecked> daten, string assignTo, KeyMatrix typ)
        {
            // The list is built before the null check, but null input still returns null rather
            // than an empty collection.
            var list = new KeyZuordnungCollection();
            if (daten == null)
            {
                return null;
            }

            foreach (var item in daten)
            {
                // Only checked doors become links, each with assignTo as left and the door Id as
                // right value.
                if (item.IsChecked)
                {
                    var result = new KeyZuordnung(typ)
                    {
                                     LinkerWert = assignTo, 
                                     RechterWert = item.Id
                                 };

                    list.Add(result);
                }
            }

            return list;
        }

        #endregion
    }
}
