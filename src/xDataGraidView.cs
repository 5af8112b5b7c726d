/*
 * A scrollable grid control: it keeps cell text, images and colours in tDATA and paints them into
 * off-screen bitmaps shown by picture boxes, one for the body, one each for the row and column
 * headers, and two thin scroll gauges. Row 0 serves as the column header and column 0 as the row
 * header. After Analize_CellSize, a row's height is read from its CELL[0].Height and a column's
 * width from tDATA[0].CELL[C].Width. Scrolling moves the picture boxes instead of redrawing: drags
 * call Table_DotScroll directly, and release runs a decaying inertia loop before
 * Adjust_RowPosition snaps to a row edge. Bitmaps and scroll limits are rebuilt only by
 * ResizeTable, so it has to run after a count or size change, before xUpdate redraws their
 * contents.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace xDataGridView
{
    /// <summary>
    /// User control built from one body picture box that is moved under a fixed viewport, with
    /// header and gauge boxes stacked above it.
    /// </summary>
    public class xDataGraidView : UserControl
    {
        /// <summary>
        /// Row index found by the last mouse press in the body; it stays -1 until the first press.
        /// </summary>
        int _ClickedRow = -1;
        /// <summary>
        /// Passed to Color.FromArgb(int), so it is read as a packed ARGB value with alpha in the
        /// high byte. The default is opaque white.
        /// </summary>
        int _SelectedColor = unchecked((int)0xffffffff);

        int _rCount = 1;    // Count of row (changed by encounter)
        int _cCount = 1;    // Count of column (changed by encounter)
        bool _rHeader = true;   // true:  display RowHeader
        bool _cHeader = true;   // true:  display ClmHeader

        /// <summary>
        /// Scroll-gauge colours: background, bright bevel half and dark bevel half of the thumb.
        /// </summary>
        Color _gBGCOL = Color.FromArgb(80,80,20);
        Color _gBRICOL = Color.FromArgb(120,120,20);
        Color _gDRKCOL = Color.FromArgb(100,100,20);
        /// <summary>
        /// Background of the body and of the corner panel, and also the clear colour for freshly
        /// created header bitmaps.
        /// </summary>
        Color _tBGCOL = Color.FromArgb(220, 220, 220);
        /// <summary>
        /// Header background, used when Draw_Headers clears the header bitmaps.
        /// </summary>
        Color _hBGCOL = Color.FromArgb(180, 200, 180);
        /// <summary>
        /// Light and dark pen colours; every grid line and gauge edge is drawn as a light line
        /// followed by a dark line one pixel over.
        /// </summary>
        Color _BlineCOL = Color.FromArgb(255,255,255);
        Color _DlineCOL = Color.FromArgb(1, 1, 1);



        /// <summary>
        /// Per-cell data. A Black ffCol or fbCol means "not set": drawing then falls back to
        /// ForeColor for text, or leaves the background unfilled.
        /// </summary>
        public struct CELLSTRUCT
        {
            public bool Selected;   // Flag indicate selected

            public Font FON;    // Font of Text string
            public Color ffCol; // Font colour
            public Color fbCol; // Font back colour
            public StringFormat Align; // Text/Image alignment
            /// <summary>
            /// Pixel insets of the text rectangle from the cell's left and top edges, added to the
            /// fixed 2-pixel inset.
            /// </summary>
            public int xOffset;
            public int yOffset;
            /// <summary>
            /// Requested width; Analize_CellSize writes the column maximum into row 0's cell, and
            /// only that copy is used for layout.
            /// </summary>
            public int Width;       // definite for each Raw
            /// <summary>
            /// Requested height; Analize_CellSize writes the row maximum into CELL[0], and only
            /// that copy is used for layout.
            /// </summary>
            public int Height;      // definite for each Cell

            public string Text;
            public Image Img;
        }

        /// <summary>
        /// Holds the cells of one row, so a cell is addressed as tDATA[row].CELL[column].
        /// </summary>
        public struct CLMSTRUCT
        {
            public CELLSTRUCT[] CELL;
        }

        /// <summary>
        /// Edging size of the scroll gauges. Not read here: Draw_ScrollGauge writes its values out.
        /// </summary>
        private const int BfSize = 3;  // Size of Edging

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Body picture box; its Top and Left go negative as the table scrolls, so the control acts
        /// as its viewport.
        /// </summary>
        private System.Windows.Forms.PictureBox Pic;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.PictureBox PicVG;
        private System.Windows.Forms.PictureBox PicHG;
        private System.Windows.Forms.PictureBox PicRH;
        private System.Windows.Forms.PictureBox PicCH;
        /// <summary>
        /// Covers the top-left corner where the row and column header boxes overlap; sized in
        /// Analize_CellSize.
        /// </summary>
        private System.Windows.Forms.Panel panel_Hide;

        /// <summary>
        /// Releases the GDI bitmaps and graphics first, then the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            xDispose();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls added earlier sit above later ones in z-order, so the gauges, corner panel and
        /// headers are drawn over the body box, and the header boxes hide the body's row 0 and
        /// column 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.Pic = new System.Windows.Forms.PictureBox();
            this.timer = new System.Windows.Forms.Timer();
            this.PicVG = new System.Windows.Forms.PictureBox();
            this.PicHG = new System.Windows.Forms.PictureBox();
            this.PicRH = new System.Windows.Forms.PictureBox();
            this.PicCH = new System.Windows.Forms.PictureBox();
            this.panel_Hide = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // Pic
            // 
            this.Pic.Location = new System.Drawing.Point(0, 0);
            this.Pic.Name = "Pic";
            this.Pic.Size = new System.Drawing.Size(114, 114);
            this.Pic.DoubleClick += new System.EventHandler(this.Pic_DoubleClick);
            this.Pic.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Pic_MouseMove);
            this.Pic.Click += new System.EventHandler(this.Pic_Click);
            this.Pic.Resize += new System.EventHandler(this.Pic_Resize);
            this.Pic.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Pic_MouseDown);
            this.Pic.Paint += new System.Windows.Forms.PaintEventHandler(this.Pic_Paint);
            this.Pic.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Pic_MouseUp);
            // 
            // timer
            // 
            this.timer.Interval = 30;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // PicVG
            // 
            this.PicVG.Location = new System.Drawing.Point(139, 0);
            this.PicVG.Name = "PicVG";
            this.PicVG.Size = new System.Drawing.Size(8, 150);
            this.PicVG.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PicG_MouseDown);
            // 
            // PicHG
            // 
            this.PicHG.Location = new System.Drawing.Point(0, 140);
            this.PicHG.Name = "PicHG";
            this.PicHG.Size = new System.Drawing.Size(142, 8);
            this.PicHG.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PicHG_MouseDown);
            // 
            // PicRH
            // 
            this.PicRH.Location = new System.Drawing.Point(0, 119);
            this.PicRH.Name = "PicRH";
            this.PicRH.Size = new System.Drawing.Size(97, 21);
            // 
            // PicCH
            // 
            this.PicCH.Location = new System.Drawing.Point(44, 0);
            this.PicCH.Name = "PicCH";
            this.PicCH.Size = new System.Drawing.Size(87, 20);
            // 
            // panel_Hide
            // 
            this.panel_Hide.Location = new System.Drawing.Point(42, 62);
            this.panel_Hide.Name = "panel_Hide";
            this.panel_Hide.Size = new System.Drawing.Size(54, 22);
            // 
            // xDataGraidView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.PicHG);
            this.Controls.Add(this.PicVG);
            this.Controls.Add(this.panel_Hide);
            this.Controls.Add(this.PicCH);
            this.Controls.Add(this.PicRH);
            this.Controls.Add(this.Pic);
            this.Name = "xDataGraidView";
            this.ResumeLayout(false);
        }

        // Bitmaps and Images
        private Bitmap mBM;
        /// <summary>
        /// Each Bitmap/Image/Graphics trio belongs to one picture box; ResizeTable makes the Image
        /// field the same object as the Bitmap, and the Graphics draws into it.
        /// </summary>
        private Image mIM;
        private Graphics mGR;
        private Bitmap vgBM;
        private Image vgIM;
        private Graphics vgGR;
        private Bitmap hgBM;
        private Image hgIM;
        private Graphics hgGR;
        private Bitmap rhBM;
        private Image rhIM;
        private Graphics rhGR;
        private Bitmap chBM;
        private Image chIM;
        private Graphics chGR;

        // Action parameters
        private int msX;
        /// <summary>
        /// msX/msY hold the press point in control coordinates; after the first drag move they hold
        /// the grabbed point in body coordinates.
        /// </summary>
        private int msY;
        /// <summary>
        /// True from a press until the first drag move, which re-anchors msX/msY.
        /// </summary>
        private bool Clicked;
        /// <summary>
        /// Scroll speeds in pixels per step; a positive vertical value moves the body up to show
        /// later rows.
        /// </summary>
        private int vScrSpd;
        private int hScrSpd;
        /// <summary>
        /// True when the table is taller than three control heights, so the body bitmap holds only
        /// a three-screen window of rows starting at _tTopIndex.
        /// </summary>
        private bool LongList;
        /// <summary>
        /// Width of column 0 and height of row 0 when those headers are shown, else 0.
        /// </summary>
        private int _rhWidth;
        private int _chHeight;

        //=====================================================
        int TotalHeight = 150;
        /// <summary>
        /// Sums of all row heights and column widths, recomputed by Analize_CellSize.
        /// </summary>
        int TotalWidth = 150;

        // indexes of Top position in internal and display
        private int _tTopIndex = 0; // Top index of raw in "present" pos
        /// <summary>
        /// _tTopIndex is the row drawn at y 0 of the body bitmap; _dTopIndex is the row snapped to
        /// the top of the view, counted in the same table indexes.
        /// </summary>
        private int _dTopIndex = 0; // Top index of raw shows

        /// <summary>
        /// Largest top index whose rows still fill the control's height; set by ResizeTable and
        /// used to clamp tTopIndex and the gauge.
        /// </summary>
        private int MaxtTopIndex = 0;

        /// <summary>
        /// Bottom, in body-bitmap pixels, of the drawn rows; Table_DotScroll uses it as the lowest
        /// scroll limit.
        /// </summary>
        private int LastLineY = 0;

        /// <summary>
        /// Table data indexed [row].CELL[column]; its lengths must match rCount and cCount, because
        /// drawing loops use the counts.
        /// </summary>
        public CLMSTRUCT[] tDATA;   // Array of Cell Data

        /// <summary>
        /// Tick counter wrapped to 16 bits by the mask.
        /// </summary>
        private int tCount;

        //-----------------------------------------------------
        public xDataGraidView()
        {
            // Starts from a 1×1 table so tDATA[0].CELL[0], which layout reads for sizes, exists
            // before ResizeTable builds the bitmaps.
            InitializeComponent();

            // Initial value of Table data
            tDATA = new CLMSTRUCT[1];
            tDATA[0].CELL = new CELLSTRUCT[1];

            Init_Cell(0, 0);

            // (Re)Create own elements
            ResizeTable();
        }

        // Release bitmaps, images and graphics
        public void xDispose()
        {
            // Each object is checked for null because ResizeTable creates only the header bitmaps
            // whose header flag is set.
            if (rhBM != null) { rhBM.Dispose(); }
            if (rhIM != null) { rhIM.Dispose(); }
            if (rhGR != null) { rhGR.Dispose(); }

            if (chBM != null) { chBM.Dispose(); }
            if (chIM != null) { chIM.Dispose(); }
            if (chGR != null) { chGR.Dispose(); }

            if (mBM != null) { mBM.Dispose(); }
            if (mIM != null) { mIM.Dispose(); }
            if (mGR != null) { mGR.Dispose(); }

            if (vgBM != null) { vgBM.Dispose(); }
            if (vgIM != null) { vgIM.Dispose(); }
            if (vgGR != null) { vgGR.Dispose(); }
            if (hgBM != null) { hgBM.Dispose(); }
            if (hgIM != null) { hgIM.Dispose(); }
            if (hgGR != null) { hgGR.Dispose(); }
        }

        // Timer interval -> 30ms
        // Timer tick
        private void timer_Tick(object sender, EventArgs e)
        {
            // One inertia step per tick: scroll by the current speeds, move the vertical speed one
            // pixel toward zero, and snap to a row when it stops or an edge is hit.
            tCount = (tCount + 1) & 0xffff;

            int ret = Table_DotScroll(hScrSpd, vScrSpd);

                if (vScrSpd > 0) { vScrSpd--; }
                else { vScrSpd++; }

                // Table_DotScroll returns 0 at the top and 1 at the bottom, so either ends the
                // motion with a snap.
                if ((vScrSpd == 0) || (ret == 0) || (ret == 1))
                {
                    Adjust_RowPosition();
                }
        }

        //-----------------------------------------------------
        // external properties
        // rCount and cCount are read-only in internal -> use these for changing count
        public int rCount
        {
            // Changing either count resizes tDATA and resets every cell to defaults through
            // Set_TableSize; bitmaps are only resized by a later ResizeTable.
            set { _rCount = value; Set_TableSize(_rCount, _cCount); }
            get { return _rCount; }
        }
        public int cCount
        {
            set { _cCount = value; Set_TableSize(_rCount, _cCount); }
            get { return _cCount; }
        }
        
        public bool rHeader
        {
            // The header flags are only stored; they take effect at the next ResizeTable and draw.
            set { _rHeader = value; }
            get { return _rHeader; }
        }
        public bool cHeader
        {
            set { _cHeader = value; }
            get { return _cHeader; }
        }

        public bool hScrBar
        {
            // Maps straight to the horizontal gauge's visibility; ResizeTable reads it to leave 8
            // pixels under the vertical gauge.
            set { PicHG.Visible = value; }
            get { return PicHG.Visible; }
        }

        public Color tBGCOL
        {
            // Colour setters only store the value; the colour appears after the next xUpdate or
            // ResizeTable.
            set { _tBGCOL = value; }
            get { return _tBGCOL; }
        }

        public Color hBGCOL
        {
            set { _hBGCOL = value; }
            get { return _hBGCOL; }
        }

        public Color BlineGCOL
        {
            set { _BlineCOL = value; }
            get { return _BlineCOL; }
        }

        public Color DlineGCOL
        {
            set { _DlineCOL = value; }
            get { return _DlineCOL; }
        }


        public int yScrVal
        {
            // Table_DotScroll(0, 0) re-clamps the new position and moves the row and column
            // headers to match.
            set { Pic.Top = value; Table_DotScroll(0, 0); }
            get { return Pic.Top; }
        }

        public int tTopIndex
        {
            set 
            {
                // Clamped to 0..MaxtTopIndex; for example, with 10 rows of 20 px in a 100-px
                // control, values above 5 become 5.
                _tTopIndex = value;
                if (_tTopIndex < 0) { _tTopIndex = 0; }
                if (_tTopIndex > MaxtTopIndex) { _tTopIndex = MaxtTopIndex; }

                // The top index changes which row sits at y 0 of every bitmap, so all of them are
                // redrawn.
                xUpdate();
            }
            get { return _tTopIndex; }
        }

        public int dTopIndex
        {
            // Row at the top of the view after the last snap; read-only from outside.
            get { return _dTopIndex; }
        }

        public int ClickedRaw
        {
            get { return _ClickedRow; }
        }

        public int RowDispOffset
        {
            // Positive values move the body up; this sets Pic's position directly.
            set { Pic.Top = -value; }
            get { return -Pic.Top; }
        }

        public int SelectedColor
        {
            // Redraws right away so selected cells pick up the new colour.
            set { _SelectedColor = value; xUpdate(); }
            get { return _SelectedColor; }
        }
        //=====================================================

        // UI handling

        private void Pic_Click(object sender, System.EventArgs e)
        {
            // Forwards body-box clicks as clicks on the control itself.
            this.OnClick(e);
        }

        private void Pic_DoubleClick(object sender, System.EventArgs e)
        {
            this.OnDoubleClick(e);
        }


        // not work on mouse
        private void PicG_MouseDown(object sender, MouseEventArgs e)
        {
        }

        // not work on mouse
        private void PicHG_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Records the press point in control coordinates and finds the row under it.
        /// </summary>
        private void Pic_MouseDown(object sender, MouseEventArgs e)
        {
            msX = e.X + Pic.Left;
            msY = e.Y + Pic.Top;
            Clicked = true;

            int tY = 0; // Offset Y
            int i = _dTopIndex;
            // Adds row heights from the displayed top row until they pass the press point; with
            // 20-px rows, _dTopIndex 3 and msY 45, the sums are 20, 40, 60, so row 5 is chosen. A
            // press below the last row leaves i at _rCount.
            for (i = _dTopIndex; i < _rCount; i++)
            {
                tY += tDATA[i].CELL[0].Height;
                if (tY > msY)
                {
                    break;
                }
            }

            // Stored in the field, since the ClickedRaw property has no setter.
            _ClickedRow = i;    // Local variable (attribe is Read-Only)
            this.OnMouseDown(e);
        }

        /// <summary>
        /// Drag scrolling with the left button.
        /// </summary>
        private void Pic_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) { return; }

            // On the first move, the anchor switches to the point in body coordinates under the
            // cursor.
            if (Clicked)
            {
                msY = e.Y;
                msX = e.X;
                Clicked = false;
            }

            // Because e is relative to the moving body box, this difference is how far the grabbed
            // point has drifted from the cursor. For example, dragging up 5 px gives 5, the body
            // moves up 5, and the next event sees 0. The grabbed content therefore stays under the
            // pointer.
            vScrSpd = msY - e.Y;
            hScrSpd = msX - e.X;

            // Here do not check return value
            Table_DotScroll(hScrSpd, vScrSpd);

            // Forces an immediate repaint of the moved boxes instead of waiting for queued paints.
            Pic.Update();
            PicRH.Update();
            PicCH.Update();

            this.OnMouseMove(e);
        }

        // on mouse up -> Scroll until it stops
        private void Pic_MouseUp(object sender, MouseEventArgs e)
        {
            // With no drag move in between, the speed is the distance between press and release,
            // both in control coordinates.
            if (Clicked)
            {
                Clicked = false;
                vScrSpd = msY - (e.Y + Pic.Top);
                hScrSpd = msX - (e.X + Pic.Left);
            }

            // Limits the fling to 30 px per step, so a fling covers at most 30+29+…+1 = 465 px.
            if (vScrSpd > 30) { vScrSpd = 30; }
            if (vScrSpd < -30) { vScrSpd = -30; }
            if (hScrSpd > 30) { hScrSpd = 30; }
            if (hScrSpd < -30) { hScrSpd = -30; }

            int ret;
            // Inertia loop run inside the event handler: each 30 ms step scrolls, repaints with
            // explicit Update calls and slows each speed by 1. A starting speed of 5 moves
            // 5+4+3+2+1 = 15 px in five steps.
            while (true)
            {
                System.Threading.Thread.Sleep(30);

                ret = Table_DotScroll(hScrSpd, vScrSpd);

                Pic.Update();
                PicRH.Update();
                PicCH.Update();

                if (vScrSpd > 0) { vScrSpd--; }
                else if (vScrSpd < 0) { vScrSpd++; }

                if (hScrSpd > 0) { hScrSpd--; }
                else if (hScrSpd < 0) { hScrSpd++; }

                // Ends when both speeds reach zero or Table_DotScroll reports the top or bottom
                // edge; the loop body always runs at least once.
                if ((hScrSpd == 0) && (vScrSpd == 0)) { break; }
                if ((ret == 0) || (ret == 1)) { break; }  // reach to top or bottom
            }

            // Clears any vertical speed the horizontal decay left behind, so a later timer tick
            // does not resume.
            vScrSpd = 0;

            // Snaps the view to the nearest row edge; eY is the row now at the top of the view.
            int eY = Adjust_RowPosition();

            Pic.Update();
            PicRH.Update();
            PicCH.Update();

            // In a long list, the bitmap window is re-based about one screen above the top row, so
            // rows above and below it are available for the next drag.
            if (LongList)
            {
                int tmpY = 0;
                int i;
                // Walks back from the row above eY until the sum passes the control height. With
                // 20-px rows, a 100-px control and eY 12, the walk stops at row 6.
                for (i = eY - 1; i >= 0; i--)
                {
                    tmpY += tDATA[i].CELL[0].Height;
                    if (tmpY > this.Height)
                    {
                        break;
                    }
                }
                // Running past row 0 leaves i at -1, so the window starts at the first row.
                if (i < 0) { i = 0; }
                _tTopIndex = i;
                Draw_Table();
                Draw_Headers();

                // Sums the heights from the new window top to eY so that row eY keeps its place on
                // screen. In the example, rows 6–11 give 120, the two corrections cancel, and
                // Pic.Top becomes -120.
                tmpY = 0;
                for (i = _tTopIndex; i < eY; i++)
                {
                    tmpY += tDATA[i].CELL[0].Height;
                }
                // Adds the top row's height and removes the header row's height, the same header
                // correction Adjust_RowPosition makes.
                tmpY += tDATA[i].CELL[0].Height;
                tmpY -= tDATA[0].CELL[0].Height;

                Pic.Top = -tmpY;
                PicRH.Top = -tmpY;
            }

            this.OnMouseUp(e);
        }

        /// <summary>
        /// Forwards the body's paint event as the control's own OnPaint.
        /// </summary>
        private void Pic_Paint(object sender, PaintEventArgs e)
        {
            this.OnPaint(e);
        }

        private void Pic_Resize(object sender, EventArgs e)
        {
        }

        //=====================================================
        public int AddRaw(int index)
        {
            // Appends one row with as many cells as row 0 has.
            int t_rCount;
            int t_cCount;

            t_rCount = tDATA.Length;
            t_cCount = tDATA[0].CELL.Length;
            // Array.Resize copies the existing rows into a longer array; the new element's CELL is
            // null until the next line.
            Array.Resize(ref tDATA, t_rCount + 1);

            tDATA[t_rCount].CELL = new CELLSTRUCT[t_cCount];
            Init_Cell(t_rCount, t_cCount - 1);
            // Raising _rCount first makes Set_TableSize keep the new row; like every count change,
            // it re-initialises all cells.
            Set_TableSize(++_rCount, _cCount);
            return (0);
        }

        /// <summary>
        /// Adds one column to every row and raises _cCount, so Set_TableSize keeps it. Like every
        /// count change, it resets all cells.
        /// </summary>
        public int AddClm(int index)
        {
            int t_cCount;

            t_cCount = tDATA[0].CELL.Length;
            // Each row's cell array is extended separately, since rows are independent arrays.
            for (int i = 0; i < tDATA.Length; i++)
            {
                Array.Resize(ref tDATA[i].CELL, t_cCount + 1);
                Init_Cell(i, t_cCount);
            }
            Set_TableSize(_rCount, ++_cCount);
            return (0);
        }

        // caution : retuns might have 0 or 1    false : return != 0
        public int Table_DotScroll(int RelX, int RelY)
        {
            // New offsets are the current ones minus the requested steps, so positive arguments
            // scroll toward the end.
            int tmpY = Pic.Top - RelY;
            int tmpX = Pic.Left - RelX;
            // Holds the unclamped top; it is returned as is when no limit applies, so an in-range
            // result is 0 or negative.
            int flag = tmpY;

            // return value : 
            // 0 : up side of table
            // 1 : bottom of table
            // others : inside of table

            // Stopping at LastLineY keeps the view inside the rows actually drawn in the body
            // bitmap. The bottom limits come first, so a table shorter than the control stays
            // at 0.
            if (-tmpY + this.Height > LastLineY)
            {
                tmpY = this.Height - LastLineY;
                vScrSpd = 0;
                flag = 1;
            }
            // Second bottom limit: the body height plus one last-row height. For example, Height
            // 200, LastLineY 500 and Top -280 with RelY 40 gives -320, which is clamped to -300
            // and returns 1.
            if (-tmpY + this.Height > (Pic.Height + tDATA[_rCount - 1].CELL[0].Height))
            {
                tmpY = this.Height - (Pic.Height + tDATA[_rCount - 1].CELL[0].Height);
                vScrSpd = 0;
                flag = 1;
            }
            // The top limit runs last and overrides the bottom ones, returning 0; zeroing the
            // speeds also ends the inertia loops.
            if (tmpY > 0)
            {
                tmpY = 0;
                vScrSpd = 0;
                flag = 0;
            }

            // Horizontal limits keep the body's right edge no further left than the control's
            // right edge; no edge flag is returned for them.
            if (-tmpX + this.Width > Pic.Width)
            {
                tmpX = this.Width - Pic.Width;
                hScrSpd = 0;
            }
            if (tmpX > 0)
            {
                tmpX = 0;
                hScrSpd = 0;
            }

            // ----
            Pic.Top = tmpY;
            // The row header follows vertically and the column header horizontally, so each stays
            // aligned with the body along its own axis.
            Pic.Left = tmpX;
            PicRH.Top = tmpY;
            PicCH.Left = tmpX;
            // ----

            return (flag);
        }


        // Adjust Left/Top position to display per a raw
        private int Adjust_RowPosition()
        {
            // Snaps the view so a row edge sits at the top, and returns the index of the row now
            // at the top.
            if (_tTopIndex < 0) { return -1; }

            // How far the body is scrolled up, in pixels.
            int tmpY = -Pic.Top;

            int tmpH = 0;
            int i = _tTopIndex;
            // Adds row heights from the bitmap's top row until they pass the scroll offset, so i
            // is the row cut by the view's top edge.
            for (i = _tTopIndex; i < _rCount; i++)
            {
                tmpH += tDATA[i].CELL[0].Height;
                if (tmpH > tmpY)
                {
                    break;
                }
            }
            // Set before the early return, so an offset past the last row leaves the displayed
            // index at _rCount.
            _dTopIndex = _rCount;

            if (i >= _rCount) { return (_rCount); }

            // upperoff is how much of row i is scrolled off above; loweroff is how much of it is
            // still showing. With 20-px rows and offset 47, i is 2, upperoff 7 and loweroff 13.
            int upperoff = tmpY - (tmpH - tDATA[i].CELL[0].Height);
            int loweroff = tmpH - tmpY;
            // With a column header, both distances are shifted by the difference between this
            // row's height and the header's; equal heights leave them unchanged.
            if (_cHeader)
            {
                upperoff -= tDATA[i].CELL[0].Height - tDATA[0].CELL[0].Height;
                loweroff += tDATA[i].CELL[0].Height - tDATA[0].CELL[0].Height;
            }

            // Snaps back to the row's top when that is nearer: in the example, Top moves by 7 from
            // -47 to -40 and row 2 is on top.
            if (upperoff < loweroff)
            {
                Pic.Top += upperoff;
                PicRH.Top += upperoff;
                _dTopIndex = i;
                Draw_ScrollGauge();
                return (i);
            }

            // Otherwise scrolls forward to the next row's top edge.
            Pic.Top -= loweroff;
            PicRH.Top -= loweroff;
            _dTopIndex = i + 1;
            Draw_ScrollGauge();
            return (i + 1);
        }

        /// <summary>
        /// Resizes tDATA to rC×cC and sets every cell, old or new, back to defaults, so any cell
        /// content is lost.
        /// </summary>
        private void Set_TableSize(int rC, int cC)
        {
            // Rows added by the resize have null CELL arrays, and Array.Resize creates them.
            Array.Resize(ref tDATA, rC);
            for (int R = 0; R < rC; R++)
            {
                Array.Resize(ref tDATA[R].CELL, cC);

                for (int C = 0; C < cC; C++)
                {
                    Init_Cell(R, C);
                }
            }

            // Recomputes row heights, column widths and totals from the fresh defaults.
            Analize_CellSize();
        }

        /// <summary>
        /// Defaults: no font (use the control's Font), black colours meaning "unset", centred
        /// alignment, no offsets, 40×20 px, empty text and no image.
        /// </summary>
        private void Init_Cell(int R, int C)
        {
            tDATA[R].CELL[C].Selected = false;
            tDATA[R].CELL[C].FON = null;
            tDATA[R].CELL[C].ffCol = Color.Black;
            tDATA[R].CELL[C].fbCol = Color.Black; // Black -> not valid
            tDATA[R].CELL[C].Align = new StringFormat();
            tDATA[R].CELL[C].Align.Alignment = StringAlignment.Center;
            tDATA[R].CELL[C].Align.LineAlignment = StringAlignment.Center;

            tDATA[R].CELL[C].xOffset = 0;
            tDATA[R].CELL[C].yOffset = 0;

            // Default size of a cell, and so of a new row or column, before Analize_CellSize takes
            // the maxima.
            tDATA[R].CELL[C].Width = 40;
            tDATA[R].CELL[C].Height = 20;

            tDATA[R].CELL[C].Text = "";
            tDATA[R].CELL[C].Img = null;   // Image

        }

        /// <summary>
        /// Redraws the body, gauges and headers into their bitmaps, then invalidates and updates
        /// each box so they repaint right away.
        /// </summary>
        public void xUpdate()
        {
            Draw_Table();
            Draw_ScrollGauge();
            Draw_Headers();
            Pic.Invalidate();
            Pic.Update();
            PicVG.Invalidate();
            PicVG.Update();
            PicRH.Invalidate();
            PicRH.Update();
            PicCH.Invalidate();
            PicCH.Update();
        }

        // Draw Table body on Bitmap(mBM)
        private void Draw_Table()
        {
            // Clear with table back color
            mGR.Clear(_tBGCOL);

            // Grid lines are drawn as light/dark pixel pairs over the whole bitmap height or
            // width.
            int i;
            int x = 0;
            int y = 0;

            // Draw vertical line
            Pen LPen = new Pen(_BlineCOL);
            Pen DPen = new Pen(_DlineCOL);
            // Runs to i == _cCount inclusive, so the right edge of the last column also gets a
            // line; the line at x 0 is left out when the row header covers it.
            for (i = 0; i <= _cCount; i++)
            {
                if (!((_rHeader) && (i == 0)))
                {
                    mGR.DrawLine(LPen, x, 0, x, Pic.Height - 1);
                    mGR.DrawLine(DPen, x + 1, 0, x + 1, Pic.Height - 1);
                }
                // Stops before reading a width past the last column.
                if (i == _cCount) { break; }

                x += tDATA[0].CELL[i].Width;
            }

            // Draw horizontal line
            for (i = _tTopIndex; i < _rCount; i++)
            {
                // Horizontal lines start at the bitmap's top row; row 0's top line is left out
                // when the column header covers it.
                if (!((_cHeader) && (i == 0)))
                {
                    mGR.DrawLine(LPen, 1, y, Pic.Width - 2, y);
                    mGR.DrawLine(DPen, 1, y + 1, Pic.Width - 2, y + 1);
                }

                y += tDATA[i].CELL[0].Height;
                // Stops once the lines pass the bitmap's bottom, since rows below are not in this
                // window.
                if (y > Pic.Height)
                {
                    break;
                }
            }
            LPen.Dispose();
            DPen.Dispose();

            // Cell contents are drawn only for a non-negative top index.
            if (_tTopIndex < 0) { return; }

            // Draw text or image in the each cell
            Rectangle r = new Rectangle(0, 0, 1, 1);
            Brush fBrush;   // Default Font Colour Brush
            Brush sBrush;   // Sleceted Colour Brush
            Font font;      // Font

            x = 0;  // offset of x
            y = 0;  // offset of y

            // Fon_col is not black -> default font color
            // Default text brush built from ForeColor's RGB, used when a cell's ffCol is Black.
            fBrush = new SolidBrush(Color.FromArgb(ForeColor.R, ForeColor.G, ForeColor.B));
            // Default text brush built from ForeColor's RGB, used when a cell's ffCol is Black.
            font = Font;

            // Draws each row from the window top down, keeping x and y as the current cell's
            // top-left in bitmap pixels.
            for (i = _tTopIndex; i < _rCount; i++)
            {
                // Row 0 is left blank in the body when the column header is shown, since the
                // header box draws it.
                if (!((_cHeader) && (i == 0)))
                {
                    for (int j = 0; j < _cCount; j++)
                    {
                        // Back ground colour of selected or not
                        r.X = x + 2;
                        // The background fill is inset 2 px inside the grid lines.
                        r.Y = y + 2;
                        r.Width = tDATA[0].CELL[j].Width - 2;
                        r.Height = tDATA[i].CELL[0].Height - 2;

                        // Selection wins over the cell's own background; a Black fbCol means no
                        // fill.
                        if (tDATA[i].CELL[j].Selected)
                        {
                            sBrush = new SolidBrush(Color.FromArgb(_SelectedColor));
                            mGR.FillRectangle(sBrush, r);
                            sBrush.Dispose();
                        }
                        else if (tDATA[i].CELL[j].fbCol != Color.Black)
                        {
                            sBrush = new SolidBrush(tDATA[i].CELL[j].fbCol);
                            mGR.FillRectangle(sBrush, r);
                            sBrush.Dispose();
                        }

                        // The text area takes the cell's offsets in addition to the 2-px inset.
                        r.X = x + tDATA[i].CELL[j].xOffset + 2;
                        r.Y = y + tDATA[i].CELL[j].yOffset + 2;

                        r.Width = tDATA[0].CELL[j].Width - tDATA[i].CELL[j].xOffset - 2;
                        r.Height = tDATA[i].CELL[0].Height - tDATA[i].CELL[j].yOffset - 2;

                        // Text takes priority; an image is drawn only in a cell with empty text.
                        if (tDATA[i].CELL[j].Text != "")
                        {
                            if ((tDATA[i].CELL[j].FON) == null)
                            { font = Font; }
                            else
                            { font = tDATA[i].CELL[j].FON; }

                            if (tDATA[i].CELL[j].ffCol != Color.Black)
                            {
                                Brush font_col = new SolidBrush(tDATA[i].CELL[j].ffCol);
                                mGR.DrawString(tDATA[i].CELL[j].Text, font, font_col, r, tDATA[i].CELL[j].Align);
                                font_col.Dispose();
                            }
                            else
                            {
                                mGR.DrawString(tDATA[i].CELL[j].Text, font, fBrush, r, tDATA[i].CELL[j].Align);
                            }
                        }
                        else if (tDATA[i].CELL[j].Img != null)
                        {
                            // p and q start at the inner top-left corner; m and n are the inner
                            // width and height used to place the image.
                            int p = x + 2;
                            int q = y + 2;
                            int m = tDATA[0].CELL[j].Width - 2;
                            int n = tDATA[i].CELL[0].Height - 2;
                            // Horizontal placement follows Align.Alignment. For example, with a
                            // 40-px column (m 38) and a 16-px image, centre puts it 11 px in, Far
                            // puts it 22 px in, and Near puts it 2 px in.
                            if (tDATA[i].CELL[j].Align.Alignment == StringAlignment.Near)
                            {
                                p = p + 2;
                            }
                            else if (tDATA[i].CELL[j].Align.Alignment == StringAlignment.Far)
                            {
                                p = p + (m - tDATA[i].CELL[j].Img.Width);
                            }
                            else
                            {
                                p = p + ((m - tDATA[i].CELL[j].Img.Width) / 2);
                            }

                            // Vertical placement follows Align.LineAlignment: Near keeps the 2-px
                            // top inset with no extra margin, Far aligns the bottom, and centre
                            // splits the spare height.
                            if (tDATA[i].CELL[j].Align.LineAlignment == StringAlignment.Near)
                            {
                                q = y + 2;
                            }
                            else if (tDATA[i].CELL[j].Align.LineAlignment == StringAlignment.Far)
                            {
                                q = q + (n - tDATA[i].CELL[j].Img.Height);
                            }
                            else
                            {
                                q = q + ((n - tDATA[i].CELL[j].Img.Height) / 2);
                            }
                            mGR.DrawImage(tDATA[i].CELL[j].Img, p, q);
                        }
                        x += tDATA[0].CELL[j].Width;
                    }   // j
                }
                x = 0;
                y += tDATA[i].CELL[0].Height;

                // Stops at the first row that does not end inside the bitmap, so LastLineY keeps
                // the bottom of the last row that fits.
                if (y >= mBM.Height) { break; }
                // After the loop, LastLineY marks where scrolling must stop.
                LastLineY = y;
            }

            // When the whole table fits, the limit is extended by one more last-row height.
            if (LongList == false)
            {
                LastLineY += tDATA[_rCount - 1].CELL[0].Height;
            }
            fBrush.Dispose();

            Pic.Invalidate();
        }


        // Draw headers
        private void Draw_Headers()
        {
            // Draws column 0 into the row-header bitmap and row 0 into the column-header bitmap,
            // using the same line, fill, text and image rules as Draw_Table.
            int i;
            // A hidden header has no bitmap from ResizeTable, so its drawing is skipped.
            if (_rHeader)
            {
                rhGR.Clear(_hBGCOL);

                int y = 0;

                Pen CLPen = new Pen(_BlineCOL);
                Pen CDPen = new Pen(_DlineCOL);

                // Left edge of the row header as a light/dark pair.
                rhGR.DrawLine(CLPen, 0, 0, 0, Pic.Height - 1);
                rhGR.DrawLine(CDPen, 1, 0, 1, Pic.Height - 1);

                // Row lines follow the same window as the body, starting at _tTopIndex, so the
                // header lines up with the body rows.
                for (i = _tTopIndex; i < _rCount; i++)
                {
                    rhGR.DrawLine(CLPen, 1, y, Pic.Width - 2, y);
                    rhGR.DrawLine(CDPen, 1, y + 1, Pic.Width - 2, y + 1);


                    y += tDATA[i].CELL[0].Height;
                    if (y > Pic.Height)
                    {
                        break;
                    }
                }
                CLPen.Dispose();
                CDPen.Dispose();

                if (_tTopIndex < 0) { return; }

                // Draw text or image in the each cell
                Rectangle r = new Rectangle(1, 1, 1, 1);
                Brush fBrush;   // Default Font Colour Brush
                Brush sBrush;   // Sleceted Colour Brush
                Font font;      // Font

                y = 0;  // offset of y

                // Fon_col is not black -> default font color
                fBrush = new SolidBrush(Color.FromArgb(ForeColor.R, ForeColor.G, ForeColor.B));
                font = Font;

                // Each row's column-0 cell is drawn at the header's left edge, at the same y as in
                // the body.
                for (i = _tTopIndex; i < _rCount; i++)
                {
                    r.X = 2;
                    r.Y = y + 2;
                    r.Width = tDATA[0].CELL[0].Width - 2;
                    r.Height = tDATA[i].CELL[0].Height - 2;
                    // Back ground colour of selected or not
                    if (tDATA[i].CELL[0].Selected)
                    {
                        sBrush = new SolidBrush(Color.FromArgb(_SelectedColor));
                        rhGR.FillRectangle(sBrush, r);
                        sBrush.Dispose();
                    }
                    else if (tDATA[i].CELL[0].fbCol != Color.Black)
                    {
                        sBrush = new SolidBrush(tDATA[i].CELL[0].fbCol);
                        rhGR.FillRectangle(sBrush, r);
                        sBrush.Dispose();
                    }

                    // The text area uses the cell's offsets plus the 2-px inset, measured from the
                    // header's left edge.
                    r.X = tDATA[i].CELL[0].xOffset + 2;
                    r.Y = y + tDATA[i].CELL[0].yOffset + 2;

                    r.Width = tDATA[0].CELL[0].Width - tDATA[i].CELL[0].xOffset - 2;
                    r.Height = tDATA[i].CELL[0].Height - tDATA[i].CELL[0].yOffset - 2;

                    if (tDATA[i].CELL[0].Text != "")
                    {
                        if ((tDATA[i].CELL[0].FON) == null)
                        { font = Font; }
                        else
                        { font = tDATA[i].CELL[0].FON; }

                        if (tDATA[i].CELL[0].ffCol != Color.Black)
                        {
                            Brush font_col = new SolidBrush(tDATA[i].CELL[0].ffCol);
                            rhGR.DrawString(tDATA[i].CELL[0].Text, font, font_col, r, tDATA[i].CELL[0].Align);
                            font_col.Dispose();
                        }
                        else
                        {
                            rhGR.DrawString(tDATA[i].CELL[0].Text, font, fBrush, r, tDATA[i].CELL[0].Align);
                        }
                    }
                    else if (tDATA[i].CELL[0].Img != null)
                    {
                        // Image placement uses the same rules as the body, with x fixed at the
                        // header's left edge.
                        int p = 2;
                        int q = y + 2;
                        int m = tDATA[0].CELL[0].Width - 2;
                        int n = tDATA[i].CELL[0].Height - 2;
                        if (tDATA[i].CELL[0].Align.Alignment == StringAlignment.Near)
                        {
                            p = p + 2;
                        }
                        else if (tDATA[i].CELL[0].Align.Alignment == StringAlignment.Far)
                        {
                            p = p + (m - tDATA[i].CELL[0].Img.Width);
                        }
                        else
                        {
                            p = p + ((m - tDATA[i].CELL[0].Img.Width) / 2);
                        }

                        if (tDATA[i].CELL[0].Align.LineAlignment == StringAlignment.Near)
                        {
                            q = y + 2;
                        }
                        else if (tDATA[i].CELL[0].Align.LineAlignment == StringAlignment.Far)
                        {
                            q = q + (n - tDATA[i].CELL[0].Img.Height);
                        }
                        else
                        {
                            q = q + ((n - tDATA[i].CELL[0].Img.Height) / 2);
                        }
                        rhGR.DrawImage(tDATA[i].CELL[0].Img, p, q);
                    }

                    y += tDATA[i].CELL[0].Height;
                    // Stops at the body bitmap's height, the same window the body uses.
                    if (y >= mBM.Height) { break; }
                }

                fBrush.Dispose();

                PicRH.Invalidate();
            }


            // The column header always shows row 0 of the table, whatever _tTopIndex is.
            if (_cHeader)
            {
                chGR.Clear(_hBGCOL);

                int x = 0;

                Pen CLPen = new Pen(_BlineCOL);
                Pen CDPen = new Pen(_DlineCOL);

                // Column boundary lines, including the right edge of the last column.
                for (i = 0; i <= _cCount; i++)
                {
                    chGR.DrawLine(CLPen, x, 0, x, Pic.Height - 1);
                    chGR.DrawLine(CDPen, x + 1, 0, x + 1, Pic.Height - 1);

                    if (i == _cCount) { break; }

                    x += tDATA[0].CELL[i].Width;
                }
                // Top edge of the column header.
                chGR.DrawLine(CLPen, 1, 0, Pic.Width - 2, 0);
                chGR.DrawLine(CDPen, 1, 1, Pic.Width - 2, 1);
                CLPen.Dispose();
                CDPen.Dispose();

                if (_tTopIndex < 0) { return; }

                // Draw text or image in the each cell
                Rectangle r = new Rectangle(1, 1, 1, 1);
                Brush fBrush;   // Default Font Colour Brush
                Brush sBrush;   // Sleceted Colour Brush
                Font font;      // Font

                x = 0;  // offset of x

                // Fon_col is not black -> default font color
                fBrush = new SolidBrush(Color.FromArgb(ForeColor.R, ForeColor.G, ForeColor.B));
                font = Font;

                // Each column's row-0 cell is drawn across the full table width; the header box is
                // then moved horizontally with the body.
                for (i = 0; i < _cCount; i++)
                {
                    r.X = x + 2;
                    r.Y = 2;
                    r.Width = tDATA[0].CELL[i].Width - 2;
                    r.Height = tDATA[0].CELL[0].Height - 2;
                    // Back ground colour of selected or not
                    if (tDATA[0].CELL[i].Selected)
                    {
                        sBrush = new SolidBrush(Color.FromArgb(_SelectedColor));
                        chGR.FillRectangle(sBrush, r);
                        sBrush.Dispose();
                    }
                    else if (tDATA[0].CELL[i].fbCol != Color.Black)
                    {
                        sBrush = new SolidBrush(tDATA[0].CELL[i].fbCol);
                        chGR.FillRectangle(sBrush, r);
                        sBrush.Dispose();
                    }

                    r.X = x + tDATA[0].CELL[i].xOffset + 2;
                    r.Y = tDATA[0].CELL[i].yOffset + 2;

                    r.Width = tDATA[0].CELL[i].Width - tDATA[0].CELL[i].xOffset - 2;
                    r.Height = tDATA[0].CELL[0].Height - tDATA[0].CELL[i].yOffset - 2;

                    if (tDATA[0].CELL[i].Text != "")
                    {
                        if ((tDATA[0].CELL[i].FON) == null)
                        { font = Font; }
                        else
                        { font = tDATA[0].CELL[i].FON; }

                        if (tDATA[0].CELL[i].ffCol != Color.Black)
                        {
                            Brush font_col = new SolidBrush(tDATA[0].CELL[i].ffCol);
                            chGR.DrawString(tDATA[0].CELL[i].Text, font, font_col, r, tDATA[0].CELL[i].Align);
                            font_col.Dispose();
                        }
                        else
                        {
                            chGR.DrawString(tDATA[0].CELL[i].Text, font, fBrush, r, tDATA[0].CELL[i].Align);
                        }
                    }
                    else if (tDATA[0].CELL[i].Img != null)
                    {
                        int p = x + 2;
                        int q = 2;
                        int m = tDATA[0].CELL[i].Width - 2;
                        int n = tDATA[0].CELL[0].Height - 2;
                        if (tDATA[0].CELL[i].Align.Alignment == StringAlignment.Near)
                        {
                            p = p + 2;
                        }
                        else if (tDATA[0].CELL[i].Align.Alignment == StringAlignment.Far)
                        {
                            p = p + (m - tDATA[0].CELL[i].Img.Width);
                        }
                        else
                        {
                            p = p + ((m - tDATA[0].CELL[i].Img.Width) / 2);
                        }

                        if (tDATA[0].CELL[i].Align.LineAlignment == StringAlignment.Near)
                        {
                            q = 2;
                        }
                        else if (tDATA[0].CELL[i].Align.LineAlignment == StringAlignment.Far)
                        {
                            q = q + (n - tDATA[0].CELL[i].Img.Height);
                        }
                        else
                        {
                            q = q + ((n - tDATA[0].CELL[i].Img.Height) / 2);
                        }
                        chGR.DrawImage(tDATA[0].CELL[i].Img, p, q);
                    }

                    x += tDATA[0].CELL[i].Width;
                }

                fBrush.Dispose();

                PicCH.Invalidate();
            }
        }

        // Draw Scroll Gagues into VG (Vertical Gague) and HG (hizonntal Gauge)
        private void Draw_ScrollGauge()
        {
            // Keeps the thumb within range after the table shrinks or the control grows.
            if (_dTopIndex > MaxtTopIndex)
            {
                _dTopIndex = MaxtTopIndex;
            }
            vgGR.Clear(_gBGCOL);

            // Thumb length is the control height scaled by the visible share of the table. Height
            // 200 and TotalHeight 800 give ratio 0.25 and a 48-px thumb after the 2-px trim.
            float ratio = (float)Height / TotalHeight;
            int VgHeight;

            if (ratio >= 1.0)
            {
                VgHeight = Height;
            }
            else
            {
                VgHeight = (int)((Height) * ratio);
            }
            VgHeight = VgHeight - 2;

            // Thumb position is the top row's share of all rows. Row 10 of 40 in a 192-px gauge
            // puts its top at 48 + 2 = 50.
            ratio = (float)_dTopIndex / _rCount;
            // Gauge one

            int VgTop = (int)(PicVG.Height * ratio) + 2;

            // Light and dark lines along the gauge's top edge, then the thumb as eight 1-px
            // columns. Dark on the right and bright on the left, each column trimmed at both ends
            // to give a rounded bevel.
            Pen VgPen = new Pen(_BlineCOL);
            vgGR.DrawLine(VgPen, 0, 0, 7, 0);
            VgPen.Color = _DlineCOL;
            vgGR.DrawLine(VgPen, 0, 1, 7, 1);
            VgPen.Color = _gDRKCOL;
            vgGR.DrawLine(VgPen, 7, VgTop + 3, 7, VgTop + VgHeight - 3);
            vgGR.DrawLine(VgPen, 6, VgTop + 2, 6, VgTop + VgHeight - 2);
            vgGR.DrawLine(VgPen, 5, VgTop + 1, 5, VgTop + VgHeight - 1);
            vgGR.DrawLine(VgPen, 4, VgTop, 4, VgTop + VgHeight);

            VgPen.Color = _gBRICOL;
            vgGR.DrawLine(VgPen, 3, VgTop, 3, VgTop + VgHeight);
            vgGR.DrawLine(VgPen, 2, VgTop + 1, 2, VgTop + VgHeight - 1);
            vgGR.DrawLine(VgPen, 1, VgTop + 2, 1, VgTop + VgHeight - 2);
            vgGR.DrawLine(VgPen, 0, VgTop + 3, 0, VgTop + VgHeight - 3);

            PicVG.Invalidate();
            
            //--------------------------------------------
            // Only display horizontal bar on such state
            if (TotalWidth > this.Width)
            {
                hgGR.Clear(_gBGCOL);
                // The horizontal thumb is sized the same way, from the width and TotalWidth.
                ratio = (float)Width / TotalWidth;
                int HgWidth;

                if (ratio >= 1.0)
                {
                    HgWidth = Width;
                }
                else
                {
                    HgWidth = (int)((Width) * ratio);
                }
                HgWidth = HgWidth - 2;

                // Gauge two
                ratio = -(float)Pic.Left / Pic.Width;

                // Position comes from how far the body box is scrolled left, as a share of its
                // width.
                int HgLeft = (int)(PicHG.Width * ratio) + 2;

                // The same pen is replaced so the horizontal gauge starts from the light colour.
                VgPen.Dispose();
                VgPen = new Pen(_BlineCOL);
                hgGR.DrawLine(VgPen, 0, 0, 0, 7);
                VgPen.Color = _DlineCOL;
                hgGR.DrawLine(VgPen, 1, 0, 1, 7);
                VgPen.Color = _gDRKCOL;
                hgGR.DrawLine(VgPen, HgLeft + 3, 7, HgLeft + HgWidth - 3, 7);
                hgGR.DrawLine(VgPen, HgLeft + 2, 6, HgLeft + HgWidth - 2, 6);
                hgGR.DrawLine(VgPen, HgLeft + 1, 5, HgLeft + HgWidth - 1, 5);
                hgGR.DrawLine(VgPen, HgLeft, 4, HgLeft + HgWidth, 4);

                VgPen.Color = _gBRICOL;
                hgGR.DrawLine(VgPen, HgLeft, 3, HgLeft + HgWidth, 3);
                hgGR.DrawLine(VgPen, HgLeft + 1, 2, HgLeft + HgWidth - 1, 2);
                hgGR.DrawLine(VgPen, HgLeft + 2, 1, HgLeft + HgWidth - 2, 1);
                hgGR.DrawLine(VgPen, HgLeft + 3, 0, HgLeft + HgWidth - 3, 0);

                PicHG.Invalidate();
            }

            VgPen.Dispose();
        }
        //==================================================
        public void ResizeTable()
        {
            // Column widths and row heights are fixed first, since every bitmap below is sized
            // from them.
            Analize_CellSize();

            // Each header bitmap is rebuilt only when its header is shown; otherwise its box is
            // hidden.
            if (_rHeader)
            {
                if (rhBM != null) { rhBM.Dispose(); }
                if (rhIM != null) { rhIM.Dispose(); }
                if (rhGR != null) { rhGR.Dispose(); }

                // Height of rhBM is Height * 3 (the same of Pic)
                if (TotalHeight > (this.Height * 3))
                {
                    // The row-header bitmap is capped at three control heights, matching the body
                    // bitmap so the two stay in step.
                    rhBM = new Bitmap(_rhWidth, this.Height * 3);
                }
                else
                {
                    rhBM = new Bitmap(_rhWidth, TotalHeight);
                }

                // Image and Bitmap fields reference the same object; the Graphics draws into it
                // and the box displays it.
                rhIM = rhBM;

                rhGR = Graphics.FromImage(rhIM);

                rhGR.Clear(_tBGCOL);
                PicRH.Image = rhIM;
                PicRH.Width = rhBM.Width;
                PicRH.Height = rhBM.Height;
                PicRH.Left = 0;
                PicRH.Top = 0;
                PicRH.Visible = true;
            }
            else
            {
                PicRH.Visible = false;
            }

            if (_cHeader)
            {
                if (chBM != null) { chBM.Dispose(); }
                if (chIM != null) { chIM.Dispose(); }
                if (chGR != null) { chGR.Dispose(); }
                // Width of chBM is total Width
                chBM = new Bitmap(TotalWidth, _chHeight);
                // The column-header bitmap spans the full table width and the height of row 0.
                chIM = chBM;
                chGR = Graphics.FromImage(chIM);
                chGR.Clear(_tBGCOL);
                PicCH.Image = chIM;
                PicCH.Width = chBM.Width;
                PicCH.Height = chBM.Height;
                PicCH.Left = 0;
                PicCH.Top = 0;
                PicCH.Visible = true;
            }
            else
            {
                PicCH.Visible = false;
            }

            if (mBM != null) { mBM.Dispose(); }
            if (mIM != null) { mIM.Dispose(); }
            if (mGR != null) { mGR.Dispose(); }

            // Define picture box size
            if (TotalHeight > (this.Height * 3))
            {
                // A table taller than three control heights gets a three-screen window and
                // LongList, so the body bitmap stays bounded however many rows there are.
                mBM = new Bitmap(TotalWidth, this.Height * 3);
                LongList = true;
            }
            else
            {
                mBM = new Bitmap(TotalWidth, TotalHeight);
                LongList = false;
            }

            // The body box takes the bitmap's size, which is what Table_DotScroll clamps against.
            mIM = mBM;

            mGR = Graphics.FromImage(mIM);

            mGR.Clear(_tBGCOL);
            Pic.Image = mIM;
            // size of picbox control
            Pic.Width = mBM.Width;
            Pic.Height = mBM.Height;


            //-----------------------
            // Create Vertical Gauge Image
            if (vgBM != null) { vgBM.Dispose(); }
            if (vgIM != null) { vgIM.Dispose(); }
            if (vgGR != null) { vgGR.Dispose(); }

            // Define picture box size
            if (PicHG.Visible == true)
            {
                // Leaves 8 px at the bottom for the horizontal gauge when it is visible.
                vgBM = new Bitmap(8, this.Height - 8);
            }
            else
            {
                vgBM = new Bitmap(8, this.Height);
            }
            vgIM = vgBM;

            vgGR = Graphics.FromImage(vgIM);

            vgGR.Clear(_gBGCOL);
            PicVG.Image = vgIM;
            // size of picbox control
            PicVG.Width = vgBM.Width;
            PicVG.Height = vgBM.Height;
            // The vertical gauge sits on the right edge.
            PicVG.Left = this.Width - PicVG.Width;
            PicVG.Top = 0;


            //-----------------------
            // Create Horizontal Gagauge Iamge
            if (hgBM != null) { hgBM.Dispose(); }
            if (hgIM != null) { hgIM.Dispose(); }
            if (hgGR != null) { hgGR.Dispose(); }

            // Define picture box size
            hgBM = new Bitmap(this.Width - 8, 8);
            // The horizontal gauge is 8 px tall along the bottom edge, 8 px short of the right
            // side.
            hgIM = hgBM;

            hgGR = Graphics.FromImage(hgIM);

            hgGR.Clear(_gBGCOL);
            PicHG.Image = hgIM;
            // size of picbox control
            PicHG.Width = hgBM.Width;
            PicHG.Height = hgBM.Height;
            PicHG.Left = 0;
            // Placed on the bottom edge.
            PicHG.Top = this.Height - PicHG.Height;


            int i;
            int tY = 0;
            // Adds heights from the last row upward until they reach the control height. With 10
            // rows of 20 px and a 100-px control, it stops at row 5, which becomes MaxtTopIndex.
            for (i = _rCount - 1; i >= 0; i--)
            {
                tY += tDATA[i].CELL[0].Height;
                if (tY >= this.Height)
                {
                    break;
                }
            }
            if (i < 0) { i = 0; }
            // A table shorter than the control runs past row 0, so the limit becomes 0.
            MaxtTopIndex = i;
        }

        /// <summary>
        /// Stores each row's largest cell height in CELL[0].Height and each column's largest cell
        /// width in tDATA[0].CELL[C].Width, summing them into the totals.
        /// </summary>
        private void Analize_CellSize()
        {
            // Get Height of Each raws

            TotalHeight = 0;
            int MaxSize;

            // Example: a row whose cells are 20, 32 and 20 px high becomes 32 px high.
            for (int R = 0; R < _rCount; R++)
            {
                MaxSize = 0;
                for (int C = 0; C < _cCount; C++)
                {
                    if (MaxSize < tDATA[R].CELL[C].Height)
                    {
                        MaxSize = tDATA[R].CELL[C].Height;
                    }
                }

                // The maximum is written back into CELL[0], so later passes include it; the row
                // cannot get shorter than this value unless CELL[0].Height is lowered.
                tDATA[R].CELL[0].Height = MaxSize;
                TotalHeight += MaxSize;
            }

            // Get Width of Each Columns
            TotalWidth = 0;
            for (int C = 0; C < _cCount; C++)
            {
                MaxSize = 0;
                for (int R = 0; R < _rCount; R++)
                {
                    if (MaxSize < tDATA[R].CELL[C].Width)
                    {
                        MaxSize = tDATA[R].CELL[C].Width;
                    }
                }

                // Likewise the column width is written into row 0, and later passes include it.
                tDATA[0].CELL[C].Width = MaxSize;

                TotalWidth += MaxSize;
            }

            // Header thickness is taken from column 0's width and row 0's height, since those
            // cells are the headers.
            _rhWidth = 0;
            if (_rHeader) // = true, Display row header
            {
                _rhWidth = tDATA[0].CELL[0].Width;
            }

            _chHeight = 0;
            if (_cHeader) // = true | false
            {
                _chHeight = tDATA[0].CELL[0].Height;
            }

            // With both headers shown, the corner where they overlap is covered by a panel in the
            // table background colour.
            if ((_rHeader) && (_cHeader))
            {
                panel_Hide.BackColor = _tBGCOL;
                panel_Hide.Top = 0;
                panel_Hide.Left = 0;
                panel_Hide.Width = _rhWidth;
                panel_Hide.Height = _chHeight;
                panel_Hide.Visible = true;
            }
            else
            {
                panel_Hide.Visible = false;
            }
        }
    }
}
