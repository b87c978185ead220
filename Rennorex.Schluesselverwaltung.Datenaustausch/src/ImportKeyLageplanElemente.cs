/*
 * Reads CSV records into KeyLageplanElement entries and saves them through static
 * DatenbankKeyLageplanElement calls. ImportFromCsvAll fills the inherited list, counting each
 * record and keeping only valid entries. SaveToDatenbank clears the table unless appending, then
 * writes the list in order and stops at the first failed write.
 */
using KBCsv;
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public class ImportKeyLageplanElemente : ImportCsv
    {
        #region  Constructor

        public ImportKeyLageplanElemente()
        {
            SetListe(new ObservableCollection<KeyLageplanElement>());
        }

        #endregion Constructor

        #region Methods ****************************************************************************************************************************************

        public override void ImportFromCsvAll(DataRecord record)
        {
            // Column layout: 0 element, 1 entity type, 2 id, 3 lageplan, 4 offset X, 5 offset Y.
            KeyLageplanElement element = new KeyLageplanElement {Id = record[2], Lageplan = record[3], Element = record[0] };
            if (int.TryParse(record[1], out int result))
            {
                element.EntityTyp = result;
            }
            // Offsets must be whole numbers. A value such as "12.5" fails to parse and leaves
            // OffsetX at its default instead of being rounded.
            if (int.TryParse(record[4], out int offsetX))
            {
                element.OffsetX = offsetX;
            }
            if (int.TryParse(record[5], out int offsetY))
            {
                element.OffsetY = offsetY;
            }

            // The record is counted before validation, so rejected rows still add to the done
            // count.
            AddToDone();
            if (element.IsValid())
            {
                (Liste as ObservableCollection<KeyLageplanElement>).Add(element);
            }
        }

        public override void SaveToDatenbank(bool append)
        {
            ResetAnzahl();
            if (!append)
            {
                DatenbankKeyLageplanElement.RemoveAll();
            }

            if (Liste is ObservableCollection<KeyLageplanElement> l && l.Count > 0)
            {
                foreach (KeyLageplanElement element in l)
                {
                    // A failed write ends the save. Earlier entries stay written and the count
                    // covers only those entries.
                    if (!DatenbankKeyLageplanElement.SchreibeLageplanElement(element, true))
                    {
                        return;
                    }

                    AddToAnzahl();
                }
            }
        }

        #endregion Methods
    }
}
