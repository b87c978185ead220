/*
 * Converts KeySchluesselPlus collections into either a string grid or a two-column DataTable. The
 * grid is built the same way as in KeyAnlageHelper: an optional title row, then one row per item
 * that yields a non-null line, and rows never written stay null.
 */
using System.Collections.ObjectModel;
using System.Data;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
    public static class KeySchluesselPlusHelper
    {
        public static string[,] ConvertCollectionToArray(ObservableCollection<KeySchluesselPlus> entleihen, string[] header, string[] titles)
        {
            if (entleihen == null)
            {
                return null;
            }
            if (header == null)
            {
                return null;
            }
            // For a one-dimensional array, GetLength(0) equals Length, so both loops use the same
            // bound.
            string[,] retval = new string[(entleihen.Count + 1), header.GetLength(0)];
            int i = 0;
            if (titles != null)
            {
                for (int j = 0; j < header.GetLength(0); j++)
                {
                    // titles needs at least as many entries as header.
                    retval[0, j] = titles[j];
                }
                i = i + 1;
            }
            foreach (KeySchluesselPlus entl in entleihen)
            {
                string[] line = DictionaryHelper.ReplaceHeaderWithValues(header, entl);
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

        /// <summary>
        /// Two columns, named after the first item's number and "Barcode", and one row per item.
        /// </summary>
        public static DataTable ConvertCollectionToTable(ObservableCollection<KeySchluesselPlus> entleihen)
        {
            if (entleihen == null)
            {
                return null;
            }
            DataTable dt = new DataTable();

            // The columns are created from the first item only. The first column is named after
            // that item's AnzeigeNummerSuffix. An empty collection gives a table with no columns
            // and no rows.
            foreach (var item in entleihen)
            {
                if (dt.Columns.Count == 0)
                {
                    dt.Columns.Add(item.AnzeigeNummerSuffix);
                    dt.Columns.Add("Barcode");
                }
                // Every row holds the same two literal values whatever the item is, so 3 items
                // give 3 identical rows.
                dt.Rows.Add("CODE39$", "");
            }
            return dt;
        }
    }
}
