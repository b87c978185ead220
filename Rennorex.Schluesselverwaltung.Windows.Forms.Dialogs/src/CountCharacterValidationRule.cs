/*
 * Checks that a bound text's length lies between MinCount and MaxCount, both inclusive, and
 * returns a localized message naming both bounds when it does not.
 */
using System.Globalization;
using System.Windows.Controls;

namespace Rennorex.Schluesselverwaltung.Windows.Forms.Dialogs
{
    public class CountCharacterValidationRule : ValidationRule
    {
        /// <summary>
        /// Both bounds default to zero, so unless they are set only an empty string passes.
        /// </summary>
        private int maxCount;

        private int minCount;

        public int MaxCount
        {
            get => this.maxCount;
            set => this.maxCount = value;
        }

        public int MinCount
        {
            get => this.minCount;
            set => this.minCount = value;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value == null)
            {
                return new ValidationResult(false, this.GetErrorMessage());
            }

            string val = (string)value;

            // For example, with MinCount 2 and MaxCount 5, "abc" (length 3) passes while "abcdef"
            // (length 6) fails.
            if (val.Length < this.minCount || val.Length > this.maxCount)
            {
                return new ValidationResult(false, this.GetErrorMessage());
            }
            else
            {
                return new ValidationResult(true, null);
            }
        }

        /// <summary>
        /// The localized format text receives MinCount as placeholder 0 and MaxCount as placeholder
        /// 1.
        /// </summary>
        private string GetErrorMessage() => string.Format(CultureInfo.CurrentCulture, ResourceSingle.GetLanguageSupport().LokalisierterText("ValidationErrorCountCharacter"), this.minCount, this.maxCount);
    }
}
