/*
 * Defines FluentValidation rules, one validator class per entity type. KeyAdresseValidator,
 * KeyAnlageValidator and KeyFileInfoValidator each require one text field to be non-empty. The
 * issue-slip and movement validators put all their rules inside the named rule sets "Schluessel"
 * and "Zylinder", so a caller has to request one of those sets for any check to run. The lending
 * validator's rules run by default and branch on Dauerleihe.
 */
using FluentValidation;
using Rennorex.Vertragsverwaltung.Kunde;

namespace Rennorex.Schluesselverwaltung.Entitaeten.Validation
{
    public class KeyAdresseValidator : AbstractValidator<KeyAdresse>
    {
        public KeyAdresseValidator()
        {
            // NotEmpty on a string fails for null, for an empty string and for whitespace only.
            RuleFor(KeyAdresse => KeyAdresse.Name1).NotEmpty();
        }
    }

    public class KeyAnlageValidator : AbstractValidator<KeyAnlage>
    {
        public KeyAnlageValidator()
        {
            RuleFor(KeyAnlage => KeyAnlage.Bezeichnung).NotEmpty();
        }
    }

    public class KeyAusgabeBelegInformationenValidator : AbstractValidator<KeyAusgabeBelegInformationen>
    {
        
        public KeyAusgabeBelegInformationenValidator()
        {
            // Both sets require Person; they differ only in whether SchluesselEntleihen or
            // ZylinderEntleihen must be set.
            RuleSet("Schluessel", () => {
                RuleFor(KeyAusgabeBelegInformationen => KeyAusgabeBelegInformationen.Person).NotNull();
                RuleFor(KeyAusgabeBelegInformationen => KeyAusgabeBelegInformationen.SchluesselEntleihen).NotNull();
            });
            RuleSet("Zylinder", () => {
                RuleFor(KeyAusgabeBelegInformationen => KeyAusgabeBelegInformationen.Person).NotNull();
                RuleFor(KeyAusgabeBelegInformationen => KeyAusgabeBelegInformationen.ZylinderEntleihen).NotNull();
            });

        }
    }

    public class KeyBewegungInformationenValidator : AbstractValidator<KeyBewegungInformationen>
    {
        public KeyBewegungInformationenValidator()
        {
            // Anzahl may be positive or negative but not 0, and GreaterThan(DateTime.MinValue)
            // rejects a VorgangsDatum left at default(DateTime).
            RuleSet("Schluessel", () => {
                RuleFor(KeyBewegungInformationen => KeyBewegungInformationen.Schluessel).NotNull();
                RuleFor(KeyBewegungInformationen => KeyBewegungInformationen.Anzahl).NotEqual(0);
                RuleFor(KeyBewegungInformationen => KeyBewegungInformationen.VorgangsDatum).GreaterThan(System.DateTime.MinValue);
            });
            RuleSet("Zylinder", () => {
                RuleFor(KeyBewegungInformationen => KeyBewegungInformationen.Zylinder).NotNull();
                RuleFor(KeyBewegungInformationen => KeyBewegungInformationen.Anzahl).NotEqual(0);
                RuleFor(KeyBewegungInformationen => KeyBewegungInformationen.VorgangsDatum).GreaterThan(System.DateTime.MinValue);
            });

        }
    }

    public class KeyFileInfoValidator : AbstractValidator<KeyFileInfo>
    {
        public KeyFileInfoValidator()
        {
            RuleFor(KeyDatei => KeyDatei.Filename).NotEmpty();
        }
    }

    public class KeyEntleiheInformationenValidator : AbstractValidator<KeyEntleiheInformationen>
    {
        public KeyEntleiheInformationenValidator()
        {
            // Verfuegbar must be above 0 and Anzahl strictly negative: an Anzahl of -1 passes,
            // while 0 or 1 fail.
            RuleFor(KeyEntleiheInformationen => KeyEntleiheInformationen.Verfuegbar).GreaterThan(0);
            RuleFor(KeyEntleiheInformationen => KeyEntleiheInformationen.Anzahl).LessThan(0);

            // Without Dauerleihe, AusleihDatum must lie strictly between DateTime.MinValue and
            // DateTime.MaxValue, so neither an unset date nor the maximum is accepted.
            RuleFor(KeyEntleiheInformationen => KeyEntleiheInformationen.AusleihDatum).GreaterThan(System.DateTime.MinValue)
                .Unless(KeyEntleiheInformationen => KeyEntleiheInformationen.Dauerleihe);
            RuleFor(KeyEntleiheInformationen => KeyEntleiheInformationen.AusleihDatum).LessThan(System.DateTime.MaxValue)
                .Unless(KeyEntleiheInformationen => KeyEntleiheInformationen.Dauerleihe);

            // The comparison is strict: a RueckgabeDatum equal to AusleihDatum fails.
            RuleFor(KeyEntleiheInformationen => KeyEntleiheInformationen.RueckgabeDatum).GreaterThan(KeyEntleiheInformationen => KeyEntleiheInformationen.AusleihDatum)
                .Unless(KeyEntleiheInformationen => KeyEntleiheInformationen.Dauerleihe);

            // With Dauerleihe the same bounds on AusleihDatum apply, so they hold whichever way
            // the flag is set.
            RuleFor(KeyEntleiheInformationen => KeyEntleiheInformationen.AusleihDatum).GreaterThan(System.DateTime.MinValue)
                .When(KeyEntleiheInformationen => KeyEntleiheInformationen.Dauerleihe);
            RuleFor(KeyEntleiheInformationen => KeyEntleiheInformationen.AusleihDatum).LessThan(System.DateTime.MaxValue)
                .When(KeyEntleiheInformationen => KeyEntleiheInformationen.Dauerleihe);

            // With Dauerleihe no return date may be given: RueckgabeDatum has to stay at
            // DateTime.MinValue, the value of default(DateTime).
            RuleFor(KeyEntleiheInformationen => KeyEntleiheInformationen.RueckgabeDatum).Equal(System.DateTime.MinValue)
                .When(KeyEntleiheInformationen => KeyEntleiheInformationen.Dauerleihe);
        }
    }
}
