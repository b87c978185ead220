// Stand-in for Syncfusion's SfDiagram (namespace Syncfusion.UI.Xaml.Diagram), a diagram renderer,
// written from its callers in part 002 (FrmAssignTo, Model/CustomNode): the diagram control, its
// node and annotation view models and the drop event's arguments. A plain stand-in: the control
// draws nothing, the view models keep their values.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.UI.Xaml.Diagram")]

namespace Syncfusion.UI.Xaml.Diagram
{
    public class SfDiagram : Control
    {
    }

    public interface INode
    {
        double OffsetX { get; set; }

        double OffsetY { get; set; }
    }

    public class NodeViewModel : INode, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public double OffsetX { get; set; }

        public double OffsetY { get; set; }

        public double UnitHeight { get; set; }

        public double UnitWidth { get; set; }

        public object Shape { get; set; }

        public Style ShapeStyle { get; set; }

        public object Annotations { get; set; }

        protected virtual void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    public class AnnotationEditorViewModel
    {
        public object Content { get; set; }

        public Point Offset { get; set; }

        public Thickness Margin { get; set; }
    }

    public class AnnotationCollection : ObservableCollection<AnnotationEditorViewModel>
    {
    }

    public class ItemDropEventArgs
    {
        public object Source { get; set; }
    }
}
