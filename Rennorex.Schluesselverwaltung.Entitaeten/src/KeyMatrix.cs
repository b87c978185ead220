namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Das sind die Verknuepfungen in den Listen
    /// </summary>
    public enum KeyMatrix
    {
        /// <summary>
        /// No member has an explicit value, so each one's number is its position, with None at 0.
        /// Inserting or reordering members changes every value after that point, so new ones belong
        /// at the end.
        /// </summary>
        None,
        Schliessplan,
        ZylinderTuer,
        TuerObjekt,
        ObjektPerson,
        ObjektAnlage,
        AnlageLiegenschaft,
        SchluesselSchliessanlage,
        ZylinderSchliessanlage,
        SchluesselSchluesselkasten,
        SchliessanlageObjekt,
        SchluesselkastenObjekt,
        LageplanObjekt,
        SchluesselTuer,
        ZylinderObjekt,
        TuerenAnlage,
        ObjekteLiegenschaft,
        SchluesselkastenAnlage,
        SchliessanlageAnlage,
        LageplanAnlage,
        SchluesselObjekt,
        SchluesselAnlage,
        SchluesselLiegenschaft,
        ZylinderAnlage,
        ZylinderLiegenschaft,
        TuerenLiegenschaft,
        // Doors of a locking system and of a key cabinet (BusinessZuordnungenTuer).
        TuerSchliessanlage,
        TuerSchluesselkasten,

    }
}
