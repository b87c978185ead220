/*
 * Names eleven import command ids as brace-wrapped GUID strings, one for each export entity.
 * CMDIMPORTLASTVERSION stands where the export list has a next-version entry.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public static class ImportCommandList
    {
        public const string CMDIMPORTLIEGENS = "{8659290d-2d27-4c3b-94c7-eba7cd29d1c0}";
        public const string CMDIMPORTANLAGEN = "{2db28b8b-a5a1-4969-81bc-a5e28108c753}";
        /// <summary>
        /// From this line on the values are upper case, while the two above are lower case. Text
        /// comparison must therefore ignore case or parse to Guid first.
        /// </summary>
        public const string CMDIMPORTOBJEKTE = "{7FBB65F5-9D38-4626-A5B1-617E89564651}";
        public const string CMDIMPORTTUEREN = "{BEDC6467-5EB4-4047-9F21-058EE892BBA1}";
        public const string CMDIMPORTSKASTEN = "{A44ABA73-0C9D-43AB-848C-8B9E0A8AB72A}";
        public const string CMDIMPORTLAGEPLAENE = "{4DAE887C-491F-41EE-A583-0DDA87F57116}";
        public const string CMDIMPORTZYLINDER = "{6018EEAE-9FD2-4DAB-A40F-C09CF1F5B279}";
        public const string CMDIMPORTPERSONEN = "{05601529-42C9-4708-B4C8-8590557A9336}";
        public const string CMDIMPORTSCHLUESSEL = "{D4CD0736-03EA-41B6-A306-772FD604E1D1}";
        public const string CMDIMPORTSANLAGEN = "{95D53C62-C2AF-4591-A3F3-289F8C032E82}";
        public const string CMDIMPORTLASTVERSION = "{0CBA5644-8866-4C8B-A38D-70887E180B37}";
    }
}
