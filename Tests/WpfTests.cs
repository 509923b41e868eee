/*
 * Exercises the WPF data service DbEntities and the FolderTreeView library tree against the
 * database. The first test manages playlists and their per-disk positions. The second scans a temp
 * folder, stores it with RefreshDataBase, rebuilds the tree and checks that selecting a node
 * exposes the stored elements.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using FolderTreeView;
using MojeFunkcjeUniwersalneNameSpace;
using MojeFunkcjeUniwersalneNameSpace.Files;
using PlayListsWPF.Service;
using Xunit;

namespace Tests
{
    public class WpfTests
    {
        [Fact]
        public void ListyIPozycje()
        {
            DbEntities db = new DbEntities();
            int plik = Baza.Wstaw(@"insert into pliki (nazwa_pliku, path) values ('d.mp3', 'D') returning indeks");
            int lista = db.AddPlayList("WPF");
            Assert.Contains(db.GetPlaylists(), e => (int)e.Key == lista && (string)e.Value == "WPF");

            // The same file is added twice on disk 1 and once on disk 2. Removing one position by
            // its id leaves one on disk 1.
            int pierwsza = db.AddFileToSelectedPlayList(lista, 1, plik);
            db.AddFileToSelectedPlayList(lista, 1, plik);
            int naDysku2 = db.AddFileToSelectedPlayList(lista, 2, plik);
            db.RemoveFileFromPlayList(pierwsza);
            Assert.Equal(1, Baza.Pozycji(lista, 1));
            // This clears the disk 2 positions and leaves disk 1 untouched.
            db.RemoveAllFilesFromPlayList(naDysku2, 2);
            Assert.Equal(0, Baza.Pozycji(lista, 2));
            Assert.Equal(1, Baza.Pozycji(lista, 1));

            db.DeletePlayList(lista);
            Assert.DoesNotContain(db.GetPlaylists(), e => (int)e.Key == lista);
            // Deleting the list also removes its remaining positions.
            Assert.Equal(0, Baza.Pozycji(lista, 1));
        }

        [Fact]
        public void BibliotekaWBazieIDrzewo()
        {
            Baza.Gotowa();
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "Jazz"));
            File.WriteAllText(Path.Combine(folder, "Jazz", "x.mp3"), "a");
            File.WriteAllText(Path.Combine(folder, "Jazz", "y.txt"), "b");
            File.WriteAllText(Path.Combine(folder, "Jazz", "z.wma"), "c");
            FileServiceClass pliki = new FileServiceClass();
            ObservableCollection<WpfTreeNodeModel> drzewo = new ObservableCollection<WpfTreeNodeModel>();
            FolderTreeViewClass biblioteka = new FolderTreeViewClass(drzewo, pliki) { LibraryPath = folder };

            pliki.GetDirTree(folder, new[] { ".mp3", ".wma" });
            biblioteka.InitializeTreeView();
            biblioteka.RefreshDataBase(pliki.DirRoot);
            // The tree has one root node whose single child is the Jazz folder; y.txt is filtered
            // out.
            IPathElement katalog = drzewo.Single().Children.Single().Element;
            Assert.Equal(new[] { "x.mp3", "z.wma" }, katalog.Children.Select(e => e.Name));
            FileElement x = (FileElement)katalog.Children[0];
            // RefreshDataBase assigns positive Indeks values in child order.
            Assert.True(x.Indeks > 0 && katalog.Children[1].Indeks > x.Indeks);
            // The SHA-256 of the one-byte content "a", in uppercase hex.
            Assert.Equal("CA978112CA1BBDCAFAC231B39A23DC4DA786EFF8147C4E72B9807785AFEE48BB", x.SHA256);

            pliki.GetDirTree(folder, new[] { ".mp3", ".wma" });
            biblioteka.RefreshDataBase(pliki.DirRoot);
            // A fresh scan followed by a refresh must find the existing row and keep the same
            // Indeks instead of creating a new one.
            Assert.Equal(x.Indeks, pliki.DirRoot.Children.Single().Children[0].Indeks);

            biblioteka.InicjalizacjaBiblioteki();
            WpfTreeNodeModel jazz = drzewo.Single().Children.Single(w => w.Name == "Jazz");
            bool wywolane = false;
            // OnSelectedItemChanged and SelectedIPathElement are static, so setting IsSelected
            // reports through shared state, not through the node.
            WpfTreeNodeModel.OnSelectedItemChanged = () => wywolane = true;
            jazz.IsSelected = true;
            Assert.True(wywolane);
            Assert.Same(jazz.Element, WpfTreeNodeModel.SelectedIPathElement);
            FileElement zBazy = (FileElement)WpfTreeNodeModel.SelectedIPathElement.Children[0];
            // The children exposed after InicjalizacjaBiblioteki must carry the same Indeks and
            // full path as the scanned element.
            Assert.Equal(x.Indeks, zBazy.Indeks);
            Assert.Equal(x.GetPathFromParent(), zBazy.GetPathFromParent());
        }
    }
}
