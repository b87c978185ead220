// Stand-in for Syncfusion's SfDiagram (namespace Syncfusion.UI.Xaml.Diagram), a diagram renderer,
// written from its callers in Dialogs (FrmAssignTo, Model/CustomNode) and Gui
// (LageplanZeichnen, SKastenwindow): the diagram control with its node collection, page, scroll and
// layout settings, constraints, selector, commands and events, the node, menu and annotation view
// models and the event arguments. A plain stand-in: the control shows its page, a Canvas with the
// page background and size, on which each node is its content in its template, centred on its
// offset, sized and rotated; a right-click opens the node's menu as a WPF ContextMenu. Connectors
// are not drawn, the view models keep their values; select-all and delete act on the node
// collection.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.UI.Xaml.Diagram")]

namespace Syncfusion.UI.Xaml.Diagram.Controls
{
    // Dialogs and Gui name this namespace in a using and use none of its types; a type must
    // stand in it for the namespace to exist.
    internal static class NamespaceMarker
    {
    }
}

namespace Syncfusion.UI.Xaml.Diagram.Layout
{
    public class LayoutManager
    {
        public RefreshFrequency RefreshFrequency { get; set; }
    }
}

namespace Syncfusion.UI.Xaml.Diagram
{
    public class SfDiagram : ContentControl
    {
        private readonly GraphInfo info;

        private object nodes;

        public SfDiagram()
        {
            this.info = new GraphInfo(this);
            this.Content = this.Page;
        }

        // The page is redrawn when Nodes is set and when its collection changes.
        public object Nodes
        {
            get => this.nodes;
            set
            {
                if (this.nodes is NodeCollection old)
                {
                    old.CollectionChanged -= this.OnNodesChanged;
                }
                this.nodes = value;
                if (value is NodeCollection added)
                {
                    added.CollectionChanged += this.OnNodesChanged;
                }
                this.Refresh();
            }
        }

        /// <summary>
        /// Connectors are only kept in this stub and never drawn, unlike Syncfusion's SfDiagram,
        /// which renders the connectors between nodes.
        /// </summary>
        public object Connectors { get; set; }

        /// <summary>
        /// The constraints are kept, but nothing in this stub reads them, so grid, rulers, scroll
        /// bars, page editing and undo are not switched on or off by them as they are in
        /// Syncfusion's control.
        /// </summary>
        public GraphConstraints Constraints { get; set; } = (GraphConstraints)ulong.MaxValue;

        public object Info => this.info;

        public object SelectedItems { get; } = new SelectorViewModel();

        public ICommand ViewPortChangedCommand { get; set; }

        public ScrollSettings ScrollSettings { get; set; } = new ScrollSettings();

        public PageSettings PageSettings { get; set; } = new PageSettings();

        public Layout.LayoutManager LayoutManager { get; set; }

        public UIElement Page { get; } = new Canvas();

        public void Refresh()
        {
            var page = (Canvas)this.Page;
            page.Background = this.PageSettings.PageBackground;
            page.Width = this.PageSettings.PageWidth > 0 ? this.PageSettings.PageWidth : double.NaN;
            page.Height = this.PageSettings.PageHeight > 0 ? this.PageSettings.PageHeight : double.NaN;
            page.Children.Clear();
            foreach (NodeViewModel node in this.Nodes as NodeCollection ?? Enumerable.Empty<NodeViewModel>())
            {
                // Syncfusion's offset is the node's centre (pivot 0.5, 0.5), the rotation turns
                // around it.
                var element = new ContentPresenter
                {
                    Content = node.Content,
                    ContentTemplate = node.ContentTemplate,
                    Width = node.UnitWidth,
                    Height = node.UnitHeight,
                    RenderTransformOrigin = new Point(0.5, 0.5),
                    RenderTransform = new RotateTransform(node.RotateAngle),
                };
                Canvas.SetLeft(element, node.OffsetX - node.UnitWidth / 2);
                Canvas.SetTop(element, node.OffsetY - node.UnitHeight / 2);
                element.MouseRightButtonUp += (sender, e) => e.Handled = OpenMenu(element, node.Menu);
                page.Children.Add(element);
            }
        }

        // The menu is read at the click, as callers set it after adding the node. A separator item
        // is the menu's title: an inactive entry. The node is the placement target, so the routed
        // commands reach the window.
        private static bool OpenMenu(UIElement element, DiagramMenu menu)
        {
            if (menu?.MenuItems == null || menu.MenuItems.Count == 0)
            {
                return false;
            }
            var contextMenu = new ContextMenu { PlacementTarget = element };
            foreach (var item in menu.MenuItems)
            {
                contextMenu.Items.Add(new MenuItem { Header = item.Content, Command = item.Command, CommandParameter = item.CommandParameter, IsEnabled = !item.IsSeparator });
            }
            contextMenu.IsOpen = true;
            return true;
        }

        private void OnNodesChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.Refresh();
        }

