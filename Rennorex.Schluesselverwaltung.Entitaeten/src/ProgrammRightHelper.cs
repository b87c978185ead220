/*
 * Builds the fixed catalogue of program rights, narrows it to the rights that the current feature
 * settings allow, and turns rights or field descriptions into BSON documents for MongoDB.
 * ListProgrammRights creates a fresh KeyProgrammRight for each catalogue entry, copies its Id into
 * TitleDescription, and keeps only the entries whose BelongsTo flags fit
 * KeyMainVorgaben.HasObjektFeatures and HasGroupFeatures. GetProgramRights passes that filtered
 * collection to ProgrammRightsToBson, which wraps each right in a KeyAttribute and hands the
 * attribute list to BsonDocumentHelper.ToBson. FieldDescriptionToBson follows the same
 * wrap-then-serialize path for field descriptions, and FieldNameFromId looks up display text
 * through Laden under a key prefixed with RIGHT. The class holds no state of its own; the only
 * shared input is the pair of static feature settings read while filtering.
 */
using System.Collections.ObjectModel;
using MongoDB.Bson;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Texte;

namespace Rennorex.Schluesselverwaltung.Entitaeten
{
    /// <summary>
    /// Every member is static and builds new collections and documents on each call, so a caller
    /// can change a returned result without affecting later calls.
    /// </summary>
    public static class ProgrammRightHelper
    {
        /// <summary>
        /// The document is rebuilt from scratch on every call, so a change to KeyMainVorgaben
        /// between two calls shows up in the next result.
        /// </summary>
        public static BsonDocument GetProgramRights(bool admin)
        {
            return ProgrammRightsToBson(ListProgrammRights());
        }

        /// <summary>
        /// Maps true to "YES" and false to "NO"; a bool has no third case, so no other string can
        /// come back.
        /// </summary>
        private static string BoolToProgram(bool wert)
        {
            return wert ? "YES" : "NO";
        }

        /// <summary>
        /// Serializes an attribute collection that no code here fills, so the result is whatever
        /// BsonDocumentHelper.ToBson gives for zero entries.
        /// </summary>
        public static BsonDocument KontaktFieldRights()
        {
            BsonDocument b = new BsonDocument();
            ObservableCollection<KeyAttribute> boards = new ObservableCollection<KeyAttribute>();

            BsonDocumentHelper h = new BsonDocumentHelper();

            return h.ToBson(boards);
        }

        /// <summary>
        /// Wraps each field description in a KeyAttribute through its KeyFieldDescription
        /// constructor, adds the attributes in list order and serializes the whole collection with
        /// BsonDocumentHelper.
        /// </summary>
        public static BsonDocument FieldDescriptionToBson(ObservableCollection<KeyFieldDescription> liste)
        {
            BsonDocument bs = new BsonDocument();

            ObservableCollection<KeyAttribute> properties = new ObservableCollection<KeyAttribute>();

            // A null list returns a fresh empty BsonDocument without calling ToBson, while an
            // empty but non-null list still goes through ToBson, so these two cases need not give
            // the same document.
            if (liste == null)
                return bs;

            // Nothing here skips entries or removes duplicates, so for a non-null list the
            // attribute count equals the list count; a null entry is passed on to the KeyAttribute
            // constructor as it is.
            foreach (KeyFieldDescription s in liste)
            {
                properties.Add(new KeyAttribute(s));
            }

            BsonDocumentHelper h = new BsonDocumentHelper();
            // The empty document created at the start is replaced here, so it is returned only on
            // the null path.
            bs = h.ToBson(properties);

            return bs;
        }

        /// <summary>
        /// Same wrap-and-serialize path as FieldDescriptionToBson, except that each
        /// KeyProgrammRight goes through the KeyAttribute constructor that takes a right.
        /// </summary>
        public static BsonDocument ProgrammRightsToBson(ObservableCollection<KeyProgrammRight> liste)
        {
            BsonDocument bs = new BsonDocument();

            ObservableCollection<KeyAttribute> attr = new ObservableCollection<KeyAttribute>();

            // GetProgramRights never reaches this branch, because ListProgrammRights always
            // returns a collection, even when every entry is filtered out.
            if (liste == null)
                return bs;

            // Attributes are added one per right, in the order in which ListProgrammRights added
            // them when the call comes through GetProgramRights.
            foreach (KeyProgrammRight r in liste)
            {
                attr.Add(new KeyAttribute(r));
            }

            BsonDocumentHelper h = new BsonDocumentHelper();
            bs = h.ToBson(attr);


            return bs;

        }

