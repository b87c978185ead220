/*
 * Drag-drop adorner whose outline stroke and indicator image follow its drop state. CanDrop and
 * CannotDrop each pick a brush and an icon from application resources, and any other state leaves
 * the current visuals unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public partial class TextDragDropAdorner : DragDropAdornerBase
    {
        #region Construction

        public TextDragDropAdorner() : base()
        {
            this.InitializeComponent();
        } 

        #endregion


        #region Methods

        // Override the default handler to update the visual state.
        public override void StateChangedHandler(DependencyObject depObject, DependencyPropertyChangedEventArgs depEvent)
        {
            // The handler receives the object whose state changed, so it is cast rather than using
            // this. The "as" lookups yield null when a resource key is missing or has another
            // type, which clears the stroke or the image.
            TextDragDropAdorner ddAdorner = (TextDragDropAdorner)depObject;
            switch ((DropState)depEvent.NewValue)
            {
                case DropState.CanDrop:
                    ddAdorner.back.Stroke = Application.Current.Resources["canDropBrush"] as SolidColorBrush;
                    ddAdorner.indicator.Source = Application.Current.Resources["dropIcon"] as DrawingImage;
                    break;
                case DropState.CannotDrop:
                    ddAdorner.back.Stroke = Application.Current.Resources["solidRed"] as SolidColorBrush;
                    ddAdorner.indicator.Source = Application.Current.Resources["noDropIcon"] as DrawingImage;
                    break;
            }
        } 

        #endregion
    }
}
