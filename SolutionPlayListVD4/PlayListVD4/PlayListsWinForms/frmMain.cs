/*
 * At construction the main window loads the playlists and the library files from the database and
 * lays out its controls. Choosing a list or disk passes both identifiers to the playListFrame, and
 * double-clicking a file adds it to the shown list. The static PlayFileElement plays a file
 * through MCI commands sent via winmm and asks MCI to notify this window. WndProc then refreshes
 * the status label, which closes the device once playback has stopped.
 */
using FbKlientNameSpace;
using MojeFunkcjeUniwersalneNameSpace;
using MojeFunkcjeUniwersalneNameSpace.Files;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace PlayListsWinForms
{
    /// <summary>
    /// Okno główne: wybór listy odtwarzania i dysku, pliki biblioteki, ramka listy i stan odtwarzacza
    /// </summary>
    public class frmMain : Form
    {
        /// <summary>
        /// The constructor sets this so the static PlayFileElement can reach the window's handle
        /// and label; a window created later replaces it.
        /// </summary>
        private static frmMain _okno;

        /// <summary>
        /// DisplayMember and ValueMember match KeyValuePair's Value and Key, so the box shows the
        /// names and SelectedValue gives the int identifier.
        /// </summary>
        internal ComboBox cbListy = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value", ValueMember = "Key", Width = 250 };
        internal ComboBox cbDysk = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList };
        internal ListBox lbPliki = new ListBox() { Dock = DockStyle.Left, Width = 300, DisplayMember = "Name" };
        internal playListFrame ramka = new playListFrame() { Dock = DockStyle.Fill };
        internal Label lblStan = new Label() { Dock = DockStyle.Bottom, Text = PlayerStatuses.stopped };

        [DllImport("winmm.dll")]
        private static extern int mciSendString(string command, StringBuilder buffer, int bufferSize, IntPtr hwndCallback);

        public frmMain()
        {
            _okno = this;
            Text = "PlayLists";
            ClientSize = new System.Drawing.Size(860, 500);
            MySetup.Instance.GetParamFromDatabase();

            // Listy odtwarzania i pliki biblioteki z bazy
            List<KeyValuePair<int, string>> listy = new List<KeyValuePair<int, string>>();
            using (FbKlient fb = new FbKlient(this))
            {
                fb.AddSQL(@"select indeks, nazwa from listy order by nazwa");
                fb.Execute();
                while (fb.Read())
                    listy.Add(new KeyValuePair<int, string>(fb.GetInt32("indeks"), fb.GetString("nazwa")));
                // The files use a second queued command; Execute disposes the first reader, which
                // has already been read to the end.
                fb.QueryId++;
                fb.AddSQL(@"select indeks, nazwa_pliku, path, sha256 from pliki order by path, nazwa_pliku");
                fb.Execute();
                while (fb.Read())
                    lbPliki.Items.Add(new FileElement() { Indeks = fb.GetInt32("indeks"), Name = fb.GetString("nazwa_pliku"), Path = fb.GetString("path"), SHA256 = fb.GetString("sha256") });
            }
            cbListy.DataSource = listy;
            for (int i = 1; i < 6; i++)
                cbDysk.Items.Add(i);

            FlowLayoutPanel wybor = new FlowLayoutPanel() { Dock = DockStyle.Top, Height = 30 };
            wybor.Controls.AddRange(new Control[] { cbListy, cbDysk });
            // Docking lays out controls earlier in the collection last, so ramka, which is added
            // first, fills whatever the list box, panel and label leave.
            Controls.AddRange(new Control[] { ramka, lbPliki, wybor, lblStan });

            cbListy.SelectedIndexChanged += (s, e) => PokazListe();
            cbDysk.SelectedIndexChanged += (s, e) => PokazListe();
            // This is set after the handlers are attached, so it triggers the first PokazListe;
            // cbListy was bound earlier, before it had a handler.
            cbDysk.SelectedIndex = 0;
            lbPliki.DoubleClick += (s, e) =>
            {
                if (ramka.IdListy > 0 && lbPliki.SelectedItem != null)
                    ramka.AddFile(lbPliki.SelectedItem as FileElement);
            };
        }

        /// <summary>
        /// Przekazuje wybraną listę i dysk do ramki i pokazuje pliki listy
        /// </summary>
        private void PokazListe()
        {
            // With no list selected, SelectedValue is not an int and this gives 0, which the
            // double-click handler treats as no list. Disk index 0 becomes disk 1.
            ramka.IdListy = cbListy.SelectedValue is int id ? id : 0;
            ramka.IdDysku = cbDysk.SelectedIndex + 1;
            ramka.PokazListyPliki();
        }

        /// <summary>
        /// Odtwarza plik biblioteki przez MCI (zawiadomienie o końcu do okna głównego)
        /// </summary>
        public static void PlayFileElement(FileElement fileElement)
        {
            string plik = Path.Combine(MySetup.Instance.GetParam("Configuration", "LibraryPath", string.Empty), fileElement.Path, fileElement.Name);
            // The shared alias is closed first so the new file can be opened under it; the error
            // code is ignored when nothing is open.
            mciSendString("close media", null, 0, IntPtr.Zero);
            int blad = mciSendString("open \"" + plik + "\" type mpegvideo alias media", null, 0, IntPtr.Zero);
            if (blad == 0)
                mciSendString("play media notify", null, 0, _okno.Handle);
            _okno.PokazStan();
            if (blad != 0)
                _okno.lblStan.Text += " (MCI " + blad + ": " + plik + ")";
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == PlayerConstances.MM_MCINOTIFY)
                PokazStan();
        }

        /// <summary>
        /// Pokazuje stan odtwarzacza; po zakończonym odtwarzaniu zamyka urządzenie
        /// </summary>
        private void PokazStan()
        {
            StringBuilder stan = new StringBuilder(32);
            // The reply goes into the 32-character buffer. If the query fails, for example after
            // the device was closed, the buffer stays empty and the label falls back to the
            // stopped text.
            mciSendString("status media mode", stan, stan.Capacity, IntPtr.Zero);
            if (stan.ToString() == PlayerStatuses.stopped)
                mciSendString("close media", null, 0, IntPtr.Zero);
            lblStan.Text = stan.Length > 0 ? stan.ToString() : PlayerStatuses.stopped;
        }
    }
}
