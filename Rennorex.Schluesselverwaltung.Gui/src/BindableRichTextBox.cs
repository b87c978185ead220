/*
 * Exposes a RichTextBox's FlowDocument as a dependency property so that XAML data binding can
 * replace the shown document.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public class BindableRichTextBox : RichTextBox
    {

        public FlowDocument Document
        {
            get { return (FlowDocument)GetValue(DocumentProperty); }
            set { SetValue(DocumentProperty, value); }
        }

        public static readonly DependencyProperty DocumentProperty =
            DependencyProperty.Register("Document", typeof(FlowDocument),
              typeof(BindableRichTextBox), new FrameworkPropertyMetadata(null, OnDocumentChanged));

        /// <summary>
        /// Casting to RichTextBox sets the base class's Document, not this dependency property, so
        /// the callback does not call itself again; a null value is ignored and the old document
        /// stays.
        /// </summary>
        public static void OnDocumentChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if (args.NewValue != null)
            {
                RichTextBox richTextBox = (RichTextBox)obj;
                richTextBox.Document = (FlowDocument)args.NewValue;
            }
        }
    }
}
