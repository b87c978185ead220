// Stand-in for Syncfusion's SfImageEditor (namespace Syncfusion.UI.Xaml.ImageEditor), an image
// editor that Gui's FrmAnnotateImage places in its window and never calls. A plain stand-in:
// an empty control.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.UI.Xaml.ImageEditor")]

namespace Syncfusion.UI.Xaml.ImageEditor
{
    public class SfImageEditor : Control
    {
    }
}
