/*
 * Builds the fixed standard assignment rows that GenerateDemo writes in its final stage, after all
 * other record types. Each row pairs a RechterWert GUID string with a LinkerWert GUID string under
 * one KeyMatrix type, so the pairs are the same on every run. Only Id and Barcode are made fresh
 * per row. GenerateDemo writes each row with SchreibeZuordnung and reads it back by that Id. The
 * three key-cabinet GUIDs used as LinkerWert here are the same strings that CreateSchluesselkasten
 * passes to GetSchluesselkasten, so these rows point at cabinets written in an earlier stage.
 */
using System;

using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public partial class CreateRandomData
    {
        /// <summary>
        /// Adds 79 rows in four runs: 20 SchluesselSchliessanlage, 20 ZylinderSchliessanlage, 19
        /// Schliessplan and 20 SchluesselSchluesselkasten. The later runs reuse GUIDs from the
        /// first two. Every Schliessplan RechterWert is a RechterWert from a
        /// SchluesselSchliessanlage row, and every Schliessplan LinkerWert is a RechterWert from a
        /// ZylinderSchliessanlage row, all in the group whose LinkerWert is 28051960. For example,
        /// c9dcec4b sits under 28051960 in the first run. It is paired in ten Schliessplan rows
        /// with all ten cylinder GUIDs of that group, and it is placed in cabinet 6bb3f06e.
        /// </summary>
        private KeyZuordnungCollection CreateZuordnungenStandard()
        {
            // Each of the 20 RechterWert values from the SchluesselSchliessanlage run appears in
            // exactly one SchluesselSchluesselkasten row. Cabinet 6bb3f06e takes ten of them, and
            // 2d46f9bb and 526086a1 take five each. Editing a GUID in one run therefore also needs
            // the matching edits in the runs that reuse it. Each Add sits in its own brace block,
            // and these blocks have no effect on behaviour. Id comes from Guid.NewGuid, so it
            // differs on every call. GenerateDemo's read-back by Id depends on it being set here
            // before the row is added.
            KeyZuordnungCollection listZ = new KeyZuordnungCollection();
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{c9dcec4b-a5e3-403b-a038-28a61829a68e}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{c289338a-3388-4b31-8bbf-d1cdb45b9ba7}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{92f03772-5fe2-4ee7-b817-4c9989158395}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{8fa231cf-bd16-4a57-9d05-a1da4c49585a}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{20276a11-626f-4f5a-8fe2-08dec9fbe7fb}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{8d88d08d-45dc-4f48-864a-12846990015a}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{fb98ded5-a68e-4b44-b61a-af712e97118a}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{e7506005-e518-48c6-ac2e-699a76495326}", LinkerWert = "{c3305c48-570b-4d28-aae3-10be185d6867}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{745308dd-7192-422c-bceb-df58b11063b0}", LinkerWert = "{c3305c48-570b-4d28-aae3-10be185d6867}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{9ec7c69f-7225-445b-a8e7-9490909cb1c7}", LinkerWert = "{c3305c48-570b-4d28-aae3-10be185d6867}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{4896a8a4-556b-427f-a52e-8468d95e95ca}", LinkerWert = "{c3305c48-570b-4d28-aae3-10be185d6867}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{8643c9d0-1612-4e71-a94c-25ef5535e337}", LinkerWert = "{c3305c48-570b-4d28-aae3-10be185d6867}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{3edb9d38-09d8-4888-888a-501f9cb18f18}", LinkerWert = "{c3305c48-570b-4d28-aae3-10be185d6867}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{22bd9af1-6fb9-46ba-a15b-aad7f9ed4fb0}", LinkerWert = "{5c9cb830-a0fd-4d8d-bb30-86823bf35b08}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{9bea8679-5949-4463-86b0-36fbfdf201ef}", LinkerWert = "{5c9cb830-a0fd-4d8d-bb30-86823bf35b08}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{1380499e-eb0b-4a03-826f-04abe1a1d4ce}", LinkerWert = "{5c9cb830-a0fd-4d8d-bb30-86823bf35b08}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{310d3573-01c0-4b70-9a58-f90a7067a04c}", LinkerWert = "{5c9cb830-a0fd-4d8d-bb30-86823bf35b08}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{b06cb712-8832-4b18-a1a6-d0735f318baf}", LinkerWert = "{5c9cb830-a0fd-4d8d-bb30-86823bf35b08}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{a968ede0-4580-4c6c-99b4-dc479cba7292}", LinkerWert = "{5c9cb830-a0fd-4d8d-bb30-86823bf35b08}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchliessanlage) { RechterWert = "{21a84ff4-44b0-4ef3-bfe3-19bea31c1f22}", LinkerWert = "{5c9cb830-a0fd-4d8d-bb30-86823bf35b08}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{a3639661-37fc-4877-ba53-095b96307530}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{8fcc5d04-50dd-4778-b72f-b3c76816bad7}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{315e06e3-e9a8-4eb3-ab89-72dba3b25826}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{c3eef07c-4f66-4504-970e-eb70172a2237}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{dd5d3e34-93e2-48ce-b3ef-e07bb6d75fdf}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{6164bbfe-71ea-49c2-8f75-3a36fa62c41e}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{5a5dd727-b4d0-4b25-a2d5-2583bfea3094}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{62ed9454-f02e-4206-8f0e-7b02111be8a5}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{65413af2-cbc7-46ae-9c67-9140f4741c1b}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{317433fe-9049-4c5e-88d6-584fec59a856}", LinkerWert = "{28051960-1008-4c9d-ad63-ca221f14e682}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{5b609e28-506c-468f-8919-816aa70790f4}", LinkerWert = "{c3305c48-570b-4d28-aae3-10be185d6867}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{607ea2f5-97a6-4d92-8884-10698abcb70c}", LinkerWert = "{c3305c48-570b-4d28-aae3-10be185d6867}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{0b2f1ef0-4db5-4ea9-b5e4-4e5288998a25}", LinkerWert = "{c3305c48-570b-4d28-aae3-10be185d6867}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{ee565d54-c621-4403-abb8-70855a4af685}", LinkerWert = "{c3305c48-570b-4d28-aae3-10be185d6867}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{23d2d718-46d2-41f0-8e9b-2a0ad17fb771}", LinkerWert = "{c3305c48-570b-4d28-aae3-10be185d6867}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{ea69c247-b50f-437d-92cc-3053df6ef945}", LinkerWert = "{c3305c48-570b-4d28-aae3-10be185d6867}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{7421f40c-017c-4aea-824d-38f2536422b6}", LinkerWert = "{5c9cb830-a0fd-4d8d-bb30-86823bf35b08}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{dfb68343-94cc-4a02-bd5d-2b20a55b9575}", LinkerWert = "{5c9cb830-a0fd-4d8d-bb30-86823bf35b08}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{ca8815a9-908a-4725-b02c-0fc1dfd246a7}", LinkerWert = "{5c9cb830-a0fd-4d8d-bb30-86823bf35b08}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.ZylinderSchliessanlage) { RechterWert = "{70fa25ec-b485-4d34-9c71-6ed2bcd366aa}", LinkerWert = "{5c9cb830-a0fd-4d8d-bb30-86823bf35b08}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{c9dcec4b-a5e3-403b-a038-28a61829a68e}", LinkerWert = "{a3639661-37fc-4877-ba53-095b96307530}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{c9dcec4b-a5e3-403b-a038-28a61829a68e}", LinkerWert = "{8fcc5d04-50dd-4778-b72f-b3c76816bad7}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{c9dcec4b-a5e3-403b-a038-28a61829a68e}", LinkerWert = "{315e06e3-e9a8-4eb3-ab89-72dba3b25826}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{c9dcec4b-a5e3-403b-a038-28a61829a68e}", LinkerWert = "{c3eef07c-4f66-4504-970e-eb70172a2237}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{c9dcec4b-a5e3-403b-a038-28a61829a68e}", LinkerWert = "{dd5d3e34-93e2-48ce-b3ef-e07bb6d75fdf}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{c9dcec4b-a5e3-403b-a038-28a61829a68e}", LinkerWert = "{6164bbfe-71ea-49c2-8f75-3a36fa62c41e}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{c9dcec4b-a5e3-403b-a038-28a61829a68e}", LinkerWert = "{5a5dd727-b4d0-4b25-a2d5-2583bfea3094}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{c9dcec4b-a5e3-403b-a038-28a61829a68e}", LinkerWert = "{62ed9454-f02e-4206-8f0e-7b02111be8a5}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{c9dcec4b-a5e3-403b-a038-28a61829a68e}", LinkerWert = "{65413af2-cbc7-46ae-9c67-9140f4741c1b}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{c9dcec4b-a5e3-403b-a038-28a61829a68e}", LinkerWert = "{317433fe-9049-4c5e-88d6-584fec59a856}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{c289338a-3388-4b31-8bbf-d1cdb45b9ba7}", LinkerWert = "{317433fe-9049-4c5e-88d6-584fec59a856}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{92f03772-5fe2-4ee7-b817-4c9989158395}", LinkerWert = "{317433fe-9049-4c5e-88d6-584fec59a856}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{20276a11-626f-4f5a-8fe2-08dec9fbe7fb}", LinkerWert = "{5a5dd727-b4d0-4b25-a2d5-2583bfea3094}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{20276a11-626f-4f5a-8fe2-08dec9fbe7fb}", LinkerWert = "{62ed9454-f02e-4206-8f0e-7b02111be8a5}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{20276a11-626f-4f5a-8fe2-08dec9fbe7fb}", LinkerWert = "{65413af2-cbc7-46ae-9c67-9140f4741c1b}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{20276a11-626f-4f5a-8fe2-08dec9fbe7fb}", LinkerWert = "{317433fe-9049-4c5e-88d6-584fec59a856}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{fb98ded5-a68e-4b44-b61a-af712e97118a}", LinkerWert = "{5a5dd727-b4d0-4b25-a2d5-2583bfea3094}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{fb98ded5-a68e-4b44-b61a-af712e97118a}", LinkerWert = "{62ed9454-f02e-4206-8f0e-7b02111be8a5}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.Schliessplan) { RechterWert = "{fb98ded5-a68e-4b44-b61a-af712e97118a}", LinkerWert = "{65413af2-cbc7-46ae-9c67-9140f4741c1b}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{9ec7c69f-7225-445b-a8e7-9490909cb1c7}", LinkerWert = "{6bb3f06e-0599-4a2f-a1d0-48daa077ad8e}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{c9dcec4b-a5e3-403b-a038-28a61829a68e}", LinkerWert = "{6bb3f06e-0599-4a2f-a1d0-48daa077ad8e}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{c289338a-3388-4b31-8bbf-d1cdb45b9ba7}", LinkerWert = "{6bb3f06e-0599-4a2f-a1d0-48daa077ad8e}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{92f03772-5fe2-4ee7-b817-4c9989158395}", LinkerWert = "{6bb3f06e-0599-4a2f-a1d0-48daa077ad8e}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{8fa231cf-bd16-4a57-9d05-a1da4c49585a}", LinkerWert = "{6bb3f06e-0599-4a2f-a1d0-48daa077ad8e}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{20276a11-626f-4f5a-8fe2-08dec9fbe7fb}", LinkerWert = "{6bb3f06e-0599-4a2f-a1d0-48daa077ad8e}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{8d88d08d-45dc-4f48-864a-12846990015a}", LinkerWert = "{6bb3f06e-0599-4a2f-a1d0-48daa077ad8e}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{fb98ded5-a68e-4b44-b61a-af712e97118a}", LinkerWert = "{6bb3f06e-0599-4a2f-a1d0-48daa077ad8e}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{e7506005-e518-48c6-ac2e-699a76495326}", LinkerWert = "{6bb3f06e-0599-4a2f-a1d0-48daa077ad8e}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{745308dd-7192-422c-bceb-df58b11063b0}", LinkerWert = "{6bb3f06e-0599-4a2f-a1d0-48daa077ad8e}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{4896a8a4-556b-427f-a52e-8468d95e95ca}", LinkerWert = "{2d46f9bb-8926-4657-95bf-284bc0de3b69}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{8643c9d0-1612-4e71-a94c-25ef5535e337}", LinkerWert = "{2d46f9bb-8926-4657-95bf-284bc0de3b69}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{3edb9d38-09d8-4888-888a-501f9cb18f18}", LinkerWert = "{2d46f9bb-8926-4657-95bf-284bc0de3b69}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{22bd9af1-6fb9-46ba-a15b-aad7f9ed4fb0}", LinkerWert = "{2d46f9bb-8926-4657-95bf-284bc0de3b69}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{9bea8679-5949-4463-86b0-36fbfdf201ef}", LinkerWert = "{2d46f9bb-8926-4657-95bf-284bc0de3b69}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{1380499e-eb0b-4a03-826f-04abe1a1d4ce}", LinkerWert = "{526086a1-266b-4523-8314-c31faa7aa571}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{310d3573-01c0-4b70-9a58-f90a7067a04c}", LinkerWert = "{526086a1-266b-4523-8314-c31faa7aa571}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{b06cb712-8832-4b18-a1a6-d0735f318baf}", LinkerWert = "{526086a1-266b-4523-8314-c31faa7aa571}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{a968ede0-4580-4c6c-99b4-dc479cba7292}", LinkerWert = "{526086a1-266b-4523-8314-c31faa7aa571}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            {listZ.Add(new KeyZuordnung(KeyMatrix.SchluesselSchluesselkasten) { RechterWert = "{21a84ff4-44b0-4ef3-bfe3-19bea31c1f22}", LinkerWert = "{526086a1-266b-4523-8314-c31faa7aa571}", Id = Guid.NewGuid().ToString(), Barcode = KeyBarcodeHelper.GenerateCode(KeyBarcodeHelper.BarcodeMode.Barcode) });
            }
            // The collection is built anew on every call and nothing here keeps a reference to it,
            // so the caller owns the result and may change it without affecting later calls. It is
            // never null and never empty, since all 79 Add calls run without any condition. If an
            // Add or GenerateCode throws, the exception leaves this method and no partial
            // collection is returned.
            return listZ;
        }
    }
}
