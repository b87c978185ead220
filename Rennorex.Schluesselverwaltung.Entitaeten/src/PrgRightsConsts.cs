/*
 * Defines program rights as braced GUID strings, grouped by name prefix and by the section
 * comments into report rights, rights for entities and their actions, SHOW and SETTING rights, and
 * fifty spares. The class has no methods and no state; other code only reads the constants by
 * name. Because every member is const, the compiler copies each value into every assembly that
 * uses it, so a changed value reaches another assembly only after that assembly is rebuilt. Twelve
 * report-right values are the same strings as REPTITLE entries in ReportCommandList, so a plain
 * string compare cannot tell such a right from its report.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Being static, the class cannot be instantiated or inherited; its members are reached only as
    /// PrgRightsConsts.NAME, and none of them can be changed at run time.
    /// </summary>
    public static class PrgRightsConsts
    {
        // Report - Rights
        public const string PRGRIGHTREPORTSCHLIESSPLAN = "{CB69B544-4345-450D-A2BF-86807412E264}";
        public const string PRGRIGHTREPORTSCHLUESSELANLAGE = "{4D596FF6-A8DF-442C-A927-35548E98496F}";
        /// <summary>
        /// Unlike the constants around it, this value has no equal in ReportCommandList.
        /// </summary>
        public const string PRGRIGHTREPORTSCHLUESSELSANLAGE = "{3706B617-25E6-4E1F-9BC0-E84E5DCD6702}";
        public const string PRGRIGHTREPORTSCHLUESSELLIEGENSCHAFT = "{41F01DF5-E038-4B32-A8CA-B63662B2930E}";
        public const string PRGRIGHTREPORTSCHLUESSELSCHLIESSANLAGE = "{76BC459D-F1F6-4029-9BEC-AE8A7573E4AB}";
        public const string PRGRIGHTREPORTSCHLUESSELTUER = "{44CC83F2-BC8E-4E85-9DC3-3BD2ADD1A337}";
        public const string PRGRIGHTREPORTSCHLUESSELOBJEKT = "{B7C467D7-9BC1-46BC-A152-FF024EBF1C18}";
        public const string PRGRIGHTREPORTSCHLUESSELSKASTEN = "{1CB53757-E654-4245-B6D9-F34A62470A5B}";
        /// <summary>
        /// From here to PRGRIGHTREPORTALLESANLAGEN the hex digits are lower case, and the file
        /// switches case group by group. The default .NET string comparison is ordinal and
        /// case-sensitive, so comparing one of these with an upper-cased form of the same GUID
        /// returns false unless the compare ignores case or both sides go through Guid.Parse, which
        /// accepts either case. This value also differs from
        /// ReportCommandList.REPTITLEALLESCHLUESSEL and ReportAlleSchluessel.
        /// </summary>
        public const string PRGRIGHTREPORTALLESCHLUESSEL = "{b0c6c63e-0a8e-4473-8bfe-4dcd90335a9e}";
        public const string PRGRIGHTREPORTBESTANDSCHLUESSEL = "{9906fd7e-ac40-40f7-b7c7-6b98991260ea}";
        /// <summary>
        /// The name lacks the PRGRIGHT prefix its neighbours carry, so a search for that prefix
        /// misses it; its value differs from ReportCommandList.REPTITLEWERHATSCHLUESSEL.
        /// </summary>
        public const string REPORTWERHATSCHLUESSEL = "{9d0c1ad9-b923-44b8-b991-7ee040ef705d}";
        public const string PRGRIGHTREPORTALLEENTLSCHLUESSEL = "{fa0cfeec-08d7-49c1-a663-49dac04118ed}";
        public const string PRGRIGHTREPORTWELCHESCHLUESSEL = "{c3a07e0f-2e9b-47cf-b89d-c9ab432e6152}";
        public const string PRGRIGHTREPORTALLEPERSONEN = "{ce734ce6-a85d-4b39-b25c-c166428831f9}";
        public const string PRGRIGHTREPORTALLELIEGENSCHAFTEN = "{273b4208-3788-49bd-851a-d84fe83f9afe}";
        public const string PRGRIGHTREPORTALLEANLAGEN = "{de6d3d14-d9a4-4a0b-8f34-acda634aa44e}";
        public const string PRGRIGHTREPORTALLEOBJEKTE = "{709e1362-ec29-4d39-b567-4f58cc44fb63}";
        public const string PRGRIGHTREPORTALLETUEREN = "{506982ad-c0c7-40d6-9019-cc7ed5e1f495}";
        public const string PRGRIGHTREPORTALLESANLAGEN = "{8d0f3de6-cef7-436c-a029-2be9ef8cb835}";
        /// <summary>
        /// PRGRIGHTREPTITLEZYLINDERSANLAGE has no equal value in ReportCommandList, whereas the
        /// five REPTITLEZYLINDER constants after it equal REPTITLEZYLINDERANLAGE through
        /// REPTITLEZYLINDEROBJEKT there.
        /// </summary>
        public const string PRGRIGHTREPTITLEZYLINDERSANLAGE = "{543ACE1F-29FD-4C1C-94D8-7FA6C5860B5C}";
        public const string PRGRIGHTREPTITLEZYLINDERANLAGE = "{25B06231-D86C-484A-8282-1732924A6BE4}";
        public const string PRGRIGHTREPTITLEZYLINDERLIEGENSCHAFT = "{151AC7B5-B920-44AD-BC8E-EDA69AF12F75}";
        public const string PRGRIGHTREPTITLEZYLINDERSCHLIESSANLAGE = "{28AD3521-4E5F-4CA3-B175-A3D2D7C181DC}";
        public const string PRGRIGHTREPTITLEZYLINDERTUER = "{9DCAB532-EEE6-43C6-9CFF-4E4350982FD5}";
        public const string PRGRIGHTREPTITLEZYLINDEROBJEKT = "{D2171712-4C62-4842-B56A-276EA8F532DE}";
        /// <summary>
        /// Breaks the pattern of the constants above: its value is not the string held by
        /// ReportCommandList.REPTITLEPERSONENOBJEKT, so the two cannot stand in for each other.
        /// </summary>
        public const string PRGRIGHTREPTITLEPERSONENOBJEKT = "{F0AD246C-815B-4E47-9A67-F1A78F67B41F}";
        public const string PRGRIGHTREPORTALLELAGEPLAENE = "{cf961e40-6432-4168-99fb-7ce6fe428c4b}";
        public const string PRGRIGHTREPTITLEALLEZYLINDER = "{94eb4f30-ae60-4d45-a12b-540ed205bc1e}";
        public const string PRGRIGHTREPORTWERHATZYLINDERX = "{c453a7c8-02e6-4d07-8245-1be1856691be}";
        public const string PRGRIGHTREPORTBESTANDZYLINDER = "{c7cfc4e7-46e9-4fb9-9b4c-2b400bd10dd6}";
        public const string PRGRIGHTREPORTWELCHEZYLINDER = "{7c2328d1-2c99-4dcb-94fb-63e3b4534cca}";
        public const string PRGRIGHTREPORTALLESENTLZYLINDER = "{423b8877-4e5d-4398-8af2-b600db0bef59}";
        /// <summary>
        /// The journal and history rights differ from ReportCommandList.REPTITLEJOURNAL,
        /// REPTITLEHISTORIE and their ENTITY variants.
        /// </summary>
        public const string PRGRIGHTREPORTJOURNAL = "{920FDDCD-1E3B-4BED-B29F-0D806E444FD9}";
        public const string PRGRIGHTREPORTHISTORIE = "{A7440AA6-DDDE-4638-B306-47E722AA554F}";

        // Schlüssel -Rights
        public const string PRGRIGHTSCHLUESSELAUSGEBEN = "{723faff2-9255-4fb3-bf2e-b2ab00d42639}";
        public const string PRGRIGHTZYLINDERAUSGEBEN = "{490b42df-a133-4bb4-9d60-40593453f3bd}";
        public const string PRGRIGHTSCHLUESSELRUECKGABE = "{0f3565b5-ad5e-4493-8e1f-c7d1cb376b20}";
        public const string PRGRIGHTZYLINDERRUECKGABE = "{ac7eb273-0da9-4109-a4eb-0d5acc418dbd}";
        public const string PRGRIGHTALLESCHLUESSELZURUECK = "{0e2ff0ec-bd29-40d0-8f5a-096a2d3a9323}";
        public const string PRGRIGHTALLEZYLINDERZURUECK = "{d3a21486-4a4e-43a2-b9e2-bb50487cfd44}";
        public const string PRGRIGHTSCHLUESSELUMBUCHEN = "{c2553c7c-6ed0-4f68-ac8f-8fab77fb7c4b}";
        public const string PRGRIGHTZYLINDERUMBUCHEN = "{e3aaad2a-f8ef-4350-8248-4ba1b2b2ce38}";
        public const string PRGRIGHTAUSGABEBELEGSCHLUESSEL = "{7adf3b72-f9df-4548-ba60-ec31209357ea}";
        public const string PRGRIGHTAUSGABEBELEGZYLINDER = "{320ad7d2-a4b8-463b-a89d-d04a2f0220f3}";
        public const string PRGRIGHTRUECKGABEBELEGSCHLUESSEL = "{0b02440c-606e-44dd-a7d0-3703b1b11481}";
        public const string PRGRIGHTRUECKGABEBELEGZYLINDER = "{ec0d5f97-6745-4fe0-a48b-14ae6586e15c}";
        public const string PRGRIGHTDATUMSCHLUESSELRUECKGABE = "{c915d270-c40e-4de2-9e51-d05802d715d8}";
        public const string PRGRIGHTDATUMZYLINDERRUECKGABE = "{f0fecb81-b112-4633-8d09-8d13cf581912}";
        public const string PRGRIGHTSCHLUESSELSPERREN = "{6e9f4689-c76d-441f-9244-ad2735930904}";
        public const string PRGRIGHTZYLINDERSPERREN = "{e0966533-6fe0-4993-a4a7-f07f7263a8a0}";
        public const string PRGRIGHTSCHLUESSELRESERVIEREN = "{fb91283f-40a6-4dec-996d-d227f2aa2d80}";
        public const string PRGRIGHTZYLINDERRESERVIEREN = "{85d479b8-6327-4cff-9f93-18c03a62a4a1}";
        public const string PRGRIGHTSCHLUESSELFREIGEBEN = "{bc8de58f-bfc6-4b9f-938c-7f8abcedad03}";
        public const string PRGRIGHTZYLINDERFREIGEBEN = "{27197f1f-a39f-4f39-8df1-d8e0b07e5c7a}";
        public const string PRGRIGHTABGANGSCHLUESSEL = "{e6519318-86b8-4cc5-90cc-6a1c6930131a}";
        public const string PRGRIGHTABGANGZYLINDER = "{3d1138ea-9935-4ab8-81e0-bfeca6d8ad65}";
        public const string PRGRIGHTZUGANGSCHLUESSEL = "{de35efeb-487b-4a49-a5db-f05e250ddaf7}";
        public const string PRGRIGHTZUGANGZYLINDER = "{5a243e61-8f26-46fe-bc58-9757f3680870}";
        /// <summary>
        /// PERSON, SCHLUESSEL, ZYLINDER, SKASTEN, SANLAGE, LAGEPLAN, TUER, OBJEKT, ANLAGE, LIEGENS
        /// and SGRUPPE each get separate NEU, EDIT and LOESCHEN values, so none of the three
        /// implies another.
        /// </summary>
        public const string PRGRIGHTPERSONNEU = "{baa59b8e-a952-4857-acb7-7be7dd7fb5f2}";
        public const string PRGRIGHTPERSONEDIT = "{dd59eab5-83de-4616-b53d-69c30e1eb38a}";
        public const string PRGRIGHTPERSONLOESCHEN = "{76342c23-5412-41c0-8c4a-19ecd97f2c93}";
        public const string PRGRIGHTSCHLUESSELNEU = "{2377f84c-365e-43a5-95e4-7c28fac9fab7}";
        public const string PRGRIGHTSCHLUESSELEDIT = "{960917ea-f637-43af-817b-43deffaa3ce0}";
        public const string PRGRIGHTSCHLUESSELLOESCHEN = "{233dc149-7750-4e20-97a2-6f664b8845eb}";
        /// <summary>
        /// The ZUORDNEN rights carry their own values, apart from the EDIT rights of the same
        /// entity.
        /// </summary>
        public const string PRGRIGHTSCHLUESSELZUORDNENZYLINDER = "{a4109679-634c-4d1a-8e49-c58f8264388b}";
        public const string PRGRIGHTSCHLUESSELZUORDNENSCHLUESSELKASTEN = "{4c3dedbf-f695-4312-86cc-367b732070d6}";
        public const string PRGRIGHTSCHLUESSELZUORDNENSCHLIESSANLAGE = "{458c18dc-d114-46b3-8bd6-ba446a516e87}";
        public const string PRGRIGHTZYLINDERNEU = "{6ca7bac8-73a0-4d70-8c76-90d9e69dee92}";
        public const string PRGRIGHTZYLINDEREDIT = "{d81e6a03-e8d5-47f4-8da5-3f770b8d00c3}";
        public const string PRGRIGHTZYLINDERLOESCHEN = "{78a6983a-6ecc-4b1a-99ab-d9a6874640a4}";
        public const string PRGRIGHTZYLINDERZUORDNENTUER = "{601be9bd-117b-48c1-b694-351acfa1afcb}";
        public const string PRGRIGHTZYLINDERZUORDNENSCHLIESSANLAGE = "{008cc77c-6fd2-4a18-8aca-601574fd566f}";
        public const string PRGRIGHTSKASTENNEU = "{619c261a-9478-4699-9d04-0d024b72b14e}";
        public const string PRGRIGHTSKASTENEDIT = "{1574d1fd-8010-4f24-a728-1da343f09a88}";
        public const string PRGRIGHTSKASTENLOESCHEN = "{af1f18e3-6cc6-4f42-81a5-f0cdbce7c060}";
        public const string PRGRIGHTSANLAGENEU = "{c45aeb54-8d8f-4f3e-bef9-29625a25ae94}";
        public const string PRGRIGHTSANLAGEEDIT = "{96614cf7-9df4-4a83-a666-018051a34fa4}";
        public const string PRGRIGHTSANLAGELOESCHEN = "{045121a6-8513-49a1-a36c-ecae9a2ac69e}";
        public const string PRGRIGHTLAGEPLANNEU = "{dcd6e68a-7cbb-4537-b013-27f83d3194f9}";
        public const string PRGRIGHTLAGEPLANEDIT = "{2df144d5-00b2-4e82-a221-99d2a2e71858}";
        public const string PRGRIGHTLAGEPLANLOESCHEN = "{5c0dcb14-cd63-45bd-a436-879162fe73e7}";
        public const string PRGRIGHTLAGEPLANANZEIGEN = "{36d3d744-cc94-4340-9e1e-5a20cd34a26f}";
        public const string PRGRIGHTLAGEPLANZEICHNEN = "{d98c9e63-e1bb-41d5-9bba-fac212341c96}";
        public const string PRGRIGHTTUERNEU = "{1e444c1c-c2ff-408f-9edd-7accc9d26c3b}";
        public const string PRGRIGHTTUEREDIT = "{1ed9a58f-ce94-4de8-8674-1ba2c762785e}";
        public const string PRGRIGHTTUERLOESCHEN = "{b8071d06-40ef-4840-8c02-5def047da2ca}";
        public const string PRGRIGHTOBJEKTNEU = "{c2c1a510-93d8-45e6-bf96-1014cc88db7c}";
        public const string PRGRIGHTOBJEKTEDIT = "{f27cf7bc-9313-488e-a1a2-3e61b8332081}";
        public const string PRGRIGHTOBJEKTLOESCHEN = "{ceeb7566-f839-49ad-9ee1-fb497306af0b}";
        /// <summary>
        /// The OBJEKZUORDNEN names are spelled as they stand, and references must use that exact
        /// spelling. PRGRIGHTOBJEKZUORDNENSCHLUESSEL is the only upper-case value among them.
        /// </summary>
        public const string PRGRIGHTOBJEKZUORDNENPERSON = "{49ff3fb6-e620-4c0d-b145-9361b16ce14a}";
        public const string PRGRIGHTOBJEKZUORDNENSCHLUESSEL = "{9C9BFE9A-BF43-4035-A0E4-3A87BD14B517}";
        public const string PRGRIGHTOBJEKZUORDNENSKASTEN = "{0ca7ea42-800d-4ebb-8d6e-84e4f3c4b7b9}";
        public const string PRGRIGHTOBJEKZUORDNENSANLAGE = "{c74a0772-e2c0-4fbc-bc86-78c09157c11c}";
        public const string PRGRIGHTOBJEKZUORDNENTUER = "{4a062952-39d7-40be-a1e6-314a0c8f2199}";
        public const string PRGRIGHTOBJEKZUORDNENANLAGE = "{3495ed8c-22e8-45b9-ad69-4d9654764fd3}";
        public const string PRGRIGHTANLAGENEU = "{1ff2c53c-1b48-4697-8602-28064ea84da6}";
        public const string PRGRIGHTANLAGEEDIT = "{aef4e159-c6ff-401b-93cf-7b4106b62868}";
        public const string PRGRIGHTANLAGELOESCHEN = "{20b026ab-c7d2-470a-ab14-7d85ffbf4823}";
        public const string PRGRIGHTANLAGENZUORDNENLIEGENS = "{ac787676-d751-42d1-b103-5efea7bb8113}";
        public const string PRGRIGHTLIEGENSNEU = "{29577763-e6c7-47f5-bd39-22f6a13813b5}";
        public const string PRGRIGHTLIEGENSEDIT = "{d3c99f00-83e1-4df2-9e25-f8b1f1e5406b}";
        public const string PRGRIGHTLIEGENSLOESCHEN = "{b564063a-0046-486a-abb8-cd1f48ec46e9}";
        /// <summary>
        /// PRGRIGHTUEBERSICHT and the three SGRUPPE rights use upper-case hex, unlike the
        /// lower-case values around them.
        /// </summary>
        public const string PRGRIGHTUEBERSICHT = "{9805A9BE-D4AA-4ACB-99D0-80F1626D9ACE}";
        public const string PRGRIGHTSGRUPPENEU = "{8489C8C7-3EB7-417A-97CF-F1774EBEF80F}";
        public const string PRGRIGHTSGRUPPEEDIT = "{85A5A163-E770-4C64-B989-222BFCAB8E9C}";
        public const string PRGRIGHTSGRUPPELOESCHEN = "{DD5ACE8C-5B17-46DA-BD19-3B8C0BE673B6}";
        /// <summary>
        /// The three DATEI rights are distinct values from the per-entity EXPORT and IMPORT rights
        /// below, so holding one implies none of the others.
        /// </summary>
        public const string PRGRIGHTDATEIEXPORTIEREN = "{6ff866f7-f7de-4dcb-8c4c-63495c409019}";
        public const string PRGRIGHTDATEIMPORTIEREN = "{597e38a0-367e-45e6-8886-b757677005b7}";
        public const string PRGRIGHTDATEILOESCHEN = "{31d7fc37-ead6-4617-89c1-680bde62d2f0}";
        /// <summary>
        /// Each of the ten per-entity EXPORT rights has an IMPORT counterpart below with a
        /// different value. The ZYLINDER one is named PRGRIGHTEXPORTALLELZYLINDER, while its
        /// counterpart is PRGRIGHTIMPORTZYLINDER.
        /// </summary>
        public const string PRGRIGHTEXPORTALLELIEGENS = "{a9c72439-a68a-41f2-82c0-d6b14948280b}";
        public const string PRGRIGHTEXPORTALLEANLAGEN = "{50cca668-effc-4cb5-bf86-b725c25539b7}";
        public const string PRGRIGHTEXPORTALLEOBJEKTE = "{fc35a38d-46f8-4ee2-af31-4f48cd9ff007}";
        public const string PRGRIGHTEXPORTALLETUEREN = "{ebda87d8-e7c0-4d54-8816-75742d737fe1}";
        public const string PRGRIGHTEXPORTALLESANLAGEN = "{ed30f79a-0c54-4f87-9020-7c0ca157868e}";
        public const string PRGRIGHTEXPORTALLESKASTEN = "{64f84bf8-a670-4418-9df8-d01797ccf7a1}";
        public const string PRGRIGHTEXPORTALLELAGEPLAENE = "{53c34cf6-2914-4e57-971b-049ef57ce5a4}";
        public const string PRGRIGHTEXPORTALLESCHLUESSEL = "{ce8ce379-cc7f-44e8-9fa7-7acded6357e2}";
        public const string PRGRIGHTEXPORTALLELZYLINDER = "{d806587f-89b5-4886-b3f2-80a6b9b9a084}";
        public const string PRGRIGHTEXPORTALLEPERSONEN = "{7345a308-8759-4a4e-bec6-573916cfa28e}";
        /// <summary>
        /// PRGRIGHTEXPORTNEXTVERSION and PRGRIGHTMANAGEREPORTS switch to upper case amid the
        /// lower-case export values.
        /// </summary>
        public const string PRGRIGHTEXPORTNEXTVERSION = "{9DA23D3D-E0D4-4C6C-BF13-9CA2C4E59B8E}";
        public const string PRGRIGHTMANAGEREPORTS = "{485644DF-DEC6-49A8-ADCC-6D8D8F59B2AA}";
        /// <summary>
        /// IMPORTLIEGENS and IMPORTANLAGEN use lower-case hex. The IMPORT rights from IMPORTOBJEKTE
        /// on, and every SHOW and SETTING right after them, use upper case.
        /// </summary>
        public const string PRGRIGHTIMPORTLIEGENS = "{8659290d-2d27-4c3b-94c7-eba7cd29d1c0}";
        public const string PRGRIGHTIMPORTANLAGEN = "{2db28b8b-a5a1-4969-81bc-a5e28108c753}";
        public const string PRGRIGHTIMPORTOBJEKTE = "{7FBB65F5-9D38-4626-A5B1-617E89564651}";
        public const string PRGRIGHTIMPORTTUEREN = "{BEDC6467-5EB4-4047-9F21-058EE892BBA1}";
        public const string PRGRIGHTIMPORTSKASTEN = "{A44ABA73-0C9D-43AB-848C-8B9E0A8AB72A}";
        public const string PRGRIGHTIMPORTLAGEPLAENE = "{4DAE887C-491F-41EE-A583-0DDA87F57116}";
        public const string PRGRIGHTIMPORTZYLINDER = "{6018EEAE-9FD2-4DAB-A40F-C09CF1F5B279}";
        public const string PRGRIGHTIMPORTPERSONEN = "{05601529-42C9-4708-B4C8-8590557A9336}";
        public const string PRGRIGHTIMPORTSCHLUESSEL = "{D4CD0736-03EA-41B6-A306-772FD604E1D1}";
        public const string PRGRIGHTIMPORTSANLAGEN = "{95D53C62-C2AF-4591-A3F3-289F8C032E82}";
        public const string PRGRIGHTIMPORTLASTVERSION = "{0CBA5644-8866-4C8B-A38D-70887E180B37}";

        public const string PRGRIGHTSHOWTERMINLISTE = "{EDB741E9-BE21-4E68-A343-A905E569BCA9}";
        public const string PRGRIGHTSHOWSOHNEBESTAND = "{5F5F24F3-9FBC-40A4-8BE1-8D8D41B4ECC3}";
        /// <summary>
        /// PRGRIGHTSHOWLAGEPLAN is a different string from PRGRIGHTLAGEPLANANZEIGEN, so neither
        /// value matches a check made against the other.
        /// </summary>
        public const string PRGRIGHTSHOWLAGEPLAN = "{F461186F-6F71-452C-A257-398B9545BDAB}";
        public const string PRGRIGHTSHOWNACHRICHTEN = "{860A745B-A6B9-4001-A8D1-05161D87DCF1}";

        /// <summary>
        /// All members share the type string, so nothing at compile time stops a SETTING value from
        /// being passed where a report right is expected; only the name tells them apart.
        /// </summary>
        public const string PRGRIGHTSETTINGSTARTAPP = "{2C0D8E3A-ECB2-4FD6-9374-65BEE50D6E4A}";
        public const string PRGRIGHTSETTINGCONVERTXLSX = "{2A326A30-1C6F-4DBC-BCFC-16E5F52DFFFC}";
        public const string PRGRIGHTSETTINGCONVERTDOCX = "{F98048C4-6076-46A1-BCE7-93DAF15FB76B}";

        // reserved for need additional Rights
        public const string SPARE01 = "{ddb14286-0a43-4a09-88e3-1b044e08862b}";
        public const string SPARE02 = "{2bde737b-72b6-4007-aeb3-8baa36d2cf31}";
        public const string SPARE03 = "{777efd91-faf4-4a3b-a643-999393778bf5}";
        public const string SPARE04 = "{4b701df6-a3bc-4df3-8858-19662567d30a}";
        public const string SPARE05 = "{046c8891-1825-45d6-bb5c-c49ca3a9ff98}";
        public const string SPARE06 = "{6eec1186-6ac0-40d8-9888-664688b50ed0}";
        public const string SPARE07 = "{4611be4b-9cd8-44b3-8066-f2910eb3b6ff}";
        public const string SPARE08 = "{664483a8-c819-4ec3-bfee-241730d3dd09}";
        public const string SPARE09 = "{8abf07c6-9f69-4e8c-ab17-53bcbcbec3e4}";
        public const string SPARE10 = "{e3daf02d-c77c-4ee7-a26a-8249ca11f064}";
        public const string SPARE11 = "{f8b91895-ba67-41da-a9e2-c02c8ab912d4}";
        public const string SPARE12 = "{64b47a7f-9461-481b-8afc-b65e5bf36fad}";
        public const string SPARE13 = "{36737e4a-6f08-4ed2-9c96-82e9e78723b1}";
        public const string SPARE14 = "{b559984d-d7ca-4ae4-9a12-b8c5d88345ff}";
        public const string SPARE15 = "{ded7ab3a-cf83-4f85-b2ad-9f37b8fcf9bf}";
        public const string SPARE16 = "{6832eccd-f359-49a4-ad4f-b665a4a5d805}";
        public const string SPARE17 = "{df9e9e92-3854-452e-9967-9f7d29434c09}";
        public const string SPARE18 = "{3c035a8c-599a-4af7-8110-731bfeb79964}";
        public const string SPARE19 = "{6b7a8e05-c48e-4b9c-8821-97212f12fea9}";
        public const string SPARE20 = "{84d379f7-5ec4-4006-8806-ea93cd438563}";
        public const string SPARE21 = "{1f081eb0-c562-4cdc-9777-39a06c9ce02b}";
        public const string SPARE22 = "{544dbeee-0c49-4c13-b299-4724c2323278}";
        public const string SPARE23 = "{c4224de0-f16e-4388-9f63-e4bcaaa72cdb}";
        public const string SPARE24 = "{806ede32-130a-4698-a932-a7e286c09ea4}";
        public const string SPARE25 = "{1caeed15-3d73-4011-87b6-649c0ea1ee15}";
        public const string SPARE26 = "{301a5ce3-87e0-4861-be8e-89d48fc70949}";
        public const string SPARE27 = "{72b85a62-9f84-4054-b232-3111c83f0c57}";
        public const string SPARE28 = "{95cc9bbb-3f10-4547-ac9d-35e15dbc963b}";
        public const string SPARE29 = "{70cb2653-8806-4f3a-aada-d77e6801281e}";
        public const string SPARE30 = "{66c881d1-ed12-40ea-92d2-11bfaffe2efb}";
        public const string SPARE31 = "{87535cfd-42e9-48e1-b45f-a2fd031c1a8f}";
        public const string SPARE32 = "{37d8e715-04dd-44e3-b7d0-0f0829ef9f17}";
        public const string SPARE33 = "{0ab0ddea-46e4-4488-a74c-10160d794eeb}";
        public const string SPARE34 = "{febeaf8c-7eea-470a-911f-fc387f1f4602}";
        public const string SPARE35 = "{d6740eb2-c952-451c-99a2-fe110be21c2b}";
        public const string SPARE36 = "{69deb87f-3ce8-40ff-9504-5b28fcda9f58}";
        public const string SPARE37 = "{09e9627e-d754-4f0d-92b3-803f1141435d}";
        public const string SPARE38 = "{02b65291-9689-4cea-9c6f-ed9ccb4b0162}";
        public const string SPARE39 = "{43bf76e3-d6ac-48c7-96e3-5cb0450695f4}";
        public const string SPARE40 = "{3f3e495b-0313-408c-9de5-ef381443bf11}";
        public const string SPARE41 = "{45487f6e-8c5b-4c3c-b0ee-fb793e4210be}";
        public const string SPARE42 = "{29e03c3c-e9ee-4e3c-b25e-a7869d344b2e}";
        public const string SPARE43 = "{8e0315a3-5f57-49af-8b5d-d877ccc5bcc3}";
        public const string SPARE44 = "{989453f6-a33b-4bb5-83d7-50fdd77290a4}";
        public const string SPARE45 = "{4f9ee40b-782c-43e3-b21a-bf55c6968124}";
        public const string SPARE46 = "{9e9c3314-c44b-4b79-9250-fcab66f06cde}";
        public const string SPARE47 = "{61a43fdb-3863-4f29-bd3d-7e0110bd3bf7}";
        public const string SPARE48 = "{c5cc47bc-25db-40d0-8c92-853df7cdfd93}";
        public const string SPARE49 = "{f7fbe771-a81b-446c-b454-5f1efa50b6ea}";
        /// <summary>
        /// SPARE50 closes the list. Every value here is a literal and none is derived from position
        /// or order, so adding or moving a constant changes no other value.
        /// </summary>
        public const string SPARE50 = "{18cfbda6-4da5-4df4-9943-48e2a8f32519}";
    }
}
