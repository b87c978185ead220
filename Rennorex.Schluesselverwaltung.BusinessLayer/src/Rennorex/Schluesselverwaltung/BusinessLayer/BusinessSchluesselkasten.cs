namespace Rennorex.Schluesselverwaltung.BusinessLayer
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Rennorex.Schluesselverwaltung.Datenbank;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

    /// <summary>
    /// Businesslayer für Methoden des Schlüsselkasten.
    /// </summary>
    public static class BusinessSchluesselkasten
    {
        #region Methoden

        /// <summary>
        /// Liste an vorkonfigurierte Schluesselkastentypen abrufen.
        /// </summary>
        /// <returns>ObservableCollection</returns>
        public static ObservableCollection<SchluesselkastenDaten> GetSchluesselkastenDefinitions()
        {
            // A new database object is made on every call; nothing is cached here.
            var db = new DatenbankKeyLiteDb();

            return db.GetSchluesselkastenDefinitions();
        }

        /// <summary>
        /// Schluessel einem Kastenhaken zuordnen.
        /// </summary>
        /// <param name="kasten">KEy-ID des Schlüsselkasten.</param>
        /// <param name="schluesselid">Key-ID des Schlüssels.</param>
        /// <param name="hakenid">Key-ID des Kastenhaken.</param>
        /// <returns>True wenn Änderungen erfolgreich durchgeführt wurden; andernfalls false.</returns>
        public static bool AssignSchluesselToHaken(string kasten, string schluesselid, string hakenid)
        {
            // The arguments are passed on unchecked; null handling is left to the database layer.
            return DatenbankKeyKastenHaken.AendereKeyKastenHaken(kasten, schluesselid, hakenid);
        }

        /// <summary>
        /// Erstellt eine ObservableCollection an KeyKastenHaken aus allen zugeordneten Kastenhaken eines Schluesselkasten.
        /// </summary>
        /// <param name="kasten">Key-ID der Schlüsselkastens.</param>
        /// <returns>Alle zugehörigen Kastenhaken des Schlüsselkastens.</returns>
        public static ObservableCollection<KeyKastenHaken> ListeHakenEinesSchluesselkastens(string kasten)
        {
            return DatenbankKeyKastenHaken.AlleKeyKastenHakenEinesSchluesselkastens(kasten);
        }

        /// <summary>
        /// Schreibe KastenHakenListe überschreibt immer bereits existierende Datensätze.
        /// </summary>
        /// <param name="liste">Erkannte KastenHakenCollection an Schlüsselkastenhaken.</param>
        /// <param name="kasten">Key-ID des Schlüsselkastens den die KastenHaken zugeordnet werden sollen.</param>
        /// <returns>True wenn alle Schlüsselkastenhaken erfolgreich gespeichert wurden; andernfalls false.</returns>
        public static bool SchreibeKastenHakenListe(KeyKastenHakenCollection liste, string kasten)
        {
            // All hooks of the box are deleted first and the result of that delete is ignored; if
            // the following write fails, the box may be left without hooks.
            DatenbankKeyKastenHaken.LoescheKeyKastenHakenEinesSchluesselkastens(kasten);

            // The return value only reports the write of the new list, not the delete before it.
            return DatenbankKeyKastenHaken.SchreibeKastenHakenListe(liste);
        }

        /// <summary>
        /// Ordne einen Schluesselkasten einem Objekt zu.
        /// </summary>
        /// <param name="schluesselkasten">Schluesselkastendatensatz</param>
        /// <param name="objekt">Objektdatensatz</param>
        /// <returns>True wenn erfolgreich Zuordnung durchgeführt wurde; andernfalls false.</returns>
        public static bool EinemObjektZuordnen(KeySchluesselkasten schluesselkasten, KeyObjekt objekt)
        {
            // Both records must be present; either null returns false before an assignment object
            // is made.
            if (schluesselkasten == null)
            {
                return false;
            }
           
            if (objekt == null)
            {
                return false;
            }
           
            BusinessZuordnungenSchluesselkasten zuordnungSchluesselkasten = new BusinessZuordnungenSchluesselkasten();

            return zuordnungSchluesselkasten.SchluesselkastenZuObjektZuordnen(schluesselkasten, objekt);
        }

        /// <summary>
        /// Erstellt eine Protokolldatei des aktuellen Datensatzes.
        /// </summary>
        /// <param name="alt">Schlüsselkasten vor der Bearbeitung.</param>
        /// <param name="neu">Schlüsselkasten nach der Bearbeitung.</param>
        /// <param name="mode">Bearbeitungstyp des Schlüsselkastendatensatzes.</param>
        /// <returns>True wenn Protokoll erstellt wurde; andernfalls false.</returns>
        public static bool ErstelleDatensatzHistorie(KeySchluesselkasten alt, KeySchluesselkasten neu, KeyEintragstyp mode)
        {
            return DatenbankHistorieHelper.ErstelleHistorie(alt, neu, mode);
        }

        /// <summary>
        /// Löscht einen Schlüsselkasten.
        /// </summary>
        /// <param name="schluesselkasten">Schlüsselkasten mit Id des zu löschenden Datensatzes.</param>
        /// <returns>True wenn Datensatz gelöscht wurde; andernfalls false.</returns>
        public static bool LoescheDatensatz(KeyCompound schluesselkasten)
        {
            if (schluesselkasten == null)
            {
                return false;
            }

            return DatenbankKeySchluesselkasten.LoescheSchluesselkasten(schluesselkasten.Id);
        }

        /// <summary>
        /// Schlüsselkastendatensatz laden.
        /// </summary>
        /// <param name="id">Key-ID des Datensatzes</param>
        /// <returns>Schluesselkasten Objekt</returns>
        public static KeySchluesselkasten LadeDatensatz(string id)
        {
            // Only null is rejected here; an empty or unknown id is passed to the database read.
            if (id == null)
            {
                return null;
            }

            return DatenbankKeySchluesselkasten.LeseSchluesselkasten(id);
        }

        /// <summary>
        /// Erzeugt einen neuen Schluesselkastendatensatz.
        /// </summary>
        /// <returns>KeySchluesselkasten.</returns>
        public static KeySchluesselkasten NeueSchluesselkasten()
        {
            return new KeySchluesselkasten();
        }

        /// <summary>
        /// Schreibt einen Schlüsselkastendatensatz in die Datenbank.
        /// </summary>
        /// <param name="schluesselkasten">Schlüsselkasten als Objekt.</param>
        /// <param name="create">Erstmaliges Schreiben des Objektes oder aktualisieren des Objektes.</param>
        /// <returns>True wenn Schlüsselkasten erstellt oder aktualisiert werden konnte; andernfalls false.</returns>
        public static bool SchreibeDatensatz(KeySchluesselkasten schluesselkasten, bool create)
        {
            if (schluesselkasten == null)
            {
                return false;
            }

            return DatenbankKeySchluesselkasten.SchreibeSchluesselkasten(schluesselkasten, create);
        }

        /// <summary>
        /// Erzeugt aus einer Liste an Schlüsselkasten und Verlinkung zu einem Schlüsselkasten eine KeyZuordnungCollection.
        /// </summary>
        /// <param name="daten">Infomation welche Schlüsselkastendaten geprüft wurden.</param>
        /// <param name="assignTo">Schlüsselkasten der Daten zugeordnet werden sollen.</param>
        /// <param name="typ">Matrixtyp als Option.</param>
        /// <returns>Zuordnung von Schlüsselkastendaten zu einem Schlüsselkasten.</returns>
        public static KeyZuordnungCollection ConvertToZuordnung(IEnumerable<KeySchluesselkastenChecked> daten, string assignTo, KeyMatrix typ)
        {
            // The list is built before the null check, but null input still returns null;
            // otherwise unchecked entries are skipped and checked ones link assignTo to the item
            // Id.
            var list = new KeyZuordnungCollection();
            if (daten == null)
            {
                return null;
            }

            foreach (var item in daten)
            {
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
