using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Rennorex.Schluesselverwaltung.Datenaustausch;
using Rennorex.Schluesselverwaltung.Datenbank;
using Xunit;
using static Rennorex.Schluesselverwaltung.Tests.TestDaten;

namespace Rennorex.Schluesselverwaltung.Tests
{
    /// <summary>
    /// The BigKey import (BusinessImport.ImportFromBigKey → DoExportBigKey) from dBASE tables that
    /// each test writes to its own folder. DoExportBigKey picks the fields by column position.
    /// </summary>
    [Collection("Datenbank")]
    public class DatenaustauschBigKeyTests : IDisposable
    {
        private readonly string ordner = Path.Combine(Path.GetTempPath(), "bigkey-" + Unique());
        private readonly string u = Unique();
        internal static readonly DateTime Tag = new DateTime(2020, 3, 14);

        public DatenaustauschBigKeyTests(DatenbankStandIn standIn)
        {
            Directory.CreateDirectory(ordner);
        }

        public void Dispose() => Directory.Delete(ordner, true);

        /// <summary>
        /// A row of the given width with values at the given column positions.
        /// </summary>
        internal static object[] Zeile(int breite, params (int Spalte, object Wert)[] werte)
        {
            var zeile = new object[breite];
            foreach (var (spalte, wert) in werte)
            {
                zeile[spalte] = wert;
            }
            return zeile;
        }

        /// <summary>
        /// Writes a dBASE III table. A column's type follows its first value: DateTime D, bool L,
        /// int or double N, else C; null is left blank.
        /// </summary>
        private void Tabelle(string name, params object[][] zeilen) => Tabelle(ordner, name, zeilen);

        internal static void Tabelle(string ordner, string name, params object[][] zeilen)
        {
            int breite = zeilen[0].Length;
            var typen = Enumerable.Range(0, breite).Select(i => zeilen.Select(z => z[i]).FirstOrDefault(w => w != null))
                .Select(w => w is DateTime ? 'D' : w is bool ? 'L' : w is int || w is double ? 'N' : 'C').ToArray();
            var laengen = typen.Select(t => t == 'D' ? 8 : t == 'L' ? 1 : t == 'N' ? 10 : 50).ToArray();
            using (var datei = new BinaryWriter(File.Create(Path.Combine(ordner, name))))
            {
                datei.Write(new byte[] { 3, 120, 1, 1 });
                datei.Write(zeilen.Length);
                datei.Write((short)(33 + 32 * breite));
                datei.Write((short)(1 + laengen.Sum()));
                datei.Write(new byte[20]);
                for (int i = 0; i < breite; i++)
                {
                    var feld = new byte[32];
                    Encoding.ASCII.GetBytes("FELD" + i).CopyTo(feld, 0);
                    feld[11] = (byte)typen[i];
                    feld[16] = (byte)laengen[i];
                    datei.Write(feld);
                }
                datei.Write((byte)0x0D);
                foreach (var zeile in zeilen)
                {
                    datei.Write((byte)' ');
                    for (int i = 0; i < breite; i++)
                    {
                        string text = zeile[i] is DateTime d ? d.ToString("yyyyMMdd") : zeile[i] is bool b ? (b ? "T" : "F")
                            : Convert.ToString(zeile[i], CultureInfo.InvariantCulture) ?? string.Empty;
                        var bytes = Encoding.Default.GetBytes(text);
                        var leer = Enumerable.Repeat((byte)' ', laengen[i] - bytes.Length).ToArray();
                        datei.Write(typen[i] == 'N' ? leer.Concat(bytes).ToArray() : bytes.Concat(leer).ToArray());
                    }
                }
                datei.Write((byte)0x1A);
            }
        }

        /// <summary>
        /// Two holders (1 with all fields, 2 without a name), box 7, keys 11 (10 in all, 3 issued,
        /// 1 lost, 2 defective, locking system u) and 12 (only an embossing), position 21 (cylinder
        /// and door of key 11 in box 7, locking system u), and loans of key 11: open to holder 1,
        /// returned by holder 2, and one of an unknown key. Further POSITION rows may be given.
        /// </summary>
        private void Tabellen(params object[][] positionen) => Tabellen(ordner, u, positionen);

