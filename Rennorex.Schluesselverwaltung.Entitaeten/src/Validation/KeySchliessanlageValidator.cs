using FluentValidation;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeySchliessanlage
    /// </summary>
    public class KeySchliessanlageValidator : AbstractValidator<KeySchliessanlage>
    {
        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
        public KeySchliessanlageValidator()
        {
            // A blank or null Bezeichnung fails NotEmpty.
            RuleFor(KeySchliessanlage => KeySchliessanlage.Bezeichnung).NotEmpty();
        }
    }
}
