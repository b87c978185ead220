/*
 * Writes each valid loan from Liste as a headerless CSV record into a StreamWriter that the caller
 * supplies, and returns false with ZeroElements when the list is empty. SetAnzahl gets the full
 * list size first, while AddToDone counts only the elements that pass IsValid. With 5 elements of
 * which 1 is invalid, the tally ends at 4 of 5.
 */
using KBCsv;
using System.IO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ExportAlleEntleihen : ExportKeyCsv
    {
        /// <summary>
        /// Methode, die zum Schreiben im Processlauf aufgerufen wird. Kann bei der abgeleiteten Klasse um Methoden erweitert werden.
        /// </summary>
        public override bool WriteAllElements(StreamWriter stream)
        {
            if ((Liste as KeyEntleiheCollection).Count == 0)
            {
                SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }
            SetAnzahl((Liste as KeyEntleiheCollection).Count);
            using (CsvWriter cw = new CsvWriter(stream))
            {
                cw.ForceDelimit = true;
                cw.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
                foreach (KeyEntleihe element in Liste as KeyEntleiheCollection)
                {
                    if (element.IsValid() == true)
                    {
                        // Both dates use ToShortDateString, which keeps only the date part, in the
                        // current culture's short pattern.
                        cw.WriteRecord(new string[]{ element.Anzahl.ToString(),
element.AusgeliehenAn,
element.AusgeliehenerArtikel,
element.AusleihDatum.ToShortDateString(),
element.AusleihTyp.ToString(),
element.Bemerkung,
element.Dauerleihe.ToString(),
element.Id,
element.RueckgabeDatum.ToShortDateString()});
                        AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
