/*
 * Requires that a KeyHistorieData change record fills in every field that describes one logged
 * change.
 */
using FluentValidation;
using System;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeyHistorieData
    /// </summary>
    public class KeyHistorieValidator : AbstractValidator<KeyHistorieData>
    {
        /// <summary>
        /// Konstruktor der Klasse 
        /// </summary>
        public KeyHistorieValidator()
        {
            // NotNull rejects only null, so an empty old or new value still passes, while the
            // fields checked with NotEmpty below must also be non-blank.
            RuleFor(KeyHistorie => KeyHistorie.NewValue).NotNull();

            RuleFor(KeyHistorie => KeyHistorie.OldValue).NotNull();

            RuleFor(KeyHistorie => KeyHistorie.FieldName).NotEmpty();

            RuleFor(KeyHistorie => KeyHistorie.Entity).NotEmpty();

            RuleFor(KeyHistorie => KeyHistorie.SetId).NotEmpty();

            // Rejects a default DateTime, which equals DateTime.MinValue.
            RuleFor(KeyHistorie => KeyHistorie.ChangeDate).GreaterThan(DateTime.MinValue);

            RuleFor(KeyHistorie => KeyHistorie.Eintragstyp).NotEmpty();
        }
    }
}
