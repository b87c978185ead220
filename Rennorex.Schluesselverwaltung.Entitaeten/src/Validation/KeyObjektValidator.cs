using FluentValidation;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeyObjekt
    /// </summary>
    public class KeyObjektValidator : AbstractValidator<KeyObjekt>
    {
        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
        public KeyObjektValidator()
        {
            // A KeyObjekt needs both Bezeichnung and Kurzbezeichnung, neither null nor blank.
            RuleFor(KeyObjekt => KeyObjekt.Bezeichnung).NotEmpty();

            RuleFor(KeyObjekt => KeyObjekt.Kurzbezeichnung).NotEmpty();
        }
    }
}
