/*
 * Defines a small message window. Its buttons close it with a DialogResult: Yes or No for a
 * question, OK for an error.
 */
using System.Windows.Forms;

namespace MojeFunkcjeUniwersalneNameSpace
{
    /// <summary>
    /// Rodzaj komunikatu okna Potwierdzenie
    /// </summary>
    public enum KomunikatRodzaj
    {
        PYTANIE,
        Blad
    }

    /// <summary>
    /// Okno komunikatu: pytanie (Tak / Nie) albo błąd (OK)
    /// </summary>
    public class Potwierdzenie : Form
    {
        public Potwierdzenie(KomunikatRodzaj rodzaj, string tekst)
        {
            // Every kind other than PYTANIE gets the title "Błąd".
            Text = rodzaj == KomunikatRodzaj.PYTANIE ? "Pytanie" : "Błąd";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 110);
            FlowLayoutPanel przyciski = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 35, FlowDirection = FlowDirection.RightToLeft };
            // With RightToLeft flow, the first button added sits at the right edge, so "Nie" is
            // rightmost with "Tak" to its left.
            if (rodzaj == KomunikatRodzaj.PYTANIE)
            {
                przyciski.Controls.Add(new Button() { Text = "Nie", DialogResult = DialogResult.No });
                przyciski.Controls.Add(new Button() { Text = "Tak", DialogResult = DialogResult.Yes });
            }
            else
            {
                przyciski.Controls.Add(new Button() { Text = "OK", DialogResult = DialogResult.OK });
            }
            // The button panel is added after the label, so it is docked first at the bottom, and
            // the Fill label gets only the space above it.
            Controls.Add(new Label() { Text = tekst, Dock = DockStyle.Fill, Padding = new Padding(10) });
            Controls.Add(przyciski);
        }
    }
}
