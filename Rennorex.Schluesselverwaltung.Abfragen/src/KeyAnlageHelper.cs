/*
 * Turns a collection of KeyAnlage items into a rectangular string grid: an optional title row
 * first, then one row per item, with values from DictionaryHelper.ReplaceHeaderWithValues for the
 * given header keys. A null collection or header gives null.
 */
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
    public static class KeyAnlageHelper
    {
        public static string[,] ConvertCollectionToArray(ObservableCollection<KeyAnlage> entleihen, string[] header, string[] titles)
        {
            if (entleihen == null)
            {
                return null;
            }
            if (header == null)
            {
                return null;
            }
            // The grid always has Count + 1 rows, so rows that are never written stay null. With 3
            // items and no titles, rows 0 to 2 are filled and row 3 stays null.
            string[,] retval = new string[(entleihen.Count + 1), header.Length];
            int i = 0;
            if (titles != null)
            {
                // titles needs at least header.Length entries; extra titles are ignored.
                for (int j = 0; j < header.Length; j++)
                {
                    retval[0, j] = titles[j];
                }
                i = i + 1;
            }
            foreach (KeyAnlage entl in entleihen)
            {
                string[] line = DictionaryHelper.ReplaceHeaderWithValues(header, entl);
                // An item whose line is null gets no row, and i is not advanced, so later items
                // move up.
                if (line != null)
                {
                    for (int j = 0; j < header.Length; j++)
                    {
                        retval[i, j] = line[j];
                    }
                    i = i + 1;
                }
            }
            return retval;
        }
    }
}
