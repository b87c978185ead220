/*
 * Window that hosts a diagram bound to a DiagramVM and a list of TreeViewZuordnung items. Dragging
 * a list item past the system drag distance starts a drag that carries the item under the data
 * format "KeyPerson". When the diagram reports the drag entering with a DataObject, the handler
 * swaps the event source for a NodeViewModel labeled with the item's Bezeichnung. The task setters
 * only forward to the view model.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Syncfusion.UI.Xaml.Diagram;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.Model;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Interaktionslogik für FrmAssignTo.xaml
    /// </summary>
    public partial class FrmAssignTo : Window
    {
        /// <summary>
        /// Set on left-button press and compared on each mouse move; it is not reset after a drag.
        /// </summary>
        private Point startPoint;

        public DiagramVM ViewModel { get; set; }

        public FrmAssignTo()
        {
            InitializeComponent();
            ViewModel = new DiagramVM();
            DataContext = ViewModel;
        }

        /// <summary>
        /// Passes straight through to the view model, so ViewModel must already exist; the
        /// constructor creates it.
        /// </summary>
        public String ItemTemplate
        {
            get { return ViewModel.ItemTemplate; }
            set { ViewModel.ItemTemplate = value; }
        }

        private void FrmAssignTo_ItemDropEvent(object sender, ItemDropEventArgs args)
        {
            if (args.Source is INode)
            {
                var pNode = args.Source as INode;
                var x = pNode.OffsetX;
                var y = pNode.OffsetY;
            }
        }

        private void FrmAssignTo_DragEnter(object sender, ItemDropEventArgs args)
        {
            if (args.Source is DataObject)
            {
                // Reads the item that DatenListe_PreviewMouseMove put into the DataObject under
                // "KeyPerson".
                var selelem = (TreeViewZuordnung)(args.Source as DataObject).GetData("KeyPerson");


                ItemDropEventArgs dragsource = args;
                NodeViewModel node = new NodeViewModel();

                // Each dropped node is 120 wide and 40 high.
                node.UnitHeight = 40;
                node.UnitWidth = 120;

                node.Shape = Resources["Rectangle"];

                node.ShapeStyle = this.Resources["Level1NodeStyle"] as Style;

                AnnotationCollection annotations = new AnnotationCollection();
                // The label shows the item's Bezeichnung, offset 23 from the left and 10 from the
                // top inside the node.
                annotations.Add(new AnnotationEditorViewModel() { Content = selelem.Bezeichnung, Offset = new System.Windows.Point(0, 0), Margin = new Thickness(23, 10, 0, 0) });
                node.Annotations = annotations;
                // Replacing Source means later handling of this event sees the node view model
                // instead of the DataObject.
                dragsource.Source = node;
            }
        }

        public void SetTaskZuordnungen(Task<CollectionTask> ereignis)
        {
            ViewModel.SetTaskZuordnungen(ereignis);
        }

        public void SetTask(Task<CollectionTask> ereignis)
        {
            ViewModel.SetTask(ereignis);
        }

        #region Eventhandler

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void CvsSchluesselFilter(object sender, FilterEventArgs e)
        {
            // Accepts every item, so the collection view is not actually narrowed.
            e.Accepted = true;
        }

        /// <summary>
        /// Checks the start element itself first, then climbs visual parents until one matches T;
        /// it returns null when the root is reached without a match.
        /// </summary>
        private static T FindAnchestor<T> (DependencyObject current) where T:DependencyObject
        {
            do
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            } while (current != null);
            return null;
        }

        private void DatenListe_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Passing null gives the position relative to the window's root, the same reference
            // the move handler uses.
            startPoint = e.GetPosition(null);
        }

        private void DatenListe_DragEnter(object sender, DragEventArgs e)
        {
            // Refuses the drop when the data lacks the "KeyPerson" format or the event did not
            // originate on the handling element itself.
            if (!e.Data.GetDataPresent("KeyPerson") ||
              sender != e.Source)
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void DatenListe_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
        Point mousePos = e.GetPosition(null);
        Vector diff = startPoint - mousePos;

        if (e.LeftButton == MouseButtonState.Pressed)
        {
            // A drag starts only if movement in either axis exceeds the system minimum; with a
            // minimum of 4, a 3-pixel move does nothing and a 5-pixel move starts a drag.
            if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
              System.Windows.Controls.ListView lstBox = sender as System.Windows.Controls.ListView;
              // The original source is usually a text or border inside the row, so the search
              // climbs to its ListViewItem; outside any row it is null and no drag starts.
              System.Windows.Controls.ListViewItem lstItem = FindAnchestor<System.Windows.Controls.ListViewItem>((DependencyObject)e.OriginalSource);
              if (lstItem == null)
              {
                return;
              }
              // Get the data context of the item.
              TreeViewZuordnung people = (TreeViewZuordnung)lstBox.ItemContainerGenerator.
                ItemFromContainer(lstItem);

              // Initialize the drag & drop operation.
              DataObject dragData = new DataObject("KeyPerson", people);
              // DoDragDrop blocks until the drop ends and offers only the Move effect.
              DragDrop.DoDragDrop(lstItem, dragData, DragDropEffects.Move);
            }
        }
        }
        #endregion Eventhandler
  }
}
