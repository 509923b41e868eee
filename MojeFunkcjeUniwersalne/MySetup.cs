/*
 * Keeps program settings in memory, keyed by (section, name), and syncs them with the ustawienia
 * table through FbKlient. GetParamFromDatabase replaces the cache with the table's rows, GetParam
 * and SetParam touch only the cache, and SetParamToDatabase writes every cached entry back in one
 * transaction. Values set with SetParam reach the database only when SetParamToDatabase runs.
 */
using System.Collections.Generic;
using FbKlientNameSpace;
using FirebirdSql.Data.FirebirdClient;

namespace MojeFunkcjeUniwersalneNameSpace
{
    /// <summary>
    /// Ustawienia programu (sekcja, nazwa, wartość) przechowywane w tabeli ustawienia
    /// </summary>
    public class MySetup
    {
        public static MySetup Instance { get; } = new MySetup();

        /// <summary>
        /// When two rows share the same (section, name) pair, the later one overwrites the earlier.
        /// </summary>
        private readonly Dictionary<(string, string), string> _parametry = new Dictionary<(string, string), string>();

        /// <summary>
        /// Wczytuje wszystkie ustawienia z bazy
        /// </summary>
        public void GetParamFromDatabase()
        {
            // Clearing first also drops SetParam values that were never saved.
            _parametry.Clear();
            using (FbKlient fb = new FbKlient(null))
            {
                fb.AddSQL(@"select sekcja, nazwa, wartosc from ustawienia");
                fb.Execute();
                while (fb.Read())
                    _parametry[(fb.GetString("sekcja"), fb.GetString("nazwa"))] = fb.GetString("wartosc");
            }
        }

        /// <summary>
        /// Wartość ustawienia albo domyślna, gdy nie zapisano
        /// </summary>
        public string GetParam(string sekcja, string nazwa, string domyslna)
        {
            return _parametry.TryGetValue((sekcja, nazwa), out string wartosc) ? wartosc : domyslna;
        }

        public void SetParam(string sekcja, string nazwa, string wartosc)
        {
            _parametry[(sekcja, nazwa)] = wartosc;
        }

        /// <summary>
        /// Zapisuje wszystkie ustawienia do bazy
        /// </summary>
        public void SetParamToDatabase()
        {
            using (FbKlient fb = new FbKlient(null))
            {
                foreach (var parametr in _parametry)
                {
                    // A new FbKlient starts QueryId at 0, so the settings are numbered 1, 2, 3 and
                    // so on. Each one gets its own command instead of being appended to one SQL
                    // text.
                    fb.QueryId++;
                    fb.AddSQL(@"update or insert into ustawienia (sekcja, nazwa, wartosc) values (:sekcja, :nazwa, :wartosc) matching (sekcja, nazwa)");
                    fb.ParamByName(@"sekcja", FbDbType.VarChar).Value = parametr.Key.Item1;
                    fb.ParamByName(@"nazwa", FbDbType.VarChar).Value = parametr.Key.Item2;
                    fb.ParamByName(@"wartosc", FbDbType.VarChar).Value = parametr.Value;
                }
                // The queued upserts run in ascending QueryId order inside one transaction, which
                // is committed at the end. Because of "matching", each upsert updates the row with
                // that section/name pair or inserts one.
                fb.ExecuteNonQuery();
            }
        }
    }
}
