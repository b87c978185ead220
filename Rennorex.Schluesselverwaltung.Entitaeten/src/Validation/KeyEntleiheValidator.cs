/*
 * Declares the rules that a KeyEntleihe loan record must pass, all registered in the constructor
 * and run together on validation. Most checks come in pairs, one guarded by Unless(Dauerleihe) and
 * one by When(Dauerleihe), so each copy applies to only one value of that flag.
 */
using FluentValidation;
using System;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    /// <summary>
    /// Klasse validiert die Daten der Tabelle KeyEntleihe
    /// </summary>
    public class KeyEntleiheValidator : AbstractValidator<KeyEntleihe>
    {
        /// <summary>
	    /// Konstruktor der Klasse
	    /// </summary>
        public KeyEntleiheValidator()
        {
            RuleFor(KeyEntleihe => KeyEntleihe.AusgeliehenerArtikel).NotEmpty().Unless(KeyEntleihe => KeyEntleihe.Dauerleihe);

            RuleFor(KeyEntleihe => KeyEntleihe.AusgeliehenAn).NotEmpty().Unless(KeyEntleihe => KeyEntleihe.Dauerleihe);

            // An unset DateTime equals DateTime.MinValue, so this rejects a loan date that was
            // never filled in.
            RuleFor(KeyEntleihe => KeyEntleihe.AusleihDatum).GreaterThan(DateTime.MinValue).Unless(KeyEntleihe => KeyEntleihe.Dauerleihe);

            RuleFor(KeyEntleihe => KeyEntleihe.AusleihDatum).LessThan(DateTime.MaxValue).Unless(KeyEntleihe => KeyEntleihe.Dauerleihe);


            // Only when Dauerleihe is false must the return date be strictly later than the loan
            // date, so two equal timestamps fail.
            RuleFor(KeyEntleihe => KeyEntleihe.RueckgabeDatum).GreaterThan(KeyEntleihe => KeyEntleihe.AusleihDatum).Unless(KeyEntleihe => KeyEntleihe.Dauerleihe);

            // Holds whatever Dauerleihe is, so a count of 0 or less always fails.
            RuleFor(KeyEntleihe => KeyEntleihe.Anzahl).GreaterThan(0);

            RuleFor(KeyEntleihe => KeyEntleihe.AusgeliehenerArtikel).NotEmpty().When(KeyEntleihe => KeyEntleihe.Dauerleihe);

            RuleFor(KeyEntleihe => KeyEntleihe.AusgeliehenAn).NotEmpty().When(KeyEntleihe => KeyEntleihe.Dauerleihe);

            RuleFor(KeyEntleihe => KeyEntleihe.AusleihDatum).GreaterThan(DateTime.MinValue).When(KeyEntleihe => KeyEntleihe.Dauerleihe);

            RuleFor(KeyEntleihe => KeyEntleihe.AusleihDatum).LessThan(DateTime.MaxValue).When(KeyEntleihe => KeyEntleihe.Dauerleihe);
        }
    }
}
