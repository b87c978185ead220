/*
 * Turns a KeyErrorEventArg into a pop-up notification: the numeric FehlerCode picks a title, an
 * image, a background colour and a message text, and the result is added to a GrowlNotifications
 * instance placed near the top right of the work area. The four pickers use one shared
 * classification, checked in this order: codes 1332 and 1340 first, then 1024–1299, 1300–1599,
 * 1073741825–1073745918, and anything else last. Localised strings come from a Laden instance
 * created in the constructor and are looked up by key.
 */
namespace Rennorex.Schluesselverwaltung.Gui
{
    using System.Globalization;
    using System.Windows;
    using System.Windows.Media;
    using Rennorex.Schluesselverwaltung.BusinessLayer;
    using Rennorex.Schluesselverwaltung.Entitaeten;
    using Rennorex.Schluesselverwaltung.Texte;

    /// <summary>
    /// Klasse zum Anzeigen von Fehlern
    /// </summary>
    public class ErrorReporting
    {
        /// <summary>
        /// Gap of the notification area below the work area's top edge; leftOffset is subtracted
        /// from the work area's right edge, so the area starts 420 units left of it.
        /// </summary>
        private const double topOffset = 20;
        private const double leftOffset = 420;
        private Laden myFehlerTexte;
        private readonly GrowlNotifications growlNotifications = new GrowlNotifications();

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorReporting"/> class.
        /// </summary>
        public ErrorReporting()
        {
            growlNotifications.Top = SystemParameters.WorkArea.Top + topOffset;
            // Right edge minus the offset: with a work area of Left 0 and Width 1920, Left becomes
            // 1500; on a monitor whose work area starts at 1920 it becomes 3420.
            growlNotifications.Left = SystemParameters.WorkArea.Left + SystemParameters.WorkArea.Width - (leftOffset);
            myFehlerTexte = new Laden();
        }

        /// <summary>
        /// Zeigt eine Fehlerbedingung an
        /// </summary>
        /// <param name="arg">Der Fehlercode</param>
        public void ShowErrorCondition(KeyErrorEventArg arg)
        {
            // Every code takes this same path, whatever its range.
            ShowErrorDatabase(arg);
        }

        /// <summary>
        /// Title, text, image and colour are each worked out separately from the code, then
        /// combined into a single notification.
        /// </summary>
        private void ShowErrorDatabase(KeyErrorEventArg arg)
        {
            string titel = this.GetErrorTitle(arg);
            string anzeigeText = this.TranslateDBError(arg);
            string fehlerImage = this.GetErrorImage(arg);
            System.Windows.Media.Color hintergrundFarbe = this.GetColor(arg);

            this.growlNotifications.AddNotification(
               new MyNotification
               {
                   Title = titel,
                   ImageUrl = fehlerImage,
                   Message = anzeigeText,
                   BackColor = hintergrundFarbe,
               });

            // Sound abspielen
            this.PlayAudioFile(arg);
        }

        private Color GetColor(KeyErrorEventArg arg)
        {
            // The two authentication codes are checked before the ranges because both lie inside
            // 1300–1599 and would otherwise get the database colour.
            switch (arg.FehlerCode)
            {
                case 1332: // DBFEHLER12 = Fehler: Benutzername und Passwort sind nicht korrekt.
                case 1340: // DBFEHLER20 = Fehler: Die Datenbank verlangt eine Authentifikation. Versuchen Sie es erneut!
                    return MyNotification.ConvertColor("#FFEEEEEE");
            }
            // Bounds are exclusive, so this covers 1024 through 1299; both database ranges return
            // the same colour.
            if (arg.FehlerCode > 1023 && arg.FehlerCode < 1300)
            {
                return MyNotification.ConvertColor("#FFFF0040");
            }
            else if (arg.FehlerCode > 1299 && arg.FehlerCode < 1600)
            {
                return MyNotification.ConvertColor("#FFFF0040");
            }
            else if (arg.FehlerCode > 1073741824 && arg.FehlerCode < 1073745919)
            {
                // Only codes strictly between the two bounds land here; the bounds themselves fall
                // through to the default.
                return MyNotification.ConvertColor("#FFFFD500");
            }
            else
            {
                // Reached by codes up to 1023, by 1600 and above outside the range before, and by
                // negative codes.
                return MyNotification.ConvertColor("#FFF7F6F1");
            }
        }

        /// <summary>
        /// Uses the same classification and order as GetColor; the returned paths are relative
        /// image locations.
        /// </summary>
        private string GetErrorImage(KeyErrorEventArg arg)
        {
            switch (arg.FehlerCode)
            {
                case 1332: // DBFEHLER12 = Fehler: Benutzername und Passwort sind nicht korrekt.
                case 1340: // DBFEHLER20 = Fehler: Die Datenbank verlangt eine Authentifikation. Versuchen Sie es erneut!
                    return (@"Images/shield80.png");
            }
            if (arg.FehlerCode > 1023 && arg.FehlerCode < 1300)
            {
                return (@"Images/dberror80.png");
            }
            else if (arg.FehlerCode > 1299 && arg.FehlerCode < 1600)
            {
                return (@"Images/dberror80.png");
            }
            else if (arg.FehlerCode > 1073741824 && arg.FehlerCode < 1073745919)
            {
                return (@"Images/reporterror80.png");
            }
            else
            {
                // Any code outside the known ranges, for example 0 or 1600, gets this image.
                return (@"Images/cryptoerror80.png");
            }
        }

