/*
 * Covers two areas. EntitaetenRechteTests checks how program rights and field rights become the
 * BsonDocument stored on a KeyUser and how they are read back. ProgrammRightHelper builds the
 * rights as elements with "YES" or "NO" values, while KeyProgrammRight and KeyFieldDescription
 * turn stored elements back into options. BarcodeSchluesselTests checks RSAFunctions' encryption
 * wrapped in Base32 and Base64, plus the barcode texts from KeyBarcodeHelper and KeyBarcode, which
 * start with a two-letter prefix for each BarcodeMode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using MongoDB.Bson;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Xunit;
using BarcodeMode = Rennorex.Schluesselverwaltung.Entitaeten.KeyBarcodeHelper.BarcodeMode;

namespace Rennorex.Schluesselverwaltung.Tests
{
    public class EntitaetenRechteTests
    {
        [Fact]
        public void GetProgramRights_GivesEveryRightIdThatCallersCheckTheValueYes()
        {
            // With false here and true at the end, both calls must give the same document.
            var rights = ProgrammRightHelper.GetProgramRights(false);
            // Every public static field of PrgRightsConsts, except those whose names start with
            // SPARE, is taken as a right id, so a new constant there must show up in the rights
            // straight away.
            var ids = typeof(PrgRightsConsts).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => !f.Name.StartsWith("SPARE", StringComparison.Ordinal))
                .Select(f => (string)f.GetValue(null)).ToList();

            // DatenbankKeyUser.UserHasRight(PrgRightsConsts.X) grants a right only when
            // TryGetElement(X) finds the element and its AsString is "YES".
            foreach (var id in ids)
            {
                // The id is passed as the assertion message, so a failure names the missing right.
                Assert.True(rights.TryGetElement(id, out var element), id);
                Assert.Equal("YES", element.Value.AsString);
            }
            // The counts match as well, so the document holds nothing beyond these ids.
            Assert.Equal(ids.Count, rights.ElementCount);
            // The reserved SPARE ids are not rights yet.
            Assert.False(rights.Contains(PrgRightsConsts.SPARE01));
            // Assert.Equal compares the two BsonDocuments element by element.
            Assert.Equal(rights, ProgrammRightHelper.GetProgramRights(true));
        }

        [Fact]
        public void ListProgrammRights_KeepsAFeatureRightOnlyWhenItsFeatureSetIsOn()
        {
            // Which feature rights appear depends on the KeyMainVorgaben switches, so the
            // expectation is derived from them rather than listed.
            var list = ProgrammRightHelper.ListProgrammRights();

            // Each right must be either general, with none of the three flags set, or belong to a
            // feature set that is switched on; a right carrying only BelongsToEnterprise can never
            // pass this check.
            Assert.All(list, r => Assert.True(
                (!r.BelongsToObject && !r.BelongsToGroup && !r.BelongsToEnterprise)
                || (r.BelongsToObject && KeyMainVorgaben.HasObjektFeatures)
                || (r.BelongsToGroup && KeyMainVorgaben.HasGroupFeatures), r.Titel));
            // Door rights belong to the object features (on in this build).
            Assert.Equal(KeyMainVorgaben.HasObjektFeatures, list.Any(r => r.Id == PrgRightsConsts.PRGRIGHTTUERNEU));
            // The title is set to the id, because the BSON element is named after the title.
            Assert.All(list, r => Assert.Equal(r.Id, r.TitleDescription));
        }

        [Fact]
        public void ProgramRights_KeepAWithdrawnRightThroughTheStoredBsonAndBack()
        {
            // One right in the full list is withdrawn before the list is stored on a user.
            var list = ProgrammRightHelper.ListProgrammRights();
            list.Single(r => r.Id == PrgRightsConsts.PRGRIGHTPERSONLOESCHEN).CurrentOption = KeyProgrammRight.Options.disallowed;
            var user = new KeyUser("tester") { ProgramRights = ProgrammRightHelper.ProgrammRightsToBson(list) };

            // The withdrawn right is stored as the text NO.
            Assert.Equal("NO", user.ProgramRights[PrgRightsConsts.PRGRIGHTPERSONLOESCHEN].AsString);
            // Each stored element becomes a KeyProgrammRight again; the Titel read back must equal
            // the Id written, and every option must survive in the same order.
            var back = user.MetaProgramRights.Select(a => new KeyProgrammRight(a)).ToList();
            Assert.Equal(list.Select(r => r.Id), back.Select(r => r.Titel));
            Assert.Equal(list.Select(r => r.CurrentOption), back.Select(r => r.CurrentOption));
            // Only the exact text "YES" allows.
            Assert.Equal(KeyProgrammRight.Options.disallowed, new KeyProgrammRight(new KeyAttribute("x", "yes")).CurrentOption);
            // A null list gives an empty document rather than an exception.
            Assert.Empty(ProgrammRightHelper.ProgrammRightsToBson(null));
        }

        [Fact]
        public void FieldRights_StoreEditViewAndHideAsCodesAndReadThemBack()
        {
            // The codes 2, 3 and 1 are read back as edit, view and hide by the assertions below.
            var fields = new ObservableCollection<KeyFieldDescription>
            {
                new KeyFieldDescription(new KeyAttribute("Name", "2")),
                new KeyFieldDescription(new KeyAttribute("Telefon", "3")),
                new KeyFieldDescription(new KeyAttribute("Geburtstag", "1")),
            };
            var user = new KeyUser("tester") { PersonFieldRights = ProgrammRightHelper.FieldDescriptionToBson(fields) };

            // Field names become element names, the codes stay strings, and the elements keep the
            // list's order.
            Assert.Equal(new BsonDocument { { "Name", "2" }, { "Telefon", "3" }, { "Geburtstag", "1" } }, user.PersonFieldRights);
            var back = user.MetaPersonFieldRights.Select(a => new KeyFieldDescription(a)).ToList();
            Assert.Equal(new[] { "Name", "Telefon", "Geburtstag" }, back.Select(f => f.Titel));
            Assert.Equal(
                new[] { KeyFieldDescription.Options.edit, KeyFieldDescription.Options.view, KeyFieldDescription.Options.hide },
                back.Select(f => f.CurrentOption).ToArray());
            // Any other code, and a missing one, hides the field.
            Assert.Equal(KeyFieldDescription.Options.hide, new KeyFieldDescription(new KeyAttribute("x", "9")).CurrentOption);
            // A null code hides the field just as an unknown code does.
            Assert.Equal(KeyFieldDescription.Options.hide, new KeyFieldDescription(new KeyAttribute("x", null)).CurrentOption);
        }
    }

    public class BarcodeSchluesselTests
    {
        [Fact]
        public void EncryptToBase32_GivesBarcodeTextThatDecryptFromBase32ReadsBack()
        {
            // A new RSAFunctions for each test; the key and IV come from GetRandomKey, so this
            // round trip depends on no fixed bytes.
            var rsa = new RSAFunctions();
            // Key and IV are made the way DatenbankKeyBarcode.CreateBarcodeKeyIfnotExists makes them.
            var key = rsa.GetRandomKey();
            var iv = rsa.GetRandomKey();

            // The umlaut and ß check that non-ASCII text comes back unchanged.
            var encrypted = rsa.EncryptToBase32("KY4711-Größe", key, iv);

            // The output uses only A to Z and 2 to 7, the Base32 alphabet.
            Assert.Matches("^[A-Z2-7]+$", encrypted);
            Assert.Equal("KY4711-Größe", rsa.DecryptFromBase32(encrypted, key, iv));
            // A scanner may deliver lower case.
            Assert.Equal("KY4711-Größe", rsa.DecryptFromBase32(encrypted.ToLowerInvariant(), key, iv));
        }

        [Fact]
        public void DecryptFromBase32_GivesNullForTextThatIsNotBase32OrDoesNotDecrypt()
        {
            var rsa = new RSAFunctions();
            // Fixed 16-byte key and IV, so nothing in this test is random.
            var key = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
            var iv = Enumerable.Range(100, 16).Select(i => (byte)i).ToArray();
            var encrypted = rsa.EncryptToBase32("SE0815", key, iv);

            // The hyphen, 0, 1 and 8 are outside the Base32 alphabet; in the next case, 13 Base32
            // characters carry 65 bits, which is at most 8 whole bytes, less than one 16-byte
            // block.
            Assert.Null(rsa.DecryptFromBase32("KY-0815", key, iv));
            // Valid Base32, but not a whole number of AES blocks.
            Assert.Null(rsa.DecryptFromBase32(encrypted.Substring(0, 13), key, iv));
            // Key and IV are swapped, so the data is decrypted with the wrong key, and the method
            // must give null instead of throwing.
            Assert.Null(rsa.DecryptFromBase32(encrypted, iv, key));
        }

        [Fact]
        public void DecryptFromBase64_GivesTheSharedEmptyArrayForTextThatIsNotBase64()
        {
            // DatenbankKeyBarcode compares the result with Array.Empty<byte>() by reference to
            // report a missing IV (1463) or key (1462).
            Assert.Same(Array.Empty<byte>(), new RSAFunctions().DecryptFromBase64("kein Base64!"));
        }

        [Fact]
        public void GenerateCode_PutsThePrefixOfTheModeBeforeTenRandomLettersOrDigits()
        {
            // One prefix for each mode except None.
            var prefixes = new Dictionary<BarcodeMode, string>
            {
                [BarcodeMode.SchluesselEntleihe] = "SE", [BarcodeMode.ZylinderEntleihe] = "ZE",
                [BarcodeMode.AusgabeBeleg] = "AB", [BarcodeMode.Schluessel] = "KY",
                [BarcodeMode.Rueckgabebeleg] = "RU", [BarcodeMode.Document] = "DO",
                [BarcodeMode.Person] = "PN", [BarcodeMode.Zylinder] = "ZY",
                [BarcodeMode.Schliessanlage] = "SL", [BarcodeMode.Schluesselkasten] = "SK",
                [BarcodeMode.Tuer] = "TU", [BarcodeMode.Objekt] = "OB",
                [BarcodeMode.Anlage] = "AN", [BarcodeMode.Liegenschaft] = "LI",
                [BarcodeMode.Historie] = "HS", [BarcodeMode.SchluesselRueckgabe] = "RS",
                [BarcodeMode.ZylinderRueckgabe] = "RZ", [BarcodeMode.Bericht] = "RP",
                [BarcodeMode.Schliessplan] = "SP", [BarcodeMode.Lageplan] = "LP",
            };
            foreach (var prefix in prefixes)
            {
                // The prefix is followed by exactly ten letters of either case or digits.
                Assert.Matches("^" + prefix.Value + "[A-Za-z0-9]{10}$", KeyBarcodeHelper.GenerateCode(prefix.Key));
            }
            // BarcodeMode.None has no prefix and gives null.
            Assert.Null(KeyBarcodeHelper.GenerateCode(BarcodeMode.None));
            // Two codes for the same mode differ because of their random part.
            Assert.NotEqual(KeyBarcodeHelper.GenerateCode(BarcodeMode.Person),
                KeyBarcodeHelper.GenerateCode(BarcodeMode.Person));
        }

        [Fact]
        public void EncryptAndMark_PrefixesTheDataForTheFourMarkedModesOnly()
        {
            // For these four modes the data follows the prefix unchanged.
            Assert.Equal("KY123", KeyBarcodeHelper.EncryptAndMark("123", BarcodeMode.Schluessel));
            Assert.Equal("SE123", KeyBarcodeHelper.EncryptAndMark("123", BarcodeMode.SchluesselEntleihe));
            Assert.Equal("ZE123", KeyBarcodeHelper.EncryptAndMark("123", BarcodeMode.ZylinderEntleihe));
            Assert.Equal("AB123", KeyBarcodeHelper.EncryptAndMark("123", BarcodeMode.AusgabeBeleg));
            // Without data a random code follows the prefix, as in GenerateCode.
            Assert.Matches("^KY[A-Za-z0-9]{10}$", KeyBarcodeHelper.EncryptAndMark("", BarcodeMode.Schluessel));
            // Person is a known mode but not one of the four, so the result is null.
            Assert.Null(KeyBarcodeHelper.EncryptAndMark("123", BarcodeMode.Person));
        }

        [Fact]
        public void GetUniqueId_GivesTwelveDigitsOfDaySecondAndCounterThatDifferOnEachCall()
        {
            // The day count from the fixed start the test uses is read before and after the call,
            // so a midnight in between still passes the range check.
            var before = (int)(DateTime.Now - new DateTime(2000, 1, 1)).TotalDays;
            var first = new KeyBarcode().BarcodeText;
            // GetUniqueId is a property, and reading it yields the next id.
            var second = KeyBarcode.GetUniqueId;
            var after = (int)(DateTime.Now - new DateTime(2000, 1, 1)).TotalDays;

            Assert.Matches("^[0-9]{12}$", first);
            // The first five digits are that day count; by the test name, the remaining seven hold
            // the second and a counter.
            Assert.InRange(int.Parse(first.Substring(0, 5)), before, after);
            // Two ids taken straight after each other, possibly in the same second, must still
            // differ.
            Assert.NotEqual(first, second);
        }
    }
}
