using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

namespace FbKlientNameSpace
{
    /// <summary>
    /// Klient bazy Firebird: kolejka zapytań (numerowanych QueryId) na połączeniu
    /// z connectionStrings "PlayLists" pliku konfiguracyjnego programu
    /// </summary>
    public class FbKlient : IDisposable
    {
        private readonly FbConnection _polaczenie;
        private readonly SortedDictionary<int, FbCommand> _zapytania = new SortedDictionary<int, FbCommand>();
        private FbDataReader _czytnik;
        private static readonly string _parametryPolaczenia = ConfigurationManager.ConnectionStrings["PlayLists"].ConnectionString;

        /// <summary>
        /// Numer bieżącego zapytania, na którym działają AddSQL, ParamByName i Execute
        /// </summary>
        public int QueryId { get; set; }

        /// <summary>
        /// owner: okno, które korzysta z bazy
        /// </summary>
        public FbKlient(Form owner)
        {
            _polaczenie = new FbConnection(_parametryPolaczenia);
            _polaczenie.Open();
        }

        private FbCommand Zapytanie
        {
            get
            {
                if (!_zapytania.TryGetValue(QueryId, out FbCommand zapytanie))
                    _zapytania[QueryId] = zapytanie = new FbCommand(string.Empty, _polaczenie);
                return zapytanie;
            }
        }

        /// <summary>
        /// Dopisuje tekst SQL do bieżącego zapytania (parametry :nazwa jako @nazwa dostawcy)
        /// </summary>
        public void AddSQL(string sql)
        {
            Zapytanie.CommandText += Regex.Replace(sql, @"(?<![\w:]):(\w+)", "@$1");
        }

        /// <summary>
        /// Parametr bieżącego zapytania (dodany, gdy go nie ma)
        /// </summary>
        public FbParameter ParamByName(string name, FbDbType type)
        {
            return Zapytanie.Parameters.Contains(name) ? Zapytanie.Parameters[name] : Zapytanie.Parameters.Add(name, type);
        }

        /// <summary>
        /// Otwiera odczyt wyniku bieżącego zapytania
        /// </summary>
        public void Execute()
        {
            _czytnik?.Dispose();
            _czytnik = Zapytanie.ExecuteReader();
        }

        public bool Read()
        {
            return _czytnik.Read();
        }

        public string GetString(string column)
        {
            return Convert.ToString(_czytnik[column]);
        }

        public int GetInt32(string column)
        {
            return Convert.ToInt32(_czytnik[column]);
        }

        /// <summary>
        /// Wykonuje po kolei wszystkie zapytania kolejki w jednej transakcji i ją zatwierdza
        /// </summary>
        public void ExecuteNonQuery()
        {
            using (FbTransaction transakcja = _polaczenie.BeginTransaction())
            {
                foreach (FbCommand zapytanie in _zapytania.Values)
                {
                    if (zapytanie.CommandText.Length == 0)
                        continue;
                    zapytanie.Transaction = transakcja;
                    zapytanie.ExecuteNonQuery();
                }
                transakcja.Commit();
            }
        }

        public void Dispose()
        {
            _czytnik?.Dispose();
            foreach (FbCommand zapytanie in _zapytania.Values)
                zapytanie.Dispose();
            _polaczenie.Dispose();
        }
    }
}
