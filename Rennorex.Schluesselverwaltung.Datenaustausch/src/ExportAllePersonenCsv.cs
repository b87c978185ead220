/*
 * Exports the valid persons from Liste to CSV in two layouts. WriteElements writes a header and
 * fourteen columns to a file it creates or overwrites at Dateiname, without counting progress.
 * WriteAllElements writes twenty-one columns with no header into the caller's stream, sets
 * SetAnzahl to the full list size and calls AddToDone for each written person. An empty list ends
 * either path with ZeroElements and a return value of false.
 */
using KBCsv;
using System.IO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ExportAllePersonenCsv : ExportKeyCsv
    {
		/// <summary>
		/// Methode, die zum Schreiben im Processlauf aufgerufen wird. Kann bei der abgeleiteten Klasse um Methoden erweitert werden.
		/// </summary>
		public override bool WriteElements()
		{
			if ((Liste as KeyPersonCollection).Count == 0)
			{
				SetFehlerCode(ExportFehlercode.ZeroElements);
				return false;
			}
			using (StreamWriter sw = new StreamWriter(Dateiname))
			{
				using (CsvWriter cw = new CsvWriter(sw))
				{
					cw.ForceDelimit = true;
					cw.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
					// These fourteen names map by position onto the fourteen values written for
					// each person below, so both lists must change together.
					cw.WriteRecord(new string[] { "personabteilung", "personanrede", "personemail", "personhandy", "personpersonalnummer", "persontelefon", "personsyncid", "personname1", "personname2", "personadresse1", "personadresse2", "personplz", "personort", "personland"});
					foreach (KeyPerson element in Liste as KeyPersonCollection)
					{
						if (element.IsValid() == true)
						{
							// Adresse is dereferenced directly, so a valid person must carry a
							// non-null address.
							cw.WriteRecord(new string[]{
element.Abteilung,
element.Anrede,
element.Email,
element.Handy,
element.Personalnummer,
element.Telefon,
element.SyncId,
element.Adresse.Name1,
element.Adresse.Name2,
element.Adresse.Adresse1,
element.Adresse.Adresse2,
element.Adresse.Postleitzahl,
element.Adresse.Ort,
element.Adresse.Land});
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
            if ((Liste as KeyPersonCollection).Count == 0)
            {
                SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }
            // This count is taken before filtering, so it includes persons that IsValid will skip.
            SetAnzahl((Liste as KeyPersonCollection).Count);
            using (CsvWriter cw = new CsvWriter(stream))
            {
                cw.ForceDelimit = true;
                cw.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
                foreach (KeyPerson element in Liste as KeyPersonCollection)
                {
                    if (element.IsValid() == true)
                    {
                        // The first eight values are address fields, followed by the person's own
                        // fields. Austritt is rendered as a short date in the current culture, and
                        // Ausgetreten through ToString.
                        cw.WriteRecord(new string[]{ element.Adresse.Adresse1,
element.Adresse.Adresse2,
element.Adresse.Id,
element.Adresse.Land,
element.Adresse.Name1,
element.Adresse.Name2,
element.Adresse.Ort,
element.Adresse.Postleitzahl,
element.Bemerkung,
element.Abteilung,
element.Anrede,
element.Ausgetreten.ToString(),
element.Austritt.ToShortDateString(),
element.Authentisierung,
element.Bemerkung,
element.Email,
element.Handy,
element.Id,
element.Personalnummer,
element.SyncId,
element.Telefon});
                        AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
