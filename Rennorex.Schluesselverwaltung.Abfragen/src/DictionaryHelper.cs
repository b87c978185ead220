/*
 * Turns a domain object into a dictionary of placeholder names and values, and uses it to fill a
 * row of header placeholders. GetDictionary picks the object's own ToDictionary by type test. For
 * key and cylinder types, it also replaces the plain barcode entry with the value from
 * DatenbankKeyBarcode.EncryptBarcode. ReplaceHeaderWithValues calls GetDictionary once and looks
 * up each header cell in the result.
 */
using System;
using System.Collections.Generic;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
	public static class DictionaryHelper
	{
		/// <summary>
		/// Erstellen des Dictionaries mit einer Methode
		/// </summary>
		/// <param name="objekt">zu ersstellendes Dictionary zu diesem Objekt</param>
		/// <returns></returns>
		public static Dictionary<string, string> GetDictionary(object objekt)
		{
			// Stays empty if objekt is null or matches none of the types tested below.
			Dictionary<string, string> returnDictionary = new Dictionary<string, string>();

			// A new barcode helper is created, and its error event subscribed, on every call,
			// whatever the type of objekt.
			DatenbankKeyBarcode myBarcode = new DatenbankKeyBarcode();
			myBarcode.ErrorFired += MyBarcode_ErrorFired;

			// Barcode verschlüsseln
			// Erstellen des Dictionaries
			if (objekt is KeySchluesselEntleihe entleihe)
			{
				// The loan's own ToDictionary supplies the placeholders.
				returnDictionary = entleihe.ToDictionary();

				// Barcode verschlüsseln
				string key = "tmplSchluesselBarcode";
				// Every barcode block follows the same pattern. A missing or empty barcode entry
				// is left as it is; otherwise the key is removed and re-added with the encrypted
				// value. If EncryptBarcode throws, the exception is swallowed after the Remove, so
				// the result has no barcode entry.
				try
				{
					if (returnDictionary.TryGetValue(key, out string tmplBarcode) && !string.IsNullOrEmpty(tmplBarcode))
					{
						returnDictionary.Remove(key);
						string barcode = myBarcode.EncryptBarcode(tmplBarcode);
						returnDictionary.Add(key, barcode);
					}
				}
				catch (Exception)
				{
					// ignored
				}
			}

			// The type tests are separate ifs rather than else-if, so an object matching several
			// of them ends with the dictionary of the last match in this order.
			if (objekt is KeySchluesselPlus schluesselPlus)
			{
				returnDictionary = schluesselPlus.ToDictionary();

				// Barcode verschlüsseln
				string key = "tmplSchluesselBarcode";
				try
				{
					if (returnDictionary.TryGetValue(key, out string tmplBarcode) && !string.IsNullOrEmpty(tmplBarcode))
					{
						returnDictionary.Remove(key);
						string barcode = myBarcode.EncryptBarcode(tmplBarcode);
						returnDictionary.Add(key, barcode);
					}
				}
				catch (Exception)
				{
					// ignored
				}
			}

			if (objekt is KeySchluesselRueckgabe schluesselRueckgabe)
			{
				returnDictionary = schluesselRueckgabe.ToDictionary();

				// Barcode verschlüsseln
				string key = "tmplSchluesselBarcode";
				try
				{
					if (returnDictionary.TryGetValue(key, out string tmplBarcode) && !string.IsNullOrEmpty(tmplBarcode))
					{
						returnDictionary.Remove(key);
						string barcode = myBarcode.EncryptBarcode(tmplBarcode);
						returnDictionary.Add(key, barcode);
					}
				}
				catch (Exception)
				{
					// ignored
				}
			}

			// Cylinder types carry their barcode under tmplZylinderBarcode, and key types under
			// tmplSchluesselBarcode.
			if (objekt is KeyZylinderEntleihe zylinderentleihe)
			{
				returnDictionary = zylinderentleihe.ToDictionary();
				// Barcode verschlüsseln
				string key = "tmplZylinderBarcode";
				try
				{
					if (returnDictionary.TryGetValue(key, out string tmplBarcode) && !string.IsNullOrEmpty(tmplBarcode))
					{
						returnDictionary.Remove(key);
						string barcode = myBarcode.EncryptBarcode(tmplBarcode);
						returnDictionary.Add(key, barcode);
					}
				}
				catch (Exception)
				{
					// ignored
				}
			}

			if (objekt is KeyZylinderRueckgabe zylinderRueckgabe)
			{
				returnDictionary = zylinderRueckgabe.ToDictionary();

				// Barcode verschlüsseln
				string key = "tmplZylinderBarcode";
				try
				{
					if (returnDictionary.TryGetValue(key, out string tmplBarcode) && !string.IsNullOrEmpty(tmplBarcode))
					{
						returnDictionary.Remove(key);
						string barcode = myBarcode.EncryptBarcode(tmplBarcode);
						returnDictionary.Add(key, barcode);
					}
				}
				catch (Exception)
				{
					// ignored
				}
			}

			if (objekt is KeyZylinder)
			{
				returnDictionary = ((KeyZylinder)objekt).ToDictionary();
				// Barcode verschlüsseln
				string key = "tmplZylinderBarcode";
				try
				{
					if (returnDictionary.TryGetValue(key, out string tmplBarcode) && !string.IsNullOrEmpty(tmplBarcode))
					{
						returnDictionary.Remove(key);
						string barcode = myBarcode.EncryptBarcode(tmplBarcode);
						returnDictionary.Add(key, barcode);
					}
				}
				catch (Exception)
				{
					// ignored
				}
			}

			if (objekt is KeySchluessel sc)
			{
				returnDictionary = sc.ToDictionary();
				// Barcode verschlüsseln
				string key = "tmplSchluesselBarcode";
				try
				{
					if (returnDictionary.TryGetValue(key, out string tmplBarcode) && !string.IsNullOrEmpty(tmplBarcode))
					{
						returnDictionary.Remove(key);
						string barcode = myBarcode.EncryptBarcode(tmplBarcode);
						returnDictionary.Add(key, barcode);
					}
				}
				catch (Exception)
				{
					// ignored
				}
			}

			// The types from here on pass their ToDictionary result through without a barcode
			// step.
			if (objekt is KeyJournalReportEntry jre)
			{
				returnDictionary = jre.ToDictionary();
			}

			if (objekt is KeyHistorieReportEntry hre)
			{
				returnDictionary = hre.ToDictionary();
			}

			if (objekt is KeyPerson kp)
			{
				returnDictionary = kp.ToDictionary();
			}

			if (objekt is KeyLiegenschaft kl)
			{
				returnDictionary = kl.ToDictionary();
			}

			if (objekt is KeyAnlage ka)
			{
				returnDictionary = ka.ToDictionary();
			}

			if (objekt is KeyObjekt ko)
			{
				returnDictionary = ko.ToDictionary();
			}

			if (objekt is KeyTuer kt)
			{
				returnDictionary = kt.ToDictionary();
			}

			if (objekt is KeySchliessanlage kss)
			{
				returnDictionary = kss.ToDictionary();
			}

			if (objekt is KeySchluesselkasten kk)
			{
				returnDictionary = kk.ToDictionary();
			}

			if (objekt is KeySchluesselgruppe kg)
			{
				returnDictionary = kg.ToDictionary();
			}

			if (objekt is KeyLageplan lp)
			{
				returnDictionary = lp.ToDictionary();
			}

			if (objekt is KeyEntleiheInformationen info)
			{
				returnDictionary = info.ToDictionary();
			}

			if (objekt is KeyBestandElement be)
			{
				returnDictionary = be.ToDictionary();
			}

			// An exception thrown by a ToDictionary call is not caught here and reaches the
			// caller.
			return returnDictionary;
		}

		/// <summary>
		/// Errors the barcode helper reports during encryption end here, because the handler body
		/// is empty.
		/// </summary>
		private static void MyBarcode_ErrorFired(object sender, KeyErrorEventArg e)
		{

		}


		///<summary>
		/// Dient zur Ersetzung des Header mit Hilfe von Informationen aus der Entlehneinformation
		/// </summary>
		public static string[] ReplaceHeaderWithValues(string[] header, object entleihe)
		{
			// A null header or object yields null rather than an empty array.
			if (header == null)
				return null;

			if (entleihe == null)
				return null;

			// The result has the same length as header, with one output cell per input cell.
			int headerLength = header.GetLength(0);
			string[] returnarray = new string[header.GetLength(0)];

			// Erstellen des Dictionaries
			Dictionary<string, string> replacementDictionary = GetDictionary(entleihe);
			if (replacementDictionary == null)
				return null;

			for (int n = 0; n < headerLength; n++)
			{
				// Each header cell is used as the lookup key. Unknown keys become empty strings,
				// and a null cell makes TryGetValue throw ArgumentNullException. Example: header
				// {"tmplSchluesselBarcode", "Spalte"} for a key whose dictionary lacks "Spalte"
				// gives {encrypted barcode, ""}.
				if (replacementDictionary.TryGetValue(header[n], out string newValue))
				{
					returnarray[n] = newValue;
				}
				else
				{
					returnarray[n] = string.Empty;
				}
			}

			return returnarray;
		}
	}
}
