/*
 * Drives the WinForms main window headlessly against the database. Okno opens frmMain with a
 * chosen list, and the tests add and remove playlist rows through the playListFrame grid. Usun
 * answers the modal delete confirmation automatically. Results are checked both in the grid and
 * through Baza.Pozycji on disk 2.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MojeFunkcjeUniwersalneNameSpace;
using MojeFunkcjeUniwersalneNameSpace.Files;
using PlayListsWinForms;
using Xunit;

namespace Tests
{
    public class WinFormsTests
    {
        /// <summary>
        /// Okno główne z wybraną listą i dyskiem 2
        /// </summary>
        private static frmMain Okno(int lista)
        {
            frmMain okno = new frmMain();
            // The window is shown before setting the combo boxes, so that its controls exist when
            // the selection changes.
            okno.Show();
            okno.cbListy.SelectedValue = lista;
            okno.cbDysk.SelectedIndex = 1;
            return okno;
        }

        /// <summary>
        /// Usuwa zaznaczony wiersz ramki, odpowiadając na pytanie Potwierdzenia
        /// </summary>
        private static void Usun(playListFrame ramka, int wiersz, DialogResult odpowiedz)
        {
            ramka.filesGrid.ClearSelection();
            ramka.filesGrid.Rows[wiersz].Selected = true;
            // The confirmation dialog is modal, so PerformClick does not return until it closes. A
            // 100 ms timer keeps ticking inside the dialog's message loop; once it finds the
            // Potwierdzenie form, it sets the chosen DialogResult, which closes the dialog, and
            // then stops itself.
            Timer timer = new Timer() { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form pytanie = Application.OpenForms.OfType<Potwierdzenie>().FirstOrDefault();
                if (pytanie != null)
                {
                    timer.Stop();
                    pytanie.DialogResult = odpowiedz;
                }
            };
            timer.Start();
            // The first context-menu item is the delete command.
            ramka.filesGrid.ContextMenuStrip.Items[0].PerformClick();
        }

        [Fact]
        public void DodawanieIUsuwanie()
        {
            int lista = Baza.Wstaw(@"insert into listy (nazwa) values ('WinForms') returning indeks");
            Baza.Wstaw(@"insert into pliki (nazwa_pliku, path) values ('w1.mp3', 'W') returning indeks");
            Baza.Wstaw(@"insert into pliki (nazwa_pliku, path) values ('w2.mp3', 'W') returning indeks");
            using (frmMain okno = Okno(lista))
            {
                // Only the two files inserted with path "W" are added, so the counts below do not
                // depend on other tests' rows.
                foreach (FileElement plik in okno.lbPliki.Items.Cast<FileElement>().Where(p => p.Path == "W"))
                    okno.ramka.AddFile(plik);
                Assert.Equal(2, okno.ramka.filesGrid.Rows.Count);
                Assert.Equal(2, Baza.Pozycji(lista, 2));

                // Answering No must keep both database positions; answering Yes must remove
                // exactly the selected first row.
                Usun(okno.ramka, 0, DialogResult.No);
                Assert.Equal(2, Baza.Pozycji(lista, 2));
                Usun(okno.ramka, 0, DialogResult.Yes);
                Assert.Equal(1, Baza.Pozycji(lista, 2));
                // Column 2 of the remaining row holds the file name.
                Assert.Equal("w2.mp3", okno.ramka.filesGrid.Rows.Cast<DataGridViewRow>().Single().Cells[2].Value);
            }
            // A fresh window reloads the list from the database, which confirms that the deletion
            // was saved.
            using (frmMain okno = Okno(lista))
                Assert.Equal("w2.mp3", (okno.ramka.filesGrid.Rows[0].Tag as FileElement).Name);
        }

        [Fact]
        public void Odtwarzanie()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "P"));
            // The file on disk must match the database row (path "P", name "p.mp3") under the
            // LibraryPath that is set below.
            File.WriteAllText(Path.Combine(folder, "P", "p.mp3"), "");
            int lista = Baza.Wstaw(@"insert into listy (nazwa) values ('Odtwarzanie') returning indeks");
            int plik = Baza.Wstaw(@"insert into pliki (nazwa_pliku, path) values ('p.mp3', 'P') returning indeks");
            Baza.Wstaw(@"select wy_indeks as indeks from DE_LISTY_PLIKI(" + lista + ", 2, " + plik + ")");
            using (frmMain okno = Okno(lista))
            {
                // LibraryPath is set after the window is created, so it is the value in effect
                // when PlayFileElement resolves the file.
                MySetup.Instance.SetParam("Configuration", "LibraryPath", folder);
                frmMain.PlayFileElement(okno.ramka.filesGrid.Rows[0].Tag as FileElement);
                Assert.Equal(PlayerStatuses.playing, okno.lblStan.Text);
            }
        }
    }
}
