/*
 * Turns a bound collection of key attributes into a WPF FlowDocument for read-only rich text
 * display. Each attribute becomes one paragraph, with the title in bold followed by " : " and then
 * the value. Any other input, including null, yields an empty document, and converting back is not
 * supported.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Documents;
using Rennorex.Schluesselverwaltung.Entitaeten;

namespace Rennorex.Schluesselverwaltung.Gui.Converter
{
    /// <summary>
    /// Key Attribut to Rich Text
    /// </summary>
    public class KeyAttributeToRichText : IValueConverter
    {
        /// <inheritdoc />
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            var myFlow = new FlowDocument();
            var myCol = value as ObservableCollection<KeyAttribute>;
            if (myCol != null)
            { 
                foreach (var item in myCol )
                {
                    var myParagraph = new Paragraph();
                    myParagraph.Inlines.Add(new Bold(new Run(item.Titel + " : ")));
                    // A null, empty or whitespace-only value gets a " - " run as a visible
                    // placeholder after the bold title.
                    if (string.IsNullOrWhiteSpace(item.Wert))
                    {
                        myParagraph.Inlines.Add(new Run(" - "));
                    }
                    myParagraph.Inlines.Add(new Run(item.Wert));

                    myFlow.Blocks.Add(myParagraph);
                }
            }

            return myFlow;
        }

        /// <inheritdoc />
        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
