/*
 * Exports the valid properties from Liste to CSV along two paths that share the same empty-list
 * check, which sets ZeroElements and returns false. WriteElements creates or overwrites the file
 * at Dateiname and writes a header plus four columns per property. WriteAllElements writes
 * thirteen columns with no header into the caller's stream, starting with the eight address
 * fields, and reports progress through SetAnzahl and AddToDone.
 */
using KBCsv;
using System.IO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ExportAlleLiegenschaftenCsv : ExportKeyCsv
    {
		/// <summary>
		/// Methode, die zum Schreiben im Processlauf aufgerufen wird. Kann bei der abgeleiteten Klasse um Methoden erweitert werden.
		/// </summary>
		public override bool WriteElements()
		{
			if ((Liste as KeyLiegenschaftCollection).Count == 0)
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
					// The four header names follow the order of the record fields below.
					cw.WriteRecord(new string[] { "liegenschaftbezeichnung", "liegenschaftkurzbezeichnung", "liegenschaftbemerkung", "liegenschaftsyncid" });
					foreach (KeyLiegenschaft element in Liste as KeyLiegenschaftCollection)
					{
						if (element.IsValid() == true)
						{
							cw.WriteRecord(new string[]{
element.Bezeichnung,
element.Kurzbezeichnung,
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
            if ((Liste as KeyLiegenschaftCollection).Count == 0)
            {
                SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }
            // Anzahl is the full list size, so any invalid properties the loop skips leave the
            // done count below it.
            SetAnzahl((Liste as KeyLiegenschaftCollection).Count);
            using (CsvWriter cw = new CsvWriter(stream))
            {
                cw.ForceDelimit = true;
                cw.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
                foreach (KeyLiegenschaft element in Liste as KeyLiegenschaftCollection)
                {
                    if (element.IsValid() == true)
                    {
                        // Adresse is read without a null check, so every valid property needs one.
                        // Its eight values come before the property's own five.
                        cw.WriteRecord(new string[]{ element.Adresse.Adresse1,
element.Adresse.Adresse2,
element.Adresse.Id,
element.Adresse.Land,
element.Adresse.Name1,
element.Adresse.Name2,
element.Adresse.Ort,
element.Adresse.Postleitzahl,
element.Bemerkung,
element.Bezeichnung,
element.Id,
element.Kurzbezeichnung,
element.SyncId});
						AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
