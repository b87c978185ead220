/*
 * Window that shows and edits the barcode belonging to one element. ElementId must be set after
 * construction and before the window loads, because Window_Loaded uses it to fetch any stored
 * KeyBarcode and copies its text and type into the bound properties. Four option flags select the
 * symbology. Every change to them, or to RadioEnabled, regenerates the preview bitmap through
 * SetBitmapImage, which also records the chosen type number in myOption. Saving copies ElementId,
 * BarcodeText and myOption into the held KeyBarcode and writes it through BusinessBarcode.
 */
namespace Rennorex.Schluesselverwaltung.Gui
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using Rennorex.Schluesselverwaltung.BusinessLayer;
    using Rennorex.Schluesselverwaltung.Entitaeten;

    /// <summary>
    /// Interaktionslogik für FrmBarcodeNew.xaml
    /// </summary>
    public partial class FrmBarcodeNew : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// After SetOptions exactly one of these four flags is true; SetBitmapImage maps them to
        /// myOption as 0 QR, 1 EAN-13, 2 PDF417 and 3 Code128.
        /// </summary>
        private bool optionQr;
        private bool optionEan;
        private bool optionCode128;
        private bool optionPdf417;
        /// <summary>
        /// Acts as edit mode: only while it is true does typing in the text box regenerate the
        /// image.
        /// </summary>
        private bool radioEnabled;
        private BitmapImage myBitmapImage;
        private string myBarcodeText;
        private string myElementId;
        /// <summary>
        /// The record that is saved; Window_Loaded replaces it with the stored record when one
        /// exists.
        /// </summary>
        KeyBarcode neuerBarcode;
        private int myOption;

        public bool OptionQr
        {
            get { return this.optionQr; }
            set
            {
                // The setter re-renders on every assignment, even when the value does not change,
                // so one SetOptions call renders five times.
                this.optionQr = value;
                this.NotifyPropertyChanged("OptionQr");
                SetBitmapImage();
            }
        }

        public bool OptionEan
        {
            get { return this.optionEan; }
            set
            {
                this.optionEan = value;
                this.NotifyPropertyChanged("OptionEan");
                SetBitmapImage();
            }
        }

        public bool OptionCode128
        {
            get { return this.optionCode128; }
            set
            {
                this.optionCode128 = value;
                this.NotifyPropertyChanged("OptionCode128");
                SetBitmapImage();
            }
        }

        public bool OptionPdf417
        {
            get { return this.optionPdf417; }
            set
            {
                this.optionPdf417 = value;
                this.NotifyPropertyChanged("OptionPdf417");
                SetBitmapImage();
            }
        }

        public bool RadioEnabled
        {
            get { return this.radioEnabled; }
            set
            {
                this.radioEnabled = value;
                this.NotifyPropertyChanged("RadioEnabled");
                SetBitmapImage();
            }
        }

        /// <summary>
        /// Die Image des Barcodes
        /// </summary>
        public BitmapImage BarcodeImage
        {
            get { return this.myBitmapImage; }
            set
            {
                this.myBitmapImage = value;
                this.NotifyPropertyChanged("BarcodeImage");
            }
        }

        public string BarcodeText
        {
            get { return this.myBarcodeText; }
            set
            {
                this.myBarcodeText = value;
                this.NotifyPropertyChanged("BarcodeText");
            }
        }

        public string ElementId
        {
            get { return this.myElementId; }
            set
            {
                this.myElementId = value;
                this.NotifyPropertyChanged("ElementId");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public FrmBarcodeNew()
        {
            this.InitializeComponent();
            this.DataContext = this;
            // Selects QR as a starting state; the real type and text are applied later in
            // Window_Loaded.
            SetOptions(0);
            RadioEnabled = false;
            neuerBarcode = new KeyBarcode();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Outside edit mode, text changes leave the preview as it is.
            if (RadioEnabled)
            {
                SetBitmapImage();
            }
        }

        private void NotifyPropertyChanged(string info)
        {
            // Null when nothing is bound, so the event is raised only when it has subscribers.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            BusinessBarcode myBarFunk = new BusinessBarcode();
            KeyBarcode barcode = myBarFunk.FindeBarcodeFuerElement(this.ElementId);
            if (barcode != null)
            {
                // The text is set before SetOptions so that the renders triggered by the option
                // setters already use the loaded text.
                neuerBarcode = barcode;
                this.BarcodeText = barcode.BarcodeText;
                SetOptions(barcode.BarcodeTyp);
            }
            SetBitmapImage();
        }

        private void SetBitmapImage()
        {
            // Checks run in the order QR, EAN, PDF417, Code128, so if several flags were true the
            // last one would win, both for the bitmap and for myOption.
            Bitmap tempBitmap = null;
            if (this.OptionQr)
            {
                tempBitmap = BusinessBarcode.CreateQrCode(this.BarcodeText);
                myOption = 0;
            }
            if (this.OptionEan)
            {
                tempBitmap = BusinessBarcode.CreateEan13(this.BarcodeText);
                myOption = 1;
            }
            if (this.OptionPdf417)
            {
                tempBitmap = BusinessBarcode.CreatePdf417(this.BarcodeText);
                myOption = 2;
            }
            if (this.OptionCode128)
            {
                tempBitmap = BusinessBarcode.CreateCode128(this.BarcodeText);
                myOption = 3;
            }
            // Covers both no flag being set and a generator returning null, so a bitmap is always
            // shown.
            if (tempBitmap == null)
            {
                tempBitmap = BusinessBarcode.ErrorBitMap();
            }
            this.BarcodeImage = BusinessExtension.ToBitmapImage(tempBitmap);
        }

        /// <summary>
        /// Clears all four flags first, and each clear re-renders. The default case also covers 0
        /// and unknown values: option 7 selects QR, and the OptionQr setter's render resets
        /// myOption from 7 to 0.
        /// </summary>
        private void SetOptions(int option)
        {
            this.OptionCode128 = false;
            this.OptionEan = false;
            this.OptionPdf417 = false;
            this.OptionQr = false;
            myOption = option;
            switch (option)
            {
                default:
                    this.OptionQr = true;
                    break;
                case 1:
                    this.OptionEan = true;
                    break;
                case 2:
                    this.OptionPdf417 = true;
                    break;
                case 3:
                    this.OptionCode128 = true;
                    break;
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            this.RadioEnabled = true;
        }

        private void ButtonRandom_Click(object sender, RoutedEventArgs e)
        {
            // Only changes the text; the image updates through the text-changed handler, and only
            // in edit mode.
            this.BarcodeText = KeyBarcode.GetUniqueId;
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            // Leaves edit mode before writing; this setter also re-renders once more.
            this.RadioEnabled = false;

            neuerBarcode.ElementId = this.ElementId;
            neuerBarcode.BarcodeText = this.BarcodeText;
            // myOption is the type set by the last render, which matches the single active flag.
            neuerBarcode.BarcodeTyp = this.myOption;
            BusinessBarcode barbus = new BusinessBarcode();
            barbus.SchreibeDatensatz(neuerBarcode);
        }

        private void ButtonPrint_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            // ShowDialog returns a nullable bool, so comparing with true skips printing on cancel
            // and on null.
            if ((printDialog.ShowDialog() == true))
            {
                printDialog.PrintVisual(this.BarBild, "Image Print");
            }
        }
    }
}
