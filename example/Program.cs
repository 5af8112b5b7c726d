/*
 * Builds a form holding one xDataGridView, sets its counts, then writes labels into row 0 and
 * column 0 and "r-c" text into the other cells, and styles a few cells. ResizeTable and xUpdate
 * run once before the form is shown. A MouseDown handler moves the highlight: it clears Selected
 * on the previously marked row, marks the row named by ClickedRaw, and redraws.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Example
{
    /// <summary>
    /// Puts one xDataGridView on a form: a filled table with headers and gauges that scrolls by
    /// dragging, and highlights the row that is clicked.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Form form = new Form();
            form.Text = "xDataGridView example";
            form.ClientSize = new Size(380, 280);

            xDataGridView.xDataGridView grid = new xDataGridView.xDataGridView();
            grid.Size = form.ClientSize;
            form.Controls.Add(grid);

            // Counts first: setting a count resets every cell.
            grid.rCount = 60;
            grid.cCount = 10;
            // Both loops start at 1, so cell [0][0] keeps no text.
            for (int c = 1; c < grid.cCount; c++) grid.tDATA[0].CELL[c].Text = "C" + c;
            for (int r = 1; r < grid.rCount; r++)
            {
                grid.tDATA[r].CELL[0].Text = "R" + r;
                for (int c = 1; c < grid.cCount; c++) grid.tDATA[r].CELL[c].Text = r + "-" + c;
            }
            grid.tDATA[2].CELL[2].fbCol = Color.LightSkyBlue;
            grid.tDATA[3].CELL[3].ffCol = Color.Red;

            Bitmap icon = new Bitmap(12, 12);
            using (Graphics g = Graphics.FromImage(icon)) g.FillEllipse(Brushes.DarkGreen, 0, 0, 11, 11);
            grid.tDATA[4].CELL[4].Img = icon;
            // Emptying Text leaves the image as this cell's only content.
            grid.tDATA[4].CELL[4].Text = "";

            grid.tDATA[5].CELL[1].Height = 36;
            // The tests show a size set on one cell being taken up by its whole row or column once
            // ResizeTable runs.
            grid.tDATA[1].CELL[6].Width = 90;

            grid.SelectedColor = Color.Gold.ToArgb();
            grid.hScrBar = true;

            // ResizeTable comes before xUpdate here and in the tests, so sizes are applied before
            // drawing.
            grid.ResizeTable();
            grid.xUpdate();

            // Holds the highlighted row, or -1 when there is none. The handler captures it and
            // keeps it between presses.
            int marked = -1;
            grid.MouseDown += delegate
            {
                int row = grid.ClickedRaw;
                // The old row is cleared before the new one is marked, so only one row stays
                // selected.
                if (marked >= 0) for (int c = 0; c < grid.cCount; c++) grid.tDATA[marked].CELL[c].Selected = false;
                // ClickedRaw equals rCount for a press below the last row, and that clears the
                // highlight.
                marked = row < grid.rCount ? row : -1;
                if (marked >= 0) for (int c = 0; c < grid.cCount; c++) grid.tDATA[marked].CELL[c].Selected = true;
                grid.xUpdate();
            };

            Application.Run(form);
        }
    }
}
