/*
 * Writes a KeySchluesselkastenCollection held in Liste to CSV in two layouts. WriteElements
 * creates the file Dateiname with a header row and three columns per key box. WriteAllElements
 * writes headerless thirteen-column rows, including Standort and the responsible person's Id, to a
 * StreamWriter the caller supplies. Both refuse an empty collection with
 * ExportFehlercode.ZeroElements and skip entries that fail IsValid.
 */
using System;
using System.IO;
using KBCsv;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ExportAlleSchluesselkastenCsv : ExportKeyCsv
    {

        public ExportAlleSchluesselkastenCsv()
        {
        }

        public override bool WriteElements()
        {
            // Returning here, before the StreamWriter is opened, leaves any existing file with
            // this name untouched.
            if ((Liste as KeySchluesselkastenCollection).Count == 0)
            {
                SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }

            using (var stream = new StreamWriter(Dateiname))
            {
                using (CsvWriter writer = new CsvWriter(stream))
                {
                    // ForceDelimit quotes every value, even ones without separators.
                    writer.ForceDelimit = true;
                    writer.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;
                    // Header names come from KeySchluesselkastenCsvFelder, in the same order as
                    // the values written below them.
                    writer.WriteRecord(KeySchluesselkastenCsvFelder.Feld1, KeySchluesselkastenCsvFelder.Feld2, KeySchluesselkastenCsvFelder.Feld3);
                    foreach (var schluesselkasten in (KeySchluesselkastenCollection) Liste)
                    {
                        if (schluesselkasten.IsValid())
                        {
                            writer.WriteRecord(schluesselkasten.Bezeichnung, schluesselkasten.Bemerkung,
                                schluesselkasten.SyncId);
                        }
                    }
                }
            }

            return true;
        }

        public override bool WriteAllElements(StreamWriter stream)
        {
            if ((Liste as KeySchluesselkastenCollection).Count == 0)
            {
                SetFehlerCode(ExportFehlercode.ZeroElements);
                return false;
            }

            // Anzahl gets the full count, invalid entries included, while AddToDone below counts
            // only rows actually written, so the two differ when entries fail IsValid.
            SetAnzahl(((KeySchluesselkastenCollection)Liste).Count);

            using (CsvWriter writer = new CsvWriter(stream))
            {
                writer.ForceDelimit = true;
                writer.ValueSeparator = KeyStandardSettings.StandardExportCsvChar;

                foreach (var elemente in (KeySchluesselkastenCollection)Liste)
                {

                    if (elemente.IsValid())
                    {
                        // No header is written, so a reader must rely on this order: eight
                        // Standort fields, then Bemerkung, Bezeichnung, Id, SyncId and
                        // Verantwortlich.Id.
                        writer.WriteRecord(
                            elemente.Standort.Adresse1,
                            elemente.Standort.Adresse2,
                            elemente.Standort.Id,
                            elemente.Standort.Land,
                            elemente.Standort.Name1,
                            elemente.Standort.Name2,
                            elemente.Standort.Ort,
                            elemente.Standort.Postleitzahl,
                            elemente.Bemerkung,
                            elemente.Bezeichnung,
                            elemente.Id,
                            elemente.SyncId,
                            elemente.Verantwortlich.Id);
                        AddToDone();
                    }
                }
            }

            return true;
        }
    }
}
