/*
 * Shows the Gdi objects of one EditPage as list rows of ID and description, and keeps the list
 * selection in step with Pool's current object. LoadPage refills the rows from Pool.GetEditPage.
 * Choosing a row sets Pool.CurObj, and UpdSelect copies Pool.CurGdi back into the list. The
 * lockcode flag is lowered while code changes rows, so those changes are not sent back to Pool.
 * The two delete links remove one object or all of them, and the page thumbnail is then refreshed
 * through Pool.EditerCtl.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PdfEditer
{
    /// <summary>
    /// 页面对象列表
    /// </summary>
    public class ObjListCtl : UserControl
    {

        #region 成员变量

        /// <summary>
        /// 防止递归的锁标志
        /// </summary>
        private bool lockcode;

        /// <summary>
        /// 当前页的编辑对象
        /// </summary>
        private EditPage editPage;

        private System.ComponentModel.IContainer components;
        private Panel pnTitleTitle;
        private Label lbTitle;
        private ListView lvList;
        private ColumnHeader colId;
        private ColumnHeader colDesc;
        private LinkLabel lbDelAll;
        private LinkLabel lblDelete;

        #endregion

        #region 构造函数

        /// <summary>
        /// lockcode starts true, so selections made by the user are sent to Pool from the start.
        /// </summary>
        public ObjListCtl()
        {
            lockcode = true;
            editPage = null;
            this.components = null;
            this.InitializeComponent();
        }

        #endregion

        #region 公有方法

        /// <summary>
        /// 通过ID寻找项
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ListViewItem GetItemById(string id)
        {
            // Matches on the first column, which AddObj fills with the object's ID. Returns the
            // first matching row, or null.
            int i = 0;
            while (i < lvList.Items.Count)
            {
                if (lvList.Items[i].SubItems[0].Text.Equals(id))
                {
                    break;
                }
                i++;
            }

            if (i == lvList.Items.Count)
                return null;

            return lvList.Items[i];
        }

        /// <summary>
        /// 将当前对象的选中状态显示在列表中
        /// </summary>
        public void UpdSelect()
        {
            // With lockcode lowered, selecting the row here does not make
            // lvList_SelectedIndexChanged reassign Pool.CurObj. If the object has no row, the list
            // selection is left as it was.
            lockcode = false;
            if (Pool.CurGdi == null)
                lvList.SelectedItems.Clear();
            else
            {
                ListViewItem i = GetItemById(Pool.CurGdi.ID);
                if (i != null)
                {
                    i.Selected = true;
                    i.EnsureVisible();
                }

            }
            lockcode = true;
        }

        /// <summary>
        /// 添加对象
        /// </summary>
        /// <param name="obj"></param>
        public void AddObj(PdfObj obj)
        {
            // Non-Gdi objects get no row. Because of this, every row ID belongs to a Gdi object.
            if (obj.PdfType == PdfObjTypes.Gdi)
            {

                GdiObj m = (obj as GdiObj);
                ListViewItem i = new ListViewItem(new string[2] { m.ID, m.GetDesctript() });
                lvList.Items.Add(i);

                // A single add while lockcode is true makes the new object current. LoadPage
                // lowers the flag, so a bulk load does not move the current object.
                if (lockcode)
                    Pool.CurObj = obj;

            }
        }

        /// <summary>
        /// 定位到最后一项
        /// </summary>
        public void MoveLast()
        {
            // With lockcode true, selecting the last row fires the selection handler, which makes
            // its object current.
            if (lvList.Items.Count > 0)
                lvList.Items[lvList.Items.Count - 1].Selected = true;
        }

        /// <summary>
        /// 删除对象
        /// </summary>
        /// <param name="obj"></param>
        public void DelObj(PdfObj obj)
        {
            ListViewItem i = GetItemById(obj.ID);
            if (i != null)
                i.Remove();

            // When rows remain, the last one is selected and becomes current through the selection
            // handler. When the list is empty, no row can be selected, so the thumbnail is
            // refreshed directly.
            if (lvList.Items.Count > 0)
                lvList.Items[lvList.Items.Count - 1].Selected = true;
            else
                if (Pool.EditerCtl != null) Pool.EditerCtl.UpdPageImage();

        }

        /// <summary>
        /// 装载页
        /// </summary>
        /// <param name="num"></param>
        public void LoadPage(int num)
        {
            // The rows are cleared first, so a page without an EditPage shows an empty list.
            lvList.Items.Clear();
            editPage = Pool.GetEditPage(num);
            if (editPage != null)
            {
                // Lowered so that AddObj does not change Pool.CurObj for each object it loads.
                lockcode = false;
                for (int i = 0; i < editPage.Objs.Count; i++)
                {
                    AddObj(editPage.Objs[i]);
                }
                lockcode = true;
            }
        }
        #endregion

        #region 事件处理

        /// <summary>
        /// Acts only while lockcode is true. An empty selection or a missing page clears the
        /// current object.
        /// </summary>
        private void lvList_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Rows hold only Gdi objects, so the row's ID (its first column) finds the object in
            // editPage.Objs.
            if (lockcode)
                if (lvList.SelectedItems.Count == 0 || editPage == null)
                    Pool.CurObj = null;
                else
                    Pool.CurObj = editPage.GetObj(lvList.SelectedItems[0].Text);
        }

        private void lbDelAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The list rows and the page's object list are both cleared. The current object is
            // dropped and the thumbnail is redrawn from the cleared page.
            if (MessageBox.Show("Вы уверены, что хотите удалить все объекты?", "Очистить", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                lvList.Items.Clear();
                if (editPage != null)
                    editPage.Objs.Clear();
                Pool.CurObj = null;
                if (Pool.EditerCtl != null) Pool.EditerCtl.UpdPageImage();

            }
        }

        private void lblDelete_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (Pool.CurObj != null)
            {
                Pool.DelObj(Pool.CurObj);
                // After deletion, the object in the last row becomes current.
                if (lvList.SelectedItems.Count == 0 || editPage == null)
                    Pool.CurObj = null;
                else
                    Pool.CurObj = editPage.GetObj(lvList.Items[lvList.Items.Count - 1].Text);
            }
        }
        #endregion

        #region 扩展代码

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a title bar holding the two delete links, plus a details-view ListView with ID
        /// and description columns that allows only one row to be selected. The handlers are wired
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnTitleTitle = new Panel();
            this.lblDelete = new LinkLabel();
            this.lbDelAll = new LinkLabel();
            this.lbTitle = new Label();
            this.lvList = new ListView();
            this.colId = new ColumnHeader();
            this.colDesc = new ColumnHeader();
            this.pnTitleTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnTitleTitle
            // 
            this.pnTitleTitle.BackColor = Color.DimGray;
            this.pnTitleTitle.BorderStyle = BorderStyle.FixedSingle;
            this.pnTitleTitle.Controls.Add(this.lblDelete);
            this.pnTitleTitle.Controls.Add(this.lbDelAll);
            this.pnTitleTitle.Controls.Add(this.lbTitle);
            this.pnTitleTitle.Dock = DockStyle.Top;
            this.pnTitleTitle.Location = new Point(0, 0);
            this.pnTitleTitle.Name = "pnTitleTitle";
            this.pnTitleTitle.Size = new Size(260, 30);
            this.pnTitleTitle.TabIndex = 4;
            // 
            // lblDelete
            // 
            this.lblDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblDelete.AutoSize = true;
            this.lblDelete.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDelete.ForeColor = Color.White;
            this.lblDelete.LinkColor = Color.White;
            this.lblDelete.Location = new Point(102, 7);
            this.lblDelete.Name = "lblDelete";
            this.lblDelete.Size = new Size(95, 14);
            this.lblDelete.TabIndex = 7;
            this.lblDelete.TabStop = true;
            this.lblDelete.Text = "Удалить выбранное";
            this.lblDelete.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblDelete_LinkClicked);
            // 
            // lbDelAll
            // 
            this.lbDelAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lbDelAll.AutoSize = true;
            this.lbDelAll.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbDelAll.ForeColor = Color.White;
            this.lbDelAll.LinkColor = Color.White;
            this.lbDelAll.Location = new Point(203, 7);
            this.lbDelAll.Name = "lbDelAll";
            this.lbDelAll.Size = new Size(49, 14);
            this.lbDelAll.TabIndex = 6;
            this.lbDelAll.TabStop = true;
            this.lbDelAll.Text = "Очистить все";
            this.lbDelAll.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lbDelAll_LinkClicked);
            // 
            // lbTitle
            // 
            this.lbTitle.Anchor = AnchorStyles.Left;
            this.lbTitle.AutoSize = true;
            this.lbTitle.BackColor = Color.Transparent;
            this.lbTitle.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbTitle.ForeColor = Color.White;
            this.lbTitle.Location = new Point(4, 7);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new Size(50, 16);
            this.lbTitle.TabIndex = 0;
            this.lbTitle.Text = "Объект";
            // 
            // lvList
            // 
            this.lvList.Columns.AddRange(new ColumnHeader[] { this.colId, this.colDesc });
            this.lvList.Dock = DockStyle.Fill;
            this.lvList.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lvList.FullRowSelect = true;
            this.lvList.GridLines = true;
            this.lvList.HideSelection = false;
            this.lvList.Location = new Point(0, 30);
            this.lvList.MultiSelect = false;
            this.lvList.Name = "lvList";
            this.lvList.ShowItemToolTips = true;
            this.lvList.Size = new Size(260, 442);
            this.lvList.TabIndex = 5;
            this.lvList.UseCompatibleStateImageBehavior = false;
            this.lvList.View = View.Details;
            this.lvList.SelectedIndexChanged += new EventHandler(this.lvList_SelectedIndexChanged);
            // 
            // colId
            // 
            this.colId.Text = "ID";
            // 
            // colDesc
            // 
            this.colDesc.Text = "Описание";
            this.colDesc.Width = 193;
            // 
            // ObjListCtl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lvList);
            this.Controls.Add(this.pnTitleTitle);
            this.Name = "ObjListCtl";
            this.Size = new Size(260, 472);
            this.pnTitleTitle.ResumeLayout(false);
            this.pnTitleTitle.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
