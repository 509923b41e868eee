using System.Diagnostics;
using System.IO;
using FbKlientNameSpace;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Testowa baza danych, tworzona raz ze skryptu PlayLists.sql (ścieżka z App.config testów)
    /// </summary>
    public static class Baza
    {
        /// <summary>
        /// All tests share this one file, which is why test parallelization is disabled for the
        /// assembly.
        /// </summary>
        public const string Plik = "/tmp/PlayListsTests.fdb";

        static Baza()
        {
            // File.Delete does not fail when the file is missing, so the first run needs no check.
            File.Delete(Plik);
            var isql = Process.Start(new ProcessStartInfo("isql-fb", "-q") { RedirectStandardInput = true, UseShellExecute = false });
            isql.StandardInput.WriteLine("create database '" + Plik + "';");
            // The script path is relative to the test working directory.
            isql.StandardInput.Write(File.ReadAllText("../../../../MojeFunkcjeUniwersalne/PlayLists.sql"));
            // Closing input ends isql at end of stream, so WaitForExit returns once the script has
            // run.
            isql.StandardInput.Close();
            isql.WaitForExit();
        }

        /// <summary>
        /// Wywołanie tworzy bazę przed pierwszym testem, który jej używa
        /// </summary>
        public static void Gotowa() { }

        /// <summary>
        /// Wykonuje zapytanie zwracające kolumnę indeks i podaje jej wartość
        /// </summary>
        public static int Wstaw(string sql)
        {
            using (FbKlient fb = new FbKlient(null))
            {
                fb.AddSQL(sql);
                fb.Execute();
                fb.Read();
                return fb.GetInt32("indeks");
            }
        }

        /// <summary>
        /// Liczba pozycji listy na dysku
        /// </summary>
        public static int Pozycji(int lista, int dysk)
        {
            // The count is aliased as indeks so that Wstaw can read it.
            return Wstaw(@"select count(*) as indeks from listy_pliki where id_listy = " + lista + " and id_dysku = " + dysk);
        }
    }
}
