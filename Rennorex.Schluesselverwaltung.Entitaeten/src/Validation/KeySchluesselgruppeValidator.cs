using FluentValidation;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeySchlüsselgruppe
    /// </summary>
    public class KeySchluesselgruppeValidator : AbstractValidator<KeySchluesselgruppe>
    {
        /// <summary>
        /// Konstruktor der Klasse 
        /// </summary>
        public KeySchluesselgruppeValidator()
        {
            // The group is rejected when Bezeichnung is null, empty or whitespace.
            RuleFor(KeySchluesselgruppe => KeySchluesselgruppe.Bezeichnung).NotEmpty();
        }
    }
}
