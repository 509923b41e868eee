/*
 * A user control that shows the files of one playlist in a grid and keeps that grid in step with a
 * Firebird database. PokazListyPliki rebuilds every row from the POKAZ_LISTY_POZYCJE procedure,
 * AddFile appends rows returned by DE_LISTY_PLIKI, and the Remove menu deletes the selected link
 * records and then reloads. Each grid row carries a FileElement in its Tag: removal reads its
 * Indeks2, and a double-click passes it to frmMain.PlayFileElement. IdListy and IdDysku should be
 * set before loading or adding, because every query binds them.
 */
using FbKlientNameSpace;
using MojeFunkcjeUniwersalneNameSpace;
using MojeFunkcjeUniwersalneNameSpace.Files;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PlayListsWinForms
{
    public partial class playListFrame : UserControl
    {
        /// <summary>
        /// Zaznaczona lista (Bieżąca lista odtwarzania)
        /// </summary>
        public int IdListy = 0;

        /// <summary>
        /// Passed with IdListy to both stored procedures and stays 0 unless the caller sets it.
        /// </summary>
        public int IdDysku = 0;

        public playListFrame()
        {
            // Must run first, because filesGrid is created inside InitializeComponent.
            InitializeComponent();

            // Inicjalizacja zmiennych

            // Grid - Zawiera spis plików, którą są w liście odtwarzania
            DataGridInitializer tableFilesInitId = new DataGridInitializer(this.filesGrid);

            // The column order (number, checkbox, name) must match the three-value arrays added in
            // PokazListyPliki and AddFile.
            tableFilesInitId.AddColumn("id", true, DataGridViewColumnSortMode.Automatic, DataGridViewContentAlignment.NotSet, true);
            tableFilesInitId.AddCheckBoxColumn("Select");
            tableFilesInitId.AddColumn("File name", true, DataGridViewColumnSortMode.Automatic, DataGridViewContentAlignment.NotSet, true);

            // Wykonanie scalenia komórek - (na końcu, po ostatnim)
            tableFilesInitId.EndInitialize();

        }

        /// <summary>
        /// Zdarzenie usunięcia pliku z bieżącej listy
        /// </summary>
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Pytanie o zgodę

            using (Potwierdzenie confirm = new Potwierdzenie(KomunikatRodzaj.PYTANIE, "Czy na pewno usunąć plik z listy ?"))
            {
                // Only Yes goes on; any other result leaves both the database and the grid
                // untouched.
                if (confirm.ShowDialog() == DialogResult.Yes)
                {
                    // Usunięcie z bazy

                    using (FbKlient Kwerenda = new FbKlient(this.Parent as Form))
                    {
                        // For each selected row, QueryId is incremented before that row's
                        // statement and parameter are added. All of the statements then run in a
                        // single ExecuteNonQuery call.
                        foreach (DataGridViewRow row in filesGrid.SelectedRows)
                        {
                            Kwerenda.QueryId++;
                            Kwerenda.AddSQL(@"delete from listy_pliki l where l.indeks = :id_listy_pliki");
                            // Binds Indeks2, the listy_pliki record key matched against l.indeks,
                            // and not the file's own Indeks.
                            Kwerenda.ParamByName(@"id_listy_pliki", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = (row.Tag as FileElement).Indeks2;
                        }
                        Kwerenda.ExecuteNonQuery();
                    }

                    // Odświeżenie listy plików

                    PokazListyPliki();
                }
            }

        }

        /// <summary>
        /// Funkcja pokazuje listę plików, które należą do listy odtwarzania
        /// </summary>
        public void PokazListyPliki()
        {
            // Przygotowanie miejsca pod nowe dane

            filesGrid.Rows.Clear();

            // Uzupełnienie listy bieżącym zapisem

            if (IdListy > 0)
            {
                // Połączenie z bazą danych

                using (FbKlient fb = new FbKlient(this.Parent as Form))
                {
                    // This runs only when IdListy is positive; otherwise the earlier Clear leaves
                    // the grid empty.
                    fb.AddSQL(@"select * from POKAZ_LISTY_POZYCJE(:id_listy, :id_dysku)");
                    fb.ParamByName(@"id_listy", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = IdListy;
                    fb.ParamByName(@"id_dysku", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = IdDysku;

                    fb.Execute();

                    while (fb.Read())
                    {
                        // The number is RowCount + 1 taken before the add, so rows are numbered 1,
                        // 2, 3 in read order. Add-rows is disabled, so no placeholder row is
                        // counted. The checkbox starts as "True".
                        string[] listRow = { (filesGrid.RowCount + 1).ToString(), "True", fb.GetString("nazwa_pliku") };
                        filesGrid.Rows.Add(listRow);
                        // The row that was just added is the last one, and it is fetched here so
                        // its FileElement can be attached.
                        DataGridViewRow gridRow = filesGrid.Rows[filesGrid.Rows.Count - 1];
                        FileElement fl = new FileElement()
                        {
                            Indeks2 = fb.GetInt32("id_listy_pliki"),
                            Indeks = fb.GetInt32("id_pliki"),
                            Name = fb.GetString("nazwa_pliku"),
                            Path = fb.GetString("path")                            
                        };
                        fl.SHA256 =  fb.GetString("sha256");
                        // The Tag is what removal and double-click read back.
                        gridRow.Tag = fl;
                    }
                }
            }
        }

        /// <summary>
        /// Procedura dodawania elementu listy    
        /// </summary>
        internal void AddFile(FileElement fileElement)
        {          
            // Unlike PokazListyPliki, this does not clear the grid. Each row that DE_LISTY_PLIKI
            // returns appends one grid row, all sharing the same fileElement. If no row comes
            // back, nothing is shown.
            using (FbKlient fb = new FbKlient(this.Parent as Form))
            {
                fb.AddSQL(@"select * from DE_LISTY_PLIKI(:id_listy, :id_dysku, :id_pliki)");
                fb.ParamByName(@"id_listy", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = IdListy;
                fb.ParamByName(@"id_dysku", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = IdDysku;
                fb.ParamByName(@"id_pliki", FirebirdSql.Data.FirebirdClient.FbDbType.Integer).Value = fileElement.Indeks;
                fb.Execute();
                while (fb.Read())
                {                    
                    string[] listRow = { (filesGrid.RowCount + 1).ToString(), "True", fileElement.Name };
                    filesGrid.Rows.Add(listRow);
                    filesGrid.Rows[filesGrid.Rows.Count - 1].Tag = fileElement;
                    // Assigning after the Tag is set still reaches the row, because FileElement is
                    // a reference type (it is used with as), so a later Remove deletes this new
                    // link.
                    fileElement.Indeks2 = fb.GetInt32("wy_indeks");
                }
            }
            
        }
        /// <summary>
        /// Zdarzenie podwójnego kliknięcia na plik listy odtwarzania
        /// </summary>
        private void filesGrid_DoubleClick(object sender, EventArgs e)
        {
            // Returns early on an empty grid, so CurrentRow is not read when there are no rows.
            if (filesGrid.Rows.Count < 1) return;
            frmMain.PlayFileElement(filesGrid.CurrentRow.Tag as FileElement); 
        }
    } // Koniec klasy
}
