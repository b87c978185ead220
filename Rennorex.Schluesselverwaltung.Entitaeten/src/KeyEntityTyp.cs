/*
 * Lists entity kinds as an enum with explicit values from 0 to 23 and no gaps, and attaches a
 * Description text to each member. Because each integer is fixed per member, inserting a member
 * anywhere cannot renumber the others. Code that stores or transmits the number relies on that.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Kompletter Bereich aller Entities gehoert hier rein
    /// </summary>
    public enum KeyEntityTyp
    {
        /// <summary>
        /// None is 0 and is therefore the value of an unassigned field, a fresh array element or
        /// default(KeyEntityTyp). Casting an int outside 0 to 23 still compiles and yields an
        /// unnamed value, which Enum.IsDefined reports as false.
        /// </summary>
        [System.ComponentModel.Description("Unbekannte Entitaet")]
        None = 0,
        [System.ComponentModel.Description("Adresse")]
        KeyAdresse = 1,
        [System.ComponentModel.Description("Anlage")]
        KeyAnlage = 2,
        [System.ComponentModel.Description("Compound")]
        KeyCompound = 3,
        [System.ComponentModel.Description("Entleihe")]
        KeyEntleihe = 4,
        [System.ComponentModel.Description("Historie")]
        KeyHistorie = 5,
        [System.ComponentModel.Description("Lageplan")]
        KeyLageplan = 6,
        [System.ComponentModel.Description("Liegenschaft")]
        KeyLiegenschaft = 7,
        [System.ComponentModel.Description("Objekt")]
        KeyObjekt = 8,
        [System.ComponentModel.Description("Person")]
        KeyPerson = 9,
        [System.ComponentModel.Description("Schliessanlage")]
        KeySchliessanlage = 10,
        [System.ComponentModel.Description("Schluessel")]
        KeySchluessel = 11,
        [System.ComponentModel.Description("KeySchluesselgruppe")]
        KeySchluesselgruppe = 12,
        [System.ComponentModel.Description("Tuer")]
        KeyTuer = 13,
        [System.ComponentModel.Description("Zuordnung")]
        KeyZuordnung = 14,
        [System.ComponentModel.Description("Zylinder")]
        KeyZylinder = 15,
        [System.ComponentModel.Description("Schluesselkasten")]
        KeySchluesselkasten = 16,
        /// <summary>
        /// KeyRueckgabe through KeyMandant occupy 17 to 23. A new member needs 24 to keep the range
        /// contiguous.
        /// </summary>
        [System.ComponentModel.Description("Rueckgabe")]
        KeyRueckgabe = 17,
        [System.ComponentModel.Description("LageplanElement")]
        KeyLageplanElement = 18,
        [System.ComponentModel.Description("Barcode")]
        KeyBarcode = 19,
        [System.ComponentModel.Description("User")]
        KeyUser = 20,
        [System.ComponentModel.Description("KeyProfileData")]
        KeyProfileData = 21,
        [System.ComponentModel.Description("KeyGroup")]
        KeyGroup = 22,
        [System.ComponentModel.Description("KeyMandant")]
        KeyMandant = 23,

    }
}
