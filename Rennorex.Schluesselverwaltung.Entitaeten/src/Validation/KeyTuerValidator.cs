using FluentValidation;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeyTuer
    /// </summary>
    public class KeyTuerValidator : AbstractValidator<KeyTuer>
    {
        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
        public KeyTuerValidator()
        {
            // A door needs a full name and a short name, neither blank.
            RuleFor(KeyTuer => KeyTuer.Bezeichnung).NotEmpty();

            RuleFor(KeyTuer => KeyTuer.Kurzbezeichnung).NotEmpty();
        }
    }
}
