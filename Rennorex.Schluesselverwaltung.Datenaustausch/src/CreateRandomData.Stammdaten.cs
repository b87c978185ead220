/*
 * Builds fixed sample master data for key management: people, keys, cylinders, locking systems and
 * loan records. Each entity is created from a hard-coded GUID string through its own Get helper
 * and collected into a typed collection. The loan records from CreateEntleihen point at the other
 * lists by ID. Every first GUID there is an ID from CreateSchluessel or CreateZylinder, and every
 * second GUID is an ID from CreatePersonen. None of the methods calls another, so the sets only
 * match as long as these literal IDs are kept the same across methods.
 */
using Faker;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public partial class CreateRandomData
    {
        /// <summary>
        /// Returns 22 loan entries in three groups: eleven through GetEntleiheSchluessel, eight
        /// through GetEntleiheSchluesselDauer with an extra integer, and three through
        /// GetEntleiheZylinderDauer. The first argument is always an ID from the key or cylinder
        /// list and the second an ID from the person list. If an ID changes in one of those lists
        /// but not here, the loan points at an ID that no generated entity carries.
        /// </summary>
        private KeyEntleiheCollection CreateEntleihen()
        {
           KeyEntleiheCollection keys = new KeyEntleiheCollection();            
            // The same key ID is paired with seven different person IDs in a row, so one key
            // carries several loan records. No key and person pair repeats within this group.
            keys.Add(GetEntleiheSchluessel("{c9dcec4b-a5e3-403b-a038-28a61829a68e}", "{4b36f0e1-6e17-4ae5-b76c-9fed13212427}"));            
            keys.Add(GetEntleiheSchluessel("{c9dcec4b-a5e3-403b-a038-28a61829a68e}", "{e6572782-1487-461a-b1d7-6c87dd41f51d}"));            
            keys.Add(GetEntleiheSchluessel("{c9dcec4b-a5e3-403b-a038-28a61829a68e}", "{6470f679-5291-4255-95df-dc0df6683c9b}"));            
            keys.Add(GetEntleiheSchluessel("{c9dcec4b-a5e3-403b-a038-28a61829a68e}", "{e5723e90-6844-4e11-9edb-231d2b152bdc}"));            
            keys.Add(GetEntleiheSchluessel("{c9dcec4b-a5e3-403b-a038-28a61829a68e}", "{03614004-15f5-47a1-8763-b1c57b409b2e}"));            
            keys.Add(GetEntleiheSchluessel("{c9dcec4b-a5e3-403b-a038-28a61829a68e}", "{dec21569-3d8e-4db7-87f2-e17ccbc83274}"));            
            keys.Add(GetEntleiheSchluessel("{c9dcec4b-a5e3-403b-a038-28a61829a68e}", "{b20d9747-70ac-49f7-a1ff-b4b4e831f3f9}"));            
            // From here to the end of the plain group, each key appears once. A person can still
            // hold several keys: person 4b36f0e1 is paired with three different keys in this
            // group.
            keys.Add(GetEntleiheSchluessel("{c289338a-3388-4b31-8bbf-d1cdb45b9ba7}", "{4b36f0e1-6e17-4ae5-b76c-9fed13212427}"));            
            keys.Add(GetEntleiheSchluessel("{8fa231cf-bd16-4a57-9d05-a1da4c49585a}", "{6470f679-5291-4255-95df-dc0df6683c9b}"));            
            keys.Add(GetEntleiheSchluessel("{8d88d08d-45dc-4f48-864a-12846990015a}", "{4b36f0e1-6e17-4ae5-b76c-9fed13212427}"));            
            keys.Add(GetEntleiheSchluessel("{e7506005-e518-48c6-ac2e-699a76495326}", "{b20d9747-70ac-49f7-a1ff-b4b4e831f3f9}"));

            // The third argument takes the values 1, 2 or 3 here and is the only input that
            // differs from the plain loans. Keys c9dcec4b, 8fa231cf and e7506005 also appear in
            // the plain group above, so the same key ends up with both kinds of record.
            keys.Add(GetEntleiheSchluesselDauer("{9bea8679-5949-4463-86b0-36fbfdf201ef}", "{b20d9747-70ac-49f7-a1ff-b4b4e831f3f9}", 3));
            keys.Add(GetEntleiheSchluesselDauer("{c9dcec4b-a5e3-403b-a038-28a61829a68e}", "{ab95a30b-5c05-42a7-a1ac-a817d22893f8}", 1));
            keys.Add(GetEntleiheSchluesselDauer("{20276a11-626f-4f5a-8fe2-08dec9fbe7fb}", "{5e43cd17-5584-4000-b434-852d177ae8b5}", 1));
            keys.Add(GetEntleiheSchluesselDauer("{3edb9d38-09d8-4888-888a-501f9cb18f18}", "{2ad9e707-e16c-4449-9dda-21526f3b2e38}", 2));
            keys.Add(GetEntleiheSchluesselDauer("{fb98ded5-a68e-4b44-b61a-af712e97118a}", "{4e92d730-3d29-4d22-84a3-c1d4d62564e5}", 3));
            keys.Add(GetEntleiheSchluesselDauer("{8fa231cf-bd16-4a57-9d05-a1da4c49585a}", "{6cffd7ba-de61-44b0-8022-3a3fd45f080b}", 3));
            keys.Add(GetEntleiheSchluesselDauer("{745308dd-7192-422c-bceb-df58b11063b0}", "{4b36f0e1-6e17-4ae5-b76c-9fed13212427}", 3));
            keys.Add(GetEntleiheSchluesselDauer("{e7506005-e518-48c6-ac2e-699a76495326}", "{a44ba073-da75-4126-a9d8-7bdea0ae86c1}", 3));

            // Cylinder loans take their first ID from CreateZylinder, not CreateSchluessel, and
            // take no integer argument. Person ab95a30b and person a44ba073 also appear as
            // borrowers in the group above, so a person can hold key and cylinder loans at once.
            keys.Add(GetEntleiheZylinderDauer("{607ea2f5-97a6-4d92-8884-10698abcb70c}", "{a44ba073-da75-4126-a9d8-7bdea0ae86c1}"));
            keys.Add(GetEntleiheZylinderDauer("{6164bbfe-71ea-49c2-8f75-3a36fa62c41e}", "{e6f23b90-4cb7-45a8-ad42-229970e3e6f3}"));
            keys.Add(GetEntleiheZylinderDauer("{317433fe-9049-4c5e-88d6-584fec59a856}", "{ab95a30b-5c05-42a7-a1ac-a817d22893f8}"));


            return keys;
        }

        /// <summary>
        /// Returns 20 people. Fourteen of them are the second argument of at least one loan in
        /// CreateEntleihen. The other six (34ebca6f, 23cd788f, 64ef61d7, 16781b5e, 57d75f79 and
        /// 70553199) have no loan record at all.
        /// </summary>
        private KeyPersonCollection CreatePersonen()
        {
            KeyPersonCollection personen = new KeyPersonCollection();

            personen.Add(GetPerson("{a44ba073-da75-4126-a9d8-7bdea0ae86c1}"));
            personen.Add(GetPerson("{2ad9e707-e16c-4449-9dda-21526f3b2e38}"));
            personen.Add(GetPerson("{34ebca6f-5011-4eff-bb71-0493568e6c0e}"));
            personen.Add(GetPerson("{23cd788f-0b37-4039-a477-4608d2f43eea}"));
            personen.Add(GetPerson("{e6f23b90-4cb7-45a8-ad42-229970e3e6f3}"));
            personen.Add(GetPerson("{64ef61d7-27b6-409c-b400-e2cc43d56fcd}"));
            personen.Add(GetPerson("{5e43cd17-5584-4000-b434-852d177ae8b5}"));
            personen.Add(GetPerson("{16781b5e-6c64-4012-9300-b8abe866fac1}"));
            personen.Add(GetPerson("{ab95a30b-5c05-42a7-a1ac-a817d22893f8}"));
            personen.Add(GetPerson("{4b36f0e1-6e17-4ae5-b76c-9fed13212427}"));
            personen.Add(GetPerson("{e6572782-1487-461a-b1d7-6c87dd41f51d}"));
            personen.Add(GetPerson("{b20d9747-70ac-49f7-a1ff-b4b4e831f3f9}"));
            personen.Add(GetPerson("{6470f679-5291-4255-95df-dc0df6683c9b}"));
            personen.Add(GetPerson("{57d75f79-d136-4ae9-98c6-2646a4b2a867}"));
            personen.Add(GetPerson("{e5723e90-6844-4e11-9edb-231d2b152bdc}"));
            personen.Add(GetPerson("{03614004-15f5-47a1-8763-b1c57b409b2e}"));
            personen.Add(GetPerson("{4e92d730-3d29-4d22-84a3-c1d4d62564e5}"));
            personen.Add(GetPerson("{6cffd7ba-de61-44b0-8022-3a3fd45f080b}"));
            personen.Add(GetPerson("{dec21569-3d8e-4db7-87f2-e17ccbc83274}"));
            personen.Add(GetPerson("{70553199-5aa3-4005-876d-63e71b13d75e}"));

            return personen;
        }

        /// <summary>
        /// Returns 20 keys, and exactly ten of them are used as the first argument of a key loan in
        /// CreateEntleihen. The ten from 92f03772 through 21a84ff4 that never appear there have no
        /// loans.
        /// </summary>
        private KeySchluesselCollection CreateSchluessel()
        {
            KeySchluesselCollection schluessel = new KeySchluesselCollection();

            // This key ID is referenced by eight loan records, more than any other entry. Changing
            // or removing it here without updating CreateEntleihen orphans the most loans.
            schluessel.Add(GetSchluessel("{c9dcec4b-a5e3-403b-a038-28a61829a68e}"));
            schluessel.Add(GetSchluessel("{c289338a-3388-4b31-8bbf-d1cdb45b9ba7}"));
            schluessel.Add(GetSchluessel("{92f03772-5fe2-4ee7-b817-4c9989158395}"));
            schluessel.Add(GetSchluessel("{8fa231cf-bd16-4a57-9d05-a1da4c49585a}"));
            schluessel.Add(GetSchluessel("{20276a11-626f-4f5a-8fe2-08dec9fbe7fb}"));
            schluessel.Add(GetSchluessel("{8d88d08d-45dc-4f48-864a-12846990015a}"));
            schluessel.Add(GetSchluessel("{fb98ded5-a68e-4b44-b61a-af712e97118a}"));
            schluessel.Add(GetSchluessel("{e7506005-e518-48c6-ac2e-699a76495326}"));
            schluessel.Add(GetSchluessel("{745308dd-7192-422c-bceb-df58b11063b0}"));
            schluessel.Add(GetSchluessel("{9ec7c69f-7225-445b-a8e7-9490909cb1c7}"));
            schluessel.Add(GetSchluessel("{4896a8a4-556b-427f-a52e-8468d95e95ca}"));
            schluessel.Add(GetSchluessel("{8643c9d0-1612-4e71-a94c-25ef5535e337}"));
            schluessel.Add(GetSchluessel("{3edb9d38-09d8-4888-888a-501f9cb18f18}"));
            schluessel.Add(GetSchluessel("{22bd9af1-6fb9-46ba-a15b-aad7f9ed4fb0}"));
            schluessel.Add(GetSchluessel("{9bea8679-5949-4463-86b0-36fbfdf201ef}"));
            schluessel.Add(GetSchluessel("{1380499e-eb0b-4a03-826f-04abe1a1d4ce}"));
            schluessel.Add(GetSchluessel("{310d3573-01c0-4b70-9a58-f90a7067a04c}"));
            schluessel.Add(GetSchluessel("{b06cb712-8832-4b18-a1a6-d0735f318baf}"));
            schluessel.Add(GetSchluessel("{a968ede0-4580-4c6c-99b4-dc479cba7292}"));
            schluessel.Add(GetSchluessel("{21a84ff4-44b0-4ef3-bfe3-19bea31c1f22}"));

            return schluessel;
        }

        /// <summary>
        /// Returns 20 cylinders, and none of their IDs overlaps a key ID from CreateSchluessel.
        /// Only 607ea2f5, 6164bbfe and 317433fe are used, each once, as the first argument of a
        /// cylinder loan.
        /// </summary>
        private KeyZylinderCollection CreateZylinder()
        {
            KeyZylinderCollection schluesselzylinder = new KeyZylinderCollection();

            schluesselzylinder.Add(GetZylinder("{a3639661-37fc-4877-ba53-095b96307530}"));
            schluesselzylinder.Add(GetZylinder("{5b609e28-506c-468f-8919-816aa70790f4}"));
            schluesselzylinder.Add(GetZylinder("{8fcc5d04-50dd-4778-b72f-b3c76816bad7}"));
            schluesselzylinder.Add(GetZylinder("{607ea2f5-97a6-4d92-8884-10698abcb70c}"));
            schluesselzylinder.Add(GetZylinder("{315e06e3-e9a8-4eb3-ab89-72dba3b25826}"));
            schluesselzylinder.Add(GetZylinder("{0b2f1ef0-4db5-4ea9-b5e4-4e5288998a25}"));
            schluesselzylinder.Add(GetZylinder("{c3eef07c-4f66-4504-970e-eb70172a2237}"));
            schluesselzylinder.Add(GetZylinder("{ee565d54-c621-4403-abb8-70855a4af685}"));
            schluesselzylinder.Add(GetZylinder("{dd5d3e34-93e2-48ce-b3ef-e07bb6d75fdf}"));
            schluesselzylinder.Add(GetZylinder("{23d2d718-46d2-41f0-8e9b-2a0ad17fb771}"));
            schluesselzylinder.Add(GetZylinder("{6164bbfe-71ea-49c2-8f75-3a36fa62c41e}"));
            schluesselzylinder.Add(GetZylinder("{ea69c247-b50f-437d-92cc-3053df6ef945}"));
            schluesselzylinder.Add(GetZylinder("{5a5dd727-b4d0-4b25-a2d5-2583bfea3094}"));
            schluesselzylinder.Add(GetZylinder("{7421f40c-017c-4aea-824d-38f2536422b6}"));
            schluesselzylinder.Add(GetZylinder("{62ed9454-f02e-4206-8f0e-7b02111be8a5}"));
            schluesselzylinder.Add(GetZylinder("{dfb68343-94cc-4a02-bd5d-2b20a55b9575}"));
            schluesselzylinder.Add(GetZylinder("{65413af2-cbc7-46ae-9c67-9140f4741c1b}"));
            schluesselzylinder.Add(GetZylinder("{ca8815a9-908a-4725-b02c-0fc1dfd246a7}"));
            schluesselzylinder.Add(GetZylinder("{317433fe-9049-4c5e-88d6-584fec59a856}"));
            schluesselzylinder.Add(GetZylinder("{70fa25ec-b485-4d34-9c71-6ed2bcd366aa}"));

            return schluesselzylinder;
        }

        /// <summary>
        /// Returns three locking systems. None of their IDs appears in any other method shown here,
        /// so these entries are not linked to the loans, keys, cylinders or people by ID.
        /// </summary>
        private KeySchliessanlageCollection CreateSchliessanlagen()
        {
            KeySchliessanlageCollection schliessanlagen = new KeySchliessanlageCollection();

            schliessanlagen.Add(GetSchliessanlage("{28051960-1008-4c9d-ad63-ca221f14e682}"));
            schliessanlagen.Add(GetSchliessanlage("{c3305c48-570b-4d28-aae3-10be185d6867}"));
            schliessanlagen.Add(GetSchliessanlage("{5c9cb830-a0fd-4d8d-bb30-86823bf35b08}"));

            return schliessanlagen;
        }
    }
}
