/*
 * Tests for xDataGridView and the older xDataGraidView, both placed on one shown form. Each
 * control is laid out and drawn with ResizeTable then xUpdate. The tests check results by reading
 * pixels from the child PictureBoxes "Pic", "PicRH" and "PicCH". Mouse input is simulated by
 * calling Control's protected On* handlers on "Pic" through reflection. Make and MakeOld set the
 * field that Box, Pixel, Mouse and Drag read, so those helpers always act on the last control
 * made.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace xDataGridView.Tests
{
    public class xDataGridViewTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own form. Dispose
        /// releases that form along with the controls added to it.
        /// </summary>
        private readonly Form form = new Form();
        private xDataGridView grid;
        private xDataGraidView old;
        /// <summary>
        /// The control that Box, Pixel, Mouse and Drag act on: the last one made.
        /// </summary>
        private Control view;

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// A 380 x 280 control on a shown form, with its counts set; cells are left at 40 x 20.
        /// </summary>
        private xDataGridView Make(int rows, int cols)
        {
            // The control is placed on the shown form before its counts are set.
            grid = Place(new xDataGridView());
            grid.rCount = rows;
            grid.cCount = cols;
            return grid;
        }

        /// <summary>
        /// The same for the older xDataGraidView.
        /// </summary>
        private xDataGraidView MakeOld(int rows, int cols)
        {
            old = Place(new xDataGraidView());
            old.rCount = rows;
            old.cCount = cols;
            return old;
        }

        private T Place<T>(T control) where T : Control
        {
            // The 400 x 300 client area leaves room for the 380 x 280 control.
            form.ClientSize = new Size(400, 300);
            control.Size = new Size(380, 280);
            form.Controls.Add(control);
            form.Show();
            view = control;
            return control;
        }

        private void Draw()
        {
            grid.ResizeTable();
            grid.xUpdate();
        }

        private void DrawOld()
        {
            old.ResizeTable();
            old.xUpdate();
        }

        private PictureBox Box(string name)
        {
            // Children are found by their Name. A missing name gives null, and the next member
            // access then fails.
            return (PictureBox)view.Controls[name];
        }

        private Color Pixel(string name, int x, int y)
        {
            // Coordinates are in the named box's own bitmap, not in the control's.
            return ((Bitmap)Box(name).Image).GetPixel(x, y);
        }

        private void Mouse(string handler, int x, int y)
        {
            // OnMouseDown, OnMouseMove and OnMouseUp are protected on Control, so reflection
            // invokes them on "Pic" with the left button, one click and no wheel delta.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Box("Pic"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// Presses at control height 250, moves up by dy and releases there without coasting:
        /// the last move has no delta, so the release keeps no speed.
        /// </summary>
        private void Drag(int dy)
        {
            // Subtracting Pic.Top turns control height 250 into Pic coordinates. X stays at 100,
            // so the drag is purely vertical.
            int y = 250 - Box("Pic").Top;
            Mouse("OnMouseDown", 100, y);
            Mouse("OnMouseMove", 100, y);
            // The pointer goes from the press point up to y - dy, then back to y, where it is
            // released.
            Mouse("OnMouseMove", 100, y - dy);
            Mouse("OnMouseMove", 100, y);
            Mouse("OnMouseUp", 100, y);
        }

        [Fact]
        public void ShowTable_DrawsCellsAndWidensColumnAndRow()
        {
            Make(30, 12);
            // Width is set on a row-2 cell and height on a row-6 cell. The asserts below check
            // that column 4 and row 6 adopt them.
            grid.tDATA[2].CELL[4].Width = 70;
            grid.tDATA[6].CELL[8].Height = 30;
            grid.tDATA[7].CELL[5].fbCol = Color.Red;
            Draw();

            Assert.Equal(70, grid.tDATA[0].CELL[4].Width);
            Assert.Equal(30, grid.tDATA[6].CELL[0].Height);
            // Column 5 starts at 4 * 40 + 70 = 230, row 7 at 6 * 20 + 30 = 150.
            Assert.Equal(Color.Red.ToArgb(), Pixel("Pic", 250, 160).ToArgb());
            // X 225 lies in column 4 (160 to 230), and y 145 lies in row 6 (120 to 150). So
            // neither point is inside the red cell.
            Assert.NotEqual(Color.Red.ToArgb(), Pixel("Pic", 225, 160).ToArgb());
            Assert.NotEqual(Color.Red.ToArgb(), Pixel("Pic", 250, 145).ToArgb());
        }

        [Fact]
        public void Headers_ShowWhenOnAndHideWhenOff()
        {
            Make(30, 12);
            grid.tDATA[0].CELL[1].fbCol = Color.Blue;
            grid.tDATA[1].CELL[0].fbCol = Color.Green;
            Draw();

            Assert.True(Box("PicRH").Visible);
            Assert.True(Box("PicCH").Visible);
            Assert.True(grid.Controls["panel_Hide"].Visible);
            // (60, 10) is column 1 (40 to 80) of row 0 in PicCH, and (20, 30) is row 1 (20 to 40)
            // of column 0 in PicRH.
            Assert.Equal(Color.Blue.ToArgb(), Pixel("PicCH", 60, 10).ToArgb());
            Assert.Equal(Color.Green.ToArgb(), Pixel("PicRH", 20, 30).ToArgb());
            Assert.NotEqual(Color.Blue.ToArgb(), Pixel("Pic", 60, 10).ToArgb());

            grid.rHeader = false;
            grid.cHeader = false;
            Draw();

            // With both flags off, the header boxes and panel_Hide are hidden, and the header
            // cells are drawn in Pic at the same coordinates.
            Assert.False(Box("PicRH").Visible);
            Assert.False(Box("PicCH").Visible);
            Assert.False(grid.Controls["panel_Hide"].Visible);
            Assert.Equal(Color.Blue.ToArgb(), Pixel("Pic", 60, 10).ToArgb());
            Assert.Equal(Color.Green.ToArgb(), Pixel("Pic", 20, 30).ToArgb());
        }

        [Fact]
        public void DragScroll_SnapsToRowAndNamesTopRow()
        {
            Make(30, 12);
            Draw();

            // A 47 px pull settles at -40 and a 55 px pull at -60: each ends on the nearer 20 px
            // row edge.
            Drag(47);

            Assert.Equal(-40, grid.yScrVal);
            Assert.Equal(2, grid.dTopIndex);
        }

        [Fact]
        public void DragScroll_LongTableMovesItsWindow()
        {
            Make(200, 12);
            Draw();

            // 500 px of 20 px rows is 25 rows. tTopIndex moving above 0 and a second drag passing
            // row 25 show scrolling continues through the long table.
            Drag(500);
            int top = grid.dTopIndex;

            Assert.Equal(25, top);
            Assert.True(grid.tTopIndex > 0);
            Drag(200);
            Assert.True(grid.dTopIndex > top);
        }

        [Fact]
        public void DragScroll_SnapDownNamesTheRowNowAtTheTop()
        {
            Make(30, 12);
            Draw();

            Drag(55);

            Assert.Equal(-60, grid.yScrVal);
            Assert.Equal(3, grid.dTopIndex);
            // R5 shows at control heights 40 to 60.
            Mouse("OnMouseDown", 60, 50 - grid.yScrVal);
            Assert.Equal(5, grid.ClickedRaw);

            // The older control, dragged the same way, settles on the same offset and top row.
            MakeOld(30, 12);
            DrawOld();
            Drag(55);
            Assert.Equal(-60, old.yScrVal);
            Assert.Equal(3, old.dTopIndex);
        }

        [Fact]
        public void ScrollFromCode_ClampsAtTheEdges()
        {
            Make(30, 12);
            Draw();

            // A step of -10 at the top returns 0, and yScrVal stays there.
            Assert.Equal(0, grid.Table_DotScroll(0, -10));
            Assert.Equal(0, grid.yScrVal);

            // A 600 px table in a 280 px control stops 320 px up.
            grid.yScrVal = -5000;
            Assert.Equal(-320, grid.yScrVal);
            grid.yScrVal = 50;
            Assert.Equal(0, grid.yScrVal);

            // A negative tTopIndex is raised to 0.
            grid.tTopIndex = -5;
            Assert.Equal(0, grid.tTopIndex);
            // 14 rows of 20 px fill the 280 px control, so row 16 starts the last screenful.
            grid.tTopIndex = 1000;
            Assert.Equal(16, grid.tTopIndex);

            // Five rows make a 100 px table, shorter than the 280 px control, so any offset clamps
            // to 0.
            grid.rCount = 5;
            Draw();
            grid.yScrVal = -50;
            Assert.Equal(0, grid.yScrVal);
        }

        [Fact]
        public void ShowTable_XOffsetLeavesNextCellsAtTheirColumns()
        {
            Make(30, 12);
            // Setting every width on row 0 makes all columns 50 px, so column 1 spans 50 to 100.
            for (int c = 0; c < 12; c++) grid.tDATA[0].CELL[c].Width = 50;
            // Row 6 and header row 0 each get the offset on cell 1 and red on cell 2. Red must
            // stay inside column 2: 145 is inside it, 95 is in column 1.
            grid.tDATA[6].CELL[1].xOffset = 12;
            grid.tDATA[6].CELL[2].fbCol = Color.Red;
            grid.tDATA[0].CELL[1].xOffset = 12;
            grid.tDATA[0].CELL[2].fbCol = Color.Red;
            Draw();

            // Column 2 spans 100 to 150.
            Assert.Equal(Color.Red.ToArgb(), Pixel("Pic", 145, 130).ToArgb());
            Assert.NotEqual(Color.Red.ToArgb(), Pixel("Pic", 95, 130).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), Pixel("PicCH", 145, 10).ToArgb());
            Assert.NotEqual(Color.Red.ToArgb(), Pixel("PicCH", 95, 10).ToArgb());

            // The older control: column 2 spans 80 to 120.
            MakeOld(30, 12);
            // The older control keeps its 40 px columns, and only the point inside column 2 is
            // checked.
            old.tDATA[6].CELL[1].xOffset = 12;
            old.tDATA[6].CELL[2].fbCol = Color.Red;
            old.tDATA[0].CELL[1].xOffset = 12;
            old.tDATA[0].CELL[2].fbCol = Color.Red;
            DrawOld();
            Assert.Equal(Color.Red.ToArgb(), Pixel("Pic", 115, 130).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), Pixel("PicCH", 115, 10).ToArgb());
        }

        [Fact]
        public void AddRawAndAddClm_AddOneRowAndOneColumn()
        {
            Make(30, 12);

            // Each call with 1 adds one item. The checks on tDATA's length and on the new row 30's
            // CELL length show that the arrays grew as well as the counts.
            grid.AddRaw(1);
            grid.AddClm(1);

            Assert.Equal(31, grid.rCount);
            Assert.Equal(13, grid.cCount);
            Assert.Equal(31, grid.tDATA.Length);
            Assert.Equal(13, grid.tDATA[30].CELL.Length);

            MakeOld(30, 12);
            old.AddRaw(1);
            old.AddClm(1);
            Assert.Equal(31, old.rCount);
            Assert.Equal(13, old.tDATA[30].CELL.Length);
        }

        [Fact]
        public void Press_NamesTheRowAndRaisesMouseDown()
        {
            Make(5, 4);
            Draw();
            int raised = -1;
            grid.MouseDown += delegate { raised = grid.ClickedRaw; };

            // 3 * 20 + 5 = 65 falls in row 3 (60 to 80). The handler already reads 3, so
            // ClickedRaw is set before MouseDown subscribers run.
            Mouse("OnMouseDown", 60, 3 * 20 + 5);
            Assert.Equal(3, grid.ClickedRaw);
            Assert.Equal(3, raised);

            // Five 20 px rows end at 100, so y 150 is below the table and gives rCount, which is
            // 5.
            Mouse("OnMouseDown", 60, 150);
            Assert.Equal(5, grid.ClickedRaw);
        }

        [Fact]
        public void Selection_FillsSelectedCell()
        {
            Make(30, 12);
            grid.tDATA[3].CELL[2].Selected = true;
            Draw();

            // The default selection colour is opaque white.
            Assert.Equal(Color.White.ToArgb(), Pixel("Pic", 100, 70).ToArgb());
            // No Draw follows: setting SelectedColor by itself repaints the selected cell gold.
            grid.SelectedColor = Color.Gold.ToArgb();

            Assert.Equal(Color.Gold.ToArgb(), Pixel("Pic", 100, 70).ToArgb());

            MakeOld(30, 12);
            old.tDATA[3].CELL[2].Selected = true;
            DrawOld();
            Assert.Equal(Color.White.ToArgb(), Pixel("Pic", 100, 70).ToArgb());
        }

        [Fact]
        public void Dispose_ReleasesBodyBitmap()
        {
            Make(30, 12);
            Draw();
            Bitmap body = (Bitmap)Box("Pic").Image;

            grid.Dispose();

            // GetPixel on a disposed Bitmap throws ArgumentException, which shows that disposing
            // the control released the body bitmap.
            Assert.Throws<ArgumentException>(() => body.GetPixel(0, 0));
        }
    }
}
