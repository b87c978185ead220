/*
 * Holds one stock movement of a key or cylinder: quantity, remark, available count, reason code,
 * date and the moved item. The key and cylinder properties share one backing object, so setting
 * either replaces the other. Each getter returns null when the stored item is of the other type.
 * Validation runs a FluentValidation rule set picked by a flag, and IsValid only reports whether
 * that result has no errors.
 */
using System;
using FluentValidation;
using FluentValidation.Results;
using Rennorex.Schluesselverwaltung.Entitaeten.Validation;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    [Serializable()]
    public class KeyBewegungInformationen
    {
        private int anzahl;
        private string bemerkung;

        /// <summary>
        /// Single slot for the moved item, read back through type checks in Schluessel and
        /// Zylinder.
        /// </summary>
        private object leihobjekt;

        private int verfuegbar;

        private DateTime vorgangsDatum;
        private int abGangGrund;
        public KeyBewegungInformationen()
        {
            this.bemerkung = string.Empty;
        }

        public int Anzahl
        {
            get { return this.anzahl; }

            set { this.anzahl = value; }
        }
        public string Bemerkung
        {
            get { return this.bemerkung; }

            set { this.bemerkung = value; }
        }
        public KeySchluessel Schluessel
        {
            // The as-cast yields null when a cylinder, or nothing, is stored.
            get { return this.leihobjekt as KeySchluessel; }

            set { this.leihobjekt = value; }
        }
        public int Verfuegbar
        {
            get { return this.verfuegbar; }

            set { this.verfuegbar = value; }
        }
        public int AbgangGrund
        {
            get { return this.abGangGrund; }
            set { this.abGangGrund = value; }
        }

        public DateTime VorgangsDatum
        {
            get { return this.vorgangsDatum; }

            set { this.vorgangsDatum = value; }
        }
        public KeyZylinder Zylinder
        {
            get { return this.leihobjekt as KeyZylinder; }

            set { this.leihobjekt = value; }
        }
        public bool IsValid( bool schluessel )
        {
            var info = this.Validiere( schluessel );

            return info.IsValid;
        }
        public ValidationResult Validiere( bool schluessel )
        {
            var result = new KeyBewegungInformationenValidator();
            // True runs only the "Schluessel" rule set and false only the "Zylinder" one, so rules
            // outside both sets are not checked here.
            if (schluessel)
            {
                return result.Validate(
                                       this,
                                       o => o.IncludeRuleSets("Schluessel"));
            }

            return result.Validate(
                                   this,
                                   o => o.IncludeRuleSets("Zylinder"));
        }
    }
}
