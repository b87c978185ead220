/*
 * Holds fixed identifier strings grouped by the kind in each constant's name: Person, Schluessel,
 * Zylinder, Schluesselkasten, Schliessanlage, Tuer, Entleihe, Objekt, Anlage and Liegenschaft.
 * Each value is a GUID wrapped in braces, a form that Guid.Parse and new Guid(string) accept.
 * Callers can therefore turn a value into a Guid or compare it as text. Because every member is
 * const, the compiler copies each string into any assembly that uses it, so a changed value takes
 * effect only where those assemblies are rebuilt. The class has no state and no methods, and
 * nothing here links one constant to another.
 */
namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Static and made only of constants, so it is never instantiated and members are reached as
    /// DemoGuid.Person1Guid and so on. Each group is numbered from 1. Constants cannot be indexed,
    /// so picking one by its number needs an explicit switch or reflection over the field names.
    /// </summary>
    public static class DemoGuid
    {
        /// <summary>
        /// Twenty Person ids, Person1Guid to Person20Guid. The braces are part of the string, and
        /// Guid.ToString() prints none by default, so a text comparison between the two never
        /// matches. Parse the string to a Guid before comparing.
        /// </summary>
        public const string Person1Guid = "{a44ba073-da75-4126-a9d8-7bdea0ae86c1}";
        public const string Person2Guid = "{2ad9e707-e16c-4449-9dda-21526f3b2e38}";
        public const string Person3Guid = "{34ebca6f-5011-4eff-bb71-0493568e6c0e}";
        public const string Person4Guid = "{23cd788f-0b37-4039-a477-4608d2f43eea}";
        public const string Person5Guid = "{e6f23b90-4cb7-45a8-ad42-229970e3e6f3}";
        public const string Person6Guid = "{64ef61d7-27b6-409c-b400-e2cc43d56fcd}";
        public const string Person7Guid = "{5e43cd17-5584-4000-b434-852d177ae8b5}";
        public const string Person8Guid = "{16781b5e-6c64-4012-9300-b8abe866fac1}";
        public const string Person9Guid = "{ab95a30b-5c05-42a7-a1ac-a817d22893f8}";
        public const string Person10Guid = "{4b36f0e1-6e17-4ae5-b76c-9fed13212427}";
        public const string Person11Guid = "{e6572782-1487-461a-b1d7-6c87dd41f51d}";
        public const string Person12Guid = "{b20d9747-70ac-49f7-a1ff-b4b4e831f3f9}";
        public const string Person13Guid = "{6470f679-5291-4255-95df-dc0df6683c9b}";
        public const string Person14Guid = "{57d75f79-d136-4ae9-98c6-2646a4b2a867}";
        public const string Person15Guid = "{e5723e90-6844-4e11-9edb-231d2b152bdc}";
        public const string Person16Guid = "{03614004-15f5-47a1-8763-b1c57b409b2e}";
        public const string Person17Guid = "{4e92d730-3d29-4d22-84a3-c1d4d62564e5}";
        public const string Person18Guid = "{6cffd7ba-de61-44b0-8022-3a3fd45f080b}";
        public const string Person19Guid = "{dec21569-3d8e-4db7-87f2-e17ccbc83274}";
        public const string Person20Guid = "{70553199-5aa3-4005-876d-63e71b13d75e}";

        /// <summary>
        /// Twenty Schluessel ids, numbered 1 to 20 like the Person group. Equal numbers in two
        /// groups are separate values: Schluessel1Guid is not Person1Guid, and this code implies no
        /// link between them.
        /// </summary>
        public const string Schluessel1Guid = "{c9dcec4b-a5e3-403b-a038-28a61829a68e}";
        public const string Schluessel2Guid = "{c289338a-3388-4b31-8bbf-d1cdb45b9ba7}";
        public const string Schluessel3Guid = "{92f03772-5fe2-4ee7-b817-4c9989158395}";
        public const string Schluessel4Guid = "{8fa231cf-bd16-4a57-9d05-a1da4c49585a}";
        public const string Schluessel5Guid = "{20276a11-626f-4f5a-8fe2-08dec9fbe7fb}";
        public const string Schluessel6Guid = "{8d88d08d-45dc-4f48-864a-12846990015a}";
        public const string Schluessel7Guid = "{fb98ded5-a68e-4b44-b61a-af712e97118a}";
        public const string Schluessel8Guid = "{e7506005-e518-48c6-ac2e-699a76495326}";
        public const string Schluessel9Guid = "{745308dd-7192-422c-bceb-df58b11063b0}";
        public const string Schluessel10Guid = "{9ec7c69f-7225-445b-a8e7-9490909cb1c7}";
        public const string Schluessel11Guid = "{4896a8a4-556b-427f-a52e-8468d95e95ca}";
        public const string Schluessel12Guid = "{8643c9d0-1612-4e71-a94c-25ef5535e337}";
        public const string Schluessel13Guid = "{3edb9d38-09d8-4888-888a-501f9cb18f18}";
        public const string Schluessel14Guid = "{22bd9af1-6fb9-46ba-a15b-aad7f9ed4fb0}";
        public const string Schluessel15Guid = "{9bea8679-5949-4463-86b0-36fbfdf201ef}";
        public const string Schluessel16Guid = "{1380499e-eb0b-4a03-826f-04abe1a1d4ce}";
        public const string Schluessel17Guid = "{310d3573-01c0-4b70-9a58-f90a7067a04c}";
        public const string Schluessel18Guid = "{b06cb712-8832-4b18-a1a6-d0735f318baf}";
        public const string Schluessel19Guid = "{a968ede0-4580-4c6c-99b4-dc479cba7292}";
        public const string Schluessel20Guid = "{21a84ff4-44b0-4ef3-bfe3-19bea31c1f22}";

        /// <summary>
        /// Twenty Zylinder ids. Lower-case hex text and an upper-case spelling of the same GUID
        /// differ under ordinal string comparison, while the parsed Guid values are equal whatever
        /// the case.
        /// </summary>
        public const string Zylinder1Guid = "{a3639661-37fc-4877-ba53-095b96307530}";
        public const string Zylinder2Guid = "{5b609e28-506c-468f-8919-816aa70790f4}";
        public const string Zylinder3Guid = "{8fcc5d04-50dd-4778-b72f-b3c76816bad7}";
        public const string Zylinder4Guid = "{607ea2f5-97a6-4d92-8884-10698abcb70c}";
        public const string Zylinder5Guid = "{315e06e3-e9a8-4eb3-ab89-72dba3b25826}";
        public const string Zylinder6Guid = "{0b2f1ef0-4db5-4ea9-b5e4-4e5288998a25}";
        public const string Zylinder7Guid = "{c3eef07c-4f66-4504-970e-eb70172a2237}";
        public const string Zylinder8Guid = "{ee565d54-c621-4403-abb8-70855a4af685}";
        public const string Zylinder9Guid = "{dd5d3e34-93e2-48ce-b3ef-e07bb6d75fdf}";
        public const string Zylinder10Guid = "{23d2d718-46d2-41f0-8e9b-2a0ad17fb771}";
        public const string Zylinder11Guid = "{6164bbfe-71ea-49c2-8f75-3a36fa62c41e}";
        public const string Zylinder12Guid = "{ea69c247-b50f-437d-92cc-3053df6ef945}";
        public const string Zylinder13Guid = "{5a5dd727-b4d0-4b25-a2d5-2583bfea3094}";
        public const string Zylinder14Guid = "{7421f40c-017c-4aea-824d-38f2536422b6}";
        public const string Zylinder15Guid = "{62ed9454-f02e-4206-8f0e-7b02111be8a5}";
        public const string Zylinder16Guid = "{dfb68343-94cc-4a02-bd5d-2b20a55b9575}";
        public const string Zylinder17Guid = "{65413af2-cbc7-46ae-9c67-9140f4741c1b}";
        public const string Zylinder18Guid = "{ca8815a9-908a-4725-b02c-0fc1dfd246a7}";
        public const string Zylinder19Guid = "{317433fe-9049-4c5e-88d6-584fec59a856}";
        public const string Zylinder20Guid = "{70fa25ec-b485-4d34-9c71-6ed2bcd366aa}";

        /// <summary>
        /// Three Schluesselkasten ids. Along with Schliessanlage and Liegenschaft, this is one of
        /// the smallest groups here.
        /// </summary>
        public const string Schluesselkasten1Guid = "{6bb3f06e-0599-4a2f-a1d0-48daa077ad8e}";
        public const string Schluesselkasten2Guid = "{2d46f9bb-8926-4657-95bf-284bc0de3b69}";
        public const string Schluesselkasten3Guid = "{526086a1-266b-4523-8314-c31faa7aa571}";

        /// <summary>
        /// Three Schliessanlage ids, numbered 1 to 3.
        /// </summary>
        public const string Schliessanlage1Guid = "{28051960-1008-4c9d-ad63-ca221f14e682}";
        public const string Schliessanlage2Guid = "{c3305c48-570b-4d28-aae3-10be185d6867}";
        public const string Schliessanlage3Guid = "{5c9cb830-a0fd-4d8d-bb30-86823bf35b08}";

        /// <summary>
        /// Ten Tuer ids, Tuer1Guid to Tuer10Guid.
        /// </summary>
        public const string Tuer1Guid = "{f87aad63-fd87-4d6e-b077-a17b9d91c39b}";
        public const string Tuer2Guid = "{ca7113ed-a4cf-436d-aef3-8593af202954}";
        public const string Tuer3Guid = "{ddb120a0-7e81-4d21-b1ec-10cad7b7dd20}";
        public const string Tuer4Guid = "{61635847-f264-42e5-8311-a6394683dd3c}";
        public const string Tuer5Guid = "{c7981b99-539e-467c-bb93-444a16f88afc}";
        public const string Tuer6Guid = "{d8cd5f05-8570-451a-a3b4-f284777c85b8}";
        public const string Tuer7Guid = "{c593c497-d740-4f40-a2a5-ccdd0ee7deec}";
        public const string Tuer8Guid = "{f040a96e-10f4-496a-b4ca-9126ad38b497}";
        public const string Tuer9Guid = "{5a10c4fb-d2ff-4f5c-bb1c-21b6824ccbba}";
        public const string Tuer10Guid = "{f785c3c1-3b6f-4c35-b83d-1fb523c1770b}";

        /// <summary>
        /// Fourteen Entleihe ids. This is the only group whose size is not 3, 5, 10 or 20.
        /// </summary>
        public const string Entleihe1Guid = "{4c54f648-05ea-4f86-a5c6-fc6203d82fca}";
        public const string Entleihe2Guid = "{26adba66-ee42-44a9-9704-2b291255d0fb}";
        public const string Entleihe3Guid = "{ae9c12a9-20ab-479d-a015-3d71c13bb8dc}";
        public const string Entleihe4Guid = "{3992c644-332d-4165-aa66-14ef2ece984f}";
        public const string Entleihe5Guid = "{4f5a6496-d8e5-419d-953e-b1b7d687db3e}";
        public const string Entleihe6Guid = "{f76176ad-113c-47e6-9848-3dbf8ed12a0b}";
        public const string Entleihe7Guid = "{128e71bc-8d19-4d5f-9a36-05c18625a37d}";
        public const string Entleihe8Guid = "{c7ffb928-7283-46c4-8218-76118f2ff687}";
        public const string Entleihe9Guid = "{45ceb0d5-c301-4dc2-96cc-fe3a02f667c0}";
        public const string Entleihe10Guid = "{385d8f73-d5bf-4652-9f77-b03430a0e214}";
        public const string Entleihe11Guid = "{63a95d7a-b26a-4660-a48c-23277b491ddd}";
        public const string Entleihe12Guid = "{7793060a-ad19-47f2-a1c8-e82f85bbd62a}";
        public const string Entleihe13Guid = "{f05660f3-40c3-4a35-a41e-ae291d18dafd}";
        public const string Entleihe14Guid = "{05fb2804-1f07-4556-959b-6cbed4da1339}";

        /// <summary>
        /// Ten Objekt ids, the same count as the Tuer group.
        /// </summary>
        public const string Objekt1Guid = "{94405fd0-8bd4-4479-bb1a-8332c787e5e6}";
        public const string Objekt2Guid = "{b8b6f50e-3396-4013-8b45-8083fa63f742}";
        public const string Objekt3Guid = "{57b195f5-eafd-4feb-b774-c44003e3f6e4}";
        public const string Objekt4Guid = "{5de3730f-22ee-4580-b8b4-07124854d551}";
        public const string Objekt5Guid = "{22865742-aa4b-48e4-ac61-66cd68f107db}";
        public const string Objekt6Guid = "{15d8387c-36de-4f9d-a4ea-1cf0312bcd15}";
        public const string Objekt7Guid = "{4d3457ba-f1d3-4a9e-9a8c-8e82d189f8ef}";
        public const string Objekt8Guid = "{010dd403-f4b5-448f-931e-5029695e209e}";
        public const string Objekt9Guid = "{802352c8-8832-4c38-8f94-1cfdb2428f6c}";
        public const string Objekt10Guid = "{09385545-94a3-4117-92f4-fe790166775c}";

        /// <summary>
        /// Five Anlage ids, Anlage1Guid to Anlage5Guid.
        /// </summary>
        public const string Anlage1Guid = "{508b36e4-9df7-458f-a4cc-5be6ba33ce1f}";
        public const string Anlage2Guid = "{b2885594-87db-4e01-bd2b-757a18341093}";
        public const string Anlage3Guid = "{e65e2b2f-b19c-4f02-8f1b-a49013960bff}";
        public const string Anlage4Guid = "{9b865d50-2c50-462e-ba94-3dc712587bc6}";
        public const string Anlage5Guid = "{1107b82f-1bfd-4533-b9ca-38069c956251}";

        /// <summary>
        /// Three Liegenschaft ids, the last group. Any new group needs its own distinct GUID
        /// strings, because the compiler does not check that constant values differ from one
        /// another.
        /// </summary>
        public const string Liegenschaft1Guid = "{1b3a7b7e-8013-4e8e-aee1-4f562091692b}";
        public const string Liegenschaft2Guid = "{942a403f-33af-4b52-85fc-b0efa494f985}";
        public const string Liegenschaft3Guid = "{a850da99-cc7b-4b8a-a99f-fb96cfa574c8}";
    }
}
