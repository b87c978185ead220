/*
 * Offers two views of KeySchluessel collections: a string grid of header-mapped values under
 * optional titles, and a two-column DataTable with one row per key.
 */
using System.Collections.ObjectModel;
using System.Data;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
	public static class KeySchluesselHelper
	{
		public static string[,] ConvertCollectionToArray(ObservableCollection<KeySchluessel> entleihen, string[] header, string[] titles)
		{
			if (entleihen == null)
			{
				return null;
			}

			if (header == null)
			{
				return null;
			}

			// The extra row is for titles; without them, the last row stays null.
			string[,] res = new string[entleihen.Count + 1, header.GetLength(0)];

			int i = 0;
			if (titles != null)
			{
				for (int i2 = 0; i2 < header.GetLength(0); i2++)
				{
					res[i, i2] = titles[i2];
				}

				i++;
			}

			foreach (KeySchluessel entleih in entleihen)
			{
				string[] ent = DictionaryHelper.ReplaceHeaderWithValues(header, entleih);
				if (ent != null)
				{
					for (int j = 0; j < header.Length; j++)
					{
						res[i, j] = ent[j];
					}

					i++;
				}
			}
			return res;
		}

		/// <summary>
		/// Two columns, named after the first key's number and "Barcode", and one row per key.
		/// </summary>
		public static DataTable ConvertCollectionToTable(ObservableCollection<KeySchluessel> entleihen)
		{
			if (entleihen == null)
			{
				return null;
			}

			DataTable dt = new DataTable();

			foreach (KeySchluessel entleih in entleihen)
			{
				// Only the first key names the first column, and later keys only add rows; an
				// empty collection returns a table with no columns.
				if (dt.Columns.Count == 0)
				{
					dt.Columns.Add(entleih.AnzeigeNummerSuffix);
					dt.Columns.Add("Barcode");
				}
				// Every row gets the same two literal values, whatever the key holds.
				dt.Rows.Add(new object[] { "CODE39$", "" });
			}

			return dt;
		}
	}
}
