/*
 * Exports the valid locking systems from Liste to CSV in two layouts. WriteElements creates or
 * overwrites the file at Dateiname and writes a header plus five columns per system.
 * WriteAllElements writes twenty-two columns with no header into the caller's stream and reports
 * progress through SetAnzahl and AddToDone. Both paths return false with ZeroElements when the
 * list is empty.
 */
using KBCsv;
using System.IO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ExportAlleSchliessanlagenCsv : ExportKeyCsv
    {
		/// <summary>
		/// Methode, die zum Schreiben im Processlauf aufgerufen wird. Kann bei der abgeleiteten Klasse um Methoden erweitert werden.
		/// </summary>
		public override bool WriteElements()
		{
			if ((Liste as KeySchliessanlageCollection).Count == 0)
			{
				SetFehlerCode(ExportFehlercode.ZeroElements);
				return false;
			}
			// The file is opened only after the empty check, so an empty list leaves any existing
			// file at Dateiname untouched.
			using (StreamWriter sw = new StreamWriter(Dateiname))
			{
				using (CsvWriter cw = new CsvWriter(sw))
				{
					cw.ForceDelimit = true;
					cw.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
					// The header order must match the five fields written per record: Bezeichnung,
					// AnlagenNummer, Bemerkung, SyncId, Kundennummer.
					cw.WriteRecord(new string[] { "schliessanlagebezeichnung", "schliessanlageanlagennummer", "schliessanlagebemerkung", "schliessanlagesyncid", "schliessanlagekundennummer" });
					foreach (KeySchliessanlage element in Liste as KeySchliessanlageCollection)
					{
						if (element.IsValid() == true)
						{
							cw.WriteRecord(new string[]{
element.Bezeichnung,
element.AnlagenNummer,
element.Bemerkung,
element.SyncId,
element.Kundennummer});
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
            if ((Liste as KeySchliessanlageCollection).Count == 0)
            {
                SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }
            // This is the full list size, so the done count ends lower whenever IsValid rejects an
            // element.
            SetAnzahl((Liste as KeySchliessanlageCollection).Count);
            using (CsvWriter cw = new CsvWriter(stream))
            {
                cw.ForceDelimit = true;
                cw.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
                foreach (KeySchliessanlage element in Liste as KeySchliessanlageCollection)
                {
                    if (element.IsValid() == true)
                    {
                        // Standort and Hersteller each contribute the same eight address fields in
                        // the same order, at columns 1 to 8 and 12 to 19. Both are read without
                        // null checks, so a valid system needs both to be set.
                        cw.WriteRecord(new string[]{ element.Standort.Adresse1,
element.Standort.Adresse2,
element.Standort.Id,
element.Standort.Land,
element.Standort.Name1,
element.Standort.Name2,
element.Standort.Ort,
element.Standort.Postleitzahl,
element.Bemerkung,
element.AnlagenNummer,
element.Bezeichnung,
element.Hersteller.Adresse1,
element.Hersteller.Adresse2,
element.Hersteller.Id,
element.Hersteller.Land,
element.Hersteller.Name1,
element.Hersteller.Name2,
element.Hersteller.Ort,
element.Hersteller.Postleitzahl,
element.Id,
element.Kundennummer,
element.SyncId});
						AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
