// Stand-in for Syncfusion's SfBusyIndicator (namespace Syncfusion.Windows.Controls.Notification),
// written from the dialogs that show it (Dialogs FrmRelations, FrmAssignTo, FrmZuordnung): a content
// control that lays a running progress bar over its content while IsBusy is set.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.Windows.Controls.Notification")]

namespace Syncfusion.Windows.Controls.Notification
{
    public class SfBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            "IsBusy", typeof(bool), typeof(SfBusyIndicator), new PropertyMetadata(false));

        public SfBusyIndicator()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(Grid));
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            FrameworkElementFactory bar = new FrameworkElementFactory(typeof(ProgressBar));
            bar.SetValue(ProgressBar.IsIndeterminateProperty, true);
            bar.SetValue(WidthProperty, 120.0);
            bar.SetValue(HeightProperty, 12.0);
            bar.SetBinding(VisibilityProperty, new System.Windows.Data.Binding("IsBusy")
            {
                RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent,
                Converter = new BooleanToVisibilityConverter()
            });
            panel.AppendChild(bar);
            Template = new ControlTemplate(typeof(SfBusyIndicator)) { VisualTree = panel };
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }
    }
}
