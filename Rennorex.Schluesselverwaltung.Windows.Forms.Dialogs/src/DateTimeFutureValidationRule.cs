/*
 * A WPF validation rule that accepts a DateTime only when it lies strictly after the current local
 * time; null and earlier or equal values fail with a localized message.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Rennorex.Schluesselverwaltung.BusinessLayer;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
  public class DateTimeFutureValidationRule : ValidationRule
  {
    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
      // A value equal to DateTime.Now fails, and a non-null non-DateTime makes the cast throw.
      if (value == null || !((DateTime)value > DateTime.Now))
        return new ValidationResult(false, GetErrorMessage());

      return new ValidationResult(true, null);
    }

    private string GetErrorMessage()
    {
      // The message is looked up through ResourceSingle's shared language support, so it must be
      // set before validation runs.
      return String.Format(CultureInfo.CurrentCulture,  ResourceSingle.GetLanguageSupport().LokalisierterText("ValidationErrorDateMustBeFuture"));
    }
  }
}
