using System;
using System.Globalization;
using System.Windows.Controls;

using Globale_Variablen;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    /// <summary>
    /// Validierung für Deutsches Datum (Wird vom BindingGrid zum prüfen der Checkeingaben verwendet. In zusammenhang mit der Klasse TBGBindingsource funktioniert das).
    /// </summary>
    public class DateTimeValidationRule : ValidationRule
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
            // A null value fails validation instead of reaching the cast below.
            if (value == null)
            {
                return new ValidationResult(false, GetErrorMessage());
            }

            // The value must be a boxed DateTime; any other type throws here.
            DateTime date = (DateTime)value;
            // Both bounds are exclusive, so DateTime.MinValue and DateTime.MaxValue are rejected
            // as empty dates.
            if (date > DateTime.MinValue && date < DateTime.MaxValue)
            {
                return new ValidationResult(true, null);
            }

            return new ValidationResult(false, GetErrorMessage());
        }

        // -----------------------------------------------------------------------
        private string GetErrorMessage()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, ResourceSingle.GetLanguageSupport().LokalisierterText("ValidationErrorDateValidDate"));
        }
        // -----------------------------------------------------------------------
    }
}
