/*
 * Loads a row-based key configuration from the first worksheet of an Excel file into Liste, using
 * Syncfusion XlsIO. LoadConfigFile resets FehlerCode and Liste, then checks in turn that the file
 * exists, the identifier in cell A1 and the data rows. A failure it detects sets FehlerCode first
 * and then calls LogFehler, which logs the code's description and raises OnError through Error.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using Syncfusion.XlsIO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Logging;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
    public class ConfigHelper
    {
		// Eigenschaften
		private DokumentenFehlercode myFehlerCode;
		public DokumentenFehlercode FehlerCode
		{
			get { return myFehlerCode; }
		}

		// Ereignisse
		/// <summary>
		/// Fehlerevent
		/// </summary>
		public event EventHandler<FehlerEventArgs> OnError;

		public ObservableCollection<KeyConfigData> Liste { get; private set; }

		public bool LoadConfigFile(string fileName, string identifier)
		{
			// Definition des Domumentinhaltes

			// 001.2
			// Identifier in Zelle A1
			// Zeilennummer, KeyPropertyName, AnzeigeName, Datentaype, Eingabepflicht

			// Configpfad erstellen
			string configPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config");
			// fileName is taken relative to the config folder under the application base
			// directory.
			string fileNameWithPath = Path.Combine(configPath, fileName);

			myFehlerCode = DokumentenFehlercode.None;
			// A new collection is created on every call, so code holding the previous Liste
			// instance does not see the new rows.
			Liste = new ObservableCollection<KeyConfigData>();

			FileInfo fi = new FileInfo(fileNameWithPath);
			if (!fi.Exists)
			{
				myFehlerCode = DokumentenFehlercode.TemplateIsNull;
				LogFehler();
				return false;
			}
			ExcelEngine excelEngine = new ExcelEngine();
			try
			{
				IWorkbook workbook = excelEngine.Excel.Workbooks.Open(fileNameWithPath);
				IWorksheet sheet = workbook.Worksheets[0];

				string id = sheet["A1"].Text;
				// Plain string equality: the A1 text must match identifier exactly, including case
				// and surrounding spaces.
				if (id != identifier)
				{
					myFehlerCode = DokumentenFehlercode.WrongIdentifier;
					LogFehler();
					return false;
				}
				// Lesen, bis Spalte A leer ist
				int n = 3;
				// Reading starts at row 3, and columns 1 to 9 fill Feld1 to Feld9. The first row
				// with an empty column A ends the list, and row 256 is the last row read. Example:
				// rows 3 to 5 filled and row 6 empty in column A gives three entries and true.
				do
				{
					KeyConfigData cd = new KeyConfigData
                    {
	                    Feld1 = sheet[n, 1].Text, Feld2 = sheet[n, 2].Text, Feld3 = sheet[n, 3].Text,
	                    Feld4 = sheet[n, 4].Text, Feld5 = sheet[n, 5].Text, Feld6 = sheet[n, 6].Text,
	                    Feld7 = sheet[n, 7].Text, Feld8 = sheet[n, 8].Text, Feld9 = sheet[n, 9].Text
                    };
					if (string.IsNullOrEmpty(cd.Feld1))
						break;

					Liste.Add(cd);
					n = n + 1;
				} while (n <= 256);

			}
			catch (Exception)
			{
				// Any exception while opening or reading returns false without logging or raising
				// OnError, and rows already added stay in Liste.
				return false;
			}

			return true;
		}

		private void LogFehler()
		{
			string text = myFehlerCode.GetEnumDescription();
			LogMain.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.ToString(), text);
			Error(new FehlerEventArgs("EventConfigHelper", "ConfigHelper", text));
		}

		/// <summary>
		/// Invoke event
		/// </summary>
		/// <param name="e"></param>
		protected void Error(FehlerEventArgs e)
		{
			OnError?.Invoke(this, e);
		}

	}
}
