using FluentValidation;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeySchluessel
    /// </summary>
    public class KeySchluesselValidator : AbstractValidator<KeySchluessel>
    {
        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
        public KeySchluesselValidator()
        {
            // NotEmpty rejects a null, empty or blank Bezeichnung.
            RuleFor(KeySchluessel => KeySchluessel.Bezeichnung).NotEmpty();
        }
    }
}
