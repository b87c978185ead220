using FluentValidation;
using System;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeyRueckgabe
    /// </summary>
    public class KeyRueckgabeValidator : AbstractValidator<KeyRueckgabe>
    {
        /// <summary>
	    /// Konstruktor der Klasse
	    /// </summary>
        public KeyRueckgabeValidator()
        {
            // AusleihDatum must be set, but no rule here compares it with any other date.
            RuleFor(KeyRueckgabe => KeyRueckgabe.BetroffenerArtikel).NotEmpty();

            RuleFor(KeyRueckgabe => KeyRueckgabe.RueckgabeVon).NotEmpty();

            RuleFor(KeyRueckgabe => KeyRueckgabe.AusleihDatum).GreaterThan(DateTime.MinValue);


            // Anzahl must be at least 1.
            RuleFor(KeyRueckgabe => KeyRueckgabe.Anzahl).GreaterThan(0);
        }
    }
}
