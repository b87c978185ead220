/*
 * Writes each valid return from Liste as an eight-column headerless CSV record into a StreamWriter
 * that the caller supplies. An empty list sets ZeroElements and returns false. Otherwise SetAnzahl
 * gets the full count, and AddToDone follows every record written.
 */
using KBCsv;
using System.IO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ExportAlleRueckgaben : ExportKeyCsv
    {
        /// <summary>
        /// Methode, die zum Schreiben im Processlauf aufgerufen wird. Kann bei der abgeleiteten Klasse um Methoden erweitert werden.
        /// </summary>
        public override bool WriteAllElements(StreamWriter stream)
        {
            if ((Liste as KeyRueckgabeCollection).Count == 0)
            {
                SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }
            SetAnzahl((Liste as KeyRueckgabeCollection).Count);
            using (CsvWriter cw = new CsvWriter(stream))
            {
                cw.ForceDelimit = true;
                cw.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
                foreach (KeyRueckgabe element in Liste as KeyRueckgabeCollection)
                {
                    if (element.IsValid() == true)
                    {
                        // AusleihDatum is cut to a short date, while RueckgabeDatum goes through
                        // plain ToString. Its text therefore follows that type's default format,
                        // and for a DateTime it includes the time.
                        cw.WriteRecord(new string[]{ element.Anzahl.ToString(),
element.AusleihDatum.ToShortDateString(),
element.AusleihTyp.ToString(),
element.Bemerkung,
element.BetroffenerArtikel,
element.Id,
element.RueckgabeDatum.ToString(),
element.RueckgabeVon});
                        AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
