/*
 * Builds the mail-merge field list: it loads rows from genderdata.xlsx through ConfigHelper, picks
 * one value column per row from the salutation, then appends a dokumentid field and every field
 * the caller passed in.
 */
using System.Globalization;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{
	internal class DocxMergeHelper
	{
		internal KeyMergeData GenderData(string anrede, KeyMergeData owndata, string docid)
		{
			ConfigHelper ch = new ConfigHelper();

			int gender = DecideGender(anrede);

			// Fills ch.Liste, which both the sizing and the copy loop below read, so it must run
			// first.
			ch.LoadConfigFile("genderdata.xlsx", "{FF9ECA7A-521B-476A-B641-9A0FBA6944DE}");

			KeyMergeData res = null;

			int ownFields = 0;
			if (owndata != null)
			{
				ownFields = owndata.FieldNames.Length;
			}
			int ownCount = 0;

			int mergeFields = 0;
			if (ch.Liste.Count > 0)
			{
				mergeFields = ch.Liste.Count;
			}

			if (ownFields > 0)
			{
				// One slot per config row, one for dokumentid and one per own field: 3 config rows
				// and 4 own fields give 8 slots, with config at 0 to 2, dokumentid at 3 and own
				// fields at 4 to 7.
				res = new KeyMergeData(mergeFields + ownFields + 1);
			}
			else if (mergeFields > 0)
			{
				res = new KeyMergeData(mergeFields + ownFields + 1);
			}

			if (ch.Liste.Count > 0)
			{
				foreach (KeyConfigData k in ch.Liste)
				{
					res.FieldNames[ownCount] = k.Feld1;
					// Gender 1 takes Feld3, 2 takes Feld2, anything else Feld4.
					switch (gender)
					{
					case 1:
						res.FieldValues[ownCount] = k.Feld3;
						break;
					case 2:
						res.FieldValues[ownCount] = k.Feld2;
						break;
					default:
						res.FieldValues[ownCount] = k.Feld4;
						break;
					}
					ownCount++;
				}
			}

			res.FieldNames[ownCount] = "dokumentid";
			res.FieldValues[ownCount] = docid;
			ownCount++;

			if (owndata != null)
			{
				for (int i = 0; i < ownFields; i++)
				{
					res.FieldNames[ownCount] = owndata.FieldNames[i];
					res.FieldValues[ownCount] = owndata.FieldValues[i];
					ownCount++;
				}
			}

			return res;
		}

		public int DecideGender(string anrede)
		{
			int result = 0; //sonstige

			// "frau" is tested before "herr", so "Herr und Frau" returns 1; both tests ignore case
			// under the current culture.
			if (CultureInfo.CurrentCulture.CompareInfo.IndexOf(anrede, "frau", CompareOptions.IgnoreCase) >= 0)
			{
				result = 1;
			}
			else if (CultureInfo.CurrentCulture.CompareInfo.IndexOf(anrede, "herr", CompareOptions.IgnoreCase) >= 0)
			{
				result = 2;
			}

			return result;
		}
	}
}
