/*
 * Sets up an importer whose inherited list holds KeyHistorieData items; it overrides no import or
 * save method.
 */
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportKeyHistorie : ImportCsv
    {
        public ImportKeyHistorie()
        {
            SetListe(new ObservableCollection<KeyHistorieData>());
        }
    }
}