        /// <summary>
        /// Like KontaktFieldRights, this serializes an attribute collection that nothing fills,
        /// giving ToBson's result for zero entries.
        /// </summary>
        public static BsonDocument UserVertragFieldRights()
        {
            BsonDocument b = new BsonDocument();
            ObservableCollection<KeyAttribute> boards = new ObservableCollection<KeyAttribute>();

            BsonDocumentHelper h = new BsonDocumentHelper();
            return h.ToBson(boards);
        }

        /// <summary>
        /// The localization key is the id prefixed with RIGHT, so "ABC" becomes "RIGHTABC". A null
        /// id concatenates as empty, which leaves the key as just "RIGHT". A new Laden is created
        /// for each lookup.
        /// </summary>
        public static string FieldNameFromId(string id)
        {
            return new Laden().LokalisierterText("RIGHT" + id);
        }
        /// <summary>
        /// The catalogue is fixed in code and rebuilt on each call; the order of the Add calls
        /// below is the order of the returned rights.
        /// </summary>
        public static KeyProgrammRightCollection ListProgrammRights()
        {
            // Holds every catalogue entry before filtering; only the filtered collection built
            // later leaves the method.
            KeyProgrammRightCollection allRights = new KeyProgrammRightCollection();

            // Each entry is a name plus a GUID string. Entries that pass three trailing booleans
            // use another KeyProgrammRight constructor; which BelongsTo flags each constructor
            // sets is decided inside KeyProgrammRight, and those flags alone decide whether an
            // entry survives the filter below.
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTSCHLIESSPLAN", "{CB69B544-4345-450D-A2BF-86807412E264}"));

            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTSCHLUESSELANLAGE", "{4D596FF6-A8DF-442C-A927-35548E98496F}", true, false, false));

            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTSCHLUESSELSANLAGE", "{3706B617-25E6-4E1F-9BC0-E84E5DCD6702}"));

            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTSCHLUESSELLIEGENSCHAFT", "{41F01DF5-E038-4B32-A8CA-B63662B2930E}", true, false, false));

            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTSCHLUESSELSCHLIESSANLAGE", "{76BC459D-F1F6-4029-9BEC-AE8A7573E4AB}"));

            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTSCHLUESSELTUER", "{44CC83F2-BC8E-4E85-9DC3-3BD2ADD1A337}", true, false, false));

            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTSCHLUESSELOBJEKT", "{B7C467D7-9BC1-46BC-A152-FF024EBF1C18}", true, false, false));

            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTSCHLUESSELSKASTEN", "{1CB53757-E654-4245-B6D9-F34A62470A5B}"));

            // GUID strings are stored exactly as written, in both upper and lower case and with
            // braces; nothing in this method normalizes them.
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTALLESCHLUESSEL", "{b0c6c63e-0a8e-4473-8bfe-4dcd90335a9e}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTBESTANDSCHLUESSEL", "{9906fd7e-ac40-40f7-b7c7-6b98991260ea}"));
            allRights.Add(new KeyProgrammRight("REPORTWERHATSCHLUESSEL", "{9d0c1ad9-b923-44b8-b991-7ee040ef705d}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTALLEENTLSCHLUESSEL", "{fa0cfeec-08d7-49c1-a663-49dac04118ed}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTWELCHESCHLUESSEL", "{c3a07e0f-2e9b-47cf-b89d-c9ab432e6152}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTALLEPERSONEN", "{ce734ce6-a85d-4b39-b25c-c166428831f9}"));

            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTALLELIEGENSCHAFTEN", "{273b4208-3788-49bd-851a-d84fe83f9afe}", true, false, false));

            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTALLEANLAGEN", "{de6d3d14-d9a4-4a0b-8f34-acda634aa44e}", true, false, false));

            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTALLEOBJEKTE", "{709e1362-ec29-4d39-b567-4f58cc44fb63}", true, false, false));

            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTALLETUEREN", "{506982ad-c0c7-40d6-9019-cc7ed5e1f495}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTALLESANLAGEN", "{8d0f3de6-cef7-436c-a029-2be9ef8cb835}"));



            // This block mixes PRGRIGHTREPTITLE and PRGRIGHTREPORT names; each name is copied
            // unchanged into TitleDescription below, so renaming one also changes what that field
            // holds.
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPTITLEZYLINDERSANLAGE", "{543ACE1F-29FD-4C1C-94D8-7FA6C5860B5C}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPTITLEZYLINDERANLAGE", "{25B06231-D86C-484A-8282-1732924A6BE4}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPTITLEZYLINDERLIEGENSCHAFT", "{151AC7B5-B920-44AD-BC8E-EDA69AF12F75}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPTITLEZYLINDERSCHLIESSANLAGE", "{28AD3521-4E5F-4CA3-B175-A3D2D7C181DC}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPTITLEZYLINDERTUER", "{9DCAB532-EEE6-43C6-9CFF-4E4350982FD5}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPTITLEZYLINDEROBJEKT", "{D2171712-4C62-4842-B56A-276EA8F532DE}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPTITLEPERSONENOBJEKT", "{F0AD246C-815B-4E47-9A67-F1A78F67B41F}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTALLELAGEPLAENE", "{cf961e40-6432-4168-99fb-7ce6fe428c4b}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPTITLEALLEZYLINDER", "{94eb4f30-ae60-4d45-a12b-540ed205bc1e}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTWERHATZYLINDERX", "{c453a7c8-02e6-4d07-8245-1be1856691be}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTBESTANDZYLINDER", "{c7cfc4e7-46e9-4fb9-9b4c-2b400bd10dd6}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTWELCHEZYLINDER", "{7c2328d1-2c99-4dcb-94fb-63e3b4534cca}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTALLESENTLZYLINDER", "{423b8877-4e5d-4398-8af2-b600db0bef59}"));

            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTJOURNAL", "{920FDDCD-1E3B-4BED-B29F-0D806E444FD9}"));

            allRights.Add(new KeyProgrammRight("PRGRIGHTREPORTHISTORIE", "{A7440AA6-DDDE-4638-B306-47E722AA554F}"));


            // Blank lines only group entries visually; the collection stores no grouping, only the
            // sequence of Add calls.
            allRights.Add(new KeyProgrammRight("PRGRIGHTSCHLUESSELAUSGEBEN", "{723faff2-9255-4fb3-bf2e-b2ab00d42639}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTZYLINDERAUSGEBEN", "{490b42df-a133-4bb4-9d60-40593453f3bd}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSCHLUESSELRUECKGABE", "{0f3565b5-ad5e-4493-8e1f-c7d1cb376b20}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTZYLINDERRUECKGABE", "{ac7eb273-0da9-4109-a4eb-0d5acc418dbd}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTALLESCHLUESSELZURUECK", "{0e2ff0ec-bd29-40d0-8f5a-096a2d3a9323}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTALLEZYLINDERZURUECK", "{d3a21486-4a4e-43a2-b9e2-bb50487cfd44}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSCHLUESSELUMBUCHEN", "{c2553c7c-6ed0-4f68-ac8f-8fab77fb7c4b}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTZYLINDERUMBUCHEN", "{e3aaad2a-f8ef-4350-8248-4ba1b2b2ce38}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTAUSGABEBELEGSCHLUESSEL", "{7adf3b72-f9df-4548-ba60-ec31209357ea}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTAUSGABEBELEGZYLINDER", "{320ad7d2-a4b8-463b-a89d-d04a2f0220f3}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTRUECKGABEBELEGSCHLUESSEL", "{0b02440c-606e-44dd-a7d0-3703b1b11481}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTRUECKGABEBELEGZYLINDER", "{ec0d5f97-6745-4fe0-a48b-14ae6586e15c}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTDATUMSCHLUESSELRUECKGABE", "{c915d270-c40e-4de2-9e51-d05802d715d8}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTDATUMZYLINDERRUECKGABE", "{f0fecb81-b112-4633-8d09-8d13cf581912}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSCHLUESSELSPERREN", "{6e9f4689-c76d-441f-9244-ad2735930904}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTZYLINDERSPERREN", "{e0966533-6fe0-4993-a4a7-f07f7263a8a0}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSCHLUESSELRESERVIEREN", "{fb91283f-40a6-4dec-996d-d227f2aa2d80}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTZYLINDERRESERVIEREN", "{85d479b8-6327-4cff-9f93-18c03a62a4a1}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSCHLUESSELFREIGEBEN", "{bc8de58f-bfc6-4b9f-938c-7f8abcedad03}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTZYLINDERFREIGEBEN", "{27197f1f-a39f-4f39-8df1-d8e0b07e5c7a}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTABGANGSCHLUESSEL", "{e6519318-86b8-4cc5-90cc-6a1c6930131a}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTABGANGZYLINDER", "{3d1138ea-9935-4ab8-81e0-bfeca6d8ad65}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTZUGANGSCHLUESSEL", "{de35efeb-487b-4a49-a5db-f05e250ddaf7}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTZUGANGZYLINDER", "{5a243e61-8f26-46fe-bc58-9757f3680870}"));

            allRights.Add(new KeyProgrammRight("PRGRIGHTPERSONNEU", "{baa59b8e-a952-4857-acb7-7be7dd7fb5f2}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTPERSONEDIT", "{dd59eab5-83de-4616-b53d-69c30e1eb38a}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTPERSONLOESCHEN", "{76342c23-5412-41c0-8c4a-19ecd97f2c93}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSCHLUESSELNEU", "{2377f84c-365e-43a5-95e4-7c28fac9fab7}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSCHLUESSELEDIT", "{960917ea-f637-43af-817b-43deffaa3ce0}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSCHLUESSELLOESCHEN", "{233dc149-7750-4e20-97a2-6f664b8845eb}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSCHLUESSELZUORDNENZYLINDER", "{a4109679-634c-4d1a-8e49-c58f8264388b}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSCHLUESSELZUORDNENSCHLUESSELKASTEN", "{4c3dedbf-f695-4312-86cc-367b732070d6}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSCHLUESSELZUORDNENSCHLIESSANLAGE", "{458c18dc-d114-46b3-8bd6-ba446a516e87}"));

            allRights.Add(new KeyProgrammRight("PRGRIGHTZYLINDERNEU", "{6ca7bac8-73a0-4d70-8c76-90d9e69dee92}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTZYLINDEREDIT", "{d81e6a03-e8d5-47f4-8da5-3f770b8d00c3}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTZYLINDERLOESCHEN", "{78a6983a-6ecc-4b1a-99ab-d9a6874640a4}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTZYLINDERZUORDNENTUER", "{601be9bd-117b-48c1-b694-351acfa1afcb}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTZYLINDERZUORDNENSCHLIESSANLAGE", "{008cc77c-6fd2-4a18-8aca-601574fd566f}"));

            allRights.Add(new KeyProgrammRight("PRGRIGHTSKASTENNEU", "{619c261a-9478-4699-9d04-0d024b72b14e}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSKASTENEDIT", "{1574d1fd-8010-4f24-a728-1da343f09a88}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSKASTENLOESCHEN", "{af1f18e3-6cc6-4f42-81a5-f0cdbce7c060}"));

            allRights.Add(new KeyProgrammRight("PRGRIGHTSANLAGENEU", "{c45aeb54-8d8f-4f3e-bef9-29625a25ae94}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSANLAGEEDIT", "{96614cf7-9df4-4a83-a666-018051a34fa4}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSANLAGELOESCHEN", "{045121a6-8513-49a1-a36c-ecae9a2ac69e}"));

            allRights.Add(new KeyProgrammRight("PRGRIGHTLAGEPLANNEU", "{dcd6e68a-7cbb-4537-b013-27f83d3194f9}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTLAGEPLANEDIT", "{2df144d5-00b2-4e82-a221-99d2a2e71858}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTLAGEPLANLOESCHEN", "{5c0dcb14-cd63-45bd-a436-879162fe73e7}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTLAGEPLANANZEIGEN", "{36d3d744-cc94-4340-9e1e-5a20cd34a26f}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTLAGEPLANZEICHNEN", "{d98c9e63-e1bb-41d5-9bba-fac212341c96}"));


            // Every entry from here through PRGRIGHTUEBERSICHT passes the three booleans, so
            // whether this block appears depends on the flags that constructor sets together with
            // the feature settings.
            allRights.Add(new KeyProgrammRight("PRGRIGHTTUERNEU", "{1e444c1c-c2ff-408f-9edd-7accc9d26c3b}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTTUEREDIT", "{1ed9a58f-ce94-4de8-8674-1ba2c762785e}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTTUERLOESCHEN", "{b8071d06-40ef-4840-8c02-5def047da2ca}", true, false, false));

            allRights.Add(new KeyProgrammRight("PRGRIGHTOBJEKTNEU", "{c2c1a510-93d8-45e6-bf96-1014cc88db7c}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTOBJEKTEDIT", "{f27cf7bc-9313-488e-a1a2-3e61b8332081}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTOBJEKTLOESCHEN", "{ceeb7566-f839-49ad-9ee1-fb497306af0b}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTOBJEKZUORDNENPERSON", "{49ff3fb6-e620-4c0d-b145-9361b16ce14a}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTOBJEKZUORDNENSCHLUESSEL", "{9C9BFE9A-BF43-4035-A0E4-3A87BD14B517}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTOBJEKZUORDNENSKASTEN", "{0ca7ea42-800d-4ebb-8d6e-84e4f3c4b7b9}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTOBJEKZUORDNENSANLAGE", "{c74a0772-e2c0-4fbc-bc86-78c09157c11c}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTOBJEKZUORDNENTUER", "{4a062952-39d7-40be-a1e6-314a0c8f2199}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTOBJEKZUORDNENANLAGE", "{3495ed8c-22e8-45b9-ad69-4d9654764fd3}", true, false, false));

            allRights.Add(new KeyProgrammRight("PRGRIGHTANLAGENEU", "{1ff2c53c-1b48-4697-8602-28064ea84da6}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTANLAGEEDIT", "{aef4e159-c6ff-401b-93cf-7b4106b62868}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTANLAGELOESCHEN", "{20b026ab-c7d2-470a-ab14-7d85ffbf4823}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTANLAGENZUORDNENLIEGENS", "{ac787676-d751-42d1-b103-5efea7bb8113}", true, false, false));

            allRights.Add(new KeyProgrammRight("PRGRIGHTLIEGENSNEU", "{29577763-e6c7-47f5-bd39-22f6a13813b5}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTLIEGENSEDIT", "{d3c99f00-83e1-4df2-9e25-f8b1f1e5406b}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTLIEGENSLOESCHEN", "{b564063a-0046-486a-abb8-cd1f48ec46e9}", true, false, false));

            allRights.Add(new KeyProgrammRight("PRGRIGHTUEBERSICHT", "{9805A9BE-D4AA-4ACB-99D0-80F1626D9ACE}", true, false, false));

            // These three entries go back to the two-argument form.
            allRights.Add(new KeyProgrammRight("PRGRIGHTSGRUPPENEU", "{8489C8C7-3EB7-417A-97CF-F1774EBEF80F}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSGRUPPEEDIT", "{85A5A163-E770-4C64-B989-222BFCAB8E9C}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSGRUPPELOESCHEN", "{DD5ACE8C-5B17-46DA-BD19-3B8C0BE673B6}"));


            allRights.Add(new KeyProgrammRight("PRGRIGHTDATEIEXPORTIEREN", "{6ff866f7-f7de-4dcb-8c4c-63495c409019}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTDATEIMPORTIEREN", "{597e38a0-367e-45e6-8886-b757677005b7}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTDATEILOESCHEN", "{31d7fc37-ead6-4617-89c1-680bde62d2f0}"));

            // The export and import blocks mix both constructor forms, so within them some rights
            // depend on the flags set by the three-boolean constructor and the rest on the
            // two-argument constructor.
            allRights.Add(new KeyProgrammRight("PRGRIGHTEXPORTALLELIEGENS", "{a9c72439-a68a-41f2-82c0-d6b14948280b}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTEXPORTALLEANLAGEN", "{50cca668-effc-4cb5-bf86-b725c25539b7}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTEXPORTALLEOBJEKTE", "{fc35a38d-46f8-4ee2-af31-4f48cd9ff007}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTEXPORTALLETUEREN", "{ebda87d8-e7c0-4d54-8816-75742d737fe1}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTEXPORTALLESANLAGEN", "{ed30f79a-0c54-4f87-9020-7c0ca157868e}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTEXPORTALLESKASTEN", "{64f84bf8-a670-4418-9df8-d01797ccf7a1}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTEXPORTALLELAGEPLAENE", "{53c34cf6-2914-4e57-971b-049ef57ce5a4}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTEXPORTALLESCHLUESSEL", "{ce8ce379-cc7f-44e8-9fa7-7acded6357e2}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTEXPORTALLELZYLINDER", "{d806587f-89b5-4886-b3f2-80a6b9b9a084}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTEXPORTALLEPERSONEN", "{7345a308-8759-4a4e-bec6-573916cfa28e}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTEXPORTNEXTVERSION", "{9DA23D3D-E0D4-4C6C-BF13-9CA2C4E59B8E}"));

            allRights.Add(new KeyProgrammRight("PRGRIGHTIMPORTLIEGENS", "{8659290d-2d27-4c3b-94c7-eba7cd29d1c0}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTIMPORTANLAGEN", "{2db28b8b-a5a1-4969-81bc-a5e28108c753}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTIMPORTOBJEKTE", "{7FBB65F5-9D38-4626-A5B1-617E89564651}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTIMPORTTUEREN", "{BEDC6467-5EB4-4047-9F21-058EE892BBA1}", true, false, false));
            allRights.Add(new KeyProgrammRight("PRGRIGHTIMPORTSKASTEN", "{A44ABA73-0C9D-43AB-848C-8B9E0A8AB72A}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTIMPORTLAGEPLAENE", "{4DAE887C-491F-41EE-A583-0DDA87F57116}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTIMPORTZYLINDER", "{6018EEAE-9FD2-4DAB-A40F-C09CF1F5B279}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTIMPORTPERSONEN", "{05601529-42C9-4708-B4C8-8590557A9336}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTIMPORTSCHLUESSEL", "{D4CD0736-03EA-41B6-A306-772FD604E1D1}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTIMPORTSANLAGEN", "{95D53C62-C2AF-4591-A3F3-289F8C032E82}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTIMPORTLASTVERSION", "{0CBA5644-8866-4C8B-A38D-70887E180B37}"));


            allRights.Add(new KeyProgrammRight("PRGRIGHTMANAGEREPORTS", "{485644DF-DEC6-49A8-ADCC-6D8D8F59B2AA}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSHOWTERMINLISTE", "{EDB741E9-BE21-4E68-A343-A905E569BCA9}"));

            allRights.Add(new KeyProgrammRight("PRGRIGHTSHOWSOHNEBESTAND", "{5F5F24F3-9FBC-40A4-8BE1-8D8D41B4ECC3}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSHOWLAGEPLAN", "{F461186F-6F71-452C-A257-398B9545BDAB}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSHOWNACHRICHTEN", "{860A745B-A6B9-4001-A8D1-05161D87DCF1}"));

            // A new right needs only one more Add call in this list: its position decides where it
            // appears in the result, and its flags decide whether it appears at all.
            allRights.Add(new KeyProgrammRight("PRGRIGHTSETTINGSTARTAPP", "{2C0D8E3A-ECB2-4FD6-9374-65BEE50D6E4A}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSETTINGCONVERTXLSX", "{2A326A30-1C6F-4DBC-BCFC-16E5F52DFFFC}"));
            allRights.Add(new KeyProgrammRight("PRGRIGHTSETTINGCONVERTDOCX", "{F98048C4-6076-46A1-BCE7-93DAF15FB76B}"));




            // A separate collection is used for the output, so allRights is only read while
            // filtering and is then discarded.
            KeyProgrammRightCollection result = new KeyProgrammRightCollection();

            // The catalogue is walked in order, so the result keeps catalogue order, minus the
            // excluded entries.
            foreach (KeyProgrammRight kp in allRights)
            {
                // Each entry starts as excluded and is kept if any of the three tests below
                // passes; no later test sets isOk back to false.
                bool isOk = false;

                // The Id is written into TitleDescription for every entry, including those the
                // filter then drops, and replaces any earlier value.
                kp.TitleDescription = kp.Id;

                // Object-linked rights are kept only while the static HasObjektFeatures is true,
                // and that setting is read at the time of the call.
                if (KeyMainVorgaben.HasObjektFeatures && kp.BelongsToObject)
                    isOk = true;

                // Group-linked rights likewise need HasGroupFeatures; a right flagged for both
                // object and group is kept if either feature is on.
                if (KeyMainVorgaben.HasGroupFeatures && kp.BelongsToGroup)
                    isOk = true;

                // Rights with no BelongsTo flag are always kept, while a right whose only flag is
                // BelongsToEnterprise passes none of the three tests and is left out. Example:
                // with HasObjektFeatures false and HasGroupFeatures true, a right with only
                // BelongsToObject is dropped, one with only BelongsToGroup is kept, and one with
                // no flags is kept.
                if (!kp.BelongsToEnterprise && !kp.BelongsToGroup && !kp.BelongsToObject)
                    isOk = true;

                if (isOk)
                    result.Add(kp);

            }

            // The returned collection is never null but may be empty; its KeyProgrammRight
            // instances were created in this call, so no other caller holds them.
            return result;

        }


    }
}
