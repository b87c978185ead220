using Rennorex.Schluesselverwaltung.Entitaeten;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// A base class for adorners that change behavior based on
    /// AdornerDropState.
    /// </summary>
    public class DragDropAdornerBase : UserControl
    {
        /// <summary>
        /// Normalizes the AdornerDropState to be no drop.
        /// </summary>
        public DragDropAdornerBase()
        {
            // All four transforms start as identity, so the adorner first renders unchanged.
            ScaleTransform myScaleTransform = new ScaleTransform(1, 1);
            SkewTransform mySkewTransform = new SkewTransform(0, 0);
            RotateTransform myRotateTransform = new RotateTransform(0);
            TranslateTransform myTranslateTransform = new TranslateTransform(0, 0);

            // WPF applies the children in this order, so scale, skew and rotation act around the
            // origin before the translation moves the result.
            TransformGroup myTransformGroup = new TransformGroup();
            myTransformGroup.Children.Add(myScaleTransform);
            myTransformGroup.Children.Add(mySkewTransform);
            myTransformGroup.Children.Add(myRotateTransform);
            myTransformGroup.Children.Add(myTranslateTransform);

            RenderTransform = myTransformGroup;
        }

        /// <summary>
        /// DependencyProperty for the drop state.
        /// </summary>
        public static readonly DependencyProperty AdornerDropStateProperty
          = DependencyProperty.Register(
              "AdornerDropState", typeof(DropState), typeof(DragDropAdornerBase),
              new UIPropertyMetadata(DropStateChanged));

        /// <summary>
        /// The Adorner needs to shows itself in three different modes:
        /// Can Drop, Cannot drop, and not dragging at all.
        /// </summary>
        public DropState AdornerDropState
        {
            get
            {
                // The property is registered without a default, so it reads as the enum's zero
                // value until it is set.
                return (DropState)GetValue(AdornerDropStateProperty);
            }
            set
            {
                SetValue(AdornerDropStateProperty, value);
            }
        }

        /// <summary>
        /// Called when the AdornerDropState changes.  This changes the
        /// adorner color using resources.
        /// </summary>
        /// <param name="depObject">
        /// The dependency object (this adorner).
        /// </param>
        /// <param name="depEvent">The event parameters.</param>
        public static void DropStateChanged(DependencyObject depObject,
            DependencyPropertyChangedEventArgs depEvent)
        {
            ((DragDropAdornerBase)depObject).StateChangedHandler(
                depObject, depEvent);
        }

        /// <summary>
        /// The handler when the drop state changes.  This changes the
        /// adorner color using resources.
        /// </summary>
        /// <param name="depObject">
        /// The dependency object (this adorner).
        /// </param>
        /// <param name="depEvent">The event parameters.</param>
        public virtual void StateChangedHandler(DependencyObject depObject,
            DependencyPropertyChangedEventArgs depEvent)
        {
            // Can't test inheritance, but it should be safe to assume
            // that the Adorner will be this type.
            TextDragDropAdorner myAdorner = (TextDragDropAdorner)depObject;

            // Any state other than these two leaves the stroke and icon as they were.
            switch ((DropState)depEvent.NewValue)
            {
                // A missing resource key yields null, and the stroke or icon is then cleared.
                case DropState.CanDrop:
                {
                    // CanDropBrush and such are resource keys defined in 
                    // the application resources.
                    myAdorner.back.Stroke =
                        Application.Current.Resources["canDropBrush"]
                        as SolidColorBrush;
                    // Only DrawingImage resources are taken; other image types become null.
                    myAdorner.indicator.Source =
                        Application.Current.Resources["dropIcon"]
                        as DrawingImage;

                    break;
                }
                case DropState.CannotDrop:
                {
                    myAdorner.back.Stroke =
                        Application.Current.Resources["noDropBrush"]
                        as SolidColorBrush;
                    myAdorner.indicator.Source =
                        Application.Current.Resources["noDropIcon"]
                        as DrawingImage;

                    break;
                }
            }
        }

    }
}
