/*
 * Writes each valid barcode from Liste as one headerless CSV record into a StreamWriter that the
 * caller supplies. An empty list stops at once with the ZeroElements code and returns false.
 * Otherwise SetAnzahl receives the full list size before writing, and AddToDone is called once for
 * each record actually written.
 */
using KBCsv;
using System.IO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ExportAlleBarcodes : ExportKeyCsv
    {
        /// <summary>
        /// Methode, die zum Schreiben im Processlauf aufgerufen wird. Kann bei der abgeleiteten Klasse um Methoden erweitert werden.
        /// </summary>
        public override bool WriteAllElements(StreamWriter stream)
        {
            if ((Liste as KeyBarcodeCollection).Count == 0)
            {
                SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }
            SetAnzahl((Liste as KeyBarcodeCollection).Count);
            using (CsvWriter cw = new CsvWriter(stream))
            {
                // Delimiting every value and taking the separator from the standard settings gives
                // this file the same format as the other exports.
                cw.ForceDelimit = true;
                cw.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
                foreach (KeyBarcode element in Liste as KeyBarcodeCollection)
                {
                    if (element.IsValid() == true)
                    {
                        cw.WriteRecord(new string[]{ element.BarcodeText,
element.BarcodeTyp.ToString(),
element.ElementId,
element.Feld1,
element.Feld2,
element.Feld3,
element.Feld4,
element.Feld5,
element.Id});
                        AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
