namespace MojeFunkcjeUniwersalneNameSpace.Files
{
    /// <summary>
    /// Plik biblioteki; Indeks to identyfikator pliku w bazie
    /// </summary>
    public class FileElement : PathElement
    {
        /// <summary>
        /// Identyfikator pozycji listy odtwarzania (listy_pliki)
        /// </summary>
        public int Indeks2 { get; set; }

        /// <summary>
        /// Katalog pliku względem katalogu biblioteki
        /// </summary>
        public string Path { get; set; }

        public string SHA256 { get; set; }
    }
}
