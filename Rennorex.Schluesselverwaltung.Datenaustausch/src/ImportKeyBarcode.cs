/*
 * Reads barcode rows from CSV records into the inherited observable list, then writes that list to
 * the database. ImportFromCsvAll maps fixed column positions onto a KeyBarcode, counts every
 * record through AddToDone and keeps only entries that pass IsValid. SaveToDatenbank resets the
 * saved counter, clears existing barcodes unless appending, and writes the kept entries in list
 * order. Errors from the database writer are passed on through ErrorFired, so records must be
 * imported before saving for anything to be written.
 */
using KBCsv;
using System;
using System.Collections.ObjectModel;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    internal class ImportKeyBarcode : ImportCsv
    {
        #region Delegates **************************************************************************************************************************************

        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        #endregion Delegates

        #region Events *****************************************************************************************************************************************

        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };

        #endregion Events

        #region Methods ****************************************************************************************************************************************

        /// <summary>
        /// Passes database errors on with the importer, not the database object, as sender.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            // Invoked without a null check, as ErrorFired starts with an empty handler.
            ErrorFired.Invoke(this, e);
        }

        #endregion Methods

        public ImportKeyBarcode()
        {
            // The import and save methods cast Liste to ObservableCollection<KeyBarcode>, so the
            // list must have exactly this type.
            SetListe(new ObservableCollection<KeyBarcode>());
        }

        public override void ImportFromCsvAll(DataRecord record)
        {
            // Column layout: 0 barcode text, 1 type, 2 element id, 3 to 7 Feld1 to Feld5, 8 id.
            KeyBarcode barcode = new KeyBarcode { Id = record[8], BarcodeText = record[0], ElementId = record[2], Feld1 = record[3], Feld2 = record[4],
                                                  Feld3 = record[5], Feld4 = record[6], Feld5 = record[7] };

            // A non-numeric type column leaves BarcodeTyp at its default and does not reject the
            // row.
            if (int.TryParse(record[1], out int result))
            {
                barcode.BarcodeTyp = result;
            }

            // The record is counted before validation, so the done count includes rows that are
            // later dropped.
            AddToDone();
            if (barcode.IsValid())
            {
                (Liste as ObservableCollection<KeyBarcode>).Add(barcode);
            }
        }

        public override void SaveToDatenbank(bool append)
        {
            ResetAnzahl();
            DatenbankKeyBarcode db = new DatenbankKeyBarcode();
            // The handler is attached before the first database call so that its errors reach this
            // importer's subscribers.
            db.ErrorFired += Daten_ErrorFired;
            if (!append)
            {
                db.RemoveAll();
            }

            if (Liste is ObservableCollection<KeyBarcode> l && l.Count > 0)
            {
                foreach (KeyBarcode barcode in l)
                {
                    // The first failed write ends the save and keeps the entries already written.
                    // For example, a failure on the third of five entries leaves the count at 2.
                    if (!db.SchreibeBarcode(barcode, true))
                    {
                        return;
                    }

                    AddToAnzahl();
                }
            }
        }
    }
}