        internal static void Tabellen(string ordner, string u, params object[][] positionen)
        {
            Tabelle(ordner, "TRAEGER.DBF",
                Zeile(23, (0, 1), (1, "Anna " + u), (2, "P-1"), (3, "Technik"), (6, "0301"), (7, "Weg 1"), (9, "Chefin"),
                    (10, Tag.AddYears(-2)), (11, Tag.AddYears(-1)), (20, "anna@example.org"), (22, Tag)),
                Zeile(23, (0, 2), (3, "Lager " + u)));
            Tabelle(ordner, "BEREICH.DBF", Zeile(3, (0, 7), (1, "Kasten " + u), (2, Tag)));
            Tabelle(ordner, "SCHLIESS.DBF",
                Zeile(38, (0, 11), (3, "N-" + u), (4, "PR-1"), (5, "Haupt " + u), (10, 10), (11, 3), (13, 1), (14, 2),
                    (33, Tag.AddDays(-1)), (34, Tag), (36, u), (37, 5)),
                Zeile(38, (0, 12), (4, "PR-" + u), (10, 2)));
            Tabelle(ordner, "POSITION.DBF", new[]
            {
                Zeile(26, (0, 21), (2, 11), (3, 7), (5, "Zyl " + u), (6, "Eingang " + u), (7, "4"), (8, "PZ"), (9, "rot"),
                    (10, 30.5), (11, 35), (15, "Bem"), (16, Tag.AddDays(-5)), (17, Tag), (25, u)),
            }.Concat(positionen).ToArray());
            Tabelle(ordner, "KEYLIST.DBF",
                Zeile(8, (0, 1), (1, 11), (2, 1), (6, Tag)),
                Zeile(8, (0, 2), (1, 11), (2, 2), (6, Tag.AddDays(-9)), (7, Tag.AddDays(-2))),
                Zeile(8, (0, 3), (1, 99), (2, 1), (6, Tag)));
        }

