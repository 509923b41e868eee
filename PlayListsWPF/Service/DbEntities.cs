/*
 * Reads and changes playlists and their entries through the tables listy and listy_pliki and the
 * procedures POKAZ_LISTY_POZYCJE and DE_LISTY_PLIKI. Each method opens its own FbKlient and
 * disposes it before returning. Reads go through Execute and Read. Deletes go through Wykonaj,
 * which runs one statement inside a transaction and commits it.
 */
using System.Collections;
using System.Collections.ObjectModel;
using FbKlientNameSpace;
using FirebirdSql.Data.FirebirdClient;
using MojeFunkcjeUniwersalneNameSpace.Files;

namespace PlayListsWPF.Service
{
    /// <summary>
    /// Listy odtwarzania i ich pozycje w bazie danych
    /// </summary>
    public class DbEntities
    {
        /// <summary>
        /// Listy odtwarzania: klucz identyfikator (int), wartość nazwa
        /// </summary>
        public ObservableCollection<DictionaryEntry> GetPlaylists()
        {
            ObservableCollection<DictionaryEntry> listy = new ObservableCollection<DictionaryEntry>();
            using (FbKlient fb = new FbKlient(null))
            {
                fb.AddSQL(@"select indeks, nazwa from listy order by nazwa");
                fb.Execute();
                while (fb.Read())
                    listy.Add(new DictionaryEntry(fb.GetInt32("indeks"), fb.GetString("nazwa")));
            }
            return listy;
        }

        /// <summary>
        /// Dodaje listę odtwarzania, zwraca jej identyfikator
        /// </summary>
        public int AddPlayList(string nazwa)
        {
            using (FbKlient fb = new FbKlient(null))
            {
                fb.AddSQL(@"insert into listy (nazwa) values (:nazwa) returning indeks");
                fb.ParamByName(@"nazwa", FbDbType.VarChar).Value = nazwa;
                fb.Execute();
                // The returning clause yields exactly one row; Read must come first to position
                // the reader on it before GetInt32.
                fb.Read();
                return fb.GetInt32("indeks");
            }
        }

        /// <summary>
        /// Usuwa listę odtwarzania z jej pozycjami
        /// </summary>
        public void DeletePlayList(int idListy)
        {
            Wykonaj(@"delete from listy where indeks = :id", idListy);
        }

        /// <summary>
        /// Pliki listy na dysku (procedura POKAZ_LISTY_POZYCJE)
        /// </summary>
        public ObservableCollection<SelectedFolderFile> GetSelectedPlayListFiles(int idListy, int idDysku)
        {
            ObservableCollection<SelectedFolderFile> pliki = new ObservableCollection<SelectedFolderFile>();
            using (FbKlient fb = new FbKlient(null))
            {
                fb.AddSQL(@"select * from POKAZ_LISTY_POZYCJE(:id_listy, :id_dysku)");
                fb.ParamByName(@"id_listy", FbDbType.Integer).Value = idListy;
                fb.ParamByName(@"id_dysku", FbDbType.Integer).Value = idDysku;
                fb.Execute();
                while (fb.Read())
                {
                    // Each returned row becomes one FileElement carrying both identifiers: Indeks
                    // for the file and Indeks2 for the list entry. Indeks2 is also copied into
                    // IdListyPliki.
                    FileElement plik = new FileElement() { Indeks = fb.GetInt32("id_pliki"), Indeks2 = fb.GetInt32("id_listy_pliki"), Name = fb.GetString("nazwa_pliku"), Path = fb.GetString("path"), SHA256 = fb.GetString("sha256") };
                    pliki.Add(new SelectedFolderFile() { MediaFile = plik, IdListyPliki = plik.Indeks2 });
                }
            }
            return pliki;
        }

        /// <summary>
        /// Dodaje plik do listy na dysku (procedura DE_LISTY_PLIKI), zwraca identyfikator pozycji
        /// </summary>
        public int AddFileToSelectedPlayList(int idListy, int idDysku, int idPliki)
        {
            using (FbKlient fb = new FbKlient(null))
            {
                fb.AddSQL(@"select * from DE_LISTY_PLIKI(:id_listy, :id_dysku, :id_pliki)");
                fb.ParamByName(@"id_listy", FbDbType.Integer).Value = idListy;
                fb.ParamByName(@"id_dysku", FbDbType.Integer).Value = idDysku;
                fb.ParamByName(@"id_pliki", FbDbType.Integer).Value = idPliki;
                fb.Execute();
                fb.Read();
                // The procedure reports the new entry's identifier in its output column wy_indeks.
                return fb.GetInt32("wy_indeks");
            }
        }

        /// <summary>
        /// Usuwa pozycję listy
        /// </summary>
        public void RemoveFileFromPlayList(int idListyPliki)
        {
            Wykonaj(@"delete from listy_pliki where indeks = :id", idListyPliki);
        }

        /// <summary>
        /// Usuwa wszystkie pozycje listy podanej pozycji na dysku
        /// </summary>
        public void RemoveAllFilesFromPlayList(int idListyPliki, int idDysku)
        {
            // The subquery finds the list that entry idListyPliki belongs to, so only that list's
            // entries on disk idDysku are deleted. For example, entry 7 of list 3 with disk 2
            // removes every entry of list 3 on disk 2.
            Wykonaj(@"delete from listy_pliki where id_dysku = :id_dysku and id_listy = (select id_listy from listy_pliki where indeks = :id)", idListyPliki, idDysku);
        }

        private void Wykonaj(string sql, int id, int idDysku = 0)
        {
            using (FbKlient fb = new FbKlient(null))
            {
                fb.AddSQL(sql);
                fb.ParamByName(@"id", FbDbType.Integer).Value = id;
                // id_dysku is bound only for a positive disk number, so callers whose statement
                // has no such parameter can leave the default 0.
                if (idDysku > 0)
                    fb.ParamByName(@"id_dysku", FbDbType.Integer).Value = idDysku;
                // ExecuteNonQuery runs the queued statement inside a transaction and commits it,
                // so the deletion is stored when Wykonaj returns.
                fb.ExecuteNonQuery();
            }
        }
    }
}
