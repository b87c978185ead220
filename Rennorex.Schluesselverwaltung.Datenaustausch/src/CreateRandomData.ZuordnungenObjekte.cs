/*
 * Builds, inside a partial class, a fixed sample set of key assignments that link records across
 * four KeyMatrix levels: ZylinderTuer, TuerObjekt, ObjektAnlage and AnlageLiegenschaft. A value
 * that stands on the left in one level comes back on the right in the next level, so the entries
 * form chains rather than isolated pairs. The method reads no fields and takes no input, so it can
 * be called at any time and in any order with the rest of the class. Each new Id comes from
 * Guid.NewGuid().ToString(), which gives the lowercase hyphenated form without braces, unlike the
 * braced link strings.
 */
using System;
using System.Xml.Serialization;
using dBASE.NET;
using Faker;
using Syncfusion.XlsIO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Entitaeten.Liste;
using Rennorex.Schluesselverwaltung.Texte;
using Syncfusion.Licensing;

namespace Rennorex.Schluesselverwaltung.Datenaustausch
{
    public partial class CreateRandomData
    {
        #region Zuordnung

        /// <summary>
        /// Returns a new collection of 32 sample assignments on every call: 12 ZylinderTuer, 5
        /// TuerObjekt, 10 ObjektAnlage and 5 AnlageLiegenschaft. The LinkerWert and
        /// RechterWert values are fixed, but Id and Barcode are generated again each time. So two
        /// calls give the same links with different ids and barcodes. Callers that compare or merge
        /// results from separate calls must match on the linked values, not on Id or Barcode.
        /// </summary>
        private KeyZuordnungCollection CreateZuordnungenObject()
        {
            // The link values are written as braced GUID strings and must match the keys of
            // records that already exist, or the assignment points at nothing. Several values
            // appear in more than one category. For example, 94405fd0 is a LinkerWert under
            // TuerObjekt and a RechterWert under ObjektAnlage. 508b36e4 is a
            // LinkerWert under ObjektAnlage and a RechterWert under AnlageLiegenschaft.
            // Changing one of these strings in a single entry breaks that chain between
            // categories. To change a record, change every occurrence of it. Within
            // ZylinderTuer, 5a10c4fb and f785c3c1 also appear on more than one side or more
            // than once, so one record can take part in several assignments.
            var result = new KeyZuordnungCollection
            {
                new KeyZuordnung(KeyMatrix.ZylinderTuer)
                {
                    // A full chain through all four levels: c7981b99 is a LinkerWert here, and a
                    // RechterWert under TuerObjekt beside LinkerWert b8b6f50e. b8b6f50e is a
                    // RechterWert under ObjektAnlage beside LinkerWert 508b36e4. 508b36e4 is a
                    // RechterWert under AnlageLiegenschaft beside LinkerWert 1b3a7b7e. Not every
                    // value continues this way, for example 57b195f5 and e65e2b2f appear only
                    // once. Some entries list RechterWert before LinkerWert. The property name
                    // alone decides the side, so reordering the lines inside an initializer does
                    // not swap the link. The side does depend on which name holds the string, so
                    // moving a value from LinkerWert to RechterWert reverses the link.
                    LinkerWert = "{f87aad63-fd87-4d6e-b077-a17b9d91c39b}",
                    RechterWert = "{70fa25ec-b485-4d34-9c71-6ed2bcd366aa}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ZylinderTuer)
                {
                    LinkerWert = "{ca7113ed-a4cf-436d-aef3-8593af202954}",
                    RechterWert = "{317433fe-9049-4c5e-88d6-584fec59a856}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ZylinderTuer)
                {
                    LinkerWert = "{ddb120a0-7e81-4d21-b1ec-10cad7b7dd20}",
                    RechterWert = "{ca8815a9-908a-4725-b02c-0fc1dfd246a7}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ZylinderTuer)
                {
                    LinkerWert = "{61635847-f264-42e5-8311-a6394683dd3c}",
                    RechterWert = "{65413af2-cbc7-46ae-9c67-9140f4741c1b}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ZylinderTuer)
                {
                    LinkerWert = "{c7981b99-539e-467c-bb93-444a16f88afc}",
                    RechterWert = "{dfb68343-94cc-4a02-bd5d-2b20a55b9575}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ZylinderTuer)
                {
                    LinkerWert = "{d8cd5f05-8570-451a-a3b4-f284777c85b8}",
                    RechterWert = "{62ed9454-f02e-4206-8f0e-7b02111be8a5}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ZylinderTuer)
                {
                    LinkerWert = "{c593c497-d740-4f40-a2a5-ccdd0ee7deec}",
                    RechterWert = "{7421f40c-017c-4aea-824d-38f2536422b6}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ZylinderTuer)
                {
                    LinkerWert = "{f040a96e-10f4-496a-b4ca-9126ad38b497}",
                    RechterWert = "{5a5dd727-b4d0-4b25-a2d5-2583bfea3094}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ZylinderTuer)
                {
                    RechterWert = "{5a10c4fb-d2ff-4f5c-bb1c-21b6824ccbba}",
                    LinkerWert = "{ea69c247-b50f-437d-92cc-3053df6ef945}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ZylinderTuer)
                {
                    LinkerWert = "{f785c3c1-3b6f-4c35-b83d-1fb523c1770b}",
                    RechterWert = "{6164bbfe-71ea-49c2-8f75-3a36fa62c41e}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ZylinderTuer)
                {
                    LinkerWert = "{f785c3c1-3b6f-4c35-b83d-1fb523c1770b}",
                    RechterWert = "{23d2d718-46d2-41f0-8e9b-2a0ad17fb771}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ZylinderTuer)
                {
                    LinkerWert = "{5a10c4fb-d2ff-4f5c-bb1c-21b6824ccbba}",
                    RechterWert = "{dd5d3e34-93e2-48ce-b3ef-e07bb6d75fdf}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.TuerObjekt)
                {
                    RechterWert = "{5a10c4fb-d2ff-4f5c-bb1c-21b6824ccbba}",
                    LinkerWert = "{94405fd0-8bd4-4479-bb1a-8332c787e5e6}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.TuerObjekt)
                {
                    RechterWert = "{c7981b99-539e-467c-bb93-444a16f88afc}",
                    LinkerWert = "{b8b6f50e-3396-4013-8b45-8083fa63f742}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.TuerObjekt)
                {
                    RechterWert = "{d8cd5f05-8570-451a-a3b4-f284777c85b8}",
                    LinkerWert = "{94405fd0-8bd4-4479-bb1a-8332c787e5e6}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.TuerObjekt)
                {
                    RechterWert = "{c593c497-d740-4f40-a2a5-ccdd0ee7deec}",
                    LinkerWert = "{94405fd0-8bd4-4479-bb1a-8332c787e5e6}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.TuerObjekt)
                {
                    RechterWert = "{f040a96e-10f4-496a-b4ca-9126ad38b497}",
                    LinkerWert = "{94405fd0-8bd4-4479-bb1a-8332c787e5e6}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ObjektAnlage)
                {
                    RechterWert = "{94405fd0-8bd4-4479-bb1a-8332c787e5e6}",
                    LinkerWert = "{508b36e4-9df7-458f-a4cc-5be6ba33ce1f}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ObjektAnlage)
                {
                    RechterWert = "{b8b6f50e-3396-4013-8b45-8083fa63f742}",
                    LinkerWert = "{508b36e4-9df7-458f-a4cc-5be6ba33ce1f}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ObjektAnlage)
                {
                    RechterWert = "{57b195f5-eafd-4feb-b774-c44003e3f6e4}",
                    LinkerWert = "{508b36e4-9df7-458f-a4cc-5be6ba33ce1f}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ObjektAnlage)
                {
                    RechterWert = "{5de3730f-22ee-4580-b8b4-07124854d551}",
                    LinkerWert = "{b2885594-87db-4e01-bd2b-757a18341093}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ObjektAnlage)
                {
                    RechterWert = "{22865742-aa4b-48e4-ac61-66cd68f107db}",
                    LinkerWert = "{b2885594-87db-4e01-bd2b-757a18341093}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ObjektAnlage)
                {
                    RechterWert = "{4d3457ba-f1d3-4a9e-9a8c-8e82d189f8ef}",
                    LinkerWert = "{9b865d50-2c50-462e-ba94-3dc712587bc6}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ObjektAnlage)
                {
                    RechterWert = "{010dd403-f4b5-448f-931e-5029695e209e}",
                    LinkerWert = "{9b865d50-2c50-462e-ba94-3dc712587bc6}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ObjektAnlage)
                {
                    RechterWert = "{b8b6f50e-3396-4013-8b45-8083fa63f742}",
                    LinkerWert = "{508b36e4-9df7-458f-a4cc-5be6ba33ce1f}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ObjektAnlage)
                {
                    RechterWert = "{802352c8-8832-4c38-8f94-1cfdb2428f6c}",
                    LinkerWert = "{1107b82f-1bfd-4533-b9ca-38069c956251}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.ObjektAnlage)
                {
                    RechterWert = "{09385545-94a3-4117-92f4-fe790166775c}",
                    LinkerWert = "{1107b82f-1bfd-4533-b9ca-38069c956251}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.AnlageLiegenschaft)
                {
                    RechterWert = "{508b36e4-9df7-458f-a4cc-5be6ba33ce1f}",
                    LinkerWert = "{1b3a7b7e-8013-4e8e-aee1-4f562091692b}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.AnlageLiegenschaft)
                {
                    RechterWert = "{b2885594-87db-4e01-bd2b-757a18341093}",
                    LinkerWert = "{1b3a7b7e-8013-4e8e-aee1-4f562091692b}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.AnlageLiegenschaft)
                {
                    RechterWert = "{e65e2b2f-b19c-4f02-8f1b-a49013960bff}",
                    LinkerWert = "{942a403f-33af-4b52-85fc-b0efa494f985}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.AnlageLiegenschaft)
                {
                    RechterWert = "{9b865d50-2c50-462e-ba94-3dc712587bc6}",
                    LinkerWert = "{a850da99-cc7b-4b8a-a99f-fb96cfa574c8}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                },
                new KeyZuordnung(KeyMatrix.AnlageLiegenschaft)
                {
                    RechterWert = "{1107b82f-1bfd-4533-b9ca-38069c956251}",
                    LinkerWert = "{a850da99-cc7b-4b8a-a99f-fb96cfa574c8}",
                    Id = Guid.NewGuid().ToString(),
                    Barcode = KeyBarcodeHelper.GenerateCode()
                }
            };

            // The collection is built from scratch on each call, so a caller that adds, removes or
            // edits entries changes only its own copy, and the next call again starts from the
            // same 32 link pairs. Nothing here checks that the linked strings exist as records or
            // that pairs are unique, so any such check has to happen where the result is used.
            return result;
        }
        #endregion
    }
}
