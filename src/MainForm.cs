/*
 * Builds the main window: a toolbar, a status bar, the page list on the left, the object list on
 * the right and a scrolling panel holding the edit control. The constructor registers these
 * controls in Pool before Pool.Init, and the toolbar handlers write the chosen tool, colour,
 * thickness, dash style and font into Pool. Tool buttons carry their UserCtlType in Tag, which
 * both the shared tool handler and the update methods read. The Upd methods set button states from
 * Pool's current file, tool and selected object.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PdfEditer
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the controls exist; Pool.Init comes last, once all
            // of them are registered.
            Pool.MainFrm = this;
            Pool.PageLsCtl = pageListCtl;
            Pool.ObjLsCtl = objListCtl;
            Pool.EditerCtl = editCtl;
            Pool.Init();
        }

        #region 界面更新
        /// <summary>
        /// 选中当前工具的按钮
        /// </summary>
        public void UpdCtlType()
        {
            // Only buttons tagged with a tool are touched: the one matching Pool.CtlType is
            // checked and the rest unchecked.
            foreach (ToolStripItem item in tsMain.Items)
                if (item.Tag is UserCtlType)
                    ((ToolStripButton)item).Checked = (UserCtlType)item.Tag == Pool.CtlType;
        }

        /// <summary>
        /// 有打开的文档时才可用的命令
        /// </summary>
        public void UpdCtl()
        {
            // A document counts as open when it has pages; Open, colour, thickness, dash, font and
            // the all-pages button keep their state here.
            bool open = Pool.CurPageCount > 0;
            tsbtSave.Enabled = open;
            tsbtAround.Enabled = open;
            foreach (ToolStripItem item in tsMain.Items)
                if (item.Tag is UserCtlType)
                    item.Enabled = open;
        }

        /// <summary>
        /// 当前对象的命令
        /// </summary>
        public void UpdCtlElmt()
        {
            tsbtOther.Enabled = Pool.CurObj != null;
            // Checked only while a selected object is shown on the other pages too.
            tsbtOther.Checked = Pool.CurObj != null && Pool.CurObj.ShowAtOtherPage;
        }
        #endregion

        #region 事件处理
        private void tsbtOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "PDF files(*.pdf)|*.pdf";
            // Cancelling leaves the current file unchanged.
            if (dlg.ShowDialog() == DialogResult.OK)
                Pool.CurFile = dlg.FileName;
            dlg.Dispose();
        }

        private void tsbtSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "PDF files(*.pdf)|*.pdf";
            // SavePDF runs only after OK, and the status line reports success only when it returns
            // true.
            if (dlg.ShowDialog() == DialogResult.OK && Pool.SavePDF(dlg.FileName))
                Pool.Info = "Сохранено: " + dlg.FileName;
            dlg.Dispose();
        }

        private void tsbtTool_Click(object sender, EventArgs e)
        {
            // Shared by every tool button; the tool comes from the Tag set in NewButton.
            Pool.CtlType = (UserCtlType)((ToolStripItem)sender).Tag;
        }

        private void tsbtColor1_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            dlg.Color = Pool.CurColor;
            if (dlg.ShowDialog() == DialogResult.OK)
                Pool.CurColor = dlg.Color;
            dlg.Dispose();
        }

        private void tsbtThick1_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The Tag is one of the thickness values 1, 2, 5, 10 or 20 given when the menu is
            // built.
            Pool.CurThick = (int)e.ClickedItem.Tag;
        }

        private void tsbtDash_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            Pool.CurDash = (DashStyle)e.ClickedItem.Tag;
        }

        private void tsbtFont1_Click(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            dlg.Font = Pool.CurFont;
            if (dlg.ShowDialog() == DialogResult.OK)
                Pool.CurFont = dlg.Font;
            dlg.Dispose();
        }

        private void tsbtAround_Click(object sender, EventArgs e)
        {
            // Each click turns the page by another 90 degrees.
            Pool.EditerCtl.AroundAdd(90);
        }

        private void tsbtOther_Click(object sender, EventArgs e)
        {
            if (Pool.CurObj == null)
                return;
            // Toggles: an object already on the other pages is taken off them, otherwise it is
            // added.
            if (Pool.CurObj.ShowAtOtherPage)
                Pool.DelFromOtherPage(Pool.CurObj);
            else
                Pool.AddToOtherPage(Pool.CurObj);
        }
        #endregion

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Stays null here, so Dispose releases only what the base form holds.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ToolStrip tsMain;
        private ToolStripButton tsbtOpen;
        private ToolStripButton tsbtSave;
        private ToolStripButton tsbtMove;
        private ToolStripButton tsbtPen;
        private ToolStripButton tsbtBrush;
        private ToolStripButton tsbtRubber;
        private ToolStripButton tsbtLine;
        private ToolStripButton tsbtRect;
        private ToolStripButton tsbtEllipse;
        private ToolStripButton tsbtImage;
        private ToolStripButton tsbtText;
        public ToolStripButton tsbtColor1;
        public ToolStripDropDownButton tsbtThick1;
        private ToolStripDropDownButton tsbtDash;
        public ToolStripButton tsbtFont1;
        private ToolStripButton tsbtAround;
        private ToolStripButton tsbtOther;
        private StatusStrip ssMain;
        public ToolStripStatusLabel tslbInfo;
        public ToolStripProgressBar tspbMain;
        public ToolStripStatusLabel tslbPage;
        public ToolStripStatusLabel tslbPageSize;
        public ToolStripStatusLabel tslbLocation;
        private PageListCtl pageListCtl;
        private ObjListCtl objListCtl;
        private Panel pnEdit;
        private EditCtl editCtl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Makes a button with text, no image and the click handler, and puts the tool or null in
        /// Tag.
        /// </summary>
        private static ToolStripButton NewButton(string name, string text, object tag, EventHandler click)
        {
            ToolStripButton bt = new ToolStripButton(text, null, click, name);
            bt.Tag = tag;
            return bt;
        }

        /// <summary>
        /// Controls are added with the fill panel first, so the toolbar and status bar, added last,
        /// claim the top and bottom edges before the side lists, and the panel gets what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.tsMain = new ToolStrip();
            this.tsbtOpen = NewButton("tsbtOpen", "Открыть", null, this.tsbtOpen_Click);
            this.tsbtSave = NewButton("tsbtSave", "Сохранить как", null, this.tsbtSave_Click);
            this.tsbtMove = NewButton("tsbtMove", "Выбор", UserCtlType.Move, this.tsbtTool_Click);
            this.tsbtPen = NewButton("tsbtPen", "Перо", UserCtlType.DrawPen, this.tsbtTool_Click);
            this.tsbtBrush = NewButton("tsbtBrush", "Кисть", UserCtlType.DrawBrush, this.tsbtTool_Click);
            this.tsbtRubber = NewButton("tsbtRubber", "Ластик", UserCtlType.DrawRubber, this.tsbtTool_Click);
            this.tsbtLine = NewButton("tsbtLine", "Линия", UserCtlType.DrawLine, this.tsbtTool_Click);
            this.tsbtRect = NewButton("tsbtRect", "Прямоугольник", UserCtlType.DrawRect, this.tsbtTool_Click);
            this.tsbtEllipse = NewButton("tsbtEllipse", "Эллипс", UserCtlType.DrawEllipse, this.tsbtTool_Click);
            this.tsbtImage = NewButton("tsbtImage", "Изображение", UserCtlType.AddImage, this.tsbtTool_Click);
            this.tsbtText = NewButton("tsbtText", "Текст", UserCtlType.AddText, this.tsbtTool_Click);
            this.tsbtColor1 = NewButton("tsbtColor1", "Цвет", null, this.tsbtColor1_Click);
            this.tsbtThick1 = new ToolStripDropDownButton();
            this.tsbtDash = new ToolStripDropDownButton();
            this.tsbtFont1 = NewButton("tsbtFont1", "Шрифт", null, this.tsbtFont1_Click);
            this.tsbtAround = NewButton("tsbtAround", "Повернуть", null, this.tsbtAround_Click);
            this.tsbtOther = NewButton("tsbtOther", "На всех страницах", null, this.tsbtOther_Click);
            this.ssMain = new StatusStrip();
            this.tslbInfo = new ToolStripStatusLabel();
            this.tspbMain = new ToolStripProgressBar();
            this.tslbPage = new ToolStripStatusLabel();
            this.tslbPageSize = new ToolStripStatusLabel();
            this.tslbLocation = new ToolStripStatusLabel();
            this.pageListCtl = new PageListCtl();
            this.objListCtl = new ObjListCtl();
            this.pnEdit = new Panel();
            this.editCtl = new EditCtl();
            this.tsMain.SuspendLayout();
            this.ssMain.SuspendLayout();
            this.pnEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.Items.AddRange(new ToolStripItem[] {
            this.tsbtOpen, this.tsbtSave, new ToolStripSeparator(),
            this.tsbtMove, this.tsbtPen, this.tsbtBrush, this.tsbtRubber, this.tsbtLine,
            this.tsbtRect, this.tsbtEllipse, this.tsbtImage, this.tsbtText, new ToolStripSeparator(),
            this.tsbtColor1, this.tsbtThick1, this.tsbtDash, this.tsbtFont1, new ToolStripSeparator(),
            this.tsbtAround, this.tsbtOther});
            this.tsMain.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.tsMain.Location = new Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.TabIndex = 0;
            this.tsbtColor1.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.tsbtFont1.TextImageRelation = TextImageRelation.ImageBeforeText;
            // 
            // tsbtThick1
            // 
            this.tsbtThick1.Name = "tsbtThick1";
            this.tsbtThick1.Text = "Толщина";
            foreach (int t in new int[] { 1, 2, 5, 10, 20 })
                this.tsbtThick1.DropDownItems.Add(t.ToString()).Tag = t;
            this.tsbtThick1.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.tsbtThick1_DropDownItemClicked);
            // 
            // tsbtDash
            // 
            this.tsbtDash.Name = "tsbtDash";
            this.tsbtDash.Text = "Тип линии";
            this.tsbtDash.DropDownItems.Add("Сплошная").Tag = DashStyle.Solid;
            this.tsbtDash.DropDownItems.Add("Штриховая").Tag = DashStyle.Dash;
            this.tsbtDash.DropDownItems.Add("Пунктирная").Tag = DashStyle.Dot;
            this.tsbtDash.DropDownItems.Add("Штрихпунктирная").Tag = DashStyle.DashDot;
            this.tsbtDash.DropDownItemClicked += new ToolStripItemClickedEventHandler(this.tsbtDash_DropDownItemClicked);
            // 
            // ssMain
            // 
            this.ssMain.Items.AddRange(new ToolStripItem[] {
            this.tslbInfo, this.tspbMain, this.tslbPage, this.tslbPageSize, this.tslbLocation});
            this.ssMain.Name = "ssMain";
            this.ssMain.TabIndex = 1;
            this.tslbInfo.Name = "tslbInfo";
            this.tslbInfo.Spring = true;
            this.tslbInfo.TextAlign = ContentAlignment.MiddleLeft;
            this.tspbMain.Name = "tspbMain";
            this.tslbPage.Name = "tslbPage";
            this.tslbPageSize.Name = "tslbPageSize";
            this.tslbLocation.Name = "tslbLocation";
            // 
            // pageListCtl
            // 
            this.pageListCtl.Dock = DockStyle.Left;
            this.pageListCtl.Name = "pageListCtl";
            this.pageListCtl.Size = new Size(260, 600);
            this.pageListCtl.TabIndex = 2;
            // 
            // objListCtl
            // 
            this.objListCtl.Dock = DockStyle.Right;
            this.objListCtl.Name = "objListCtl";
            this.objListCtl.Size = new Size(260, 600);
            this.objListCtl.TabIndex = 4;
            // 
            // pnEdit
            // 
            this.pnEdit.AutoScroll = true;
            this.pnEdit.BackColor = Color.Gray;
            this.pnEdit.Controls.Add(this.editCtl);
            this.pnEdit.Dock = DockStyle.Fill;
            this.pnEdit.Name = "pnEdit";
            this.pnEdit.TabIndex = 3;
            // 
            // editCtl
            // 
            this.editCtl.Location = new Point(0, 0);
            this.editCtl.Name = "editCtl";
            this.editCtl.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1200, 760);
            this.Controls.Add(this.pnEdit);
            this.Controls.Add(this.objListCtl);
            this.Controls.Add(this.pageListCtl);
            this.Controls.Add(this.ssMain);
            this.Controls.Add(this.tsMain);
            this.Name = "MainForm";
            this.Text = "PdfEditer";
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            this.ssMain.ResumeLayout(false);
            this.ssMain.PerformLayout();
            this.pnEdit.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
