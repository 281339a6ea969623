/*
 * Shows the pages of the current document as a list or as thumbnails, and keeps the selected row
 * in step with Pool.CurPageIdx. LoadFile adds one item per page, each pointing at the placeholder
 * image in slot 0. In thumbnail view, scrolling, resizing, clicks and selection changes call
 * UpdImgs. UpdImgs renders only the visible items and stores their bitmaps in a ring of image-list
 * slots tracked by SlotPage. When a slot is reused, the page that held it goes back to the
 * placeholder.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PdfEditer
{
    public class PageListCtl : System.Windows.Forms.UserControl
    {
        #region new
        /// <summary>
        /// Shared size of every thumbnail and of the placeholder; LoadFile also applies it to the
        /// image list.
        /// </summary>
        public static Size imgSize = new Size(80, 80);
        /// <summary>
        /// SlotPage maps each image-list slot to the page that uses it, with -1 for an empty slot. Slot
        /// 0 is the placeholder, and slots 1 to SlotCount-1 are reused in turn.
        /// </summary>
        readonly int SlotCount = 100;
        int[] SlotPage = null;
        /// <summary>
        /// Next slot for UpdLoop to fill; it runs from 1 to SlotCount-1 and LoadFile resets it.
        /// </summary>
        int SlotIdx = 1;
        /// <summary>
        /// UpdSlt clears this while it selects an item, so the resulting SelectedIndexChanged
        /// neither writes back to Pool.CurPageIdx nor starts an image update.
        /// </summary>
        bool checkItemSelChange = true;
        /// <summary>
        /// UpdImgLoopState is true while UpdLoop runs; StopImgUpd asks that run to stop and start
        /// over with whatever items are visible at that moment.
        /// </summary>
        bool UpdImgLoopState = false;
        bool StopImgUpd = false;
        public void UpdSlt()
        {
            checkItemSelChange = false;
            if (Pool.CurPageIdx < 0)
                lvList.SelectedItems.Clear();
            else
            {
                lvList.Items[Pool.CurPageIdx].EnsureVisible();
                lvList.Items[Pool.CurPageIdx].Selected = true;
            }
            checkItemSelChange = true;
        }
        public void LoadFile(string filename)
        {
            Pool.Info = "Загрузка " + filename;
            Pool.PbValue = 0;
            lvList.Items.Clear();
            imageList1.Images.Clear();
            imageList1.ImageSize = imgSize;

                // A fresh slot table with every slot free. Slot 0 is filled first, so the
                // placeholder is index 0 in the image list.
                SlotPage = new int[SlotCount];
                for (int i = 0; i < SlotPage.Length; i++) SlotPage[i] = -1;
                SlotIdx = 1;
                Bitmap bmp = IOs.GetImgPage();
                // Without a placeholder file, a 1x1 blank bitmap keeps slot 0 occupied, so later
                // slots still line up with image-list indices.
                if (bmp == null) imageList1.Images.Add(new Bitmap(1, 1));
                else {
                    imageList1.Images.Add(new Bitmap(bmp, imgSize));
                    bmp.Dispose();
                }
            lvList.Visible = false;
            for (int i = 0; i < Pool.CurPageCount; i++)
            {
                ListViewItem li = new ListViewItem("Страница#" + (i + 1));
                li.ImageIndex = 0;

                lvList.Items.Add(li);
                // Progress in percent: for 50 pages, i = 25 gives 25*100/50 = 50. It stays below
                // 100 inside the loop.
                Pool.PbValue = (i * 100 / Pool.CurPageCount);
            }
            lvList.Visible = true;
            if (lvList.Items.Count > 0)
                lvList.Items[0].Selected = true;
            UpdImgs();

            Pool.PbValue = 100;
            Pool.Info = "";

            // If rb1 was checked, unchecking it fires rb1_CheckedChanged, and the view is then set
            // to Details anyway. A newly loaded file therefore opens as a plain list, and UpdImgs
            // does nothing until Thumbnail is chosen.
            rb1.Checked = false;
            rb2.Checked = true;
            lvList.View = rb2.Checked ? View.Details : View.LargeIcon;
        }
        void UpdLoop()
        {
            UpdImgLoopState = true;
            StopImgUpd = false;
            try
            {
                int step = 10;
                List<ListViewItem> lis = new List<ListViewItem>();
                // Samples the client area on a 10-pixel grid with GetItemAt, collecting each
                // visible item that still shows the placeholder, once only.
                for (int i = 0; i < lvList.Width; i += step)
                {
                    if (StopImgUpd) 
                        break;
                    for (int j = 0; j < lvList.Height; j += step)
                    {
                        ListViewItem li = lvList.GetItemAt(i, j);
                        if (li != null && !lis.Contains(li) && li.ImageIndex == 0)
                            lis.Add(li);
                    }
                }
            
                for (int i = 0; i < lis.Count; i++)
                {
                    if (StopImgUpd) 
                        break;
                    // Each page is rendered through PDFs.GetPageImg and drawn into an 80x80 bitmap
                    // at the rectangle given by Tools.GenRectangle.
                    Bitmap img1 = PDFs.GetPageImg(lis[i].Index,20);

                    Bitmap img = new Bitmap(imgSize.Width, imgSize.Height);
                    Rectangle rc = Tools.GenRectangle(imgSize, img1.Size);
                    Graphics g = Graphics.FromImage(img);

                    g.DrawImage(img1, rc);
                    g.Save();
                    g.Dispose();
                    img1.Dispose();

                    // If the slot already belongs to a page, that page goes back to the
                    // placeholder and the bitmap is replaced in place. Otherwise Images.Add
                    // appends it, which yields index SlotIdx because slots fill in order from 1.
                    if (SlotPage[SlotIdx] >= 0)
                    {
                        lvList.Items[SlotPage[SlotIdx]].ImageIndex = 0;
                        imageList1.Images[SlotIdx] = img;
                    }
                    else
                        imageList1.Images.Add(img);

                    SlotPage[SlotIdx] = lis[i].Index;
                    lis[i].ImageIndex = SlotIdx;

                    SlotIdx++;
                    // Wraps to 1, never 0, so the placeholder is kept. At most SlotCount-1 thumbnails
                    // are held.
                    if (SlotIdx >= SlotPage.Length) SlotIdx = 1;
                }
            }
            catch (Exception) { }
            // If a stop was requested during the pass, the loop runs again from the start, which
            // clears StopImgUpd; otherwise the running flag is released.
            if (StopImgUpd)
                UpdLoop();
            else
                UpdImgLoopState = false;
        }
        public void UpdImgs()
        {
            // Thumbnails are produced only outside Details view. While a pass is running, a new
            // request just sets StopImgUpd, so the running pass restarts instead of nesting.
            if (lvList.View!=View.Details)
            {
                if (UpdImgLoopState)
                    StopImgUpd = true;
                else
                    UpdLoop();
            }
        }
        /// <summary>
        /// Only a page that currently owns a slot is updated. Slot 0 never matches, since SlotPage[0]
        /// stays -1.
        /// </summary>
        public void SetPageImage(int num, Bitmap map)
        {
            for (int i = 0; i < SlotPage.Length; i++)
                if (SlotPage[i] == num && imageList1.Images.Count > i)
                {
                    imageList1.Images[i] = map;
                    lvList.Invalidate();
                }
        }
        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.IContainer components;

        private void lvList_MouseWheel(object sender, MouseEventArgs e)
        {
            UpdImgs();
        }
        private void lvList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (checkItemSelChange)
            {
                if (lvList.SelectedItems.Count > 0)
                    Pool.CurPageIdx = lvList.SelectedIndices[0];

                UpdImgs();
            }
        }
        private void lvList_Click(object sender, EventArgs e)
        {
            if (lvList.SelectedItems.Count > 0)
                Pool.CurPageIdx = lvList.SelectedIndices[0];
            UpdImgs();
        }
        private void lvList_VScroll(object sender, EventArgs e)
        {
            UpdImgs();
        }
        private void lvList_SizeChanged(object sender, EventArgs e)
        {
            // The column width follows the list width less 5, so 260 gives 255. A list narrower
            // than 10 pixels gives a result under 5, which is replaced by 30.
            int Width = lvList.Width - 5;
            if (Width < 5) Width = 30;
            lvList.Columns[0].Width = Width;
            UpdImgs();
        }

        #region Upd the List Sytle
        private void rb1_CheckedChanged(object sender, EventArgs e)
        {
            // Details view needs the column width refreshed, which lvList_SizeChanged does; its
            // UpdImgs call then has no effect in that view.
            lvList.View = rb1.Checked ? System.Windows.Forms.View.LargeIcon : System.Windows.Forms.View.Details;
            if (lvList.View == View.Details)
                lvList_SizeChanged(sender, e);
            else
                UpdImgs();
        }
        #endregion

        public PageListCtl()
        {
            InitializeComponent();
            lvList.MouseWheel += new MouseEventHandler(lvList_MouseWheel);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private ListViewEx lvList;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Panel pnTitleTitle;
        private System.Windows.Forms.RadioButton rb2;
        private System.Windows.Forms.RadioButton rb1;
        private System.Windows.Forms.Label lbTitle;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnTitleTitle = new System.Windows.Forms.Panel();
            this.rb2 = new System.Windows.Forms.RadioButton();
            this.rb1 = new System.Windows.Forms.RadioButton();
            this.lbTitle = new System.Windows.Forms.Label();
            this.lvList = new PdfEditer.ListViewEx();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.pnTitleTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(200, 200);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pnTitleTitle
            // 
            this.pnTitleTitle.BackColor = System.Drawing.Color.DimGray;
            this.pnTitleTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnTitleTitle.Controls.Add(this.rb2);
            this.pnTitleTitle.Controls.Add(this.rb1);
            this.pnTitleTitle.Controls.Add(this.lbTitle);
            this.pnTitleTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTitleTitle.Location = new System.Drawing.Point(0, 0);
            this.pnTitleTitle.Name = "pnTitleTitle";
            this.pnTitleTitle.Size = new System.Drawing.Size(260, 30);
            this.pnTitleTitle.TabIndex = 3;
            // 
            // rb2
            // 
            this.rb2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rb2.AutoSize = true;
            this.rb2.Font = new System.Drawing.Font("Tahoma", 9F);
            this.rb2.ForeColor = System.Drawing.Color.White;
            this.rb2.Location = new System.Drawing.Point(212, 7);
            this.rb2.Name = "rb2";
            this.rb2.Size = new System.Drawing.Size(43, 18);
            this.rb2.TabIndex = 2;
            this.rb2.Text = "List";
            this.rb2.UseVisualStyleBackColor = true;
            // 
            // rb1
            // 
            this.rb1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rb1.AutoSize = true;
            this.rb1.Checked = true;
            this.rb1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.rb1.ForeColor = System.Drawing.Color.White;
            this.rb1.Location = new System.Drawing.Point(121, 7);
            this.rb1.Name = "rb1";
            this.rb1.Size = new System.Drawing.Size(81, 18);
            this.rb1.TabIndex = 1;
            this.rb1.TabStop = true;
            this.rb1.Text = "Thumbnail";
            this.rb1.UseVisualStyleBackColor = true;
            this.rb1.CheckedChanged += new System.EventHandler(this.rb1_CheckedChanged);
            // 
            // lbTitle
            // 
            this.lbTitle.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbTitle.AutoSize = true;
            this.lbTitle.BackColor = System.Drawing.Color.Transparent;
            this.lbTitle.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lbTitle.ForeColor = System.Drawing.Color.White;
            this.lbTitle.Location = new System.Drawing.Point(4, 7);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(40, 16);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "Страница#";
            // 
            // lvList
            // 
            this.lvList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvList.FullRowSelect = true;
            this.lvList.GridLines = true;
            this.lvList.HideSelection = false;
            this.lvList.LargeImageList = this.imageList1;
            this.lvList.Location = new System.Drawing.Point(0, 30);
            this.lvList.MultiSelect = false;
            this.lvList.Name = "lvList";
            this.lvList.Size = new System.Drawing.Size(260, 265);
            this.lvList.TabIndex = 0;
            this.lvList.UseCompatibleStateImageBehavior = false;
            this.lvList.HScroll += new System.EventHandler(this.lvList_VScroll);
            this.lvList.VScroll += new System.EventHandler(this.lvList_VScroll);
            this.lvList.SelectedIndexChanged += new System.EventHandler(this.lvList_SelectedIndexChanged);
            this.lvList.SizeChanged += new System.EventHandler(this.lvList_SizeChanged);
            this.lvList.Click += new System.EventHandler(this.lvList_Click);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Page Number";
            this.columnHeader1.Width = 70;
            // 
            // PageListCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvList);
            this.Controls.Add(this.pnTitleTitle);
            this.Name = "PageListCtl";
            this.Size = new System.Drawing.Size(260, 295);
            this.pnTitleTitle.ResumeLayout(false);
            this.pnTitleTitle.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
