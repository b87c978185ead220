using System;
using System.Globalization;
using System.Windows.Controls;

using Globale_Variablen;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Validierung für Deutsches Datum (Wird vom BindingGrid zum prüfen der Checkeingaben verwendet. In zusammenhang mit der Klasse TBGBindingsource funktioniert das).
    /// </summary>
    public class DateTimeValidationBeyondMinValueRule : ValidationRule
    {
        // -----------------------------------------------------------------------
        /// <summary>
        /// Wird bei der Validierung benötigt.
        /// </summary>
        /// <param name="value">Das zu prüfende Datum.</param>
        /// <param name="cultureInfo">Die kulture Info</param>
        /// <returns>Ein Valdierungsergebnis.</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Prüfung ob das datum ein MindDatum oder MaxDatum ist
            if (value == null)
            {
                // A null value fails validation instead of reaching the cast below.
                return new ValidationResult(false, GetErrorMessage());
            }

            // The value must be a boxed DateTime; any other type throws here instead of returning
            // a result.
            DateTime date = (DateTime)value;
            // The lower bound always holds, so only DateTime.MaxValue is rejected and
            // DateTime.MinValue passes, unlike DateTimeValidationRule.
            if (date >= DateTime.MinValue && date < DateTime.MaxValue)
            {
                return new ValidationResult(true, null);
            }

            return new ValidationResult(false, GetErrorMessage());
        }

        // -----------------------------------------------------------------------
        private string GetErrorMessage()
        {
            // The localized text is used as a format string without arguments, so it must not
            // contain unescaped braces.
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceSingle.GetLanguageSupport().LokalisierterText("ValidationErrorDateValidDate"));
        }
        // -----------------------------------------------------------------------
    }
}
