/*
 * Lists error codes, each carrying its message text in a Description attribute; the using
 * directive brings DescriptionAttribute into scope.
 */
using System.ComponentModel;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public enum StandardVorgabenFehlercode
    {
        /// <summary>
        /// None is 0, the default value of the enum, so an unset field reads as no error.
        /// </summary>
        [Description("Kein Fehler")]
        None = 0,
        /// <summary>
        /// The error values rise by one per member, from 805306369 to 805306378. Casting an int
        /// outside these eleven values still yields a StandardVorgabenFehlercode, which has no
        /// Description.
        /// </summary>
        [Description("Mindestbestand Schlüssel negativ.")]
        MinKeyBelowZero = 805306369,
        [Description("Mindestbestand Zylinder negativ.")]
        MinCylBelowZero = 805306370,
        [Description("Maximalbestand Zylinder kleiner gleich MinBestand.")]
        MaxCylEqualsMinCyl = 805306371,
        [Description("Maximalbestand Schlüssel kleiner gleich MinBestand.")]
        MaxKeyEqualsMinKey = 805306372,
        [Description("Standardanzahl Leihe Schlüssel negativ oder null.")]
        StandardKeyBelowOne = 805306373,
        [Description("Standardanzahl Leihe Zylinder negativ oder null.")]
        StandardCylBelowOne = 805306374,
        [Description("StandardanzahlLeihe Schlüssel groesser Maxbestand.")]
        StandardKeyBeyondMax = 805306375,
        [Description("StandardanzahlLeihe Zylinder groesser Maxbestand.")]
        StandardCylBeyondMax = 805306376,
        [Description("Standardleihdauer Schlüssel kleiner 1.")]
        StandardLeiheKeyBelowOne = 805306377,
        [Description("Standardleihdauer Zylinder kleiner 1.")]
        StandardLeiheCylBelowOne = 805306378,
    }
}
