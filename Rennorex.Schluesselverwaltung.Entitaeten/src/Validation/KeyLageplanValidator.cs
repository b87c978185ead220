using FluentValidation;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeyLageplan
    /// </summary>
    public class KeyLageplanValidator : AbstractValidator<KeyLageplan>
    {
        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
        public KeyLageplanValidator()
        {
            // NotEmpty rejects a null, empty or whitespace-only Bezeichnung.
            RuleFor(KeyLageplan => KeyLageplan.Bezeichnung).NotEmpty();
        }
    }
}
