/*
 * Builds an in-memory tree of a folder's subfolders and matching files, and empties folders.
 * GetDirTree recurses through DodajKatalog, which adds the subfolders of each node in sorted order
 * before its files, so in every Children list the folders come first. DirRoot is assigned only
 * after the whole walk succeeds, so an exception from the file system leaves the previous tree in
 * place.
 */
using System.IO;
using System.Linq;
using MojeFunkcjeUniwersalneNameSpace.Files;

namespace MojeFunkcjeUniwersalneNameSpace
{
    /// <summary>
    /// Operacje na katalogach i plikach
    /// </summary>
    public class FileServiceClass
    {
        /// <summary>
        /// Korzeń drzewa zbudowanego przez GetDirTree
        /// </summary>
        public IPathElement DirRoot { get; private set; }

        /// <summary>
        /// Buduje drzewo katalogów i plików o podanych rozszerzeniach
        /// </summary>
        public void GetDirTree(string folder, string[] extensions)
        {
            PathElement root = new PathElement() { Name = folder };
            // The relative path starts empty, so files lying directly in folder get an empty Path.
            DodajKatalog(root, folder, string.Empty, extensions);
            DirRoot = root;
        }

        private void DodajKatalog(PathElement katalog, string sciezka, string wzgledna, string[] extensions)
        {
            foreach (string podkatalog in Directory.GetDirectories(sciezka).OrderBy(d => d))
            {
                PathElement element = new PathElement() { Name = Path.GetFileName(podkatalog), Parent = katalog };
                katalog.Children.Add(element);
                // The relative path grows one level per call: folder A, then B inside it, gives
                // "A\B" on Windows.
                DodajKatalog(element, podkatalog, Path.Combine(wzgledna, element.Name), extensions);
            }
            foreach (string plik in Directory.GetFiles(sciezka).OrderBy(p => p))
            {
                // The extension is lowercased before the lookup, so the extensions array must hold
                // lowercase values with the dot: "Song.MP3" matches ".mp3". Folders are added even
                // when they hold no matching file.
                if (extensions.Contains(Path.GetExtension(plik).ToLower()))
                    katalog.Children.Add(new FileElement() { Name = Path.GetFileName(plik), Path = wzgledna, Parent = katalog });
            }
        }

        /// <summary>
        /// Czyści katalog: usuwa wszystkie jego pliki i podkatalogi
        /// </summary>
        public void DelTree(string folder)
        {
            // The folder itself stays. Its files go first, then each subfolder is deleted with
            // everything under it.
            foreach (string plik in Directory.GetFiles(folder))
                File.Delete(plik);
            foreach (string podkatalog in Directory.GetDirectories(folder))
                Directory.Delete(podkatalog, true);
        }
    }
}