        private string GetErrorTitle(KeyErrorEventArg arg)
        {
            switch (arg.FehlerCode)
            {
                case 1332: // DBFEHLER12 = Fehler: Benutzername und Passwort sind nicht korrekt.
                case 1340: // DBFEHLER20 = Fehler: Die Datenbank verlangt eine Authentifikation. Versuchen Sie es erneut!
                    // The "{0}" format only passes the localised text through unchanged.
                    return string.Format(CultureInfo.CurrentCulture, "{0}", myFehlerTexte.LokalisierterText("SICHERHEITSTITEL"));
            }
            if (arg.FehlerCode > 1023 && arg.FehlerCode < 1300) // Mongo Error von 0 bis 276
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}", myFehlerTexte.LokalisierterText("MONGOFEHLERTITEL"));
            }
            else if (arg.FehlerCode > 1299 && arg.FehlerCode < 1600)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}", myFehlerTexte.LokalisierterText("DATENBANKFEHLERTITEL"));
                // FELDER   1300-1399
                // KEY      1400-1599
            }
            else if (arg.FehlerCode > 1073741824 && arg.FehlerCode < 1073745919)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}", myFehlerTexte.LokalisierterText("REPORTFEHLERTITEL"));
            }
            else
            {
                return string.Format(CultureInfo.CurrentCulture, "{0}", myFehlerTexte.LokalisierterText("UNKNOWNFEHLERTITEL"));
            }
        }

        /// <summary>
        /// Unclassified codes end in the final branch, which shows the code followed by the
        /// caller's text: code 5 with text "x" gives "5. x".
        /// </summary>
        private string TranslateDBError(KeyErrorEventArg arg)
        {
            if (arg.FehlerCode == 1332 || arg.FehlerCode == 1340) // DBFEHLER12 = Fehler: Benutzername und Passwort sind nicht korrekt. // Die Datenbank verlangt eine Authentifikation. Versuchen Sie es erneut!
            {
                // For the two authentication codes the result is the caller's FehlerText alone.
                return string.Format(CultureInfo.CurrentCulture, "{0}", arg.FehlerText, myFehlerTexte.LokalisierterText("SICHERHEITSTITEL"));
            }
            if (arg.FehlerCode > 1023 && arg.FehlerCode < 1300) // Mongo und Verbindungsfehler von 0 bis 276
            {
                // The key suffix is the offset from 1024: code 1030 gives "MONGOFEHLER6", and code
                // 1299 gives "MONGOFEHLER275".
                string mongowort = string.Format(CultureInfo.CurrentCulture, "MONGOFEHLER{0}", arg.FehlerCode - 1024);
                // Caller-supplied detail goes first and the localised text comes after "Detail:";
                // with an empty or null FehlerText only the localised text is returned.
                if (!string.IsNullOrEmpty(arg.FehlerText))
                {
                    return string.Format(CultureInfo.CurrentCulture, "{0} Detail: {1}", arg.FehlerText, myFehlerTexte.LokalisierterText(mongowort));
                }
                else
                {
                    return string.Format(CultureInfo.CurrentCulture, "{0}", myFehlerTexte.LokalisierterText(mongowort));
                }
            }
            else
                if (arg.FehlerCode > 1299 && arg.FehlerCode < 1600)
            {
                // The offset here is from 1300: code 1405 gives "DBFEHLER105". Codes 1332 and 1340
                // never get here because the branch above catches them first.
                string dbwort = string.Format(CultureInfo.CurrentCulture, "DBFEHLER{0}", arg.FehlerCode - 1300);
                if (!string.IsNullOrEmpty(arg.FehlerText))
                {
                    return string.Format(CultureInfo.CurrentCulture, "{0} Detail: {1}", arg.FehlerText, myFehlerTexte.LokalisierterText(dbwort));
                }
                else
                {
                    return string.Format(CultureInfo.CurrentCulture, "{0}", myFehlerTexte.LokalisierterText(dbwort));
                }
                // FELDER   1300-1399
                // KEY      1400-1599
            }
            else if (arg.FehlerCode > 1073741824 && arg.FehlerCode < 1073745919)
            {
                // The code is cast to the Abfragen.DokumentenFehlercode enum, and the text comes
                // from BusinessFunktionen rather than from the Laden keys.
                return string.Format(CultureInfo.CurrentCulture, "{0}", BusinessFunktionen.DocumentFehlerToText((Abfragen.DokumentenFehlercode)arg.FehlerCode));
            }
            else
                return string.Format(CultureInfo.CurrentCulture, "{0}. {1}", arg.FehlerCode, arg.FehlerText);
        }

        private void PlayAudioFile(KeyErrorEventArg arg)
        {
            string connectionString;
            int i = arg.FehlerCode;
            switch (i)
            {
                default:
                    connectionString = @"1004";
                    break;
            }
        }
    }
}
