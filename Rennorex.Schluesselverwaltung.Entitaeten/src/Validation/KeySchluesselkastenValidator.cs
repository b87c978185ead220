using FluentValidation;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeySchluesselkasten
    /// </summary>
    public class KeySchluesselkastenValidator : AbstractValidator<KeySchluesselkasten>
    {
        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
        public KeySchluesselkastenValidator()
        {
            // Bezeichnung may not be null, empty or whitespace.
            RuleFor(KeySchluesselkasten => KeySchluesselkasten.Bezeichnung).NotEmpty();
        }
    }
}
