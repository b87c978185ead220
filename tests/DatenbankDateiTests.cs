/*
 * Tests the GridFS file handling: upload checks for blocked extensions, size, null arguments and
 * duplicate names; the error codes for missing arguments; attachments tied to an entity; document
 * sets for reports; and the report, import and export menu lists filtered by user rights. xUnit
 * makes a new instance for each test, so each test gets its own temp folder, made in the
 * constructor and deleted in Dispose. It also gets one DatenbankDateiManagement whose ErrorFired
 * events collect in order in fehler, so the tests can assert exact code sequences. The static
 * LastError fields of the Datenbank classes are checked as well.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MongoDB.Bson;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Rennorex.Schluesselverwaltung.Mongo;
using Xunit;

namespace Rennorex.Schluesselverwaltung.Tests
{
    [Collection("Datenbank")]
    public class DatenbankDateiTests : IDisposable
    {
        /// <summary>
        /// Every error event raised by dateien, in the order it was raised.
        /// </summary>
        private readonly List<KeyErrorEventArg> fehler = new List<KeyErrorEventArg>();
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dateitest-" + Guid.NewGuid().ToString("N"));
        private readonly DatenbankDateiManagement dateien = new DatenbankDateiManagement();

        public DatenbankDateiTests(DatenbankStandIn standIn)
        {
            Directory.CreateDirectory(folder);
            // Subscribing here catches events from every call a test makes on dateien.
            dateien.ErrorFired += (sender, e) => fehler.Add(e);
        }

        public void Dispose()
        {
            // The recursive delete also removes subfolders such as the one made for the
            // duplicate-name case.
            Directory.Delete(folder, true);
        }

        private string Datei(string endung, byte[] inhalt)
        {
            // A random name with the given extension, which may be empty.
            string datei = Path.Combine(folder, Guid.NewGuid().ToString("N") + endung);
            File.WriteAllBytes(datei, inhalt);
            return datei;
        }

        [Fact]
        public void Dateien_ProgramsArchivesOversizedFilesAndDuplicatesAreNotUploaded()
        {
            string pdf = Datei(".pdf", new byte[] { 1 });
            // The upper-case extension shows that the block on program files ignores case.
            string programm = Datei(".EXE", new byte[] { 1 });
            string ohneEndung = Datei("", new byte[] { 1 });
            string gross = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".png");
            using (var stream = File.Create(gross))
            {
                // Only the length matters to the size check; the content is never written.
                stream.SetLength(16777301);
            }
            // The count before the refused uploads shows that none of them stored anything.
            int vorher = dateien.ListAllerDateien().Count;

            // The check alone passes a .pdf without uploading it.
            Assert.True(dateien.CheckUploadSecurity(pdf).Result);
            Assert.Equal(DatenbankErrorClasses.FileUploadBlocked, dateien.SaveToGridFS(programm, new BsonDocument()).Ergebnis.FehlerCode);
            Assert.Equal(DatenbankErrorClasses.FileUploadBlocked, dateien.CheckUploadSecurity(ohneEndung).Ergebnis.FehlerCode);
            Assert.Equal(DatenbankErrorClasses.FileUploadFileSize, dateien.SaveToGridFS(gross, new BsonDocument()).Ergebnis.FehlerCode);
            Assert.Equal(DatenbankErrorClasses.FileUploadFileNull, dateien.SaveToGridFS(null, new BsonDocument()).Ergebnis.FehlerCode);
            Assert.Equal(vorher, dateien.ListAllerDateien().Count);

            Assert.True(dateien.SaveToGridFS(pdf, new BsonDocument()).Result);
            // A file of the same name is refused whether it comes from another folder or as a
            // stream, and the stream upload checks the name only.
            string anderswo = Path.Combine(folder, "anderswo", Path.GetFileName(pdf));
            Directory.CreateDirectory(Path.GetDirectoryName(anderswo));
            File.WriteAllBytes(anderswo, new byte[] { 3 });
            Assert.Equal(DatenbankErrorClasses.FileUploadExists, dateien.SaveToGridFS(anderswo, new BsonDocument()).Ergebnis.FehlerCode);
            Assert.Equal(DatenbankErrorClasses.FileUploadExists, dateien.SaveToGridFS(Path.GetFileName(pdf), new MemoryStream(new byte[] { 2 }), new BsonDocument()).Ergebnis.FehlerCode);
            // A stream under an .EXE name is accepted, so the extension block applies to the path
            // overload only.
            Assert.True(dateien.SaveToGridFS(Path.GetFileName(programm), new MemoryStream(new byte[] { 2 }), new BsonDocument()).Result);
            // Two files were added: the .pdf by path and the stream.
            Assert.Equal(vorher + 2, dateien.ListAllerDateien().Count);
            // Refusals come back as codes in the results and raise no ErrorFired event.
            Assert.Empty(fehler);
        }

        [Fact]
        public void Dateien_MissingArgumentsAndUnreadableIdsAreReportedWithTheirCodes()
        {
            Assert.False(dateien.LoadFromGridFS(null, folder));
            Assert.False(dateien.LoadFromGridFS("5f0000000000000000000001", null));
            Assert.False(dateien.DeleteFromGridFS(""));
            Assert.Null(dateien.DownloadReport("5f0000000000000000000001", ""));
            Assert.Null(dateien.FindFileByNameLageplan(null));
            // Trace of the order: a null id on load, a null path on load, an empty id on delete,
            // an empty path on the report download and a null name on the plan lookup. An empty
            // string is reported like null.
            Assert.Equal(new[] { DatenbankErrorClasses.FileDownloadFileIdNull, DatenbankErrorClasses.FileDownloadPathNull, DatenbankErrorClasses.FileUploadFileIdNull, DatenbankErrorClasses.FileDownloadPathNull, DatenbankErrorClasses.FileUploadFileNull },
                fehler.Select(f => f.FehlerCode));
            // Clearing the list leaves only the driver failure for the next assertions.
            fehler.Clear();

            // An id that is no ObjectId fails in the driver; the load reports it through the
            // shared LastError.
            Assert.False(dateien.LoadFromGridFS("kein-objekt", Path.Combine(folder, "x.tmp")));
            Assert.All(fehler, f => Assert.Equal(1279, f.FehlerCode));
            // The static LastError is the same object as the last event argument.
            Assert.Same(fehler.Last(), DatenbankDateiManagement.LastError);
        }

        [Fact]
        public void EntityFiles_AFileIsAttachedToAnEntityDownloadedAndRemovedWithIt()
        {
            string entity = Guid.NewGuid().ToString();
            string quelle = Datei(".docx", new byte[] { 4, 5, 6 });

            // The entry carries its own Id and the GridFS file id of the stored copy.
            var eintrag = DatenbankEntityFileManagement.SchreibeEntityFileToFs(quelle, entity);
            // An entity whose id begins with this one's keeps its own files.
            var anderer = DatenbankEntityFileManagement.SchreibeEntityFileToFs(quelle, entity + "-2");
            // A missing source file gives null and no entry.
            Assert.Null(DatenbankEntityFileManagement.SchreibeEntityFileToFs(Path.Combine(folder, "fehlt.docx"), entity));

            // The "-2" entity's file is not listed here, so the lookup matches whole ids and not
            // prefixes.
            Assert.Equal(eintrag.Id, DatenbankEntityFileManagement.ListEntityFilesEinerEntity(entity).Single().Id);
            Assert.Contains(DatenbankEntityFileManagement.ListAlleEntityFiles(), f => f.FileIdFromFs == eintrag.FileIdFromFs);
            // The entity's bucket holds the same GridFS file as the entry.
            Assert.Equal(eintrag.FileIdFromFs, new MongoBuckets().ListEntityBucket(entity).Single().FileId);
            string ziel = Path.Combine(folder, "anhang.docx");
            Assert.True(DatenbankEntityFileManagement.DownloadFile(eintrag.Id, ziel, false));
            Assert.Equal(new byte[] { 4, 5, 6 }, File.ReadAllBytes(ziel));

            // Deleting removes the entries and their stored files, but only for this entity.
            DatenbankEntityFileManagement.LoescheEntityFilesEinerEntitaet(entity);
            Assert.Empty(DatenbankEntityFileManagement.ListEntityFilesEinerEntity(entity));
            Assert.Equal(anderer.Id, DatenbankEntityFileManagement.ListEntityFilesEinerEntity(entity + "-2").Single().Id);
            Assert.DoesNotContain(new MongoBuckets().ListEntityBucket(null), f => f.FileId == eintrag.FileIdFromFs);
            // Once the entry is gone the download fails, yet LastError still shows code 0.
            Assert.False(DatenbankEntityFileManagement.DownloadFile(eintrag.Id, ziel, false));
            Assert.Equal(0, DatenbankEntityFileManagement.LastError.FehlerCode);
        }

        [Fact]
        public void Dokument_AReportIsRecordedStoredByItsNumberAndReadBackAsReceipt()
        {
            string bericht = "Bericht " + Guid.NewGuid().ToString("N");
            string datei = Datei(".pdf", new byte[] { 9, 8, 7 });

            // As the report builders do: document set, barcode, upload, update with report id.
            string docid = DatenbankKeyDocument.CreateNewDocumentSet(KeyBarcodeHelper.BarcodeMode.Bericht, new KeyMergeData(bericht, "erika"));
            // A set made in Bericht mode gets an id starting with "RP".
            Assert.StartsWith("RP", docid);
            string upload = DatenbankBuckets.UploadDocument(datei, docid);
            // After the upload id, the arguments are key and value pairs stored in the set's
            // metadata.
            Assert.True(DatenbankKeyDocument.UpdateDocumentSet(docid, datei, upload, "##reportid", "RID-" + docid, "##username", "Erika M."));
            // An id with no document set gives false.
            Assert.False(DatenbankKeyDocument.UpdateDocumentSet("DO-fehlt", datei, upload, "##reportid", "x"));
            // An empty path uploads nothing and gives null.
            Assert.Null(DatenbankBuckets.UploadDocument("", docid));

            // AlleBelegDokumente turns each document set into a receipt, taking report id and user
            // name from the metadata and the type from the barcode mode.
            var beleg = DatenbankKeyDocument.AlleBelegDokumente().Single(d => d.DocumentName == bericht);
            Assert.Equal("RID-" + docid, beleg.ReportId);
            Assert.Equal("Erika M.", beleg.Username);
            Assert.Equal("Bericht", beleg.Belegtyp);
            Assert.Equal(upload, beleg.UploadId);
            var gespeichert = dateien.ListAllerDokumente().Single(f => f.FileId == upload);
            // The stored file links back to its document set and records the current user as
            // creator.
            Assert.Equal(docid, gespeichert.Metadata["documentid"].AsString);
            Assert.Equal(BaseSingle.GetCurrentUser.CurrentUser.UserId, gespeichert.Metadata["Creator"].AsString);
            string geladen = dateien.DownloadReport(upload, Path.Combine(folder, "ansicht.xxx"));
            // The download keeps the target's folder and name but takes the stored file's
            // extension, so ".xxx" becomes ".pdf".
            Assert.Equal(Path.Combine(folder, "ansicht.pdf"), geladen);
            Assert.Equal(new byte[] { 9, 8, 7 }, File.ReadAllBytes(geladen));
            Assert.Equal(0, DatenbankKeyDocument.LastError.FehlerCode);
            Assert.Equal(0, DatenbankBuckets.LastError.FehlerCode);
            Assert.Empty(fehler);
        }

        [Fact]
        public void Menues_TheAdministratorIsOfferedEveryReportImportAndExportAndAUserWithoutRightsNone()
        {
            if (!UriParser.IsKnownScheme("pack"))
            {
                // Registered by WPF in the program; the menu entries carry pack:// image addresses. An empty
                // authority is allowed, as the XLSX package code under it creates "pack://" itself.
                UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority | GenericUriParserOptions.AllowEmptyAuthority), "pack", -1);
            }
            var reports = new DatenbankKeyReports();
            // The six lists are rebuilt on each call, so a change to the user's rights shows on
            // the next call.
            Func<int[]> anzahl = () => new[]
            {
                reports.SchluesselListenWerte().Count, reports.ZylinderListenWerte().Count, reports.OtherListenWerte().Count,
                reports.SchliessplanWerte().Count, new DatenbankKeyImport().ImportListenWerte().Count, new DatenbankKeyExport().ExportListenWerte().Count,
            };

            // Counts for the current user, who holds every right.
            Assert.Equal(new[] { 11, 10, 10, 1, 11, 11 }, anzahl());
            // The first key list entry and the last export entry are identified by fixed command
            // ids.
            Assert.Equal("{14F36BAC-0BED-4473-B391-246CFA88A873}", reports.SchluesselListenWerte().First().TxtCommandId);
            Assert.Equal("{9DA23D3D-E0D4-4C6C-BF13-9CA2C4E59B8E}", new DatenbankKeyExport().ExportListenWerte().Last().TxtCommandId);

            var user = DatenbankKeyUser.CurrentUser.CurrentUser;
            var rechte = user.ProgramRights;
            // Every right keeps its name but gets the value "NO".
            user.ProgramRights = new BsonDocument(rechte.Select(r => new BsonElement(r.Name, "NO")));
            // The user object is shared with the other tests in the collection, so the original
            // rights are put back even when an assertion fails.
            try
            {
                // Without rights, all six lists are empty.
                Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, anzahl());
            }
            finally
            {
                user.ProgramRights = rechte;
            }
        }
    }
}
