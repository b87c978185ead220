/*
 * Error codes for assignment operations, each carrying a German Description attribute text; None
 * at zero means no error.
 */
using System.ComponentModel;
using System.Resources;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public enum ZuordnungFehlercode
    {
        [Description("Kein Fehler")]
        None = 0,
        [Description("Schlüssel für Zuordnung ist null.")]
        KeyIsNull = 0x20000001,
        [Description("Zylinder für Zuordnung ist null.")]
        CylinderIsNull,
        [Description("Tuer für Zuordnung ist null.")]
        TuerIsNull,
        [Description("Objekt für Zuordnung ist null.")]
        ObjektIsNull,
        [Description("Person für Zuordnung ist null.")]
        PersonIsNull,
        [Description("Anlage für Zuordnung ist null.")]
        AnlageIsNull,
        [Description("Liegenschaft für Zuordnung ist null.")]
        LiegenschaftIsNull,
        [Description("Schliessanlage für Zuordnung ist null.")]
        SchliessanlageIsNull,
        [Description("Schluesselkasten für Zuordnung ist null.")]
        SchluesselkastenIsNull,
        [Description("Lageplan für Zuordnung ist null.")]
        LageplanIsNull,
        [Description("Zuordnung ist null.")]
        ZuordnungIsNull,
        [Description("Zuordnung konnte nicht geloescht werden.")]
        NotDeleted
    }
}
