/*
 * Gives barcode records database access and renders barcode images with ZXing. Each instance
 * method creates its own DatenbankKeyBarcode and hooks its error event to Daten_ErrorFired, so
 * database errors are raised again through ErrorFired. The static methods take text and return a
 * Bitmap, or null for empty or whitespace text. CreateQrCode lets encoder exceptions through,
 * while CreateBarCode turns them into null. ErrorBitMap loads an image embedded in the assembly.
 */
using System;
using System.Drawing;
using System.Reflection;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace Rennorex.Schluesselverwaltung.BusinessLayer
{

    public class BusinessBarcode
    {
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        public event EventHandler<KeyErrorEventArg> ErrorFired;

        /// <summary>
        /// Raises the error again with this object as sender, so subscribers never see the database
        /// object; with no subscribers the event is dropped.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            ErrorFired?.Invoke(this, e);
        }

        /// <summary>
        /// Speichert den Barcode-Datensatz in der Datenbank
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns>War das Speichern erfolgreich</returns>
        public bool SchreibeDatensatz(KeyBarcode barcode)
        {
            DatenbankKeyBarcode db = new DatenbankKeyBarcode();
            // The handler is attached before the database call, so errors raised during that call
            // are forwarded.
            db.ErrorFired += Daten_ErrorFired;
            // A null barcode returns false without touching the database, and no error event is
            // raised. The update mode inserts a record without an Id and replaces one the barcode
            // window found for its element, so a changed barcode can be saved again.
            return (barcode != null) &&
                   db.SchreibeBarcode(barcode, false);
        }

        public KeyBarcode LeseDatensatz(string barcode)
        {
            DatenbankKeyBarcode db = new DatenbankKeyBarcode();
            db.ErrorFired += Daten_ErrorFired;
            return db.LeseBarcode(barcode);
        }

        public KeyBarcode FindeBarcodeFuerElement(string element)
        {
            DatenbankKeyBarcode db = new DatenbankKeyBarcode();
            db.ErrorFired += Daten_ErrorFired;
            // Only a unique match is returned; a null list, an empty list or more than one record
            // all give null, so a duplicate looks the same as no record.
            KeyBarcodeCollection liste = db.FindeBarcodeFuerElementId(element);
            if (liste == null) return null;
            if (liste.Count == 0) return null;
            if (liste.Count > 1) return null;
            return liste[0];
        }

        /// <summary>
        /// Löscht den Barcode-Datensatz
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public bool LoescheBarcode(KeyCompound barcode)
        {
            DatenbankKeyBarcode datenbank = new DatenbankKeyBarcode();
            datenbank.ErrorFired += Daten_ErrorFired;
            // A null argument returns false without a database call; otherwise only the compound's
            // Id is passed on.
            return (barcode != null) &&
                   datenbank.LoescheBarcode(barcode.Id);
        }

        public static KeyBarcode NeuerBarcode()
        {
            // The new record is not saved until it is passed to SchreibeDatensatz.
            return new KeyBarcode();
        }

        public static Bitmap CreateQrCode(string content)
        {
            if (string.IsNullOrWhiteSpace(content)) return null;
            QrCodeEncodingOptions options = new QrCodeEncodingOptions
            {
                DisableECI = true,
                CharacterSet = "UTF-8",
                Width = 250,
                Height = 250
            };
            BarcodeWriter qrWriter = new BarcodeWriter
            {
                Options = options,
                Format = BarcodeFormat.QR_CODE
            };
            // Encoder exceptions are not caught here, unlike in CreateBarCode.
            return new Bitmap(qrWriter.Write(content));
        }

        public static Bitmap CreateEan13(string content)
        {
            // EAN-13 accepts only a fixed number of digits, so text such as "ABC" makes the
            // encoder throw and this returns null.
            return CreateBarCode(content, BarcodeFormat.EAN_13);
        }

        public static Bitmap CreateCode128(string content)
        {
            return CreateBarCode(content, BarcodeFormat.CODE_128);
        }

        public static Bitmap CreatePdf417(string content)
        {
            return CreateBarCode(content, BarcodeFormat.PDF_417);
        }

        private static Bitmap CreateBarCode(string content, BarcodeFormat format)
        {
            if (string.IsNullOrWhiteSpace(content)) return null;
            EncodingOptions options = new EncodingOptions
            {
                PureBarcode = true,
                Height = 100,
                Width = 300
            };
            BarcodeWriter qrWriter = new BarcodeWriter
            {
                Options = options,
                Format = format
            };
            // Any encoding failure becomes null, so callers must check for null as well as for
            // empty input.
            try
            {
                return new Bitmap(qrWriter.Write(content));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Bitmap ErrorBitMap()
        {
            Assembly _assembly = Assembly.GetExecutingAssembly();
            // The name must match the embedded resource exactly; if it does not,
            // GetManifestResourceStream returns null instead of a stream.
            return new Bitmap(_assembly.GetManifestResourceStream("Rennorex.Schluesselverwaltung.BusinessLayer.barcodefehler.bmp"));
        }
    }
}
