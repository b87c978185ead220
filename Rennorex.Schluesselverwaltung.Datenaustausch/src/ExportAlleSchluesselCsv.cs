using KBCsv;
using System.Globalization;
using System.IO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    /// <summary>
    /// Has two paths: a headed file of its own, and headerless records into a shared stream.
    /// </summary>
    public class ExportAlleSchluesselCsv : ExportKeyCsv
    {
		/// <summary>
		/// Methode, die zum Schreiben im Processlauf aufgerufen wird. Kann bei der abgeleiteten Klasse um Methoden erweitert werden.
		/// </summary>
		public override bool WriteElements()
		{
			// An empty list sets ZeroElements and returns false before the file is created.
			if ((Liste as KeySchluesselCollection).Count == 0)
			{
				SetFehlerCode(ExportFehlercode.ZeroElements);
				return false;
			}
			// Creates or overwrites the file named by Dateiname.
			using (StreamWriter sw = new StreamWriter(Dateiname))
			{
				using (CsvWriter cw = new CsvWriter(sw))
				{
					cw.ForceDelimit = true;
					cw.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
					// The eleven header names must stay in the same order as the fields in each
					// record below.
					cw.WriteRecord(new string[] { "schluesselart", "schluesselausleihbar", "schluesselbemerkung", "schluesselbestand", "schluesselbezeichnung", "schluesselpraegung", "schluesselleihfrist", "schluesselsuffix", "schluesselsyncid", "schluesseltyp", "schluesselnummer" });
					foreach (KeySchluessel element in Liste as KeySchluesselCollection)
					{
						if (element.IsValid() == true)
						{
							// Numbers and flags are formatted with CurrentCulture, so the output
							// matches the other path only while the culture is the same.
							cw.WriteRecord(new string[]{
element.Art,
element.Ausleihbar.ToString(CultureInfo.CurrentCulture),
element.Bemerkung,
element.Bestand.ToString(CultureInfo.CurrentCulture),
element.Bezeichnung,
element.Praegung,
element.Leihfrist.ToString(CultureInfo.CurrentCulture),
element.Suffix,
element.SyncId,
element.Typ,
element.Nummer});
						}
					}
				}
			}

			return true;
		}
		/// <summary>
		/// Methode, die zum Schreiben im Processlauf aufgerufen wird. Kann bei der abgeleiteten Klasse um Methoden erweitert werden.
		/// </summary>
		public override bool WriteAllElements(StreamWriter stream)
        {
            // An empty list sets ZeroElements and returns false before anything is written or
            // counted.
            if ((Liste as KeySchluesselCollection).Count == 0)
            {
                SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }
            SetAnzahl((Liste as KeySchluesselCollection).Count);
            using (CsvWriter cw = new CsvWriter(stream))
            {
                cw.ForceDelimit = true;
                cw.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
                foreach (KeySchluessel element in Liste as KeySchluesselCollection)
                {
                    if (element.IsValid() == true)
                    {
                        // This path adds Id and Schluesselgruppe, and its column order
                        // differs from the headed file.
                        cw.WriteRecord(new string[]{ element.Art,
element.Ausleihbar.ToString(),
element.Bemerkung,
element.Bestand.ToString(),
element.Bezeichnung,
element.Id,
element.Leihfrist.ToString(),
element.Nummer,
element.Praegung,
element.Schluesselgruppe,
element.Suffix,
element.SyncId,
element.Typ});
                        AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
