using FluentValidation;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeyLiegenschaft
    /// </summary>
    public class KeyLiegenschaftValidator : AbstractValidator<KeyLiegenschaft>
    {
        /// <summary>
        /// Konstruktor der Klasse 
        /// </summary>
        public KeyLiegenschaftValidator()
        {
            // Both the name and the short name must be given; whitespace alone fails NotEmpty.
            RuleFor(KeyLiegenschaft => KeyLiegenschaft.Bezeichnung).NotEmpty();

            RuleFor(KeyLiegenschaft => KeyLiegenschaft.Kurzbezeichnung).NotEmpty();
        }
    }
}
