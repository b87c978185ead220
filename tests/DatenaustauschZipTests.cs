/*
 * Tests for the previous-version zip import and the snapshot archive. For the import, each test
 * builds the archive itself: each entry holds CSV rows that Verschluesseln encrypts as that
 * version did, and Zip packs the entries under fixed names. For the snapshot, the archive comes
 * from DoSnapshot.CreateZipFile and is then loaded back with verification only. Bestand reads
 * every covered table into one sorted list of lines. AllesLoeschen empties those tables and checks
 * that the list is empty, so any later record in Bestand must have been written by the code under
 * test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Rennorex.Schluesselverwaltung.Datenaustausch;
using Rennorex.Schluesselverwaltung.Datenbank;
using Rennorex.Schluesselverwaltung.Entitaeten;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// The import from the previous version and the snapshot both empty whole tables, so they get
    /// a database of their own.
    /// </summary>
    [CollectionDefinition("Datenaustausch Zip")]
    public class DatenaustauschZipCollection : ICollectionFixture<DatenbankStandIn>
    {
    }

    /// <summary>
    /// Runs in the collection defined above, so these tests share its database fixture and do not
    /// run in parallel with tests of other collections.
    /// </summary>
    [Collection("Datenaustausch Zip")]
    public class DatenaustauschZipTests : IDisposable
    {
        /// <summary>
        /// Entry names of the previous version's archive layout. The password entry holds the
        /// password as plain text, and the data entries hold encrypted CSV.
        /// </summary>
        internal const string PasswortEintrag = "bd928aa7-2172-45f2-b46e-a2c0839b78f7";
        internal const string AltPersonen = "6bce588a-f192-43da-8380-d3aa85085191";
        internal const string AltSchluessel = "2dc91346-9084-49c1-beaf-a9f2cc190679";
        internal const string AltPersonenzuordnung = "17d5ce28-e4b1-4be5-9321-36a91048f16f";

        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own folder under the temp
        /// path, and Dispose deletes it with everything in it.
        /// </summary>
        private readonly string ordner = Path.Combine(Path.GetTempPath(), "zip-" + Unique());

        /// <summary>
        /// The fixture is taken only so that xUnit provides the collection's database. The
        /// parameter itself is not used.
        /// </summary>
        public DatenaustauschZipTests(DatenbankStandIn standIn)
        {
            Directory.CreateDirectory(ordner);
        }

        public void Dispose()
        {
            Directory.Delete(ordner, true);
        }

        /// <summary>
        /// PBKDF2 with 10000 iterations and the constructor's default hash, SHA-1. It returns 32
        /// bytes, used as the AES-256 key and as the HMAC key.
        /// </summary>
        private static byte[] Schluessel(string passwort, byte[] salz)
        {
            using (var generator = new Rfc2898DeriveBytes(passwort, salz, 10000))
            {
                return generator.GetBytes(32);
            }
        }

        /// <summary>
        /// Encrypts as the previous version did (the layout AesThenHmac reads, no non-secret payload):
        /// Base64 of crypt salt, auth salt, IV, AES-CBC ciphertext and the HMAC-SHA256 over all of these.
        /// </summary>
        internal static string Verschluesseln(string text, string passwort)
        {
            // The 32 random bytes are the header: bytes 0 to 7 are the crypt salt, 8 to 15 the
            // auth salt, and 16 to 31 the IV.
            var zufall = new byte[32];
            new RNGCryptoServiceProvider().GetBytes(zufall);
            // The header goes first, so the ciphertext follows at offset 32 and the HMAC also
            // covers the salts and the IV.
            var nachricht = new List<byte>(zufall);
            // Aes.Create defaults to CBC with PKCS7 padding. For example, 20 UTF-8 bytes become 32
            // bytes of ciphertext.
            using (var aes = Aes.Create())
            using (var encryptor = aes.CreateEncryptor(Schluessel(passwort, zufall.Take(8).ToArray()), zufall.Skip(16).ToArray()))
            {
                var klartext = Encoding.UTF8.GetBytes(text);
                nachricht.AddRange(encryptor.TransformFinalBlock(klartext, 0, klartext.Length));
            }
            // The HMAC key comes from the auth salt, and its 32-byte hash is appended last. A
            // 20-byte text thus gives 32 + 32 + 32 = 96 bytes before Base64.
            using (var hmac = new HMACSHA256(Schluessel(passwort, zufall.Skip(8).Take(8).ToArray())))
            {
                nachricht.AddRange(hmac.ComputeHash(nachricht.ToArray()));
            }
            return Convert.ToBase64String(nachricht.ToArray());
        }

        /// <summary>
        /// Each entry's text is written through a StreamWriter (UTF-8). Disposing it closes the
        /// entry stream before the next entry is created, which Create mode requires.
        /// </summary>
        internal static string Zip(string ordner, params (string Name, string Inhalt)[] eintraege)
        {
            string datei = Path.Combine(ordner, Unique() + ".zip");
            using (var archiv = ZipFile.Open(datei, ZipArchiveMode.Create))
            {
                foreach (var (name, inhalt) in eintraege)
                {
                    using (var writer = new StreamWriter(archiv.CreateEntry(name).Open()))
                    {
                        writer.Write(inhalt);
                    }
                }
            }
            return datei;
        }

        internal static string Csv(params string[][] zeilen)
        {
            // Fields are joined with the configured import separator and rows with CRLF, plus a
            // trailing CRLF. Nothing is quoted, so a field must not contain the separator.
            return string.Join("\r\n", zeilen.Select(z => string.Join(KeyStandardSettings.StandardImportCsvChar.ToString(), z))) + "\r\n";
        }

        /// <summary>
        /// A person in the previous version's layout: Id, Anrede, Name1, Abteilung, Email, Telefon,
        /// Personalnummer, Bemerkung, -, -, Handy, Austritt, "Y" if departed, Name2, Adresse1,
        /// Adresse2, PLZ, Ort, Land, -, SyncId; Land and SyncId may be missing.
        /// </summary>
        internal static string[] AltePerson(string id, bool kurz = false)
        {
            // 21 fields: Land is at index 18, an empty field at 19 and the SyncId at 20.
            var zeile = new[] { id, "Herr", "Name " + id, "Technik", "a@b.de", "0711", "P" + id, "alt", "", "", "0170", "2020-03-01", "Y",
                "Name2", "Strasse 1", "", "70000", "Stuttgart", "DE", "", "sync" + id };
            // Take(18) stops after Ort (index 17), so the short row lacks Land, the empty field
            // and the SyncId.
            return kurz ? zeile.Take(18).ToArray() : zeile;
        }

        private static string Person(KeyPerson p)
        {
            // Returns null for a missing person so the result can be asserted as null. Otherwise
            // one line of every person field that is compared.
            return p == null ? null : string.Join("|", p.Id, p.Anrede, p.Adresse.Name1, p.Adresse.Name2, p.Abteilung, p.Email, p.Telefon, p.Personalnummer,
                p.Bemerkung, p.Handy, p.Ausgetreten, p.Adresse.Adresse1, p.Adresse.Postleitzahl, p.Adresse.Ort, p.Adresse.Land, p.SyncId);
        }

        /// <summary>
        /// E-prev error paths: an archive without its password entry is refused with EVENTTESTFEHLER
        /// before anything is removed; an entry with another password or a changed byte fails its
        /// HMAC and imports nothing, without an error; a file that is no zip lists nothing.
        /// </summary>
        [Fact]
        public void ZipImport_AWrongPasswordOrATamperedEntryImportsNothingAndAMissingPasswordIsReported()
        {
            const string passwort = "geheim-4711";
            string person = Unique(), schluessel = Unique();
            var vorhanden = new KeyPerson { Anrede = "Frau" };
            vorhanden.Adresse.Name1 = "Vorhanden " + Unique();
            // This person exists before the import and must still exist after a failed entry.
            Assert.True(DatenbankKeyPerson.SchreibePerson(vorhanden, false));
            var zuordnung = new KeyZuordnung(KeyMatrix.Schliessplan) { LinkerWert = Unique(), RechterWert = Unique() };
            // This assignment shows whether the import has started removing data.
            Assert.True(DatenbankKeyZuordnung.SchreibeZuordnung(zuordnung, false));
            var fehler = new List<FehlerEventArgs>();
            var fortschritt = new List<ProgressEventArgs>();
            var import = new ZipImport();
            import.OnError += (sender, e) => fehler.Add(e);
            import.OnProgress += (sender, e) => fortschritt.Add(e);

            // Without the password entry nothing is touched and the import reports EVENTTESTFEHLER.
            string ohnePasswort = Zip(ordner, (AltPersonen, Verschluesseln(Csv(AltePerson(person)), passwort)));
            // The archive lists fine, but only the persons entry is present.
            Assert.True(import.ListZipContent(ohnePasswort));
            // PrepareImport refuses the archive, reports a single error and sends no progress.
            Assert.False(import.PrepareImport(ohnePasswort, import.Directory));
            Assert.Equal("EVENTTESTFEHLER", fehler.Single().FehlerResource);
            Assert.Empty(fortschritt);
            // The assignment is still there, so the refusal came before any removal.
            Assert.NotNull(DatenbankKeyZuordnung.LeseZuordnung(zuordnung.Id));

            // An entry encrypted with another password, or with one byte changed, fails its HMAC and
            // is imported as empty: reported as progress with nothing done, the table left as it was.
            fehler.Clear();
            // A key row of 13 fields, encrypted with the correct password.
            string verfaelscht = Verschluesseln(Csv(new[] { schluessel, "N-1", "S", "", "1", "", "", "", "", "", "", "", "" }), passwort);
            var bytes = Convert.FromBase64String(verfaelscht);
            // Offset 40 lies past the 32-byte header, inside the ciphertext, so the stored HMAC no
            // longer matches.
            bytes[40] ^= 1;
            // The password entry is correct, but the persons entry is encrypted with another
            // password, so its HMAC check fails too.
            string datei = Zip(ordner, (PasswortEintrag, passwort), (AltPersonen, Verschluesseln(Csv(AltePerson(person)), "anderes")),
                (AltSchluessel, Convert.ToBase64String(bytes)));
            Assert.True(import.ListZipContent(datei));
            // Both bad entries are accepted without an error.
            Assert.True(import.PrepareImport(datei, import.Directory));
            Assert.Empty(fehler);
            // Two progress events come back for the two data entries, and both count zero rows
            // done out of zero.
            Assert.Equal(2, fortschritt.Count);
            Assert.All(fortschritt, p => Assert.Equal((0, 0), (p.Details.AnzahlBearbeitet, p.Details.AnzahlGesamt)));
            // Neither the person nor the key from the bad entries was saved.
            Assert.Null(DatenbankKeyPerson.LesePerson(person));
            Assert.Null(DatenbankKeySchluessel.LeseSchluessel(schluessel));
            Assert.NotNull(DatenbankKeyPerson.LesePerson(vorhanden.Id));
            // All assignments are removed before the entries are read.
            Assert.Null(DatenbankKeyZuordnung.LeseZuordnung(zuordnung.Id));

            // A file that is no zip lists nothing.
            File.WriteAllText(datei, "kein zip");
            // Overwriting the archive with plain text makes listing fail and leaves the directory
            // of entries empty.
            Assert.False(import.ListZipContent(datei));
            Assert.Empty(import.Directory);
        }

        /// <summary>
        /// Writes one record of each type the snapshot carries, with the fields its CSV layout holds.
        /// </summary>
        private static void Datensaetze()
        {
            // One unique suffix per call keeps names and numbers distinct from records of earlier
            // tests in the shared database.
            string n = Unique();
            var anlage = new KeyAnlage { Bezeichnung = "Anlage " + n, Kurzbezeichnung = "A" + n, Bemerkung = "Bem", SyncId = "sa" + n };
            anlage.Adresse.Ort = "Ulm";
            anlage.Adresse.Postleitzahl = "89073";
            Assert.True(DatenbankKeyAnlage.SchreibeAnlage(anlage, false));
            var liegenschaft = new KeyLiegenschaft { Bezeichnung = "Campus " + n, Kurzbezeichnung = "C", SyncId = "sl" + n };
            liegenschaft.Adresse.Ort = "Bonn";
            Assert.True(DatenbankKeyLiegenschaft.SchreibeLiegenschaft(liegenschaft, false));
            var objekt = new KeyObjekt { Bezeichnung = "Haus " + n, Kurzbezeichnung = "H", Typ = "Buero" };
            objekt.Adresse.Ort = "Köln";
            Assert.True(DatenbankKeyObjekt.SchreibeObjekt(objekt, false));
            var tuer = new KeyTuer { Bezeichnung = "Tuer " + n, Kurzbezeichnung = "T", SyncId = "st" + n };
            Assert.True(DatenbankKeyTuer.SchreibeTuer(tuer, false));
            var person = new KeyPerson { Anrede = "Frau", Abteilung = "Technik", Email = "p@q.de", Personalnummer = "P" + n, Telefon = "1", Handy = "2", SyncId = "sp" + n };
            person.Adresse.Name1 = "Muster " + n;
            person.Adresse.Ort = "Mainz";
            Assert.True(DatenbankKeyPerson.SchreibePerson(person, false));
            var schluessel = new KeySchluessel { Bezeichnung = "Schluessel " + n, Nummer = "N" + n, Art = "Art", Bestand = 4, Leihfrist = 9, Ausleihbar = true, Praegung = "Pr", Suffix = "x", Typ = "Typ" };
            Assert.True(DatenbankKeySchluessel.SchreibeSchluessel(schluessel, false));
            var zylinder = new KeyZylinder { Bezeichnung = "Zylinder " + n, Bestand = 2, Faerbung = "rot", Typ = "DZ", Laenge1 = 30, Laenge2 = 35, Reserve = false, Ausleihbar = true };
            zylinder.Standort.Ort = "Trier";
            Assert.True(DatenbankKeyZylinder.SchreibeZylinder(zylinder, false));
            var schliessanlage = new KeySchliessanlage { Bezeichnung = "SA " + n, AnlagenNummer = "AN" + n, Kundennummer = "K1" };
            schliessanlage.Hersteller.Name1 = "Hersteller";
            schliessanlage.Standort.Ort = "Kiel";
            Assert.True(DatenbankKeySchliessanlage.SchreibeSchliessanlage(schliessanlage, false));
            var kasten = new KeySchluesselkasten { Bezeichnung = "Kasten " + n, Bemerkung = "Flur" };
            kasten.Standort.Ort = "Lager";
            Assert.True(DatenbankKeySchluesselkasten.SchreibeSchluesselkasten(kasten, false));
            Assert.True(DatenbankKeySchluesselgruppe.SchreibeSchluesselgruppe(new KeySchluesselgruppe { Bezeichnung = "Gruppe " + n }, false));
            Assert.True(DatenbankKeyLageplan.SchreibeLageplan(new KeyLageplan { Bezeichnung = "Plan " + n, Dateiname = "plan.png" }, false));
            // Links the area and the object by the ids they hold after being written, so the
            // snapshot also carries an assignment between records it contains.
            Assert.True(DatenbankKeyZuordnung.SchreibeZuordnung(new KeyZuordnung(KeyMatrix.ObjektAnlage) { LinkerWert = anlage.Id, RechterWert = objekt.Id }, false));
        }

        /// <summary>
        /// All records of the types in <see cref="Datensaetze"/>, one line each with the fields the snapshot carries.
        /// </summary>
        private static List<string> Bestand()
        {
            // Every line starts with a type tag except the person lines, which begin with the id.
            // The lines are sorted, so two reads can be compared however the tables return their
            // rows.
            return new[]
            {
                DatenbankKeyAnlage.ListeAllerAnlagen().Select(a => string.Join("|", "Anlage", a.Id, a.Bezeichnung, a.Kurzbezeichnung, a.Bemerkung, a.SyncId, a.Adresse.Ort, a.Adresse.Postleitzahl)),
                DatenbankKeyLiegenschaft.ListeAllerLiegenschaften().Select(l => string.Join("|", "Liegenschaft", l.Id, l.Bezeichnung, l.Kurzbezeichnung, l.SyncId, l.Adresse.Ort)),
                DatenbankKeyObjekt.ListeAllerObjekte().Select(o => string.Join("|", "Objekt", o.Id, o.Bezeichnung, o.Kurzbezeichnung, o.Typ, o.Adresse.Ort)),
                DatenbankKeyTuer.ListeAllerTueren().Select(t => string.Join("|", "Tuer", t.Id, t.Bezeichnung, t.Kurzbezeichnung, t.SyncId)),
                DatenbankKeyPerson.ListeAllerPersonen().Select(Person),
                DatenbankKeySchluessel.ListeAllerSchluessel().Select(s => string.Join("|", "Schluessel", s.Id, s.Bezeichnung, s.Nummer, s.Art, s.Bestand, s.Leihfrist, s.Ausleihbar, s.Praegung, s.Suffix, s.Typ)),
                DatenbankKeyZylinder.ListeAllerZylinder().Select(z => string.Join("|", "Zylinder", z.Id, z.Bezeichnung, z.Bestand, z.Faerbung, z.Typ, z.Laenge1, z.Laenge2, z.Reserve, z.Ausleihbar, z.Standort.Ort)),
                DatenbankKeySchliessanlage.ListeAllerSchliessanlagen().Select(s => string.Join("|", "Schliessanlage", s.Id, s.Bezeichnung, s.AnlagenNummer, s.Kundennummer, s.Hersteller.Name1, s.Standort.Ort)),
                DatenbankKeySchluesselkasten.ListeAllerSchluesselkasten().Select(k => string.Join("|", "Kasten", k.Id, k.Bezeichnung, k.Bemerkung, k.Standort.Ort)),
                DatenbankKeySchluesselgruppe.ListeAllerSchluesselgruppen().Select(g => string.Join("|", "Gruppe", g.Id, g.Bezeichnung)),
                DatenbankKeyLageplan.ListeAllerLageplaene().Select(p => string.Join("|", "Lageplan", p.Id, p.Bezeichnung, p.Dateiname)),
                DatenbankKeyZuordnung.ListeAllerZuordnungen().Select(z => string.Join("|", "Zuordnung", z.Id, z.Zuordnung, z.LinkerWert, z.RechterWert)),
            }.SelectMany(zeilen => zeilen).OrderBy(zeile => zeile).ToList();
        }

        /// <summary>
        /// Empties every table that Bestand reads. The final assertion is the precondition for
        /// showing that a later load wrote nothing.
        /// </summary>
        private static void AllesLoeschen()
        {
            DatenbankKeyAnlage.RemoveAll();
            DatenbankKeyLiegenschaft.RemoveAll();
            DatenbankKeyObjekt.RemoveAll();
            DatenbankKeyTuer.RemoveAll();
            DatenbankKeyPerson.RemoveAll();
            DatenbankKeySchluessel.RemoveAll();
            DatenbankKeyZylinder.RemoveAll();
            DatenbankKeySchliessanlage.RemoveAll();
            DatenbankKeySchluesselkasten.RemoveAll();
            DatenbankKeySchluesselgruppe.RemoveAll();
            DatenbankKeyLageplan.RemoveAll();
            DatenbankKeyZuordnung.RemoveAll();
            Assert.Empty(Bestand());
        }

        private static string Zaehler(ExportCheckup info)
        {
            // Every ExportCheckup property as Name=Value, ordered by name. The archive counts and
            // the insert counts can then be compared as one string.
            return string.Join(",", typeof(ExportCheckup).GetProperties().OrderBy(p => p.Name).Select(p => p.Name + "=" + p.GetValue(info)));
        }

        /// <summary>
        /// LoadZipFile with VerifyOnly reads and counts every group but writes nothing; a summary
        /// count that does not match its entry is reported (69 for persons); a missing file gives 4 and false.
        /// </summary>
        [Fact]
        public void Snapshot_VerifyOnlyChecksTheCountsAndWritesNothing()
        {
            Datensaetze();
            var fehler = new List<KeyErrorEventArg>();
            string datei = Path.Combine(ordner, "daten.mig");
            var snapshot = new DoSnapshot();
            snapshot.ErrorFired += (sender, e) => fehler.Add(e);
            // CreateZipFile fills ArchiveInfo with the counts written, and these are saved before
            // the tables are emptied.
            Assert.True(snapshot.CreateZipFile(datei));
            var archiv = Zaehler(snapshot.ArchiveInfo);

            AllesLoeschen();
            // The second argument true asks for verification only, so the load counts every group
            // without writing.
            Assert.True(snapshot.LoadZipFile(datei, true));
            Assert.Empty(fehler.Select(e => e.FehlerCode + " " + e.FehlerText));
            // The counts read equal the counts written, and Bestand stays empty.
            Assert.Equal(archiv, Zaehler(snapshot.InsertInfo));
            Assert.Empty(Bestand());

            // A summary that does not match an entry is reported for that group, and still nothing is written.
            using (var zip = ZipFile.Open(datei, ZipArchiveMode.Update))
            {
                // The summary is read fully and its stream closed before the entry is deleted. It
                // is then written back under the same name with the person count raised by one.
                var eintrag = zip.GetEntry("5600");
                XDocument xml;
                using (var stream = eintrag.Open())
                {
                    xml = XDocument.Load(stream);
                }
                eintrag.Delete();
                var personen = xml.Root.Element("AnzahlPersonen");
                personen.Value = (int.Parse(personen.Value) + 1).ToString();
                using (var stream = zip.CreateEntry("5600").Open())
                {
                    xml.Save(stream);
                }
            }
            // Loading still returns true, but exactly one error comes back, code 69, and no record
            // is written.
            Assert.True(snapshot.LoadZipFile(datei, true));
            Assert.Equal(69, fehler.Single().FehlerCode);
            Assert.Empty(Bestand());

            // A missing file is reported and refused.
            fehler.Clear();
            // A missing file is refused with false and error code 4, even though this call does
            // not ask for verification only.
            Assert.False(snapshot.LoadZipFile(Path.Combine(ordner, "fehlt.mig"), false));
            Assert.Equal(4, fehler.Single().FehlerCode);
        }
    }
}
