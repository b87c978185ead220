namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    using System.Collections.Generic;
    using Rennorex.Schluesselverwaltung.Datenbank;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

    /// <summary>
    /// Businesslayer für Methoden der Schluesselgruppe.
    /// </summary>
    public static class BusinessSchluesselgruppe
    {
        #region Methoden

        /// <summary>
        /// Löscht eine Schluesselgruppe.
        /// </summary>
        /// <param name="schluesselgruppe">Schluesselgruppe mit Id des zu löschenden Datensatzes.</param>
        /// <returns>True wenn Datensatz gelöscht wurde; andernfalls false.</returns>
        public static bool LoescheDatensatz(KeyCompound schluesselgruppe)
        {
            if (schluesselgruppe == null)
            {
                return false;
            }

            // Only the Id is passed on, so any KeyCompound with the right Id deletes the group.
            return DatenbankKeySchluesselgruppe.LoescheSchluesselgruppe(schluesselgruppe.Id);
        }

        /// <summary>
        /// Erstellt eine Protokolldatei des aktuellen Datensatzes.
        /// </summary>
        /// <param name="alt">Schlüsselgruppedatensatz vor der Bearbeitung.</param>
        /// <param name="neu">Schlüsselgruppe nach der Bearbeitung.</param>
        /// <param name="mode">Bearbeitungstyp des Schlüsselgruppendatensatzes.</param>
        /// <returns>True wenn Protokoll erstellt wurde; andernfalls false.</returns>
        public static bool ErstelleDatensatzHistorie(KeySchluesselgruppe alt, KeySchluesselgruppe neu, KeyEintragstyp mode)
        {
            return DatenbankHistorieHelper.ErstelleHistorie(alt, neu, mode);
        }

        /// <summary>
        /// Erzeugt einen neuen Schluesselgruppendatensatz.
        /// </summary>
        /// <returns>Schlüsselgruppe als Objekt.</returns>
        public static KeySchluesselgruppe NeueSchluesselgruppe()
        {
            return new KeySchluesselgruppe();
        }

        /// <summary>
        /// Schreibt einen Schluesselgruppendatensatz in die Datenbank.
        /// </summary>
        /// <param name="schluesselgruppe">Schlüsselgruppe als Objekt.</param>
        /// <param name="create">Erstmaliges Schreiben des Objektes oder aktualisieren des Objektes.</param>
        /// <returns>True wenn Schlüsselgruppe erstellt oder aktualisiert werden konnte; andernfalls false.</returns>
        public static bool SchreibeDatensatz(KeySchluesselgruppe schluesselgruppe, bool create)
        {
            if (schluesselgruppe == null)
            {
                return false;
            }

            return DatenbankKeySchluesselgruppe.SchreibeSchluesselgruppe(schluesselgruppe, create);
        }

        /// <summary>
        /// Erzeugt aus einer Liste an Schlüsselgruppen- und einer Verlinkung zu einer Schlüsselgruppen eine KeyZuordnungCollection.
        /// </summary>
        /// <param name="daten">Infomation welche Schlüsselgruppendaten geprüft wurden.</param>
        /// <param name="assignTo">Schlüsselgruppe der Daten zugeordnet werden sollen.</param>
        /// <param name="typ">Matrixtyp als Option.</param>
        /// <returns>Zuordnung von Schlüsselgruppendaten zu einer Schlüsselgruppe.</returns>
        public static KeyZuordnungCollection ConvertToZuordnung(IEnumerable<KeySchluesselgruppeChecked> daten, string assignTo, KeyMatrix typ)
        {
            // The list is built before the null check, but null input still returns null rather
            // than an empty collection; callers must handle both.
            var list = new KeyZuordnungCollection();
            if (daten == null)
            {
                return null;
            }

            foreach (var item in daten)
            {
                // Only checked entries become links; an input with nothing checked gives an empty
                // collection.
                if (item.IsChecked)
                {
                    // Each link has the target as left value and the checked item's Id as right
                    // value; duplicates in the input give duplicate links.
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
