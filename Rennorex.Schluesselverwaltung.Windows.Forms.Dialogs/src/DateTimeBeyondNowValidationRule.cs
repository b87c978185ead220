/*
 * A WPF validation rule that accepts a DateTime only when it lies strictly before the current
 * local time; null and later or equal values fail with a localized message.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Rennorex.Schluesselverwaltung.BusinessLayer;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
  public class DateTimeBeyondNowValidationRule : ValidationRule
  {
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
      // A non-null value that is not a DateTime makes the cast throw InvalidCastException instead
      // of failing validation.
      if (value == null || !((DateTime)value < DateTime.Now))
        return new ValidationResult(false, GetErrorMessage()); 
      return new ValidationResult(true, null);
    }

    private string GetErrorMessage()
    {
      // The text comes from ResourceSingle's shared language support, which FrmAnlage's
      // constructor sets.
      return String.Format(CultureInfo.CurrentCulture, ResourceSingle.GetLanguageSupport().LokalisierterText("ValidationErrorDateBeyondNow"));
    }
  }
}
