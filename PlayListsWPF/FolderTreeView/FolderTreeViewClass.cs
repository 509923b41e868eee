/*
 * Builds the library's directory tree and publishes it as a single root node into the shared node
 * collection. The tree comes either from rows of the pliki table or from the tree FileServiceClass
 * already scanned. RefreshDataBase goes the other way: files already stored under the same
 * directory and name get their identifiers back, and the rest are inserted with a freshly computed
 * SHA256. Each database method opens its own FbKlient and disposes it before returning.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using FbKlientNameSpace;
using FirebirdSql.Data.FirebirdClient;
using MojeFunkcjeUniwersalneNameSpace;
using MojeFunkcjeUniwersalneNameSpace.Files;

namespace FolderTreeView
{
    /// <summary>
    /// Drzewo katalogów biblioteki i jej pliki w bazie danych
    /// </summary>
    public class FolderTreeViewClass
    {
        private readonly ObservableCollection<WpfTreeNodeModel> _nodes;
        private readonly FileServiceClass _fileService;

        public FolderTreeViewClass(ObservableCollection<WpfTreeNodeModel> nodes, FileServiceClass fileService)
        {
            _nodes = nodes;
            _fileService = fileService;
        }

        public string LibraryPath { get; set; }

        /// <summary>
        /// Buduje drzewo z plików zapisanych w bazie (bez przeszukiwania dysku)
        /// </summary>
        public void InicjalizacjaBiblioteki()
        {
            // The root's Name is the full library path, so GetPathFromParent on any file below it
            // yields LibraryPath combined with the directory segments and the file name.
            PathElement root = new PathElement() { Name = LibraryPath };
            using (FbKlient fb = new FbKlient(null))
            {
                fb.AddSQL(@"select indeks, nazwa_pliku, path, sha256 from pliki order by path, nazwa_pliku");
                fb.Execute();
                while (fb.Read())
                {
                    PathElement katalog = root;
                    // The stored path is split on either slash and empty segments are dropped, so
                    // "Rock\Live" and "/Rock/Live/" both lead to root→Rock→Live. Missing directory
                    // nodes are created on the way, and an empty path puts the file directly under
                    // the root.
                    foreach (string nazwa in fb.GetString("path").Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        // FileElement derives from PathElement, so files must be excluded
                        // explicitly; otherwise a file named like a directory would be taken as
                        // that directory.
                        PathElement podkatalog = katalog.Children.FirstOrDefault(e => !(e is FileElement) && e.Name == nazwa) as PathElement;
                        if (podkatalog == null)
                            katalog.Children.Add(podkatalog = new PathElement() { Name = nazwa, Parent = katalog });
                        katalog = podkatalog;
                    }
                    katalog.Children.Add(new FileElement() { Indeks = fb.GetInt32("indeks"), Name = fb.GetString("nazwa_pliku"), Path = fb.GetString("path"), SHA256 = fb.GetString("sha256"), Parent = katalog });
                }
            }
            Rysuj(root);
        }

        /// <summary>
        /// Rysuje drzewo przeszukanego katalogu (DirRoot)
        /// </summary>
        public void InitializeTreeView()
        {
            Rysuj(_fileService.DirRoot);
        }

        private void Rysuj(IPathElement root)
        {
            _nodes.Clear();
            _nodes.Add(new WpfTreeNodeModel(root));
        }

        /// <summary>
        /// Zapisuje pliki drzewa w bazie (nowe z SHA256) i ustawia ich identyfikatory
        /// </summary>
        public void RefreshDataBase(IPathElement root)
        {
            using (FbKlient fb = new FbKlient(null))
            {
                // Keyed by (path, file name); if the table holds duplicates, the last row read
                // wins.
                Dictionary<(string, string), int> zapisane = new Dictionary<(string, string), int>();
                fb.AddSQL(@"select indeks, nazwa_pliku, path from pliki");
                fb.Execute();
                while (fb.Read())
                    zapisane[(fb.GetString("path"), fb.GetString("nazwa_pliku"))] = fb.GetInt32("indeks");

                // The insert goes into a second queued command, which leaves the select's text
                // untouched. Execute then disposes the select reader, which has already been read
                // to the end.
                fb.QueryId++;
                fb.AddSQL(@"insert into pliki (nazwa_pliku, path, sha256) values (:nazwa_pliku, :path, :sha256) returning indeks");
                foreach (FileElement plik in Pliki(root))
                {
                    if (zapisane.TryGetValue((plik.Path, plik.Name), out int indeks))
                    {
                        plik.Indeks = indeks;
                        continue;
                    }
                    plik.SHA256 = Sha256(plik.GetPathFromParent());
                    // ParamByName adds each parameter on the first new file and returns the same
                    // parameter afterwards, so only the values change between inserts.
                    fb.ParamByName(@"nazwa_pliku", FbDbType.VarChar).Value = plik.Name;
                    fb.ParamByName(@"path", FbDbType.VarChar).Value = plik.Path;
                    fb.ParamByName(@"sha256", FbDbType.VarChar).Value = plik.SHA256;
                    // The returning clause yields one row, which is read to copy the generated
                    // indeks back into the element.
                    fb.Execute();
                    fb.Read();
                    plik.Indeks = fb.GetInt32("indeks");
                }
            }
        }

        private static IEnumerable<FileElement> Pliki(IPathElement element)
        {
            // Works depth-first: file children are yielded in order, and any other child is
            // descended into.
            return element.Children.SelectMany(e => e is FileElement plik ? new[] { plik } : Pliki(e));
        }

        private static string Sha256(string plik)
        {
            using (System.Security.Cryptography.SHA256 sha = System.Security.Cryptography.SHA256.Create())
            using (FileStream strumien = File.OpenRead(plik))
                return BitConverter.ToString(sha.ComputeHash(strumien)).Replace("-", string.Empty);
        }
    }
}
