namespace xDataGridView
{
    partial class xDataGridView
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージュ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            xDispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.Pic = new System.Windows.Forms.PictureBox();
            this.PicVG = new System.Windows.Forms.PictureBox();
            this.panel_Hide = new System.Windows.Forms.Panel();
            this.PicCH = new System.Windows.Forms.PictureBox();
            this.PicRH = new System.Windows.Forms.PictureBox();
            this.PicHG = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.Pic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicVG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicCH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicRH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicHG)).BeginInit();
            this.SuspendLayout();
            // 
            // Pic
            // 
            this.Pic.Location = new System.Drawing.Point(0, 0);
            this.Pic.Name = "Pic";
            this.Pic.Size = new System.Drawing.Size(114, 114);
            this.Pic.TabIndex = 0;
            this.Pic.TabStop = false;
            this.Pic.DoubleClick += new System.EventHandler(this.pic_DoubleClick);
            this.Pic.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pic_MouseMove);
            this.Pic.Click += new System.EventHandler(this.pic_Click);
            this.Pic.Resize += new System.EventHandler(this.pic_Resize);
            this.Pic.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pic_MouseDown);
            this.Pic.Paint += new System.Windows.Forms.PaintEventHandler(this.pic_Paint);
            this.Pic.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pic_MouseUp);
            // 
            // PicVG
            // 
            this.PicVG.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.PicVG.BackColor = System.Drawing.Color.Red;
            this.PicVG.Location = new System.Drawing.Point(142, 0);
            this.PicVG.Name = "PicVG";
            this.PicVG.Size = new System.Drawing.Size(8, 150);
            this.PicVG.TabIndex = 1;
            this.PicVG.TabStop = false;
            this.PicVG.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PicVG_MouseDown);
            // 
            // panel_Hide
            // 
            this.panel_Hide.Location = new System.Drawing.Point(34, 57);
            this.panel_Hide.Name = "panel_Hide";
            this.panel_Hide.Size = new System.Drawing.Size(48, 25);
            this.panel_Hide.TabIndex = 2;
            // 
            // PicCH
            // 
            this.PicCH.Location = new System.Drawing.Point(61, 3);
            this.PicCH.Name = "PicCH";
            this.PicCH.Size = new System.Drawing.Size(75, 27);
            this.PicCH.TabIndex = 3;
            this.PicCH.TabStop = false;
            // 
            // PicRH
            // 
            this.PicRH.Location = new System.Drawing.Point(0, 101);
            this.PicRH.Name = "PicRH";
            this.PicRH.Size = new System.Drawing.Size(45, 49);
            this.PicRH.TabIndex = 4;
            this.PicRH.TabStop = false;
            // 
            // PicHG
            // 
            this.PicHG.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.PicHG.BackColor = System.Drawing.Color.Red;
            this.PicHG.Location = new System.Drawing.Point(71, 140);
            this.PicHG.Name = "PicHG";
            this.PicHG.Size = new System.Drawing.Size(54, 10);
            this.PicHG.TabIndex = 5;
            this.PicHG.TabStop = false;
            this.PicHG.Visible = false;
            this.PicHG.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PicHG_MouseDown);
            // 
            // xDataGridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.PicHG);
            this.Controls.Add(this.PicVG);
            this.Controls.Add(this.panel_Hide);
            this.Controls.Add(this.PicRH);
            this.Controls.Add(this.PicCH);
            this.Controls.Add(this.Pic);
            this.Cursor = System.Windows.Forms.Cursors.NoMove2D;
            this.Name = "xDataGridView";
            this.Resize += new System.EventHandler(this.xDataGridView_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.Pic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicVG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicCH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicRH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicHG)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
