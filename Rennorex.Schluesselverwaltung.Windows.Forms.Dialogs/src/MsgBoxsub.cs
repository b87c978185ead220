/*
 * Wraps WPF MessageBox and MsgBoxEx dialogs behind IMsgBoxService, taking texts from Texte.Laden,
 * and defines two integer ValidationRules for bindings. Most boxes use the localized
 * MESSAGEBOXHEADER as their title. Methods ending in Resource treat their argument as a resource
 * key, while the others show the passed text verbatim. Yes/No questions preselect No and return
 * true only for Yes. The validation rules get their messages from ResourceSingle, which must have
 * been filled before a rule fails, as FrmZylinder's constructor does.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    #region Using directives

    #endregion // Using directives

    #region Public Interfaces

    /// <summary>
    /// A service for showing message boxes.
    /// </summary>
    public class MsgBoxService : IMsgBoxService
    {
        /// <summary>
        /// Text source used by every method; one instance is created per service.
        /// </summary>
        Texte.Laden laden;

        public MsgBoxService()
        {
            laden = new Texte.Laden();
        }

        public bool AskForConfirmationYesNo(string message)
        {
            // message is shown verbatim; preselecting No means pressing Enter at once answers No
            // and returns false.
            bool confirmed = (MessageBox.Show(message,
                laden.LokalisierterText("MESSAGEBOXHEADER"),
                MessageBoxButton.YesNo,
                MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes);
            return confirmed;
        }

        public bool AskForConfirmationYesNoResource(string resource)
        {
            // resource is a key, so both the question and the title come from localized texts.
            bool confirmed = (MessageBox.Show(laden.LokalisierterText(resource),
                laden.LokalisierterText("MESSAGEBOXHEADER"),
                MessageBoxButton.YesNo,
                MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes);
            return confirmed;
        }

        public bool AskForConfirmationYesNoResource(string resource, string message)
        {
            // The localized text acts as a composite format with message filling {0}. Example: a
            // text "Delete {0}?" with message "Z1" shows "Delete Z1?". A text without {0} drops
            // message, and stray braces make string.Format throw FormatException.
            bool confirmed = (MessageBox.Show(string.Format(System.Globalization.CultureInfo.CurrentCulture, laden.LokalisierterText(resource), message),
                laden.LokalisierterText("MESSAGEBOXHEADER"),
                MessageBoxButton.YesNo,
                MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes);
            return confirmed;
        }

        public void ShowInsufficientRights()
        {
            // Uses the key NoRightToSave with a Stop icon; ShowErrorRights uses a different key,
            // InsufficientRights.
            MessageBox.Show(laden.LokalisierterText("NoRightToSave"),
                          laden.LokalisierterText("MESSAGEBOXHEADER"),
                          MessageBoxButton.OK,
                          MessageBoxImage.Stop
                         );
        }

        public void WarningDifferentClients()
        {
            // Uses the Warning icon with an OK button only; nothing is returned.
            MessageBox.Show(laden.LokalisierterText("WarningDifferentClients"),
                                     laden.LokalisierterText("MESSAGEBOXHEADER"),
                                     MessageBoxButton.OK,
                                     MessageBoxImage.Warning
                                    );
        }

        public void ShowError(string message)
        {
            // message is shown verbatim with a Stop icon; use ShowErrorResource for a key.
            MessageBox.Show(message,
                          laden.LokalisierterText("MESSAGEBOXHEADER"),
                          MessageBoxButton.OK,
                          MessageBoxImage.Stop
                         );
        }

        public void ShowKeinNeuerSchluesselkastenMoeglich()
        {
            MessageBox.Show(laden.LokalisierterText("KEINKASTENMOEGLICH"),
                          laden.LokalisierterText("MESSAGEBOXHEADER"),
                          MessageBoxButton.OK,
                          MessageBoxImage.Stop
                         );
        }

        public void ShowKastenInBearbeitungsmodus()
        {
            MessageBox.Show(laden.LokalisierterText("KASTENBEARBEITRUNGSMODE"),
                          laden.LokalisierterText("MESSAGEBOXHEADER"),
                          MessageBoxButton.OK,
                          MessageBoxImage.Information
                         );
        }

        public void CopyDone()
        {
            MessageBox.Show(laden.LokalisierterText("MessageBoxCopyDone"),
                          laden.LokalisierterText("MESSAGEBOXHEADER"),
                          MessageBoxButton.OK,
                          MessageBoxImage.Information
                         );
        }

        public void ShowErrorRights()
        {
            // Uses the key InsufficientRights, which differs from the NoRightToSave key used by
            // ShowInsufficientRights.
            MessageBox.Show(laden.LokalisierterText("InsufficientRights"),
                         laden.LokalisierterText("MESSAGEBOXHEADER"),
                         MessageBoxButton.OK,
                         MessageBoxImage.Stop
                        );
        }
        public void ShowErrorResource(string resource)
        {
            // resource is a key; if lookup fails, the box shows the fallback text instead of
            // throwing.
            MessageBox.Show(laden.LokalisierterText(resource),
                         laden.LokalisierterText("MESSAGEBOXHEADER"),
                         MessageBoxButton.OK,
                         MessageBoxImage.Stop
                        );
        }

        public void ShowNotification(string message)
        {
            // message is shown verbatim with the Information icon; ShowNotificationResource takes
            // a key instead.
            MessageBox.Show(message,
                            laden.LokalisierterText("MESSAGEBOXHEADER"),
                            MessageBoxButton.OK,
                            MessageBoxImage.Information
                            );
        }

        public void ShowTestLicense()
        {
            MessageBox.Show(laden.LokalisierterText("MessageBoxTestLicense"),
                                     laden.LokalisierterText("MESSAGEBOXHEADER"),
                                     MessageBoxButton.OK,
                                     MessageBoxImage.Information
                                    );
        }

        public void ShowNotificationResource(string resource)
        {
            MessageBox.Show(laden.LokalisierterText(resource),
                            laden.LokalisierterText("MESSAGEBOXHEADER"),
                            MessageBoxButton.OK,
                            MessageBoxImage.Information
                            );
        }

        public bool ShowHelpTextWithUrlYesNo(
            Uri url
            , string restext
            , string detailtext
           )
        {
            // restext and detailtext are keys, and url is shown as a link labelled with the
            // ONLINEHELP text. The title comes from HELPTEXTITLE rather than MESSAGEBOXHEADER, and
            // the result is true only for Yes.
            MsgBoxEx.MsgBoxExtendedFunctionality mb = new MsgBoxEx.MsgBoxExtendedFunctionality
            {
                URL = new MsgBoxEx.MsgBoxUrl { URL = url, DisplayName = laden.LokalisierterText("ONLINEHELP"),Foreground=Colors.LightBlue },
                DetailsText = laden.LokalisierterText(detailtext),
                ButtonDefault= MsgBoxEx.MessageBoxButtonDefault.Button3

            };
            bool confirmed = (MsgBoxEx.MessageBoxEx.ShowEx(laden.LokalisierterText(restext)
                                  , laden.LokalisierterText("HELPTEXTITLE")
                                  , MsgBoxEx.MessageBoxButtonEx.YesNo
                                  , System.Windows.MessageBoxImage.Question, mb) == MsgBoxEx.MessageBoxResultEx.Yes);

            return confirmed;
        }

        public bool ShowErrorWithUrl(
          string restext
         )
        {
            // restext is a key; the link target is fixed, labelled with ONLINEHELPFAQ, and the
            // title comes from ONLINEREPORTPROBLEM.
            MsgBoxEx.MsgBoxExtendedFunctionality mb = new MsgBoxEx.MsgBoxExtendedFunctionality
            {
                URL = new MsgBoxEx.MsgBoxUrl { URL = new Uri("https://support.example/report"), DisplayName = laden.LokalisierterText("ONLINEHELPFAQ"), Foreground = Colors.LightBlue },
                ButtonDefault = MsgBoxEx.MessageBoxButtonDefault.Button3
            };
            bool confirmed = (MsgBoxEx.MessageBoxEx.ShowEx(laden.LokalisierterText(restext)
                                  , laden.LokalisierterText("ONLINEREPORTPROBLEM")
                                  , MsgBoxEx.MessageBoxButtonEx.OK
                                  , System.Windows.MessageBoxImage.Question, mb) == MsgBoxEx.MessageBoxResultEx.Yes);

            return confirmed;
        }

        public void ShowHelpTextWithUrl(
            Uri url
            ,string restext
            , string detailtext
           )
        {
            // Same link and details setup as the Yes/No variant, but the standard MessageBoxButton
            // overload is used with No preselected, and the answer is discarded.
            MsgBoxEx.MsgBoxExtendedFunctionality mb = new MsgBoxEx.MsgBoxExtendedFunctionality
            {
                URL = new MsgBoxEx.MsgBoxUrl { URL = url, DisplayName = laden.LokalisierterText("ONLINEHELP"), Foreground = Colors.LightBlue },
                DetailsText = laden.LokalisierterText(detailtext)

            };

            MsgBoxEx.MessageBoxEx.ShowEx(laden.LokalisierterText(restext)
                                  , laden.LokalisierterText("MESSAGEBOXHEADER")
                                  , MessageBoxButton.YesNo
                                  , System.Windows.MessageBoxImage.Question, MessageBoxResult.No, mb);

        }




        #endregion
    }


    #region Validation Rules

    // Validation rules are a WPF-specifc feature.
    // ------------------------------------------------------------------------
    public class NumericMinValidationRule : ValidationRule
    {
        #region Private Fields

        /// <summary>
        /// Defaults to 0, so a rule without MinValue set rejects negative numbers.
        /// </summary>
        private int minValue;


        #endregion Private Fields

        #region Public Constructors

        public NumericMinValidationRule()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        #endregion Public Properties

        #region Public Properties

        public int MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Null input, text that does not parse as an int, and values below MinValue all fail with
        /// the same message. Example with MinValue 1: "0" fails, "3" passes, and "abc", "" or a
        /// number beyond the int range fail parsing. cultureInfo is not used; parsing follows
        /// int.TryParse's defaults.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // Is not numeric? Fail:
            if (value == null)
            {
                return new ValidationResult(false, GetErrorMessage());
            }

            // Is outside of the bounds? Fail:
            int intVal;
            if (!int.TryParse(value.ToString(), out intVal))
            {
                return new ValidationResult(false, GetErrorMessage());
            }
            else
            {
                if (intVal < minValue)
                {
                    return new ValidationResult(false, GetErrorMessage());
                }
            }
            return new ValidationResult(true, null);
        }

        #endregion Public Methods

        #region Private Methods

        private string GetErrorMessage()
        {
            // The localized ValidationErrorMinCount text is a format with MinValue as {0}.
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceSingle.GetLanguageSupport().LokalisierterText("ValidationErrorMinCount"), minValue);
        }

        #endregion Private Methods
    }

    // ------------------------------------------------------------------------
    public class NumericRangeValidationRule : ValidationRule
    {
        #region Private Fields

        /// <summary>
        /// Both bounds default to 0, so an unconfigured rule accepts only 0.
        /// </summary>
        private int maxValue;
        private int minValue;

        #endregion Private Fields

        #region Public Constructors

        public NumericRangeValidationRule()
        {
        }

        #endregion Public Constructors

        #region Public Properties

        public int MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        public int MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        #endregion Public Properties

        #region Public Methods

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (value == null)
            {
                return new ValidationResult(false, GetErrorMessage());
            }

            int intVal;
            if (!int.TryParse(value.ToString(), out intVal))
            {
                return new ValidationResult(false, GetErrorMessage());
            }
            else
            {
                // Bounds are inclusive. Example with MinValue 1 and MaxValue 10: "1" and "10"
                // pass, while "0" and "11" fail.
                if (intVal < minValue || intVal > maxValue)
                {
                    return new ValidationResult(false, GetErrorMessage());
                }
            }
            return new ValidationResult(true, null);
        }

        #endregion Public Methods

        #region Private Methods

        private string GetErrorMessage()
        {
            // ValidationErrorNumCount is formatted with MinValue as {0} and MaxValue as {1}.
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceSingle.GetLanguageSupport().LokalisierterText("ValidationErrorNumCount"), minValue, maxValue);
        }

        #endregion Private Methods
    }

    #endregion // Validation Rules
}
