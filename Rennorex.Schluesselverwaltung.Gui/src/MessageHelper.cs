/*
 * Shows the application's standard modal dialogs through the Xceed WPF Toolkit message box: import
 * results, error messages, an error-log notice and a yes/no/cancel confirmation. Every method is
 * static, and the private constructor keeps other code from creating instances. Each call creates
 * a fresh text-resource object and looks up its title and body texts by resource key. Where a
 * count appears in the message, string.Format with the current culture passes the count as an
 * argument to the looked-up text.
 */
namespace Rennorex.Schluesselverwaltung.Gui
{
    /// <summary>
    /// Standardnachrichten.
    /// </summary>
    public sealed class MessageHelper
    {
        #region Private Constructors

        /// <summary>
        /// Prevents a default instance of the <see cref="MessageHelper"/> class from being created.
        /// </summary>
        private MessageHelper()
        {
        }

        #endregion Private Constructors

        #region Public Methods

        /// <summary>
        /// Startet die Standardmeldung über Imports.
        /// </summary>
        /// <param name="anzahl">Anzahl Importe</param>
        public static void AnzahlImported(
            int anzahl)
        {
            // A new OwnTextResource is created on each call, so nothing is shared between calls.
            Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.OwnTextResource helper = new Windows.Forms.Dialogs.OwnTextResource();
            // The count selects one of three cases: zero shows the zero-import text with a Hand
            // icon, and one shows a fixed single-import text. Any other value, negatives included,
            // takes the last branch.
            if (anzahl == 0)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(
                            helper.LokalisierterText("MessageFehlerImportNull"),
                            helper.LokalisierterText("MessageImportTitle"),
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Hand);
            }
            else if (anzahl == 1)
            {
                Xceed.Wpf.Toolkit.MessageBox.Show(
                            helper.LokalisierterText("MessageFehlerImportOne"),
                             helper.LokalisierterText("MessageImportTitle"),
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Asterisk);
            }
            else
            {
                // The count is passed as format argument 0. For example, anzahl 5 fills 5 into the
                // all-imported text.
                Xceed.Wpf.Toolkit.MessageBox.Show(
                            string.Format(System.Globalization.CultureInfo.CurrentCulture, helper.LokalisierterText("MessageFehlerImportAll"), anzahl),
                            helper.LokalisierterText("MessageImportTitle"),
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Startet die Standardmeldung über Imports.
        /// </summary>
        /// <param name="details">TaskDetails</param>
        public static void AnzahlImportedTaskDetails(
            Rennorex.Schluesselverwaltung.Entitaeten.TaskDetails details)
        {
            Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.OwnTextResource helper = new Windows.Forms.Dialogs.OwnTextResource();
            // The details argument must not be null. When every item was processed, this method
            // behaves like AnzahlImported with AnzahlGesamt as the count. Otherwise it reports
            // ignored items.
            if (details.AnzahlGesamt == details.AnzahlBearbeitet)
            {
                // Here processed equals total, so a total of 0 means nothing was imported and
                // nothing was ignored.
                if (details.AnzahlGesamt == 0)
                {
                    Xceed.Wpf.Toolkit.MessageBox.Show(
                            helper.LokalisierterText("MessageFehlerImportNull"),
                             helper.LokalisierterText("MessageImportTitle"),
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Hand);
                }
                else if (details.AnzahlGesamt == 1)
                {
                    Xceed.Wpf.Toolkit.MessageBox.Show(
                            helper.LokalisierterText("MessageFehlerImportOne"),
                            helper.LokalisierterText("MessageImportTitle"),
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Asterisk);
                }
                else
                {
                    // For example, a total of 3 with 3 processed shows the all-imported text with
                    // 3 as argument 0.
                    Xceed.Wpf.Toolkit.MessageBox.Show(
                            string.Format(System.Globalization.CultureInfo.CurrentCulture, helper.LokalisierterText("MessageFehlerImportAll"), details.AnzahlGesamt),
                            helper.LokalisierterText("MessageImportTitle"),
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Asterisk);
                }
            }
            else if (details.AnzahlBearbeitet == 0)
            {
                // Nothing was processed although the totals differ. For example, a total of 4 with
                // 0 processed shows the all-ignored text with 4 as argument 0.
                Xceed.Wpf.Toolkit.MessageBox.Show(
                            string.Format(System.Globalization.CultureInfo.CurrentCulture, helper.LokalisierterText("MessageFehlerImportAllIgnored"), details.AnzahlGesamt),
                            helper.LokalisierterText("MessageImportTitle"),
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Asterisk);
            }
            else
            {
                // This is the partial case. For example, a total of 10 with 7 processed passes 10
                // as argument 0 and 7 as argument 1. The ignored count itself is not computed
                // here.
                Xceed.Wpf.Toolkit.MessageBox.Show(
                           string.Format(System.Globalization.CultureInfo.CurrentCulture, helper.LokalisierterText("MessageFehlerImportSomeIgnored"), details.AnzahlGesamt, details.AnzahlBearbeitet),
                            helper.LokalisierterText("MessageImportTitle"),
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Startet die Standardfehlermeldung
        /// </summary>
        /// <param name="fehlertext">anzuzeigender text</param>
        public static void FehlerMeldung(string fehlertext)
        {
            // The caller's text is shown unchanged, and only the title is looked up.
            Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.OwnTextResource helper = new Windows.Forms.Dialogs.OwnTextResource();
            Xceed.Wpf.Toolkit.MessageBox.Show(
                            fehlertext,
                            helper.LokalisierterText("MessageFehlerTitel"),
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Hand);
        }

        /// <summary>
        /// Nachricht beim Schreiben eines Logs aus einem Fehlerfall.
        /// </summary>
        public static System.Windows.MessageBoxResult FehlerMeldungLog()
        {
            // Unlike the other methods, this one reads its texts from Texte.Laden rather than
            // OwnTextResource.
            Rennorex.Schluesselverwaltung.Texte.Laden loadText = new Texte.Laden();
            // The dialog's result is handed back to the caller.
            return Xceed.Wpf.Toolkit.MessageBox.Show(
                            loadText.LokalisierterText("MessageFehlerLogText"),
                            loadText.LokalisierterText("MessageFehlerLogTitel"),
                            System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Hand);
        }

        /// <summary>
        /// Startet die Standardsicherheitsfrage
        /// </summary>
        /// <param name="fehlertext">anzuzeigender text</param>
        /// <returns>true/false</returns>
        public static bool Frage(string fehlertext)
        {
            Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs.OwnTextResource helper = new Windows.Forms.Dialogs.OwnTextResource();
            // The Yes, No and Cancel buttons are all offered, but the return value is only a bool.
            System.Windows.MessageBoxResult result =
                    Xceed.Wpf.Toolkit.MessageBox.Show(
                            fehlertext,
                            helper.LokalisierterText("MessageSicherheitsfrageTitel"),
                            System.Windows.MessageBoxButton.YesNoCancel,
                            System.Windows.MessageBoxImage.Question);
            // Only Yes gives true. No, Cancel or any other result gives false, so callers cannot
            // tell No apart from Cancel.
            return result == System.Windows.MessageBoxResult.Yes;
        }
        #endregion Public Methods
    }
}
