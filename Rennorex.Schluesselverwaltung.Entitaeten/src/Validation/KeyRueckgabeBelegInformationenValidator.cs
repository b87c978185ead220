/*
 * Splits the KeyRueckgabeBelegInformationen checks into two named rule sets, one for key returns
 * and one for cylinder returns.
 */
using FluentValidation;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeyRueckgabeBelegInformationen
    /// </summary>
    public class KeyRueckgabeBelegInformationenValidator : AbstractValidator<KeyRueckgabeBelegInformationen>
    {
        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
        public KeyRueckgabeBelegInformationenValidator()
        {
            // Rules inside a RuleSet run only when the caller selects that set by name, and a
            // plain Validate call runs only rules outside any set, of which there are none here.
            RuleSet("Schluessel", () =>
            {
                RuleFor(KeyRueckgabeBelegInformationen => KeyRueckgabeBelegInformationen.Person).NotNull();

                RuleFor(KeyRueckgabeBelegInformationen => KeyRueckgabeBelegInformationen.SchluesselRueckgabe).NotNull();
            });

            // Person is checked again here so that this set still enforces it when it is run
            // without the Schluessel set.
            RuleSet("Zylinder", () =>
            {
                RuleFor(KeyRueckgabeBelegInformationen => KeyRueckgabeBelegInformationen.Person).NotNull();

                RuleFor(KeyRueckgabeBelegInformationen => KeyRueckgabeBelegInformationen.ZylinderRueckgabe).NotNull();
            });
        }
    }
}