        private class GraphInfo : IGraphInfo
        {
            public GraphInfo(SfDiagram diagram)
            {
                this.Commands = new GraphCommands
                {
                    SelectAll = new Command(p => diagram.selected = (diagram.Nodes as NodeCollection)?.ToList()),
                    Delete = new Command(p =>
                    {
                        foreach (NodeViewModel node in diagram.selected ?? Enumerable.Empty<NodeViewModel>())
                        {
                            (diagram.Nodes as NodeCollection)?.Remove(node);
                        }
                        diagram.selected = null;
                    }),
                };
            }

            /// <summary>
            /// This stub never raises either event. Syncfusion's diagram raises
            /// SelectorChangedEvent when the selection changes and ViewPortChangedEvent when the
            /// view scrolls or zooms.
            /// </summary>
            public event EventHandler<SelectorChangedEventArgs> SelectorChangedEvent;

            public event EventHandler<ChangeEventArgs<object, ScrollChanged>> ViewPortChangedEvent;

            public GraphCommands Commands { get; }
        }

        private System.Collections.Generic.List<NodeViewModel> selected;
    }

    public interface IGraphInfo
    {
        event EventHandler<SelectorChangedEventArgs> SelectorChangedEvent;

        event EventHandler<ChangeEventArgs<object, ScrollChanged>> ViewPortChangedEvent;

        GraphCommands Commands { get; }
    }

    public class GraphCommands
    {
        public ICommand SelectAll { get; set; }

        public ICommand Delete { get; set; }
    }

    internal class Command : ICommand
    {
        private readonly Action<object> action;

        public Command(Action<object> action)
        {
            this.action = action;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => this.action(parameter);
    }

    [Flags]
    public enum GraphConstraints : ulong
    {
        DesignGridVisibility = 0x2, RulerVisibility = 0x4, AnnotationTypeEditing = 0x8, SelectorVisibility = 0x10,
        PageEditing = 0x4000, HorizontalScrollBarVisibility = 0x8000, VerticalScrollBarVisibility = 0x100000, UndoRedo = 0x400000,
    }

    [Flags]
    public enum NodeConstraints : ulong
    {
        Select = 0x2, Resize = 0x30, Rotate = 0x8, Shadow = 0x1000, Tooltip = 0x800000, Selectable = 0x400000,
        DragSourceConstraints = 0x100000000, DropTarget = 0x800000000, Connectable = 0x3FC000, ContextMenu = 0x1000000000,
        PointerEvents = 0x2000000000, Edit = 0x4000000000,
    }

    [Flags]
    public enum SelectorConstraints { MultipleSelect = 0x8 }

    public enum RefreshFrequency { Milliseconds100 }

    public enum ScrollLimit { Infinity, Diagram, LimitedArea }

    public class SelectorViewModel
    {
        public SelectorConstraints SelectorConstraints { get; set; } = (SelectorConstraints)(-1);
    }

    public class SelectorChangedEventArgs : EventArgs
    {
        public Cursor BlockCursor { get; set; }

        public bool Block { get; set; }
    }

    public class ChangeEventArgs<TSource, TValue> : EventArgs
    {
        public TValue NewValue { get; set; }
    }

    public class ScrollChanged
    {
        public double CurrentZoom { get; set; } = 1;
    }

    public class ScrollSettings
    {
        public ScrollLimit ScrollLimit { get; set; }

        public ScrollLimit DragLimit { get; set; }

        public Rect EditableArea { get; set; } = Rect.Empty;
    }

    public class PageSettings
    {
        public Brush PageBackground { get; set; }

        /// <summary>
        /// Border brush and thickness, multiple pages and page breaks are kept but not drawn in
        /// this stub; only the background, width and height reach the page.
        /// </summary>
        public Brush PageBorderBrush { get; set; }

        public Thickness PageBorderThickness { get; set; }

        public double PageWidth { get; set; }

        public double PageHeight { get; set; }

        public bool MultiplePage { get; set; }

        public bool ShowPageBreaks { get; set; }
    }

    public class NodeCollection : ObservableCollection<NodeViewModel>
    {
    }

    public class ConnectorCollection : ObservableCollection<object>
    {
    }

    public class DiagramMenu
    {
        public ObservableCollection<DiagramMenuItem> MenuItems { get; set; }
    }

    public class DiagramMenuItem
    {
        public object Content { get; set; }

        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        public string Icon { get; set; }

        public bool IsSeparator { get; set; }
    }

    public interface INode
    {
        double OffsetX { get; set; }

        double OffsetY { get; set; }
    }

    public class NodeViewModel : INode, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// In this stub, setting an offset, size, angle or content raises no PropertyChanged and
        /// does not move the drawn node until the page is redrawn, that is, when Nodes is set or
        /// the collection changes. Syncfusion's NodeViewModel updates the node on each change.
        /// </summary>
        public double OffsetX { get; set; }

        public double OffsetY { get; set; }

        public double UnitHeight { get; set; }

        public double UnitWidth { get; set; }

        public object Shape { get; set; }

        public Style ShapeStyle { get; set; }

        public object Annotations { get; set; }

        public object ID { get; set; }

        public object Content { get; set; }

        public DataTemplate ContentTemplate { get; set; }

        public double RotateAngle { get; set; }

        public NodeConstraints Constraints { get; set; } = (NodeConstraints)ulong.MaxValue;

        public DiagramMenu Menu { get; set; }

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
