using FluentValidation;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeyZuordnung
    /// </summary>
    public class KeyZuordnungValidator : AbstractValidator<KeyZuordnung>
    {
        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
        public KeyZuordnungValidator()
        {
            // Both sides of the assignment must be present; a default value fails NotEmpty.
            RuleFor(KeyZuordnung => KeyZuordnung.LinkerWert).NotEmpty();

            RuleFor(KeyZuordnung => KeyZuordnung.RechterWert).NotEmpty();
        }
    }
}
