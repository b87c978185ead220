/*
 * Exercises the barcode database class: encrypting and decrypting barcodes, writing, finding and
 * deleting barcode records, and moving the barcode keys between the key profile record, the backup
 * file and the restore file. Every test collects the ErrorFired events of its instances into one
 * list and asserts their codes in order, so the number and order of failing calls in a test
 * matter. Tests that change the keys, the profile record or the backup file first save the old
 * record or bytes and put them back in finally blocks, because later tests encrypt with whatever
 * keys are loaded then.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// xUnit runs test classes of the same collection one after another and supplies the
    /// collection's fixture to the constructor, so these tests never touch the shared database,
    /// backup file or key profile at the same time as other classes in the collection.
    /// </summary>
    [Collection("Datenbank")]
    public class DatenbankBarcodeTests
    {
        /// <summary>
        /// Id of the key profile record that holds the barcode keys; tests read it, delete it or
        /// overwrite it and then write the saved record back.
        /// </summary>
        private const string Schluesselprofil = "{F0179C34-A567-4F9F-B123-9B57DDA8FAA0}";

        /// <summary>
        /// Errors in the order they were raised; xUnit builds a new instance of the class for each
        /// test, so the list starts empty in every test.
        /// </summary>
        private readonly List<KeyErrorEventArg> fehler = new List<KeyErrorEventArg>();
        private readonly DatenbankKeyBarcode barcodes = new DatenbankKeyBarcode();

        public DatenbankBarcodeTests(DatenbankStandIn standIn)
        {
            barcodes.ErrorFired += (sender, e) => fehler.Add(e);
        }

        [Fact]
        public void Barcode_AnEncryptedBarcodeIsDecryptedBack()
        {
            // A second instance with its own handler; its errors go into the same list as those of
            // the shared instance.
            var barcode = new DatenbankKeyBarcode();
            barcode.ErrorFired += (sender, e) => fehler.Add(e);

            string verschluesselt = barcode.EncryptBarcode("KY12345");

            // Encryption must change the text, and decryption with the same loaded keys must give
            // it back exactly.
            Assert.NotEqual("KY12345", verschluesselt);
            Assert.Equal("KY12345", barcode.DecryptBarcode(verschluesselt));
            Assert.Empty(fehler);
        }

        [Fact]
        public void Barcode_RecordsAreWrittenFoundByTheirElementReadAndDeleted()
        {
            // A fresh element id, so records left by other runs can't add to the expected count of
            // two.
            string element = Guid.NewGuid().ToString();
            var schluessel = new KeyBarcode { ElementId = element, BarcodeTyp = 1, Feld1 = "Haupteingang" };
            var zweiter = new KeyBarcode { ElementId = element };

            Assert.True(barcodes.SchreibeBarcode(schluessel, true));
            Assert.True(barcodes.SchreibeBarcode(zweiter, true));

            Assert.Equal(2, barcodes.FindeBarcodeFuerElementId(element).Count);
            Assert.Equal("Haupteingang", barcodes.LeseBarcode(schluessel.Id).Feld1);
            // Searching by the first record's barcode text must find that record alone.
            Assert.Equal(schluessel.Id, barcodes.AlleBarcodeMit(schluessel.BarcodeText).Single().Id);
            Assert.Contains(barcodes.ListeAllerBarcode(), b => b.Id == zweiter.Id);
            Assert.True(barcodes.LoescheBarcode(schluessel.Id));
            // Deleting one record by its id leaves the other record of the same element in place.
            Assert.Equal(zweiter.Id, barcodes.FindeBarcodeFuerElementId(element).Single().Id);
            Assert.True(barcodes.LoescheBarcodesFuerElement(element));
            Assert.Empty(barcodes.FindeBarcodeFuerElementId(element));
            Assert.Empty(fehler);

            // Each call from here on fails on purpose and raises one error, in this order: no
            // barcode for the deleted id, no search parameter for the empty id, an empty element
            // for null, and no search parameter for a null text.
            Assert.Null(barcodes.LeseBarcode(schluessel.Id));
            Assert.Null(barcodes.LeseBarcode(""));
            Assert.False(barcodes.SchreibeBarcode(null, true));
            Assert.Null(barcodes.AlleBarcodeMit(null));
            Assert.Equal(new[] { DatenbankErrorClasses.NoBarcodeFound, DatenbankErrorClasses.NoSearchParam, DatenbankErrorClasses.EmptyBarcodeElement, DatenbankErrorClasses.NoSearchParam },
                fehler.Select(f => f.FehlerCode));
            // The not-found error carries the id that was searched for as its text.
            Assert.Equal(schluessel.Id, fehler[0].FehlerText);
        }

        [Fact]
        public void Barcode_KeysAreBackedUpRestoredFromARestoreFileAndABackupThatDiffersIsReported()
        {
            // The backup bytes and the encryption under the current keys are kept, to check the
            // final restore and to put everything back.
            byte[] sicherung = File.ReadAllBytes(PathAndFiles.BarcodeBackupFile);
            string vorher = barcodes.EncryptBarcode("KY12345");
            using (new DateiSicherung(PathAndFiles.RestoreBarcodeFile))
            {
                try
                {
                    // An existing backup is kept; without one, verifying reports it missing and a
                    // new backup holds the same keys.
                    File.WriteAllText(PathAndFiles.BarcodeBackupFile, "alt");
                    // Backing up reports success but does not overwrite a backup file that already
                    // exists.
                    Assert.True(barcodes.BackupBarcodeCrypt());
                    Assert.Equal("alt", File.ReadAllText(PathAndFiles.BarcodeBackupFile));
                    File.Delete(PathAndFiles.BarcodeBackupFile);
                    barcodes.VerifyBackupBarcode();
                    Assert.Equal(DatenbankErrorClasses.BarcodeBackupNotFound, fehler.Single().FehlerCode);
                    fehler.Clear();
                    Assert.True(barcodes.BackupBarcodeCrypt());
                    // The new backup matches the saved bytes byte for byte, so a backup depends
                    // only on the keys it stores.
                    Assert.Equal(sicherung, File.ReadAllBytes(PathAndFiles.BarcodeBackupFile));

                    // Other keys restored: the backup no longer matches, and barcodes are
                    // encrypted with the restored keys.
                    var iv = new byte[16];
                    var key = new byte[16];
                    var zufall = new Random(3);
                    zufall.NextBytes(iv);
                    zufall.NextBytes(key);
                    File.WriteAllLines(PathAndFiles.RestoreBarcodeFile, new[] { iv, key, key }.Select(Convert.ToBase64String));
                    Assert.True(barcodes.RestoreBarcodeData());
                    barcodes.VerifyBackupBarcode();
                    // Verifying stops at the first differing value and reports it by name, here
                    // the IV.
                    Assert.Equal(DatenbankErrorClasses.BarcodeBackupDiffers, fehler.Single().FehlerCode);
                    Assert.Equal("IV", fehler.Single().FehlerText);
                    // Restoring alone does not change the keys in use; they take effect only after
                    // loading them again.
                    Assert.True(barcodes.ReadBarcodeKeysIntoSingleton());
                    // Encryption must match EncryptToBase32 called with the restored key and IV.
                    Assert.Equal(new RSAFunctions().EncryptToBase32("KY12345", key, iv), barcodes.EncryptBarcode("KY12345"));
                    fehler.Clear();

                    // The backup file given as restore file brings the old keys back.
                    File.WriteAllBytes(PathAndFiles.RestoreBarcodeFile, sicherung);
                    Assert.True(barcodes.RestoreBarcodeData());
                    barcodes.VerifyBackupBarcode();
                    Assert.True(barcodes.ReadBarcodeKeysIntoSingleton());
                    Assert.Equal(vorher, barcodes.EncryptBarcode("KY12345"));
                    Assert.Empty(fehler);
                }
                finally
                {
                    // Both files get the saved bytes and the keys are loaded again, even when an
                    // assertion above failed.
                    File.WriteAllBytes(PathAndFiles.BarcodeBackupFile, sicherung);
                    File.WriteAllBytes(PathAndFiles.RestoreBarcodeFile, sicherung);
                    barcodes.RestoreBarcodeData();
                    barcodes.ReadBarcodeKeysIntoSingleton();
                }
            }
        }

        [Fact]
        public void Barcode_KeysMissingFromTheDatabaseAreMadeAndUsedAtOnce()
        {
            // The profile record and the backup bytes are saved so the finally block can put the
            // original keys back.
            var profil = DatenbankKeyProfileData.LeseProfil(Schluesselprofil);
            byte[] sicherung = File.ReadAllBytes(PathAndFiles.BarcodeBackupFile);
            try
            {
                DatenbankKeyProfileData.LoescheProfil(Schluesselprofil);
                File.Delete(PathAndFiles.BarcodeBackupFile);
                // With neither profile nor backup present, backing up creates new keys, and
                // verifying them then raises no error.
                Assert.True(barcodes.BackupBarcodeCrypt());
                Assert.True(File.Exists(PathAndFiles.BarcodeBackupFile));
                barcodes.VerifyBackupBarcode();
                Assert.Empty(fehler);

                DatenbankKeyProfileData.LoescheProfil(Schluesselprofil);
                // Encrypting for a report also creates keys when none exist; decrypting after a
                // reload proves they were stored.
                string beleg = barcodes.EncryptBarcodeForReport("DO12345");
                Assert.True(barcodes.ReadBarcodeKeysIntoSingleton());
                Assert.Equal("DO12345", barcodes.DecryptBarcode(beleg));
                Assert.Empty(fehler);

                // New keys never match the backup of the old ones.
                DatenbankKeyProfileData.LoescheProfil(Schluesselprofil);
                barcodes.VerifyBackupBarcode();
                Assert.Equal(DatenbankErrorClasses.BarcodeBackupDiffers, fehler.Single().FehlerCode);
            }
            finally
            {
                // The profile is deleted first so that the saved record is written as a new one,
                // and the keys are then loaded from it.
                DatenbankKeyProfileData.LoescheProfil(Schluesselprofil);
                DatenbankKeyProfileData.SchreibeProfil(profil, true);
                File.WriteAllBytes(PathAndFiles.BarcodeBackupFile, sicherung);
                barcodes.ReadBarcodeKeysIntoSingleton();
            }
        }

        [Fact]
        public void Barcode_AnUnreadableIVIsReportedAsSuchAndLeavesTheKeysInUse()
        {
            var profil = DatenbankKeyProfileData.LeseProfil(Schluesselprofil);
            byte[] sicherung = File.ReadAllBytes(PathAndFiles.BarcodeBackupFile);
            string vorher = barcodes.EncryptBarcode("KY12345");
            try
            {
                // The first text field, which fails here as the IV, is replaced by unreadable text
                // while the second field is kept, and the record is updated in place.
                DatenbankKeyProfileData.SchreibeProfil(new KeyProfileData("kaputt", profil.TxtFeld2) { Id = Schluesselprofil }, false);
                File.Delete(PathAndFiles.BarcodeBackupFile);

                // Each of the four calls fails on the IV and raises exactly one BarcodeIVEmpty
                // error.
                Assert.False(barcodes.ReadBarcodeKeysIntoSingleton());
                Assert.False(barcodes.BackupBarcodeCrypt());
                Assert.Null(barcodes.EncryptBarcodeForReport("DO12345"));
                barcodes.VerifyBackupBarcode();

                Assert.Equal(Enumerable.Repeat(DatenbankErrorClasses.BarcodeIVEmpty, 4), fehler.Select(f => f.FehlerCode));
                // A failed backup writes no file.
                Assert.False(File.Exists(PathAndFiles.BarcodeBackupFile));
                // A failed load leaves the keys loaded before it in use.
                Assert.Equal(vorher, barcodes.EncryptBarcode("KY12345"));
            }
            finally
            {
                // Since the keys in use were never replaced, writing back the record and the
                // backup bytes is enough.
                DatenbankKeyProfileData.SchreibeProfil(profil, false);
                File.WriteAllBytes(PathAndFiles.BarcodeBackupFile, sicherung);
            }
        }
    }
}
