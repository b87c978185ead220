/*
 * Writes each valid site-plan element from Liste as a six-column headerless CSV record into a
 * StreamWriter that the caller supplies. An empty list sets ZeroElements and returns false before
 * anything is written. Otherwise SetAnzahl receives the full count, and AddToDone follows each
 * written record.
 */
using KBCsv;
using System.IO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ExportAlleLageplanElementeCsv : ExportKeyCsv
    {
        /// <summary>
        /// Methode, die zum Schreiben im Processlauf aufgerufen wird. Kann bei der abgeleiteten Klasse um Methoden erweitert werden.
        /// </summary>
        public override bool WriteAllElements(StreamWriter stream)
        {
            if ((Liste as KeyLageplanElementCollection).Count == 0)
            {
                SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }
            SetAnzahl((Liste as KeyLageplanElementCollection).Count);
            using (CsvWriter cw = new CsvWriter(stream))
            {
                cw.ForceDelimit = true;
                cw.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
                foreach (KeyLageplanElement element in Liste as KeyLageplanElementCollection)
                {
                    if (element.IsValid() == true)
                    {
                        // Element and Lageplan are written as stored, while EntityTyp and both
                        // offsets are turned into text through ToString.
                        cw.WriteRecord(new string[]{ element.Element,
element.EntityTyp.ToString(),
element.Id,
element.Lageplan,
element.OffsetX.ToString(),
element.OffsetY.ToString()});
                        AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
