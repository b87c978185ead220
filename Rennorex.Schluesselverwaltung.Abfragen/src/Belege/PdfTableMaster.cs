using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocIO;
using System;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using System.IO;
using Syncfusion.Pdf.Barcode;
using Syncfusion.Pdf.Grid;
using System.Drawing;

namespace Rennorex.Schluesselverwaltung.Abfragen.Belege
{

    /// <summary>
    /// Klasse für PDF Ausgabe der Daten
    /// </summary>
    public class PdfTableMaster
    {


        /// <summary>
        /// Konstruktor von PdfTableMaster
        /// </summary>
        public PdfTableMaster()
        {

        }



        /// <summary>
        /// Error Event and Event Handler
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired = delegate { };
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            ErrorFired(this, e);
        }


        #region properties

        /// <summary>
        /// Übergabefeld für die Daten
        /// </summary>
        private string[,] daten;

        /// <summary>
        /// Verschlüsselter Barcode-Text für die Tabellenzelle
        /// </summary>
        private string barcodeText;


        /// <summary>
        /// Property für das PDF Document der Barcode Ausgabe
        /// </summary>
        public PdfDocument BarcodePdfDocument { get; set; }

        /// <summary>
        /// Property für die Pdfseite des Barcode Tabellene enthaltenden PDfDocuments
        /// </summary>
        public PdfPage BarcodePdfDocumentPage { get; set; }

        #endregion

        #region public methods



        /// <summary>
        /// Draws a Code 39 barcode into the second cell of the first body row while the grid is
        /// being laid out. It draws on BarcodePdfDocumentPage, so that property must point at the
        /// page the grid is drawn on before the grid's Draw call.
        /// </summary>
        private void PdfGrid_BeginCellLayout(object sender, PdfGridBeginCellLayoutEventArgs args)
        {
            //Check if the row index is 0 and cell index is 1.
            if (args.RowIndex == 0 && args.CellIndex == 1 && !args.IsHeaderRow)
            {
                // A new barcode object is created on each qualifying callback. Only one cell
                // matches, so only one barcode is drawn per document.
                PdfCode39Barcode b = new PdfCode39Barcode();

                //Set the height of the barcode.
                b.BarHeight = 45f;

                //Set the barcode text.
                b.Text = this.barcodeText;

                // The barcode is offset 5 points into the cell. A 45-point bar plus that margin
                // fits inside the 70-point row height set in CreateSingleDocument.
                b.Draw(this.BarcodePdfDocumentPage, new PointF(args.Bounds.X + 5f, args.Bounds.Y + 5f));

            }
        }





        /// <summary>
        /// Virtuelle Methode um von der abgeleiteten Klasse die Daten zu erhalten
        /// </summary>
        public virtual void GetData()
        {
            // The base version only clears the field. Derived classes supply the real data.
            daten = null;
        }


        /// <summary>
        /// Methode erstellt ein PDF Document anhand des übergebenen Namens (newFileName) und 
        /// der übergebenen Daten des KeyMerge
        /// Es wird eine PDF Tabelle mit dem Barcode erstellt, das Document in die Datenbank
        /// hochgeladen und das DocumentSet aktualisiert
        /// </summary>
        /// <param name="newFileName"></param>
        /// <param name="daten"></param>
        /// <param name="mode"></param>
        public string CreateSingleDocument(string newFileName, KeyMergeData daten, KeyBarcodeHelper.BarcodeMode mode)
        {
            // The user name is read up front so the same value is written in step 8.
            string userName = Datenfunktionen.GetCurrentUserName();


            // 1. erstellen DocumentSet und liefern ID
            var newDocSetId = DatenbankKeyDocument.CreateNewDocumentSet(mode, daten);
            // A null id means no document set was created, so no file or upload follows.
            if (newDocSetId == null)
            {
                return null;
            }

            //  2. erstellen Barcode für die ID
            DatenbankKeyBarcode barcodeDB = new DatenbankKeyBarcode();
            // Errors from barcode creation are passed on through this class's ErrorFired event.
            barcodeDB.ErrorFired += Daten_ErrorFired;

            string barcode = barcodeDB.EncryptBarcodeForReport(newDocSetId);
            if (barcode == null) { return null; }
            this.barcodeText = barcode;



            // 3. festlegen Dateiname des PDF
            string newFile = newFileName;
            if (newFileName == null)
            {
                // With no given name, the file goes to the temp folder as barcode, "###", a new
                // GUID and ".pdf". The GUID keeps repeated calls with the same barcode from
                // overwriting each other.
                newFile = System.IO.Path.GetTempPath() + barcode + "###" + System.Guid.NewGuid().ToString() + ".pdf";
            }


            this.BarcodePdfDocument = new PdfDocument();

            //  4. einfügen Seite in das PDF
            this.BarcodePdfDocumentPage = this.BarcodePdfDocument.Pages.Add();

            //  5. einfügen Tabelle mit dem Barcode in das PDF
            PdfGrid pdfGrid = new PdfGrid();
            pdfGrid.Columns.Add(2);
            pdfGrid.Rows.Add();
            // Touching Rows[0] requires the grid to already hold a row. The 70-point height has to
            // leave room for the 45-point barcode.
            pdfGrid.Rows[0].Height = 70f;

            // The handler must be attached before Draw, because the barcode is painted only during
            // layout.
            pdfGrid.BeginCellLayout += this.PdfGrid_BeginCellLayout;
            pdfGrid.Draw(this.BarcodePdfDocumentPage, new PointF(10, 10));

            // 6. PDF speichern 
            this.BarcodePdfDocument.Save(newFile);
            // Closing with true releases the document, so BarcodePdfDocument must not be reused
            // after this line.
            this.BarcodePdfDocument.Close(true);


            // 7. PDF Upload in DB
            string objectId = DatenbankBuckets.UploadDocument(newFile, newDocSetId);
            // The document set is updated only once an object id exists. A failed upload leaves
            // the set without file data and returns null.
            if (objectId == null) { return null; }

            // 8. DocumentSet upgedatet
            if (!DatenbankKeyDocument.UpdateDocumentSet(newDocSetId, newFile, objectId, "##reportid", barcode, "##username", userName))
            {
                return null;
            }

            return newFile;
        }



        #endregion
    }






}
