using FbKlientNameSpace;
using FirebirdSql.Data.FirebirdClient;
using MojeFunkcjeUniwersalneNameSpace;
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
                    fb.QueryId++;
                    fb.AddSQL(@"insert into listy (nazwa) values (:nazwa)");
                    fb.ParamByName(@"nazwa", FbDbType.VarChar).Value = nazwa;
                }
                fb.ExecuteNonQuery();
                fb.QueryId++;
                fb.AddSQL(@"select nazwa from listy order by indeks");
                fb.Execute();
                Assert.True(fb.Read());
                Assert.Equal("Pierwsza", fb.GetString("nazwa"));
                Assert.True(fb.Read());
                Assert.Equal("Żółta", fb.GetString("nazwa"));
            }
        }
    }
}
