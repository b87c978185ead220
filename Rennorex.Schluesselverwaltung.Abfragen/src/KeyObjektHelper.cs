/*
 * Produces a string grid from KeyObjekt items, with optional column titles followed by one row of
 * mapped values per object.
 */
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
	public static class KeyObjektHelper
	{
		public static string[,] ConvertCollectionToArray(ObservableCollection<KeyObjekt> entleihen, string[] header, string[] titles)
		{
			if (entleihen == null)
			{
				return null;
			}

			if (header == null)
			{
				return null;
			}

			string[,] res = new string[entleihen.Count + 1, header.Length];

			// i is the next row to write; it starts after the title row only when titles are
			// present.
			int i = 0;
			if (titles != null)
			{
				for (int i2 = 0; i2 < header.Length; i2++)
				{
					res[i, i2] = titles[i2];
				}

				i++;
			}

			foreach (KeyObjekt entleih in entleihen)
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
	}
}
