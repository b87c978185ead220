// Stand-in for Syncfusion's SfBarcode (namespace Syncfusion.UI.Xaml.Controls.Barcode), written from
// the master-data dialogs of Dialogs that show a record's barcode (Text bound to Barcode,
// Symbology Code128B): an image whose bars ZXing.Net encodes from Text.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using ZXing;
using ZXing.Common;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.UI.Xaml.Controls.Barcode")]

namespace Syncfusion.UI.Xaml.Controls.Barcode
{
    public enum BarcodeSymbolType { Code128B }

    public class SfBarcode : Image
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(SfBarcode), new PropertyMetadata(null, (d, e) => ((SfBarcode)d).Draw()));

        public static readonly DependencyProperty SymbologyProperty = DependencyProperty.Register(
            "Symbology", typeof(BarcodeSymbolType), typeof(SfBarcode), new PropertyMetadata(BarcodeSymbolType.Code128B, (d, e) => ((SfBarcode)d).Draw()));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public BarcodeSymbolType Symbology
        {
            get { return (BarcodeSymbolType)GetValue(SymbologyProperty); }
            set { SetValue(SymbologyProperty, value); }
        }

        /// <summary>No bars for an empty text.</summary>
        private void Draw()
        {
            Source = string.IsNullOrEmpty(Text) ? null : new ZXing.Presentation.BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new EncodingOptions { Height = 60, Margin = 2 }
            }.Write(Text);
        }
    }
}
