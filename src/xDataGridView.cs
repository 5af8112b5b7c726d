/*
 * Renders a scrollable grid into off-screen bitmaps shown by picture boxes: Pic holds the table
 * body, PicRH and PicCH the row and column headers, PicVG and PicHG the scroll gauges, and
 * panel_Hide covers the corner where both headers meet. Cell data lives in tDATA, one element per
 * row; after Analize_CellSize each row's height sits in its column-0 cell and each column's width
 * in its row-0 cell, and the drawing and scrolling code reads only those. ResizeTable reallocates
 * the bitmaps from the current sizes and must run before xUpdate draws into them. Scrolling moves
 * the picture boxes instead of redrawing: a left-button drag pulls the table, release runs a
 * decaying inertia loop, then the view snaps to a row edge. Tables taller than three control
 * heights get only a window of rows, starting at _tTopIndex, rendered and re-rendered after each
 * release.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;


namespace xDataGridView
{
    public partial class xDataGridView : UserControl
    {
        /// <summary>
        /// One cell's content and style. Because this is a struct, edits must go through the array
        /// element, as in tDATA[r].CELL[c].Text = "a", and not through a copy.
        /// </summary>
        public struct CELLSTRUCT
        {
            /// <summary>
            /// When true the cell is filled with SelectedColor instead of fbCol.
            /// </summary>
            public bool Selected;
            /// <summary>
            /// Null means the control's Font is used.
            /// </summary>
            public Font FON;
            /// <summary>
            /// Text colour; Color.Black means the control's ForeColor brush is used instead.
            /// </summary>
            public Color ffCol;
            /// <summary>
            /// Background fill; Color.Black means no fill is drawn.
            /// </summary>
            public Color fbCol;
            /// <summary>
            /// Governs both text alignment and image placement inside the cell; Init_Cell gives
            /// each cell its own instance.
            /// </summary>
            public StringFormat Align;
            /// <summary>
            /// Shift the text rectangle right and down inside the cell; image placement ignores
            /// them.
            /// </summary>
            public int xOffset;
            public int yOffset;
            /// <summary>
            /// Per-cell request; Analize_CellSize writes the column's maximum into the row-0 cell,
            /// which is the value drawing uses.
            /// </summary>
            public int Width;
            /// <summary>
            /// Per-cell request; Analize_CellSize writes the row's maximum into the column-0 cell,
            /// which is the value drawing and hit testing use.
            /// </summary>
            public int Height;
            /// <summary>
            /// An empty string means no text; the image is drawn only then.
            /// </summary>
            public string Text;
            public System.Drawing.Image Img;
        };

        /// <summary>
        /// Each tDATA element is one row; CELL is indexed by column.
        /// </summary>
        public struct CLMSTRUCT
        {
            public CELLSTRUCT[] CELL;
        };

        /// <summary>
        /// Row index from the last press in Pic; stays -1 until the first press.
        /// </summary>
        private int _ClickedRow = -1;
        /// <summary>
        /// Passed to Color.FromArgb(int), where the top byte is alpha. The default is opaque
        /// white.
        /// </summary>
        private int _SelectedColor = unchecked((int)0xffffffff);
        /// <summary>
        /// Must match tDATA.Length; Set_TableSize keeps the two in step.
        /// </summary>
        private int _rCount = 1;
        private int _cCount = 1;
        private bool _rHeader = true;
        private bool _cHeader = true;
        /// <summary>
        /// Gauge background, then the bright and dark edges of the gauge thumb.
        /// </summary>
        private Color _gBGCOL = Color.FromArgb(80, 80, 20);
        private Color _gBRICOL = Color.FromArgb(120, 120, 20);
        private Color _gDRKCOL = Color.FromArgb(100, 100, 20);
        /// <summary>
        /// Table background, also used to clear fresh header bitmaps and for panel_Hide.
        /// </summary>
        private Color _tBGCOL = Color.FromArgb(220, 220, 220);
        private Color _hBGCOL = Color.FromArgb(180, 200, 180);
        /// <summary>
        /// Grid lines are drawn as a bright line followed by a dark one a pixel further, giving a
        /// bevelled edge.
        /// </summary>
        private Color _BlineCOL = Color.FromArgb(255, 255, 255);
        private Color _DlineCOL = Color.FromArgb(001, 001, 001);

        /// <summary>
        /// Gauges are BfSize * 2 + 2 = 8 pixels thick, and the thumb ends are rounded over BfSize
        /// pixels.
        /// </summary>
        private const int BfSize = 3;

        /// <summary>
        /// Setting either count calls Set_TableSize, which re-initialises every cell, so all
        /// existing content is reset; bitmaps are not reallocated until ResizeTable.
        /// </summary>
        public int rCount { get { return _rCount; } set { _rCount = value; Set_TableSize(_rCount, _cCount); } }
        public int cCount { get { return _cCount; } set { _cCount = value; Set_TableSize(_rCount, _cCount); } }
        /// <summary>
        /// Only stored; the change shows after the next ResizeTable and redraw.
        /// </summary>
        public bool rHeader { get { return _rHeader; } set { _rHeader = value; } }
        public bool cHeader { get { return _cHeader; } set { _cHeader = value; } }
        /// <summary>
        /// ResizeTable reads this to shorten the vertical gauge by 8 pixels so the two gauges do
        /// not overlap.
        /// </summary>
        public bool hScrBar { get { return PicHG.Visible; } set { PicHG.Visible = value; } }
        public Color tBGCOL { get { return _tBGCOL; } set { _tBGCOL = value; } }
        public Color hBGCOL { get { return _hBGCOL; } set { _hBGCOL = value; } }
        public Color BlineGCOL { get { return _BlineCOL; } set { _BlineCOL = value; } }
        public Color DlineGCOL { get { return _DlineCOL; } set { _DlineCOL = value; } }


        /// <summary>
        /// Table_DotScroll(0, 0) clamps the new offset to the scroll limits and moves the row
        /// header to match.
        /// </summary>
        public int yScrVal { get { return Pic.Top; } set { Pic.Top = value; Table_DotScroll(0, 0); } }
        /// <summary>
        /// Clamped to 0..MaxtTopIndex, e.g. with MaxtTopIndex 2 a value of 5 becomes 2, then the
        /// whole control is redrawn from that row.
        /// </summary>
        public int tTopIndex { get { return _tTopIndex; } set { _tTopIndex = value; if (_tTopIndex < 0) _tTopIndex = 0; if (_tTopIndex > MaxtTopIndex) _tTopIndex = MaxtTopIndex; xUpdate(); } }
        /// <summary>
        /// Row snapped to the top of the view by the last release; Draw_ScrollGauge also limits it
        /// to MaxtTopIndex.
        /// </summary>
        public int dTopIndex { get { return _dTopIndex; } }

        public int ClickedRaw { get { return _ClickedRow; } }

        /// <summary>
        /// RowHeader下端とテーブル最上端のずれをピクセル単位で設定/取得を行う
        /// </summary>
        public int RowDispOffset { get { return -Pic.Top; } set { Pic.Top = -value; } }
        /// <summary>
        /// Setting it redraws at once, so ResizeTable must already have run.
        /// </summary>
        public int SelectedColor { get { return _SelectedColor; } set { _SelectedColor = value; xUpdate(); } }

        /// <summary>
        /// Clicks on the inner picture box are re-raised as this control's own events.
        /// </summary>
        private void pic_Click(object sender, System.EventArgs e)
        {
            this.OnClick(e);
        }

        private void pic_DoubleClick(object sender, System.EventArgs e)
        {
            this.OnDoubleClick(e);
        }


        private void xDataGridView_Resize(object sender, EventArgs e)
        {

        }

        private void PicVG_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void PicHG_MouseDown(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// msX and msY are kept in control coordinates by adding Pic's offset. The hit test sums
        /// row heights from _dTopIndex until passing msY; e.g. with _dTopIndex 3, 20-pixel rows and
        /// msY 45 the sums are 20, 40, 60, giving row 5. A point below every row leaves _rCount.
        /// </summary>
        private void pic_MouseDown(object sender, MouseEventArgs e)
        {
            msX = e.X + Pic.Left;
            msY = e.Y + Pic.Top;
            Clicked = true;
            int TotalY = 0;
            int i;
            for (i = _dTopIndex; i < _rCount; i++)
            {
                TotalY += tDATA[i].CELL[0].Height;
                if (TotalY > msY) break;
            }
            _ClickedRow = i;

            // e is forwarded unchanged, so its coordinates are relative to Pic, not to this
            // control.
            this.OnMouseDown(e);
        }

        private void pic_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a left-button drag scrolls.
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;

            // The first move after a press re-anchors msX and msY in Pic coordinates, replacing
            // the control coordinates set by the press.
            if (Clicked)
            {
                msY = e.Y;
                msX = e.X;
                Clicked = false;
            }
            // Because Pic moves with the pointer, the anchor point stays under the cursor: if the
            // pointer is 5 pixels below msY in Pic, vScrSpd is -5, Pic.Top grows by 5 and the
            // pointer is back at msY. The last difference becomes the release speed.
            vScrSpd = msY - e.Y;
            hScrSpd = msX - e.X;
            Table_DotScroll(hScrSpd, vScrSpd);
            // Update forces an immediate repaint so the drag tracks the pointer without waiting
            // for the message loop.
            Pic.Update();
            PicRH.Update();
            PicCH.Update();

            this.OnMouseMove(e);
        }

        /// <summary>
        /// Runs inertia scrolling, then snaps to a row edge, then re-renders the row window for
        /// long lists.
        /// </summary>
        private void pic_MouseUp(object sender, MouseEventArgs e)
        {
            // No move since the press, so the speed comes from the press and release points in
            // control coordinates.
            if (Clicked)
            {
                Clicked = false;
                vScrSpd = msY - (e.Y + Pic.Top);
                hScrSpd = msX - (e.X + Pic.Left);
            }

            // Speeds are capped at 30 pixels per step in each direction.
            if (vScrSpd > 30) vScrSpd = 30;
            if (vScrSpd < -30) vScrSpd = -30;
            if (hScrSpd > 30) hScrSpd = 30;
            if (hScrSpd < -30) hScrSpd = -30;

            int flag;
            // Each 30 ms step scrolls by the current speed and brings both speeds one closer to
            // zero. A release at vScrSpd 12 takes 12 steps of 12, 11 ... 1 pixels, 78 in all over
            // about 360 ms. The loop also ends when Table_DotScroll returns 0 or 1 at the top or
            // bottom limit, and it runs on the UI thread, so no other input is handled until it
            // ends.
            do
            {
                Thread.Sleep(30);
                flag = Table_DotScroll(hScrSpd, vScrSpd);
                Pic.Update();
                PicRH.Update();
                PicCH.Update();
                if (vScrSpd > 0)
                {
                    vScrSpd--;
                }
                else if (vScrSpd < 0)
                {
                    vScrSpd++;
                }
                if (hScrSpd > 0)
                {
                    hScrSpd--;
                }
                else if (hScrSpd < 0)
                {
                    hScrSpd++;
                }
                if ((hScrSpd == 0) && (vScrSpd == 0)) break;
            }
            while ((flag != 0) && (flag != 1));
            vScrSpd = 0;

            int hitT;
            // Snaps to the nearest row edge and returns the index of the row now at the top.
            hitT = Adjust_RowPosition();

            Pic.Update();
            PicRH.Update();
            PicCH.Update();

            // Picks a new window start about one control height above the snapped row and
            // re-renders from there. Example: 20-pixel rows, height 150, hitT 50: summing rows 49
            // down to 42 reaches 160, so _tTopIndex is 42.
            if (LongList)
            {
                int offset = 0;
                int i;
                for (i = hitT - 1; i >= 0; i--)
                {
                    offset += tDATA[i].CELL[0].Height;
                    if (offset > this.Height) break;
                }
                if (i < 0) i = 0;
                _tTopIndex = i;
                Draw_Table();
                Draw_Headers();

                // Sums heights from the new window start up to hitT, plus hitT's height minus row
                // 0's, and shifts Pic and PicRH up by that so row hitT is at the top again. In the
                // example, 8 rows of 20 give -160.
                offset = 0;
                i = _tTopIndex;
                for (; i < hitT; i++)
                {
                    offset += tDATA[i].CELL[0].Height;
                }
                offset += tDATA[i].CELL[0].Height - tDATA[0].CELL[0].Height;
                Pic.Top = -offset;
                PicRH.Top = -offset;
            }

            this.OnMouseUp(e);
        }

        private void pic_Paint(object sender, PaintEventArgs e)
        {
            this.OnPaint(e);
        }

        private void pic_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each Bitmap and its Image field refer to the same object; the Graphics draws into it and
        /// the PictureBox shows it.
        /// </summary>
        System.Drawing.Bitmap mBM;
        System.Drawing.Image mIM;
        System.Drawing.Graphics mGR;

        System.Drawing.Bitmap vgBM;
        System.Drawing.Image vgIM;
        System.Drawing.Graphics vgGR;
        System.Drawing.Bitmap hgBM;
        System.Drawing.Image hgIM;
        System.Drawing.Graphics hgGR;

        System.Drawing.Bitmap rhBM;
        System.Drawing.Image rhIM;
        System.Drawing.Graphics rhGR;

        System.Drawing.Bitmap chBM;
        System.Drawing.Image chIM;
        System.Drawing.Graphics chGR;

        /// <summary>
        /// Drag anchor, in control coordinates after a press and in Pic coordinates after the first
        /// move.
        /// </summary>
        private int msX;
        private int msY;
        /// <summary>
        /// True from a press until the first drag move or the release.
        /// </summary>
        private bool Clicked;
        /// <summary>
        /// Current scroll step in pixels; positive values move content up or left.
        /// </summary>
        private int vScrSpd;
        private int hScrSpd;

        /// <summary>
        /// Sums of row heights and column widths, recomputed by Analize_CellSize.
        /// </summary>
        private int TotalHeight = 150;
        private int TotalWidth = 150;

        /// <summary>
        /// True when TotalHeight exceeds three control heights, so the bitmaps hold only a window
        /// of rows.
        /// </summary>
        private bool LongList;
        /// <summary>
        /// Header bitmap sizes: column 0's width and row 0's height, or 0 when that header is off.
        /// </summary>
        private int _rhWidth;
        private int _chHeight;

        /// <summary>
        /// Row drawn at the top of the bitmaps; Pic's origin corresponds to this row.
        /// </summary>
        private int _tTopIndex;
        private int _dTopIndex;
        /// <summary>
        /// Largest top row that still fills the view, computed at the end of ResizeTable.
        /// </summary>
        private int MaxtTopIndex;

        /// <summary>
        /// Bottom of the rendered rows in bitmap pixels; Table_DotScroll uses it as the lower
        /// scroll limit.
        /// </summary>
        private int LastLineY;

        /// <summary>
        /// Callers may edit cells directly; Analize_CellSize through ResizeTable, then xUpdate, are
        /// needed before changes show.
        /// </summary>
        public CLMSTRUCT[] tDATA;

        /// <summary>
        /// Starts as a single default 1x1 cell; ResizeTable builds the bitmaps but nothing is drawn
        /// until xUpdate.
        /// </summary>
        public xDataGridView()
        {
            InitializeComponent();

            tDATA = new CLMSTRUCT[1];
            tDATA[0].CELL = new CELLSTRUCT[1];
            Init_Cell(0, 0);
            ResizeTable();
        }

        /// <summary>
        /// Called from Dispose. Fields are null until ResizeTable first allocates them, hence each
        /// check.
        /// </summary>
        public void xDispose()
        {
            if (rhBM != null) rhBM.Dispose();
            if (rhIM != null) rhIM.Dispose();
            if (rhGR != null) rhGR.Dispose();

            if (chBM != null) chBM.Dispose();
            if (chIM != null) chIM.Dispose();
            if (chGR != null) chGR.Dispose();

            if (mBM != null) mBM.Dispose();
            if (mIM != null) mIM.Dispose();
            if (mGR != null) mGR.Dispose();

            if (vgBM != null) vgBM.Dispose();
            if (vgIM != null) vgIM.Dispose();
            if (vgGR != null) vgGR.Dispose();

            if (hgBM != null) hgBM.Dispose();
            if (hgIM != null) hgIM.Dispose();
            if (hgGR != null) hgGR.Dispose();
        }

        /// <summary>
        /// Appends a row at the end and returns 0. Set_TableSize then re-initialises every cell, so
        /// existing content returns to defaults.
        /// </summary>
        public int AddRaw(int index)
        {
            int rC = tDATA.Length;
            int cC = tDATA[0].CELL.Length;
            Array.Resize(ref tDATA, rC + 1);
            tDATA[rC].CELL = new CELLSTRUCT[cC];
            Init_Cell(rC, cC - 1);

            Set_TableSize(++_rCount, _cCount);
            return 0;
        }

        /// <summary>
        /// Appends a column to every row and returns 0; Set_TableSize again resets all cells.
        /// </summary>
        public int AddClm(int index)
        {
            int cC = tDATA[0].CELL.Length;
            for (int i = 0; i < tDATA.Length; i++)
            {
                Array.Resize(ref tDATA[i].CELL, cC + 1);
                Init_Cell(i, cC);
            }

            Set_TableSize(_rCount, ++_cCount);
            return 0;
        }

        /// <summary>
        /// Moves the table by RelX, RelY pixels within the scroll limits and keeps the headers
        /// aligned. Returns 0 at the top limit, 1 at the bottom limit, and otherwise the new top
        /// offset. Clamping an axis also zeroes that axis's speed, which stops the inertia loop on
        /// it.
        /// </summary>
        public int Table_DotScroll(int RelX, int RelY)
        {
            int newTopS = Pic.Top - RelY;
            int newLftS = Pic.Left - RelX;
            int flag = newTopS;

            // The bottom limit is applied first, so a table shorter than the control stays at 0.
            if (-newTopS + this.Height > LastLineY)
            {
                newTopS = this.Height - LastLineY;
                vScrSpd = 0;
                flag = 1;
            }
            // Also stops before the rendered bitmap, plus one last-row height, runs out.
            if (-newTopS + this.Height > Pic.Height + tDATA[_rCount - 1].CELL[0].Height)
            {
                newTopS = this.Height - (Pic.Height + tDATA[_rCount - 1].CELL[0].Height);
                vScrSpd = 0;
                flag = 1;
            }
            if (newTopS > 0)
            {
                newTopS = 0;
                vScrSpd = 0;
                flag = 0;
            }
            // Horizontal limits: Pic's right edge may not move left of the control's right edge,
            // then its left edge may not pass 0.
            if (-newLftS + this.Width > Pic.Width)
            {
                newLftS = this.Width - Pic.Width;
                hScrSpd = 0;
            }
            if (newLftS > 0)
            {
                newLftS = 0;
                hScrSpd = 0;
            }

            Pic.Top = newTopS;
            Pic.Left = newLftS;

            // The row header follows vertically only and the column header horizontally only.
            PicRH.Top = newTopS;
            PicCH.Left = newLftS;

            return (flag);
        }

        /// <summary>
        /// Snaps the vertical offset to the nearest row boundary. Example: rows of 20 px from index
        /// 0 with scrlY 47 stop at i = 2 (totH 60). Then upperoff = 7 and loweroff = 13, so the
        /// table moves down 7 to show row 2's top, and 2 is returned. Returns -1 if _tTopIndex is
        /// negative, and _rCount if the offset is past the last row.
        /// </summary>
        private int Adjust_RowPosition()
        {
            int i;
            // Rows are summed from _tTopIndex because Pic's top edge corresponds to that row.
            if (_tTopIndex < 0) return (-1);

            int scrlY = -Pic.Top;

            int totH = 0;
            for (i = _tTopIndex; i < _rCount; i++)
            {
                totH += tDATA[i].CELL[0].Height;
                if (totH > scrlY) break;
            }
            // Provisional value. It is overwritten with the row that ends up at the top on both
            // snapping paths and is left as _rCount only when no row was found.
            _dTopIndex = _rCount;

            if (i >= _rCount)
            {
                return (_rCount);
            }

            int upperoff = scrlY - (totH - tDATA[i].CELL[0].Height);
            int loweroff = totH - scrlY;
            // With a column header, both distances shift by row i's height minus row 0's; equal
            // heights leave them unchanged, while a row 10 pixels taller than row 0 moves 10
            // pixels from upperoff to loweroff.
            if (_cHeader) { upperoff -= tDATA[i].CELL[0].Height - tDATA[0].CELL[0].Height; loweroff += tDATA[i].CELL[0].Height - tDATA[0].CELL[0].Height; }
            if (upperoff < loweroff)
            {
                Pic.Top += upperoff;
                PicRH.Top += upperoff;

                _dTopIndex = i;
                Draw_ScrollGauge();
                return (i);
            }
            else
            {
                Pic.Top -= loweroff;
                PicRH.Top -= loweroff;

                _dTopIndex = i + 1;
                Draw_ScrollGauge();
                return (i + 1);
            }
        }

        /// <summary>
        /// Resizes tDATA to rC rows of cC cells and re-initialises every cell, not just the new
        /// ones, then recomputes sizes.
        /// </summary>
        private void Set_TableSize(int rC, int cC)
        {
            Array.Resize(ref tDATA, rC);

            for (int ir = 0; ir < rC; ir++)
            {
                Array.Resize(ref tDATA[ir].CELL, cC);

                for (int ic = 0; ic < cC; ic++)
                {
                    Init_Cell(ir, ic);
                }
            }
            Analize_CellSize();
        }

        /// <summary>
        /// Defaults: 40x20 pixels, centred text, no text or image, and Black colours, which the
        /// drawing code reads as use the default.
        /// </summary>
        private void Init_Cell(int R, int C)
        {
            tDATA[R].CELL[C].Selected = false;
            tDATA[R].CELL[C].FON = null;
            tDATA[R].CELL[C].ffCol = Color.Black;
            tDATA[R].CELL[C].fbCol = Color.Black;
            tDATA[R].CELL[C].Align = new StringFormat();
            tDATA[R].CELL[C].Align.Alignment = StringAlignment.Center;
            tDATA[R].CELL[C].Align.LineAlignment = StringAlignment.Center;
            tDATA[R].CELL[C].xOffset = 0;
            tDATA[R].CELL[C].yOffset = 0;
            tDATA[R].CELL[C].Width = 40;
            tDATA[R].CELL[C].Height = 20;
            tDATA[R].CELL[C].Text = "";
            tDATA[R].CELL[C].Img = null;
        }

        /// <summary>
        /// Redraws every bitmap, then invalidates and updates each picture box so the result shows
        /// before returning.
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

        /// <summary>
        /// Vertical lines go at every column boundary including the right edge, since the loop
        /// draws once more before breaking at cC == _cCount; the x = 0 line is left out when the
        /// row header is shown.
        /// </summary>
        private void Draw_Table()
        {
            mGR.Clear(_tBGCOL);

            int rC, cC;

            int lx = 0;
            int ly = 0;
            Pen BlPen = new Pen(_BlineCOL);
            Pen DbPen = new Pen(_DlineCOL);
            for (cC = 0; ; cC++)
            {
                if (!((_rHeader) && (cC == 0)))
                {
                    mGR.DrawLine(BlPen, lx, 0, lx, Pic.Height - 1);
                    mGR.DrawLine(DbPen, lx + 1, 0, lx + 1, Pic.Height - 1);
                }
                if (cC == _cCount) break;
                lx += tDATA[0].CELL[cC].Width;
            }

            // Row lines start at _tTopIndex and stop once past the bitmap; row 0's line is left
            // out when the column header is shown.
            for (rC = _tTopIndex; rC < _rCount; rC++)
            {
                if (!((_cHeader) && (rC == 0)))
                {
                    mGR.DrawLine(BlPen, 1, ly, Pic.Width - 2, ly);
                    mGR.DrawLine(DbPen, 1, ly + 1, Pic.Width - 2, ly + 1);
                }
                ly += tDATA[rC].CELL[0].Height;
                if (ly > Pic.Height) break;
            }
            BlPen.Dispose();
            DbPen.Dispose();

            if (_tTopIndex < 0) return;

            Rectangle TextRect = new Rectangle(0, 0, 1, 1);
            Brush ftBkBrh;
            Brush TxBrh;
            Font TextFont;

            int px = 0;
            // ForeColor with its alpha dropped, used for text whose ffCol is Black.
            TxBrh = new SolidBrush(Color.FromArgb(this.ForeColor.R, this.ForeColor.G, this.ForeColor.B));
            TextFont = this.Font;
            ly = 0;
            // With a column header, row 0's content is skipped here but ly still advances by its
            // height, leaving that band for PicCH.
            for (rC = _tTopIndex; rC < _rCount; rC++)
            {
                if (!((_cHeader) && (rC == 0)))
                {
                    px = 0;
                    for (cC = 0; cC < _cCount; cC++)
                    {
                        // The background fill is inset 2 pixels from the cell's top-left corner to
                        // stay off the grid lines.
                        TextRect.X = px + 2;
                        TextRect.Y = ly + 2;
                        TextRect.Width = tDATA[0].CELL[cC].Width - 2;
                        TextRect.Height = tDATA[rC].CELL[0].Height - 2;

                        if (tDATA[rC].CELL[cC].Selected)
                        {
                            ftBkBrh = new SolidBrush(Color.FromArgb(_SelectedColor));
                            mGR.FillRectangle(ftBkBrh, TextRect);
                            ftBkBrh.Dispose();
                        }
                        else if (tDATA[rC].CELL[cC].fbCol != Color.Black)
                        {
                            ftBkBrh = new SolidBrush(tDATA[rC].CELL[cC].fbCol);
                            mGR.FillRectangle(ftBkBrh, TextRect);
                            ftBkBrh.Dispose();
                        }


                        // The text rectangle is further shifted by the cell's offsets and shrunk
                        // by the same amount.
                        TextRect.X = px + tDATA[rC].CELL[cC].xOffset + 2;
                        TextRect.Y = ly + tDATA[rC].CELL[cC].yOffset + 2;
                        TextRect.Width = tDATA[0].CELL[cC].Width - tDATA[rC].CELL[cC].xOffset - 2;
                        TextRect.Height = tDATA[rC].CELL[0].Height - tDATA[rC].CELL[cC].yOffset - 2;
                        if (tDATA[rC].CELL[cC].Text != "")
                        {
                            if (tDATA[rC].CELL[cC].FON == null)
                                TextFont = this.Font;
                            else TextFont = tDATA[rC].CELL[cC].FON;

                            if (tDATA[rC].CELL[cC].ffCol != Color.Black)
                            {
                                Brush FcBrh = new SolidBrush(tDATA[rC].CELL[cC].ffCol);
                                mGR.DrawString(tDATA[rC].CELL[cC].Text, TextFont, FcBrh, TextRect, tDATA[rC].CELL[cC].Align);
                                FcBrh.Dispose();
                            }
                            else mGR.DrawString(tDATA[rC].CELL[cC].Text, TextFont, TxBrh, TextRect, tDATA[rC].CELL[cC].Align);
                        }
                        else if (tDATA[rC].CELL[cC].Img != null)
                        {
                            // Image placement follows Align: Near is 2 pixels in, Far puts the
                            // image against the right or bottom edge, and Center centres it, e.g.
                            // a 16-pixel image in a 38-pixel wide area sits 11 pixels in.
                            int ImgX, ImgY, CW, CH;

                            ImgX = px + 2;
                            ImgY = ly + 2;
                            CW = tDATA[0].CELL[cC].Width - 2;
                            CH = tDATA[rC].CELL[0].Height - 2;
                            if (tDATA[rC].CELL[cC].Align.Alignment == StringAlignment.Near)
                                ImgX += 2;
                            else if (tDATA[rC].CELL[cC].Align.Alignment == StringAlignment.Far)
                                ImgX += CW - tDATA[rC].CELL[cC].Img.Width;
                            else ImgX += (CW - tDATA[rC].CELL[cC].Img.Width) / 2;

                            if (tDATA[rC].CELL[cC].Align.LineAlignment == StringAlignment.Near)
                                ImgY = ly + 2;
                            else if (tDATA[rC].CELL[cC].Align.LineAlignment == StringAlignment.Far)
                                ImgY += CH - tDATA[rC].CELL[cC].Img.Height;
                            else ImgY += (CH - tDATA[rC].CELL[cC].Img.Height) / 2;

                            mGR.DrawImage(tDATA[rC].CELL[cC].Img, ImgX, ImgY);
                        }
                        px += tDATA[0].CELL[cC].Width;
                    }
                }
                px = 0;
                ly += tDATA[rC].CELL[0].Height;
                // Rows that run past the bitmap end the loop before LastLineY is set, so LastLineY
                // is the bottom of the last whole row.
                if (ly >= mBM.Height) break;
                LastLineY = ly;
            }
            // In a short list the bitmap height equals the rows' total, so the last row breaks the
            // loop; adding its height gives the full extent. Three 20-pixel rows: LastLineY 20,
            // 40, then the break at 60, plus 20 gives 60.
            if (!LongList) LastLineY += tDATA[_rCount - 1].CELL[0].Height;
            TxBrh.Dispose();

            Pic.Invalidate();
        }

        /// <summary>
        /// Draws the row header from column 0 of each row starting at _tTopIndex, and the column
        /// header from row 0 of each column, using the same fill, text and image rules as
        /// Draw_Table. A negative _tTopIndex returns early and skips the column header as well.
        /// </summary>
        private void Draw_Headers()
        {
            int rC, cC;

            if (_rHeader)
            {

                rhGR.Clear(_hBGCOL);

                int ly = 0;
                Pen BlPen = new Pen(_BlineCOL);
                Pen DbPen = new Pen(_DlineCOL);
                rhGR.DrawLine(BlPen, 0, 0, 0, Pic.Height - 1);
                rhGR.DrawLine(DbPen, 1, 0, 1, Pic.Height - 1);
                // Lines span Pic's width; the narrower header bitmap clips them.
                for (rC = _tTopIndex; rC < _rCount; rC++)
                {
                    rhGR.DrawLine(BlPen, 1, ly, Pic.Width - 2, ly);
                    rhGR.DrawLine(DbPen, 1, ly + 1, Pic.Width - 2, ly + 1);
                    ly += tDATA[rC].CELL[0].Height;
                    if (ly > Pic.Height) break;
                }
                BlPen.Dispose();
                DbPen.Dispose();

                if (_tTopIndex < 0) return;

                Rectangle TextRect = new Rectangle(1, 1, 1, 1);
                Brush ftBkBrh;
                Brush TxBrh;
                Font TextFont;

                TxBrh = new SolidBrush(Color.FromArgb(this.ForeColor.R, this.ForeColor.G, this.ForeColor.B));
                TextFont = this.Font;
                ly = 0;
                // Includes row 0 even with a column header; the corner is under panel_Hide, which
                // was added to Controls before PicRH and so lies in front of it.
                for (rC = _tTopIndex; rC < _rCount; rC++)
                {
                    TextRect.X = 2;
                    TextRect.Y = ly + 2;
                    TextRect.Width = tDATA[0].CELL[0].Width - 2;
                    TextRect.Height = tDATA[rC].CELL[0].Height - 2;

                    if (tDATA[rC].CELL[0].Selected)
                    {
                        ftBkBrh = new SolidBrush(Color.FromArgb(_SelectedColor));
                        rhGR.FillRectangle(ftBkBrh, TextRect);
                        ftBkBrh.Dispose();
                    }
                    else if (tDATA[rC].CELL[0].fbCol != Color.Black)
                    {
                        ftBkBrh = new SolidBrush(tDATA[rC].CELL[0].fbCol);
                        rhGR.FillRectangle(ftBkBrh, TextRect);
                        ftBkBrh.Dispose();
                    }


                    TextRect.X = tDATA[rC].CELL[0].xOffset + 2;
                    TextRect.Y = ly + tDATA[rC].CELL[0].yOffset + 2;
                    TextRect.Width = tDATA[0].CELL[0].Width - tDATA[rC].CELL[0].xOffset - 2;
                    TextRect.Height = tDATA[rC].CELL[0].Height - tDATA[rC].CELL[0].yOffset - 2;
                    if (tDATA[rC].CELL[0].Text != "")
                    {
                        if (tDATA[rC].CELL[0].FON == null)
                            TextFont = this.Font;
                        else TextFont = tDATA[rC].CELL[0].FON;

                        if (tDATA[rC].CELL[0].ffCol != Color.Black)
                        {
                            Brush FcBrh = new SolidBrush(tDATA[rC].CELL[0].ffCol);
                            rhGR.DrawString(tDATA[rC].CELL[0].Text, TextFont, FcBrh, TextRect, tDATA[rC].CELL[0].Align);
                            FcBrh.Dispose();
                        }
                        else rhGR.DrawString(tDATA[rC].CELL[0].Text, TextFont, TxBrh, TextRect, tDATA[rC].CELL[0].Align);
                    }
                    else if (tDATA[rC].CELL[0].Img != null)
                    {
                        int ImgX, ImgY, CW, CH;

                        ImgX = 2;
                        ImgY = ly + 2;
                        CW = tDATA[0].CELL[0].Width - 2;
                        CH = tDATA[rC].CELL[0].Height - 2;
                        if (tDATA[rC].CELL[0].Align.Alignment == StringAlignment.Near)
                            ImgX += 2;
                        else if (tDATA[rC].CELL[0].Align.Alignment == StringAlignment.Far)
                            ImgX += CW - tDATA[rC].CELL[0].Img.Width;
                        else ImgX += (CW - tDATA[rC].CELL[0].Img.Width) / 2;

                        if (tDATA[rC].CELL[0].Align.LineAlignment == StringAlignment.Near)
                            ImgY = ly + 2;
                        else if (tDATA[rC].CELL[0].Align.LineAlignment == StringAlignment.Far)
                            ImgY += CH - tDATA[rC].CELL[0].Img.Height;
                        else ImgY += (CH - tDATA[rC].CELL[0].Img.Height) / 2;

                        rhGR.DrawImage(tDATA[rC].CELL[0].Img, ImgX, ImgY);
                    }
                    ly += tDATA[rC].CELL[0].Height;
                    // rhBM and mBM are created under the same height rule, so mBM's height also
                    // bounds the header.
                    if (ly >= mBM.Height) break;
                }
                TxBrh.Dispose();

                PicRH.Invalidate();
            }

            if (_cHeader)
            {

                chGR.Clear(_hBGCOL);

                int px = 0;
                Pen BlPen = new Pen(_BlineCOL);
                Pen DbPen = new Pen(_DlineCOL);
                // Unlike the table, the line at x = 0 is always drawn here.
                for (cC = 0; ; cC++)
                {
                    chGR.DrawLine(BlPen, px, 0, px, Pic.Height - 1);
                    chGR.DrawLine(DbPen, px + 1, 0, px + 1, Pic.Height - 1);
                    if (cC == _cCount) break;
                    px += tDATA[0].CELL[cC].Width;
                }
                chGR.DrawLine(BlPen, 1, 0, Pic.Width - 2, 0);
                chGR.DrawLine(DbPen, 1, 1, Pic.Width - 2, 1);
                BlPen.Dispose();
                DbPen.Dispose();

                if (_tTopIndex < 0) return;

                Rectangle TextRect = new Rectangle(1, 1, 1, 1);
                Brush ftBkBrh;
                Brush TxBrh;
                Font TextFont;

                TxBrh = new SolidBrush(Color.FromArgb(this.ForeColor.R, this.ForeColor.G, this.ForeColor.B));
                TextFont = this.Font;
                px = 0;
                for (cC = 0; cC < _cCount; cC++)
                {
                    TextRect.X = px + 2;
                    TextRect.Y = 2;
                    TextRect.Width = tDATA[0].CELL[cC].Width - 2;
                    TextRect.Height = tDATA[0].CELL[0].Height - 2;

                    if (tDATA[0].CELL[cC].Selected)
                    {
                        ftBkBrh = new SolidBrush(Color.FromArgb(_SelectedColor));
                        chGR.FillRectangle(ftBkBrh, TextRect);
                        ftBkBrh.Dispose();
                    }
                    else if (tDATA[0].CELL[cC].fbCol != Color.Black)
                    {
                        ftBkBrh = new SolidBrush(tDATA[0].CELL[cC].fbCol);
                        chGR.FillRectangle(ftBkBrh, TextRect);
                        ftBkBrh.Dispose();
                    }


                    TextRect.X = px + tDATA[0].CELL[cC].xOffset + 2;
                    TextRect.Y = tDATA[0].CELL[cC].yOffset + 2;
                    TextRect.Width = tDATA[0].CELL[cC].Width - tDATA[0].CELL[cC].xOffset - 2;
                    TextRect.Height = tDATA[0].CELL[0].Height - tDATA[0].CELL[cC].yOffset - 2;
                    if (tDATA[0].CELL[cC].Text != "")
                    {
                        if (tDATA[0].CELL[cC].FON == null)
                            TextFont = this.Font;
                        else TextFont = tDATA[0].CELL[cC].FON;

                        if (tDATA[0].CELL[cC].ffCol != Color.Black)
                        {
                            Brush FcBrh = new SolidBrush(tDATA[0].CELL[cC].ffCol);
                            chGR.DrawString(tDATA[0].CELL[cC].Text, TextFont, FcBrh, TextRect, tDATA[0].CELL[cC].Align);
                            FcBrh.Dispose();
                        }
                        else chGR.DrawString(tDATA[0].CELL[cC].Text, TextFont, TxBrh, TextRect, tDATA[0].CELL[cC].Align);
                    }
                    else if (tDATA[0].CELL[cC].Img != null)
                    {
                        int ImgX, ImgY, CW, CH;

                        ImgX = px + 2;
                        ImgY = 2;
                        CW = tDATA[0].CELL[cC].Width - 2;
                        CH = tDATA[0].CELL[0].Height - 2;
                        if (tDATA[0].CELL[cC].Align.Alignment == StringAlignment.Near)
                            ImgX += 2;
                        else if (tDATA[0].CELL[cC].Align.Alignment == StringAlignment.Far)
                            ImgX += CW - tDATA[0].CELL[cC].Img.Width;
                        else ImgX += (CW - tDATA[0].CELL[cC].Img.Width) / 2;

                        if (tDATA[0].CELL[cC].Align.LineAlignment == StringAlignment.Near)
                            ImgY = 2;
                        else if (tDATA[0].CELL[cC].Align.LineAlignment == StringAlignment.Far)
                            ImgY += CH - tDATA[0].CELL[cC].Img.Height;
                        else ImgY += (CH - tDATA[0].CELL[cC].Img.Height) / 2;

                        chGR.DrawImage(tDATA[0].CELL[cC].Img, ImgX, ImgY);
                    }
                    px += tDATA[0].CELL[cC].Width;
                }
                TxBrh.Dispose();

                PicCH.Invalidate();
            }
        }

        /// <summary>
        /// Draws the vertical gauge thumb and, when the table is wider than the control, the
        /// horizontal one. Thumb length is the control size times the visible fraction minus 2:
        /// height 150 over TotalHeight 600 gives 37, then 35. Position is the gauge length times
        /// _dTopIndex / _rCount plus 2: row 10 of 30 on a 150-pixel gauge starts at 52.
        /// </summary>
        private void Draw_ScrollGauge()
        {
            //縦スクロールゲージの更新
            if (_dTopIndex > MaxtTopIndex) _dTopIndex = MaxtTopIndex;

            vgGR.Clear(_gBGCOL);

            float ratio = (float)this.Height / TotalHeight;
            int VgHeight;
            if (ratio >= 1)
                VgHeight = this.Height;
            else VgHeight = (int)(this.Height * ratio);
            VgHeight -= BfSize - 1;

            ratio = (float)_dTopIndex / _rCount;
            int GposY = (int)(PicVG.Height * ratio) + BfSize - 1;
            Pen BlPen = new Pen(_BlineCOL);
            // Bright and dark lines along the gauge's top edge.
            vgGR.DrawLine(BlPen, 0, 0, (BfSize * 2) + 1, 0);
            BlPen.Color = _DlineCOL;
            vgGR.DrawLine(BlPen, 0, 1, (BfSize * 2) + 1, 1);

            // Four dark columns on the right and four bright ones on the left, each a pixel
            // shorter towards the edge, draw a rounded bevelled bar.
            BlPen.Color = _gDRKCOL;
            vgGR.DrawLine(BlPen, BfSize * 2 + 1, GposY + BfSize, BfSize * 2 + 1, GposY + VgHeight - BfSize);
            vgGR.DrawLine(BlPen, BfSize * 2, GposY + BfSize - 1, BfSize * 2, GposY + VgHeight - (BfSize - 1));
            vgGR.DrawLine(BlPen, BfSize * 2 - 1, GposY + BfSize - 2, BfSize * 2 - 1, GposY + VgHeight - (BfSize - 2));
            vgGR.DrawLine(BlPen, BfSize * 2 - 2, GposY + BfSize - 3, BfSize * 2 - 2, GposY + VgHeight - (BfSize - 3));
            BlPen.Color = _gBRICOL;
            vgGR.DrawLine(BlPen, BfSize, GposY + BfSize - 3, BfSize, GposY + VgHeight - (BfSize - 3));
            vgGR.DrawLine(BlPen, BfSize - 1, GposY + BfSize - 2, BfSize - 1, GposY + VgHeight - (BfSize - 2));
            vgGR.DrawLine(BlPen, BfSize - 2, GposY + BfSize - 1, BfSize - 2, GposY + VgHeight - (BfSize - 1));
            vgGR.DrawLine(BlPen, BfSize - 3, GposY + BfSize, BfSize - 3, GposY + VgHeight - BfSize);

            PicVG.Invalidate();

            //横スクロールゲージの更新
            if (TotalWidth > this.Width)
            {
                hgGR.Clear(_gBGCOL);

                ratio = (float)this.Width / TotalWidth;
                int HgWidth;
                if (ratio >= 1)
                    HgWidth = this.Width;
                else HgWidth = (int)(this.Width * ratio);
                HgWidth -= BfSize - 1;

                // Position follows Pic's left offset as a fraction of its width, which equals
                // TotalWidth.
                ratio = (float)(-Pic.Left) / Pic.Width;
                int GposX = (int)(PicHG.Width * ratio) + BfSize - 1;
                BlPen.Dispose();
                BlPen = new Pen(_BlineCOL);
                hgGR.DrawLine(BlPen, 0, 0, 0, (BfSize * 2) + 1);
                BlPen.Color = _DlineCOL;
                hgGR.DrawLine(BlPen, 1, 0, 1, (BfSize * 2) + 1);

                BlPen.Color = _gDRKCOL;
                hgGR.DrawLine(BlPen, GposX + BfSize, BfSize * 2 + 1, GposX + HgWidth - BfSize, BfSize * 2 + 1);
                hgGR.DrawLine(BlPen, GposX + BfSize - 1, BfSize * 2, GposX + HgWidth - (BfSize - 1), BfSize * 2);
                hgGR.DrawLine(BlPen, GposX + BfSize - 2, BfSize * 2 - 1, GposX + HgWidth - (BfSize - 2), BfSize * 2 - 1);
                hgGR.DrawLine(BlPen, GposX + BfSize - 3, BfSize * 2 - 2, GposX + HgWidth - (BfSize - 3), BfSize * 2 - 2);
                BlPen.Color = _gBRICOL;
                hgGR.DrawLine(BlPen, GposX + BfSize - 3, BfSize, GposX + HgWidth - (BfSize - 3), BfSize);
                hgGR.DrawLine(BlPen, GposX + BfSize - 2, BfSize - 1, GposX + HgWidth - (BfSize - 2), BfSize - 1);
                hgGR.DrawLine(BlPen, GposX + BfSize - 1, BfSize - 2, GposX + HgWidth - (BfSize - 1), BfSize - 2);
                hgGR.DrawLine(BlPen, GposX + BfSize, BfSize - 3, GposX + HgWidth - BfSize, BfSize - 3);

                PicHG.Invalidate();
            }
            BlPen.Dispose();
        }

        /// <summary>
        /// Recomputes sizes, then rebuilds each bitmap and its Graphics, disposing the old ones
        /// first, and sizes and places each picture box. Bitmap rejects zero or negative sizes, so
        /// the control must be wider than 8 pixels, and taller than 8 while the horizontal gauge is
        /// visible. Nothing is drawn here; call xUpdate afterwards.
        /// </summary>
        public void ResizeTable()
        {
            int rC;

            Analize_CellSize();

            if (_rHeader)
            {
                if (rhBM != null) rhBM.Dispose();
                if (rhIM != null) rhIM.Dispose();
                if (rhGR != null) rhGR.Dispose();
                // Bitmaps are capped at three control heights; the same test sets LongList below,
                // so both bitmaps get the same height.
                if (TotalHeight > this.Height * 3)
                    rhBM = new Bitmap(_rhWidth, this.Height * 3);
                else rhBM = new Bitmap(_rhWidth, TotalHeight);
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
            else PicRH.Visible = false;

            if (_cHeader)
            {
                if (chBM != null) chBM.Dispose();
                if (chIM != null) chIM.Dispose();
                if (chGR != null) chGR.Dispose();
                chBM = new Bitmap(TotalWidth, _chHeight);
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
            else PicCH.Visible = false;

            if (mBM != null) mBM.Dispose();
            if (mIM != null) mIM.Dispose();
            if (mGR != null) mGR.Dispose();
            if (TotalHeight > this.Height * 3)
            {
                mBM = new Bitmap(TotalWidth, this.Height * 3);
                LongList = true;
            }
            else
            {
                mBM = new Bitmap(TotalWidth, TotalHeight);
                LongList = false;
            }
            mIM = mBM;
            mGR = Graphics.FromImage(mIM);
            mGR.Clear(_tBGCOL);
            Pic.Image = mIM;
            Pic.Width = mBM.Width;
            Pic.Height = mBM.Height;

            if (vgBM != null) vgBM.Dispose();
            if (vgIM != null) vgIM.Dispose();
            if (vgGR != null) vgGR.Dispose();
            // With the horizontal gauge visible, the vertical one stops 8 pixels short of the
            // bottom.
            if (PicHG.Visible)
                vgBM = new Bitmap((BfSize * 2) + 2, this.Height - ((BfSize * 2) + 2));
            else
                vgBM = new Bitmap((BfSize * 2) + 2, this.Height);
            vgIM = vgBM;
            vgGR = Graphics.FromImage(vgIM);
            vgGR.Clear(_gBGCOL);
            PicVG.Image = vgIM;
            PicVG.Width = vgBM.Width;
            PicVG.Height = vgBM.Height;
            PicVG.Left = this.Width - PicVG.Width;
            PicVG.Top = 0;

            if (hgBM != null) hgBM.Dispose();
            if (hgIM != null) hgIM.Dispose();
            if (hgGR != null) hgGR.Dispose();
            hgBM = new Bitmap(this.Width - ((BfSize * 2) + 2), (BfSize * 2) + 2);
            hgIM = hgBM;
            hgGR = Graphics.FromImage(hgIM);
            hgGR.Clear(_gBGCOL);
            PicHG.Image = hgIM;
            PicHG.Width = hgBM.Width;
            PicHG.Height = hgBM.Height;
            PicHG.Left = 0;
            PicHG.Top = this.Height - PicHG.Height;

            {
                // Sums row heights from the last row upwards until they fill the control. Ten
                // 20-pixel rows in a 150-pixel control reach 160 at row 2, so MaxtTopIndex is 2; a
                // table shorter than the control gives 0.
                int vs = 0;
                for (rC = _rCount - 1; rC >= 0; rC--)
                {
                    vs += tDATA[rC].CELL[0].Height;
                    if (vs >= this.Height) break;
                }
                if (rC < 0) rC = 0;
                MaxtTopIndex = rC;
            }
        }

        /// <summary>
        /// Reduces per-cell sizes to one height per row, stored in CELL[0].Height, and one width
        /// per column, stored in row 0's cell, and totals them. The stored cell takes part in the
        /// maximum, so a row shrinks only when every cell in it, including column 0, is lowered.
        /// With no columns a row's height becomes 0.
        /// </summary>
        private void Analize_CellSize()
        {
            int cC, rC;

            TotalHeight = 0;
            for (rC = 0; rC < _rCount; rC++)
            {
                int MaxHeight = 0;
                for (cC = 0; cC < _cCount; cC++)
                {
                    if (MaxHeight < tDATA[rC].CELL[cC].Height) MaxHeight = tDATA[rC].CELL[cC].Height;
                }
                tDATA[rC].CELL[0].Height = MaxHeight;
                TotalHeight += MaxHeight;
            }

            TotalWidth = 0;
            for (cC = 0; cC < _cCount; cC++)
            {
                int MaxWidth = 0;
                for (rC = 0; rC < _rCount; rC++)
                {
                    if (MaxWidth < tDATA[rC].CELL[cC].Width) MaxWidth = tDATA[rC].CELL[cC].Width;
                }
                tDATA[0].CELL[cC].Width = MaxWidth;
                TotalWidth += MaxWidth;
            }
            _rhWidth = 0;
            if (_rHeader) _rhWidth = tDATA[0].CELL[0].Width;
            _chHeight = 0;
            if (_cHeader) _chHeight = tDATA[0].CELL[0].Height;
            // panel_Hide covers the top-left corner where the two headers overlap.
            if ((_rHeader) && (_cHeader))
            {
                panel_Hide.BackColor = _tBGCOL;
                panel_Hide.Top = 0;
                panel_Hide.Left = 0;
                panel_Hide.Width = _rhWidth;
                panel_Hide.Height = _chHeight;
                panel_Hide.Visible = true;
            }
            else panel_Hide.Visible = false;
        }

        /// <summary>
        /// Controls created in InitializeComponent; Pic must exist before any property here that
        /// moves or redraws it.
        /// </summary>
        private System.Windows.Forms.PictureBox Pic;
        private System.Windows.Forms.PictureBox PicVG;
        private System.Windows.Forms.Panel panel_Hide;
        private System.Windows.Forms.PictureBox PicCH;
        private System.Windows.Forms.PictureBox PicRH;
        private System.Windows.Forms.PictureBox PicHG;
    }
}
