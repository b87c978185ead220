/*
 * Defines the kinds of journal entries as an enum with explicit values 0 to 10, each member
 * carrying a German Description text.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Eintragstypen für Journal 
    /// </summary>
    public enum KeyEintragstyp
    {
        /// <summary>
        /// None is 0, so an unassigned field of this type reads as None. The Description text is
        /// reachable only through reflection, since ToString returns the member name.
        /// </summary>
        [System.ComponentModel.Description("Unbekannt")]
        None = 0,
        [System.ComponentModel.Description("Zugang")]
        EintragstypZugang = 1,
        [System.ComponentModel.Description("Abgang allgemein")]
        EintragstypAbgang = 2,
        [System.ComponentModel.Description("Entleihe")]
        EintragstypEntleihe = 3,
        [System.ComponentModel.Description("Rueckgabe")]
        EintragstypRueckgabe = 4,
        [System.ComponentModel.Description("Loeschung")]
        EintragstypLoeschung = 5,
        [System.ComponentModel.Description(" Allgemeine Veraenderung")]
        EintragstypVeraenderung = 6,
        [System.ComponentModel.Description(" Neuanlage")]
        EintragstypNeuAnlage = 7,

        /// <summary>
        /// Values 8 to 10 split Abgang by cause, while EintragstypAbgang (2) remains for the
        /// general case.
        /// </summary>
        [System.ComponentModel.Description("Abgang verloren")]
        EintragstypAbgangVerloren = 8,
        [System.ComponentModel.Description("Abgang gestohlen")]
        EintragstypAbgangGestohlen = 9,
        [System.ComponentModel.Description("Abgang defekt")]
        EintragstypAbgangDefekt = 10,

    }
}
