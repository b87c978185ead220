/*
 * Turns KeyEntleiheInformationen items into a string grid with one column per header entry, titles
 * first when given, then one row per item.
 */
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
	public static class KeyEntleiheInformationenHelper
	{
		public static string[,] ConvertCollectionToArray(ObservableCollection<KeyEntleiheInformationen> entleihen, string[] header, string[] titles)
		{
			if (entleihen == null)
			{
				return null;
			}

			if (header == null)
			{
				return null;
			}

			string[,] res = new string[entleihen.Count + 1, header.GetLength(0)];

			int i = 0;
			if (titles != null)
			{
				// titles needs at least as many entries as header; GetLength(0) equals
				// header.Length for this one-dimensional array.
				for (int i2 = 0; i2 < header.GetLength(0); i2++)
				{
					res[i, i2] = titles[i2];
				}

				i++;
			}


			foreach (KeyEntleiheInformationen entleih in entleihen)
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
