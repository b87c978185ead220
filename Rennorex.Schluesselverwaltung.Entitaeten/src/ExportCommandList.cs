/*
 * Names eleven command ids as brace-wrapped GUID strings, one per CMDEXPORT constant, fixed at
 * compile time. None of them equals an id in ImportCommandList, so an export id and an import id
 * cannot be confused by value.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    public static class ExportCommandList
    {
        public const string CMDEXPORTALLELIEGENS = "{a9c72439-a68a-41f2-82c0-d6b14948280b}";
        public const string CMDEXPORTALLEANLAGEN = "{50cca668-effc-4cb5-bf86-b725c25539b7}";
        public const string CMDEXPORTALLEOBJEKTE = "{fc35a38d-46f8-4ee2-af31-4f48cd9ff007}";
        public const string CMDEXPORTALLETUEREN = "{ebda87d8-e7c0-4d54-8816-75742d737fe1}";
        public const string CMDEXPORTALLESANLAGEN = "{ed30f79a-0c54-4f87-9020-7c0ca157868e}";
        public const string CMDEXPORTALLESKASTEN = "{64f84bf8-a670-4418-9df8-d01797ccf7a1}";
        public const string CMDEXPORTALLELAGEPLAENE = "{53c34cf6-2914-4e57-971b-049ef57ce5a4}";
        public const string CMDEXPORTALLESCHLUESSEL = "{ce8ce379-cc7f-44e8-9fa7-7acded6357e2}";
        public const string CMDEXPORTALLELZYLINDER = "{d806587f-89b5-4886-b3f2-80a6b9b9a084}";
        public const string CMDEXPORTALLEPERSONEN = "{7345a308-8759-4a4e-bec6-573916cfa28e}";
        /// <summary>
        /// This is the only upper-case value in the list, so ordinal comparison against a
        /// lower-case spelling fails. Compare parsed Guid values or compare ignoring case.
        /// </summary>
        public const string CMDEXPORTNEXTVERSION = "{9DA23D3D-E0D4-4C6C-BF13-9CA2C4E59B8E}";
    }
}
