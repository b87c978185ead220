/*
 * Checks that a KeyLageplanElement names both its element and its plan and is not placed at a
 * negative position.
 */
using FluentValidation;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeyLageplanElement
    /// </summary>
    public class KeyLageplanElementValidator : AbstractValidator<KeyLageplanElement>
    {
        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
        public KeyLageplanElementValidator()
        {
            RuleFor(KeyLageplanElement => KeyLageplanElement.Element).NotEmpty();

            RuleFor(KeyLageplanElement => KeyLageplanElement.Lageplan).NotEmpty();

            // Zero is allowed, so an offset of 0.0 passes and only a negative value such as -0.5
            // fails.
            RuleFor(KeyLageplanElement => KeyLageplanElement.OffsetX).GreaterThanOrEqualTo(0.0);

            RuleFor(KeyLageplanElement => KeyLageplanElement.OffsetY).GreaterThanOrEqualTo(0.0);
        }
    }
}
