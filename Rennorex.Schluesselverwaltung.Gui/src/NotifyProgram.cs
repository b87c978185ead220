/*
 * Writes progress and error notices from update messages into a RichTextBox as coloured
 * paragraphs. The constructor gives the box a new FlowDocument and keeps a reference to it, so
 * every later paragraph is appended to that same document. GetInfoFromUpdateMessage builds a
 * notice from the message: black for finished progress, blue for progress whose total and
 * processed counts differ, and red for errors. AddParagraphToBox then appends the paragraph and
 * scrolls to the end. The boolean result tells the caller whether a notice was added.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using TinyMessenger;
using Rennorex.Schluesselverwaltung.BusinessLayer;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Extern.Gui;
using Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs;

namespace Rennorex.Schluesselverwaltung.Gui
{
    public class NotifyProgram
    {
        private readonly RichTextBox outbox;
        private readonly FlowDocument mcFlowDoc;
        private readonly OwnTextResource laden;

        public NotifyProgram(RichTextBox box)
        {
            outbox = box;
            outbox.Document = new FlowDocument();
            // Paragraphs go into this stored document, so they only show while the box still holds
            // it as its Document.
            mcFlowDoc = outbox.Document;
            laden = new OwnTextResource();
        }

        /// <summary>
        /// Reagiert auf eingegangene Nachrichten und trägt diese zur Anzeige in der Liste ein
        /// Rückgabewert: "true" können weitere Meldungen angezeigt werden, "false" nein
        /// </summary>
        public bool GetInfoFromUpdateMessage(TinyUpdateMessage nachricht)
        {
            if (nachricht is null)
            {
                return false;
            }

            var inhalt = nachricht.Content;
            if (inhalt is null)
            {
                return false;
            }

            var meldung = inhalt.Progress;
            var fehler = inhalt.Fehler;

            // Progress takes precedence: when a message carries both Progress and Fehler, only the
            // progress notice is shown.
            if (meldung != null)
            {
                // Argument order fixes the placeholders of the localized NEWSPROGRESS template:
                // {0} current time as text, {1} module, {2} total count, {3} processed count.
                object[] param = {DateTime.Now.ToString(), meldung.Modul, meldung.Details.AnzahlGesamt,
                    meldung.Details.AnzahlBearbeitet};
                var meldungsinhalt = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    laden.LokalisierterText("NEWSPROGRESS"), param);

                // Example: AnzahlGesamt 10 and AnzahlBearbeitet 7 give a blue line, while 10 and
                // 10 give a black one.
                if (meldung.Details.AnzahlGesamt != meldung.Details.AnzahlBearbeitet)
                {
                    AddDifferenceMessage(meldungsinhalt);
                    return true;
                }

                AddMessage(meldungsinhalt);
                return true;
            }

            if (fehler != null)
            {
                // Without a resource key no error text can be built, so such an error falls
                // through to return false.
                if (!string.IsNullOrWhiteSpace(fehler.FehlerResource))
                {
                    // Module and function are appended as far as they are present. A function
                    // without a module is dropped, because the function check is nested inside the
                    // module check.
                    if (!string.IsNullOrWhiteSpace(fehler.Fehlermodul))
                    {
                        if (!string.IsNullOrWhiteSpace(fehler.FehlerFunktion))
                        {
                            AddFehlerMessage(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - Modul: {1} - Funktion: {2}", laden.LokalisierterText(fehler.FehlerResource),
                                fehler.Fehlermodul, fehler.FehlerFunktion));
                            return true;
                        }

                        AddFehlerMessage(string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} - Modul: {1}", laden.LokalisierterText(fehler.FehlerResource), fehler.Fehlermodul));
                        return true;
                    }

                    AddFehlerMessage(laden.LokalisierterText(fehler.FehlerResource));
                    return true;
                }
            }

            // Reached when the message holds neither progress nor an error with a resource key, so
            // nothing was added.
            return false;
        }

        private void AddFehlerMessage(string message)
        {
            var pr = CreateNewParagraph(message, Brushes.Red);
            AddParagraphToBox(pr);
        }

        private void AddDifferenceMessage(string message)
        {
            var pr = CreateNewParagraph(message, Brushes.Blue);
            AddParagraphToBox(pr);
        }

        private void AddMessage(string message)
        {
            var pr = CreateNewParagraph(message, Brushes.Black);
            AddParagraphToBox(pr);
        }

        /// <summary>
        /// Each notice gets its own paragraph, so its colour applies to that notice alone.
        /// </summary>
        private static Paragraph CreateNewParagraph(string message, Brush color)
        {
            var pr = new Paragraph
            {
                Foreground = color,
                Margin = new Thickness(5)
            };
            pr.Inlines.Add(message);
            return pr;
        }

        private void AddParagraphToBox(Paragraph pr)
        {
            mcFlowDoc.Blocks.Add(pr);
            // Scrolling after each append keeps the newest notice in view.
            outbox.ScrollToEnd();
            outbox.Refresh();
        }
    }
}
