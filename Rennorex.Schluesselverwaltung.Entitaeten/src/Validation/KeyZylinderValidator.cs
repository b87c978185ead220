using FluentValidation;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeyZylinder
    /// </summary>
    public class KeyZylinderValidator : AbstractValidator<KeyZylinder>
    {
        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
        public KeyZylinderValidator()
        {
            // Bezeichnung must be neither null nor blank.
            RuleFor(KeyZylinder => KeyZylinder.Bezeichnung).NotEmpty();
        }
    }
}
