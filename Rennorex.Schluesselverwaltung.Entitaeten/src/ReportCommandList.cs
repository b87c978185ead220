/*
 * Collects report identifiers as braced GUID strings in a static class of constants that other
 * code reads by name; as const members, their values are compiled into each assembly that uses
 * them. Twelve REPTITLE values are the same strings as report rights in PrgRightsConsts, while the
 * journal and history entries differ from the rights there.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Static, so it cannot be instantiated; members are reached as ReportCommandList.NAME.
    /// </summary>
    public static class ReportCommandList
    {
        // Schlüssel
        public const string ReportAlleSchluessel = "{14F36BAC-0BED-4473-B391-246CFA88A873}";
        public const string REPTITLEALLESCHLUESSEL = "{BF28D946-62F8-4989-80AE-2898DDA897FC}";
        public const string REPTITLEBESTANDSCHLUESSEL = "{C6444E61-D6DB-4055-98F0-447867038FDE}";
        public const string REPTITLEWERHATSCHLUESSEL = "{924B5327-A2C1-4A41-B58C-D383BFA85856}";
        public const string REPTITLEALLEENTLSCHLUESSEL = "{1206A282-8764-4F18-90E0-B823B6B37909}";
        public const string REPTITLEWELCHESCHLUESSEL = "{E484BCB5-E3C3-4004-A5C1-4ED01200157A}";
        public const string REPTITLEALLEPERSONEN = "{69E4CF49-39A9-4725-9933-336253B3FD57}";
        public const string REPTITLEALLELIEGENSCHAFTEN = "{1ABE11B4-83D3-474A-AC03-4B182444CCC4}";
        public const string REPTITLEALLEANLAGEN = "{B67E1B4F-89E0-4520-A136-10C4B94C6B8B}";
        public const string REPTITLEALLEOBJEKTE = "{40E4AD85-6D59-4B34-B22E-90ED48699C8A}";
        public const string REPTITLEALLETUEREN = "{0F098C9F-DFA7-4557-BC45-10C7403195BC}";
        public const string REPTITLEALLESANLAGEN = "{5EC56D5B-6F67-4A21-9F00-04B8A885010C}";
        public const string REPTITLEALLELAGEPLAENE = "{10DF653E-B14A-4A5D-9FB5-F0B169B1E07C}";
        public const string REPTITLEALLEZYLINDER = "{951115CD-2DF4-43E8-86B0-79E4781D6243}";
        public const string REPTITLEWERHATZYLINDERX = "{9EDCC5A3-E7A2-4D5B-B89C-94D099F4A329}";
        public const string REPTITLEBESTANDZYLINDER = "{B131FF18-9C61-4E86-A777-A5A25B082551}";
        public const string REPTITLEWELCHEZYLINDER = "{1066CBCD-39B0-4181-B8CE-ADDCBBCC3443}";
        public const string REPTITLEALLESENTLZYLINDER = "{F8616AC6-878A-4382-9D0C-D308F81E7256}";
        /// <summary>
        /// From here through REPTITLEZYLINDEROBJEKT, every value except REPTITLEPERSONENOBJEKT
        /// equals a PRGRIGHTREPORT or PRGRIGHTREPTITLE constant, so an ordinal compare between the
        /// two classes matches for those pairs.
        /// </summary>
        public const string REPTITLESCHLIESSPLAN = "{CB69B544-4345-450D-A2BF-86807412E264}";
        public const string REPTITLESCHLUESSELANLAGE = "{4D596FF6-A8DF-442C-A927-35548E98496F}";
        public const string REPTITLESCHLUESSELLIEGENSCHAFT = "{41F01DF5-E038-4B32-A8CA-B63662B2930E}";
        public const string REPTITLESCHLUESSELSCHLIESSANLAGE = "{76BC459D-F1F6-4029-9BEC-AE8A7573E4AB}";
        /// <summary>
        /// REPTITLETSCHLUESSELTUER is spelled as it stands, and references must use that exact
        /// name.
        /// </summary>
        public const string REPTITLETSCHLUESSELTUER = "{44CC83F2-BC8E-4E85-9DC3-3BD2ADD1A337}";
        public const string REPTITLESCHLUESSELOBJEKT = "{B7C467D7-9BC1-46BC-A152-FF024EBF1C18}";
        public const string REPTITLEPERSONENOBJEKT = "{4C3375DD-1466-4502-9161-9FE0AFB89AEE}";
        public const string REPTITLESCHLUESSELSKASTEN = "{1CB53757-E654-4245-B6D9-F34A62470A5B}";
        public const string REPTITLEZYLINDERANLAGE = "{25B06231-D86C-484A-8282-1732924A6BE4}";
        public const string REPTITLEZYLINDERLIEGENSCHAFT = "{151AC7B5-B920-44AD-BC8E-EDA69AF12F75}";
        public const string REPTITLEZYLINDERSCHLIESSANLAGE = "{28AD3521-4E5F-4CA3-B175-A3D2D7C181DC}";
        public const string REPTITLEZYLINDERTUER = "{9DCAB532-EEE6-43C6-9CFF-4E4350982FD5}";
        public const string REPTITLEZYLINDEROBJEKT = "{D2171712-4C62-4842-B56A-276EA8F532DE}";
        /// <summary>
        /// None of the four journal and history entries, REPTITLEZJOURNALENTITY and
        /// REPTITLEHISTORIEENTITY included, equals PRGRIGHTREPORTJOURNAL or PRGRIGHTREPORTHISTORIE.
        /// </summary>
        public const string REPTITLEJOURNAL = "{082859F6-937B-4818-BA06-AF8EB9ACCA78}";
        public const string REPTITLEZJOURNALENTITY = "{AC8516EA-7920-4F26-9A48-518CDD8A3892}";
        public const string REPTITLEHISTORIE = "{167381A9-AB5A-4C00-88DC-8B870F63AEEC}";
        public const string REPTITLEHISTORIEENTITY = "{7214FDC2-A1DC-4741-8D92-135BB771E966}";
    }
}
