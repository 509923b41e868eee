/*
 * Integration tests against the Firebird database for shared code: the FbKlient query wrapper, the
 * list-position stored procedures, MySetup settings persistence, directory scanning and a counter
 * formatter. Rows are created through the Baza helper, whose queries return a column named indeks
 * that the helper hands back as the new id.
 */
using FbKlientNameSpace;
using FirebirdSql.Data.FirebirdClient;
using MojeFunkcjeUniwersalneNameSpace;
using MojeFunkcjeUniwersalneNameSpace.Files;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class SharedTests
    {
        [Fact]
        public void FbKlientKolejka()
        {
            Baza.Gotowa();
            using (FbKlient fb = new FbKlient(null))
            {
                foreach (string nazwa in new[] { "Pierwsza", "Żółta" })
                {
                    // Raising QueryId before each AddSQL gives every insert its own statement and
                    // its own nazwa parameter. A single ExecuteNonQuery then has to run both
                    // inserts.
                    fb.QueryId++;
                    fb.AddSQL(@"insert into listy (nazwa) values (:nazwa)");
                    fb.ParamByName(@"nazwa", FbDbType.VarChar).Value = nazwa;
                }
                fb.ExecuteNonQuery();
                fb.QueryId++;
                // Ordering by indeks expects rows in insertion order. The Polish diacritics check
                // that VarChar text survives the round trip.
                fb.AddSQL(@"select nazwa from listy where nazwa in ('Pierwsza', 'Żółta') order by indeks");
                fb.Execute();
                Assert.True(fb.Read());
                Assert.Equal("Pierwsza", fb.GetString("nazwa"));
                Assert.True(fb.Read());
                Assert.Equal("Żółta", fb.GetString("nazwa"));
            }
        }

        [Fact]
        public void ProceduryListy()
        {
            int lista = Baza.Wstaw(@"insert into listy (nazwa) values ('Procedury') returning indeks");
            int plik = Baza.Wstaw(@"insert into pliki (nazwa_pliku, path) values ('a.mp3', 'Rock') returning indeks");
            // DE_LISTY_PLIKI adds the file to the list for disk 2 and returns the new position id
            // as wy_indeks.
            int pozycja = Baza.Wstaw(@"select wy_indeks as indeks from DE_LISTY_PLIKI(" + lista + ", 2, " + plik + ")");
            using (FbKlient fb = new FbKlient(null))
            {
                fb.AddSQL(@"select * from POKAZ_LISTY_POZYCJE(:id_listy, :id_dysku)");
                fb.ParamByName(@"id_listy", FbDbType.Integer).Value = lista;
                fb.ParamByName(@"id_dysku", FbDbType.Integer).Value = 2;
                fb.Execute();
                Assert.True(fb.Read());
                Assert.Equal(pozycja, fb.GetInt32("id_listy_pliki"));
                Assert.Equal(plik, fb.GetInt32("id_pliki"));
                Assert.Equal("a.mp3|Rock", fb.GetString("nazwa_pliku") + "|" + fb.GetString("path"));
                // Exactly one position exists for disk 2.
                Assert.False(fb.Read());
                // Re-executing with only the disk parameter changed reuses the same SQL. Disk 3
                // has no positions.
                fb.ParamByName(@"id_dysku", FbDbType.Integer).Value = 3;
                fb.Execute();
                Assert.False(fb.Read());
            }
        }

        [Fact]
        public void UstawieniaZBazy()
        {
            Baza.Gotowa();
            MySetup.Instance.SetParam("Configuration", "LibraryPath", "/muzyka");
            MySetup.Instance.SetParamToDatabase();
            // Overwriting the in-memory value after saving proves that GetParamFromDatabase
            // replaces it with the stored "/muzyka".
            MySetup.Instance.SetParam("Configuration", "LibraryPath", "/inna");
            MySetup.Instance.GetParamFromDatabase();
            Assert.Equal("/muzyka", MySetup.Instance.GetParam("Configuration", "LibraryPath", "x"));
            // A key that was never set returns the supplied default.
            Assert.Equal("domyślna", MySetup.Instance.GetParam("Configuration", "Brak", "domyślna"));
        }

        [Fact]
        public void DrzewoKatalogowIUsuwanie()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "a"));
            foreach (string plik in new[] { "a/x.mp3", "a/y.txt", "b.WMA", "c.ogg" })
                File.WriteAllText(Path.Combine(folder, plik), "");
            FileServiceClass pliki = new FileServiceClass();
            // The extension filter is case-insensitive, so b.WMA is kept while y.txt and c.ogg are
            // dropped. The folder "a" is listed before the file b.WMA.
            pliki.GetDirTree(folder, new[] { ".mp3", ".wma" });
            Assert.Equal(new[] { "a", "b.WMA" }, pliki.DirRoot.Children.Select(e => e.Name));
            FileElement x = (FileElement)pliki.DirRoot.Children[0].Children.Single();
            // A file element's Path holds its directory relative to the scanned root.
            Assert.Equal("a", x.Path);
            // GetPathFromParent rebuilds the absolute path from the root down.
            Assert.Equal(Path.Combine(folder, "a", "x.mp3"), x.GetPathFromParent());
            pliki.DelTree(folder);
            // DelTree empties the folder but leaves the folder itself, since listing its entries
            // still succeeds.
            Assert.Empty(Directory.GetFileSystemEntries(folder));
        }

        [Fact]
        public void FormatIntCounter()
        {
            // The result is padded with zeros to the digit count of the second argument. 120 has
            // three digits, so 5 becomes "005"; 9 has one, so 7 stays "7".
            Assert.Equal("005", FunkcjeUniwersalne.Instance.FormatIntCounter(5, 120));
            Assert.Equal("7", FunkcjeUniwersalne.Instance.FormatIntCounter(7, 9));
        }
    }
}