        /// <summary>
        /// The readers map the columns by position (a later date column wins, an exit date marks
        /// the holder as left, the key's stock starts at its total) and fill missing names with
        /// "####" and the next field; a stock that is no number is set to -1, which the cylinder
        /// clamps to its minimum 0; a locking system is
        /// read once per code, and rows without a code give one without SyncId.
        /// </summary>
        [Fact]
        public void BigKey_ReadersMapTheColumnsAndFillMissingNames()
        {
            Tabellen(Zeile(26, (0, 22), (6, "Flur"), (7, "x"), (25, u)), Zeile(26, (0, 23), (9, "blau")));
            var import = new DoExportBigKey();
            import.SetBigKeyFolder(ordner);

            var traeger = import.GetTraeger("S");
            var anna = traeger[0];
            Assert.Equal(new[] { "Herr/Frau/Team", "Anna " + u, "Weg 1", "P-1", "Technik", "0301", "Chefin", "anna@example.org", "S1" },
                new[] { anna.Anrede, anna.Adresse.Name1, anna.Adresse.Adresse1, anna.Personalnummer, anna.Abteilung, anna.Telefon, anna.Bemerkung, anna.Email, anna.SyncId });
            Assert.Equal((Tag.AddYears(-1), Tag, true), (anna.DateCreated, anna.Austritt, anna.Ausgetreten));
            Assert.Equal(("####Lager " + u, false), (traeger[1].Adresse.Name1, traeger[1].Ausgetreten));

            var kasten = import.GetBereich("S").Single();
            Assert.Equal(("Kasten " + u, "S7", Tag), (kasten.Bezeichnung, kasten.SyncId, kasten.DateCreated));

            var schluessel = import.GetSchliessung("S");
            var haupt = schluessel[0];
            Assert.Equal(new[] { 10, 3, 1, 2, 5, 10 }, new[] { haupt.Total, haupt.Ausgegeben, haupt.Verloren, haupt.Defekt, haupt.Anlage, haupt.Schluessel.Bestand });
            Assert.Equal(("S11", "N-" + u, "PR-1", "Haupt " + u), (haupt.Schluessel.SyncId, haupt.Schluessel.Nummer, haupt.Schluessel.Praegung, haupt.Schluessel.Bezeichnung));
            Assert.Equal((Tag.AddDays(-1), Tag), (haupt.Angelegt, haupt.Schluessel.DateCreated));
            Assert.Equal(("####PR-" + u, "########PR-" + u), (schluessel[1].Schluessel.Bezeichnung, schluessel[1].Schluessel.Nummer));

            var zylinder = import.GetZylinder("S");
            var zyl = zylinder[0];
            Assert.Equal(new[] { "S21", "Zyl " + u, "PZ", "rot", "Bem", "Eingang " + u, "11" },
                new[] { zyl.SyncId, zyl.Bezeichnung, zyl.Typ, zyl.Faerbung, zyl.Bemerkung, zyl.Standort.Name1, zyl.Besonderheiten });
            Assert.Equal((4, 30.5f, 35f, Tag), (zyl.Bestand, zyl.Laenge1, zyl.Laenge2, zyl.DateCreated));
            Assert.Equal(new[] { ("####Flur", 0), ("####blau", 0) }, zylinder.Skip(1).Select(z => (z.Bezeichnung, z.Bestand)));

            var tueren = import.GetTueren("S");
            Assert.Equal(("S21", "Zyl " + u, "Eingang " + u, "Eingang " + u), (tueren[0].SyncId, tueren[0].Kurzbezeichnung, tueren[0].Bezeichnung, tueren[0].Adresse.Name1));
            Assert.Equal(new[] { "Flur", "" }, tueren.Skip(1).Select(t => t.Bezeichnung));

            var anlagen = import.GetSchliessanlagen("S");
            Assert.Equal(new[] { "S" + u, "" }, anlagen.Select(a => a.SyncId));
            Assert.StartsWith(u + " ", anlagen[0].Bezeichnung);
            Assert.DoesNotContain(import.Nachrichten, n => n.StartsWith("Catched"));
        }

        /// <summary>
        /// Without a folder every reader reports it and returns null and the import writes nothing;
        /// with only the holders' table the holders are written and the import stops at the missing
        /// box table; a key table narrower than 38 columns is not read at all.
        /// </summary>
        [Fact]
        public void BigKey_WithoutFolderOrWithAMissingOrNarrowTableReportsAndStops()
        {
            var ohne = new DoExportBigKey();
            Assert.All(new Func<string, object>[] { ohne.GetTraeger, ohne.GetBereich, ohne.GetSchliessung, ohne.GetZylinder, ohne.GetTueren,
                ohne.GetSchliessanlagen, ohne.CreateEntleihen, ohne.GetZuordnungen }, lese => Assert.Null(lese("S")));
            long personen = DatenbankKeyPerson.CountAllPerson();
            long schluessel = DatenbankKeySchluessel.CountAllSchluessel();
            ohne.StartImportBigKey();
            Assert.Equal(personen, DatenbankKeyPerson.CountAllPerson());
            Assert.Equal(9, ohne.Nachrichten.Count(n => n == "No folder has been selected"));

            // A holders' table without the optional columns 12 to 22 is read.
            Tabelle("TRAEGER.DBF", Zeile(12, (0, 1), (1, "Solo " + u)));
            var import = new DoExportBigKey();
            import.SetBigKeyFolder(ordner);
            import.StartImportBigKey();
            Assert.Single(DatenbankKeyPerson.AllePersonenMit("Solo " + u));
            Assert.Contains("BEREICH.DBF", import.Nachrichten.Last());
            Assert.StartsWith("Catched exception", import.Nachrichten.Last());
            Assert.Equal(schluessel, DatenbankKeySchluessel.CountAllSchluessel());

            Tabelle("SCHLIESS.DBF", Zeile(37, (0, 11), (5, "Kurz " + u)));
            Assert.Null(import.GetSchliessung("S"));
            Assert.StartsWith("Catched exception", import.Nachrichten.Last());
        }
    }
}
