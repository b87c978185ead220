/*
 * Exports the valid site plans from Liste to CSV along two paths. WriteElements opens its own file
 * at Dateiname and writes a header row followed by four-column records, without touching the
 * progress counters. WriteAllElements writes five-column records with no header into the caller's
 * stream and reports progress through SetAnzahl and AddToDone. Both paths stop with ZeroElements
 * and return false on an empty list.
 */
using KBCsv;
using System.IO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
	public class ExportAlleLageplaeneCsv : ExportKeyCsv
    {
		/// <summary>
		/// Methode, die zum Schreiben im Processlauf aufgerufen wird. Kann bei der abgeleiteten Klasse um Methoden erweitert werden.
		/// </summary>
		public override bool WriteElements()
		{
			if ((Liste as KeyLageplanCollection).Count == 0)
			{
				SetFehlerCode(ExportFehlercode.ZeroElements);
				return false;
			}
			// Constructing a StreamWriter from a path creates the file, or overwrites it if it
			// already exists.
			using (StreamWriter sw = new StreamWriter(Dateiname))
			{
				using (CsvWriter cw = new CsvWriter(sw))
				{
					cw.ForceDelimit = true;
					cw.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
					// The header names must keep the order of the four fields written for each
					// record below.
					cw.WriteRecord(new string[] { "lageplanbezeichnung", "lageplandateiname", "lageplanbemerkung", "lageplansyncid" });
					foreach (KeyLageplan element in Liste as KeyLageplanCollection)
					{
						if (element.IsValid() == true)
						{
							cw.WriteRecord(new string[]{
element.Bezeichnung,
element.Dateiname,
element.Bemerkung,
element.SyncId});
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
            if ((Liste as KeyLageplanCollection).Count == 0)
            {
                SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }
            SetAnzahl((Liste as KeyLageplanCollection).Count);
            using (CsvWriter cw = new CsvWriter(stream))
            {
                cw.ForceDelimit = true;
                cw.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
                foreach (KeyLageplan element in Liste as KeyLageplanCollection)
                {
                    if (element.IsValid() == true)
                    {
                        // The column order here differs from the headed file: Bemerkung comes
                        // first and Id is added.
                        cw.WriteRecord(new string[]{ element.Bemerkung,
element.Bezeichnung,
element.Dateiname,
element.Id,
element.SyncId});
                        AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
