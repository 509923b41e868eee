/*
 * Builds the columns of one DataGridView in the order they are called: text and check-box columns
 * are appended at the end, and EndInitialize switches the last added column to Fill so it takes
 * the width left over. EndInitialize needs at least one column already added, since with none the
 * index Count - 1 is -1 and out of range.
 */
using System.Windows.Forms;

namespace MojeFunkcjeUniwersalneNameSpace
{
    /// <summary>
    /// Dodaje kolumny siatki DataGridView
    /// </summary>
    public class DataGridInitializer
    {
        private readonly DataGridView _grid;

        public DataGridInitializer(DataGridView grid)
        {
            _grid = grid;
        }

        /// <summary>
        /// Dodaje kolumnę tekstową
        /// </summary>
        public void AddColumn(string header, bool readOnly, DataGridViewColumnSortMode sortMode, DataGridViewContentAlignment alignment, bool autoSize)
        {
            DataGridViewTextBoxColumn kolumna = new DataGridViewTextBoxColumn() { HeaderText = header, ReadOnly = readOnly, SortMode = sortMode };
            kolumna.DefaultCellStyle.Alignment = alignment;
            // Without autoSize the column keeps the grid's default width; AllCells sizes it to its
            // widest cell, header included.
            if (autoSize)
                kolumna.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _grid.Columns.Add(kolumna);
        }

        /// <summary>
        /// Dodaje kolumnę zaznaczenia
        /// </summary>
        public void AddCheckBoxColumn(string header)
        {
            _grid.Columns.Add(new DataGridViewCheckBoxColumn() { HeaderText = header });
        }

        /// <summary>
        /// Kończy inicjalizację: ostatnia kolumna wypełnia resztę siatki
        /// </summary>
        public void EndInitialize()
        {
            // Fill replaces any AllCells mode that AddColumn set on this column.
            _grid.Columns[_grid.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }
    }
}
