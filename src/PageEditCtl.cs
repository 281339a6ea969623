/*
 * Displays one page image in a PictureBox and lets the user select, move, resize and draw Gdi
 * objects on it. LoadPage gets the page's EditPage and image through Pool and PDFs, applies the
 * rotation and records the resolution. The mouse handlers form a press, drag and release sequence
 * over shared fields. pressPoint holds the last drag position, or (-1,-1) when idle. FlagPress is
 * 0 when drawing, 1 when resizing, 2 when moving and 3 for a click that only selected. newObj
 * holds the shape being drawn. MouseDown starts an action, MouseMove continues it and MouseUp
 * finishes it and adds the shape to Pool. Paint draws the page objects, the shape in progress, the
 * selection overlay and the tool previews.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace PdfEditer
{
    /// <summary>
    /// 文档编辑控件
    /// </summary>
    public class PageEditCtl : UserControl
    {
        #region 成员变量

        /// <summary>
        /// 页码
        /// </summary>
        public int PageIndex = -1;
        /// <summary>
        /// 当前页的编辑对象
        /// </summary>
        public EditPage Page = null;
        /// <summary>
        /// 当前页的完整影像，未经缩放处理
        /// </summary>
        private Bitmap backImage = null;
        /// <summary>
        /// 当前鼠标的位置
        /// </summary>
        private Point pressPoint = new Point(-1, -1);
        /// <summary>
        /// 用于判断编辑的类型 1：调试大小；2:移动
        /// </summary>
        public int FlagPress = 0;
        /// <summary>
        /// 编辑对象
        /// </summary>
        private GdiObj newObj = null;

        /// <summary>
        /// 编辑对象的操作点
        /// 0：不操作
        /// 1：调整大小
        /// 2：移动
        /// </summary>
        private int hoverMode = 0;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds the page image and receives all mouse input. The edit graphics are drawn over the
        /// image in its Paint handler.
        /// </summary>
        private PictureBox pbMap;

        #endregion

        #region 公有属性

        /// <summary>
        /// 当前页的完整影像，未经缩放处理
        /// </summary>
        public Bitmap BackImg
        {
            get
            {
                return backImage;
            }
            // The old bitmap is disposed before it is replaced, so any caller still holding it
            // must stop using it. The PictureBox displays the new bitmap at once.
            set
            {
                if (backImage != null)
                    backImage.Dispose();

                backImage = value;
                pbMap.Image = value;
            }
        }


        #endregion

        #region 公有方法
        /// <summary>
        /// 将修改写回文档视图
        /// </summary>
        public void UpdPageImage()
        {
            // Does nothing when there is no page list to receive the thumbnail.
            if (Pool.PageLsCtl != null)
            {

                //获得编辑后的图像
                Bitmap img = new Bitmap(pbMap.Size.Width, pbMap.Size.Height);
                // DrawToBitmap captures the PictureBox as it is rendered, including the objects
                // drawn in pbMap_Paint, so the thumbnail shows the edits.
                pbMap.DrawToBitmap(img, new Rectangle(0, 0, pbMap.Width, pbMap.Height));

                // The thumbnail takes the page list's fixed image size. The snapshot is drawn into
                // the rectangle that Tools.GenRectangle builds from the two sizes.
                Bitmap imgtmp = new Bitmap(PageListCtl.imgSize.Width, PageListCtl.imgSize.Height);
                Rectangle rcTmp = Tools.GenRectangle(imgtmp.Size, img.Size);

                Graphics gr = Graphics.FromImage(imgtmp);
                gr.DrawImage(img, rcTmp);
                gr.Save();
                gr.Dispose();
                img.Dispose();

                Pool.PageLsCtl.SetPageImage(PageIndex, imgtmp);
            }
        }

        /// <summary>
        /// 刷新整个文档视图
        /// </summary>
        public void UpdPage()
        {

            // Only invalidates the PictureBox. The redraw happens in pbMap_Paint.
            pbMap.Invalidate();
        }

        /// <summary>
        /// 更新鼠标样式
        /// </summary>
        public void UpdCursor()
        {
            // Any tool type not listed here keeps whatever cursor is already set.
            switch (Pool.CtlType)
            {
                case UserCtlType.Move:
                    pbMap.Cursor = Cursors.Hand;
                    break;
                case UserCtlType.DrawPen:
                case UserCtlType.DrawBrush:
                case UserCtlType.DrawRubber:
                case UserCtlType.DrawLine:
                case UserCtlType.DrawRect:
                case UserCtlType.DrawEllipse:
                case UserCtlType.AddImage:
                case UserCtlType.AddText:
                    pbMap.Cursor = Cursors.Cross;
                    break;
            }
        }

        /// <summary>
        /// 装载文档
        /// </summary>
        /// <param name="idx"></param>
        public void LoadPage(int idx)
        {
            // Undocking lets the control take the size of the page image set below, while
            // LoadWelcome docks it to fill the parent.
            this.Dock = DockStyle.None;
            PageIndex = idx;
            Page = Pool.GetEditPage(idx);
            BackImg = PDFs.GetPageImg(idx);
            // A null image means the page could not be rendered. The control collapses to zero
            // size and the resolution falls back to 1.
            if (BackImg == null)//说明此页有问题
            {
                this.Size = new Size(0, 0);
                Page.XResolution = 1.0F;
                Page.YResolution = 1.0F;
            }
            else
            {
                //处理该该页的旋转角度
                switch (Page.Around)
                {
                    case 270:
                        BackImg.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                    case 180:
                        BackImg.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 90:
                        BackImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                }

                // The control takes the rotated size, so 90 and 270 swap the width and height.
                this.Size = BackImg.Size;
                // Taking the resolution from the bitmap's DPI makes Page.Resolution report it
                // whenever both axes match.
                Page.XResolution = BackImg.HorizontalResolution;
                Page.YResolution = BackImg.VerticalResolution;
            }
        }

        /// <summary>
        /// 对页面进行旋转
        /// </summary>
        public void AroundAdd(int val)
        {
            if (Page != null)
            {
                // The modulo wraps the angle, so 270 plus 90 gives 0. The page is then reloaded so
                // the new angle is applied.
                Page.Around = (Page.Around + val) % 360;
                LoadPage(PageIndex);
            }
        }

        /// <summary>
        /// 装载欢迎件原
        /// </summary>
        public void LoadWelcome()
        {
            // Fills the parent and clears Page, so Paint draws no page objects over the welcome
            // image.
            this.Dock = DockStyle.Fill;
            PageIndex = -1;
            Page = null;
            BackImg = IOs.GetImgWelcome();
        }

        #endregion

        #region 构造函数


        public PageEditCtl()
        {
            PageIndex = -1;
            Page = null;
            backImage = null;
            pressPoint = new Point(-1, -1);
            FlagPress = 0;
            newObj = null;
            hoverMode = 0;
            components = null;
            InitializeComponent();
        }

        #endregion

        #region 属性

        /// <summary>
        /// 判断是否处于鼠标左键按下状态
        /// </summary>
        public bool IsPress
        {
            get
            {
                // (-1,-1) is the idle marker. It is set after MouseUp and after a press that only
                // selected an object.
                return pressPoint.X != -1 || pressPoint.Y != -1;
            }
        }

        #endregion

        #region 事件处理

        private void pbMap_MouseDown(object sender, MouseEventArgs e)
        {
            // The press position is stored first. Every later drag delta and drawing anchor is
            // measured from it.
            pressPoint = e.Location;
            if (e.Button == MouseButtons.Left)//左键按下
            {
                // A single click outside the current object hit-tests the page at Pool.CurPageIdx
                // to find an object to select.
                if (e.Clicks == 1)//选中某个GDI对象时
                {
                    if (Pool.CurGdi == null || !Pool.CurGdi.Bounds.Contains(e.Location))
                    {
                        //遍历某个对象
                        EditPage editP = Pool.GetEditPage(Pool.CurPageIdx);
                        GdiObj obj = editP.GetGdiObj(e.Location);
                        if (obj != null)
                        {
                            Pool.CurObj = obj;
                            // Resetting pressPoint makes IsPress false, so moves before the
                            // release act as hovering and MouseUp adds no shape.
                            pressPoint = new Point(-1, -1);
                        }
                        FlagPress = 3;//由于选中对象而产生的单击，需要特别忽略
                    }
                }

                // Runs after the selection step, so an object just selected can be resized or
                // dragged in the same press. FlagPress is reassigned here except when the object
                // can resize but not move and the press misses the handle. The handle is the
                // HandSize square at the bottom-right corner. Bounds ending at (200,100) with a
                // press at (197,96) gives distances 3 and 4, which selects resize whenever
                // HandSize is at least 4.
                if (Pool.CurGdi != null && (Pool.CurGdi.CanMove || Pool.CurGdi.CanResize) && Pool.CurGdi.Bounds.Contains(e.Location))
                {
                    //调整对象大小
                    if (Pool.CurGdi.CanResize && Pool.CurGdi.Bounds.Right - e.X <= GdiObj.HandSize && Pool.CurGdi.Bounds.Bottom - e.Y <= GdiObj.HandSize)
                    {
                        FlagPress = 1;
                    }
                    //移动对象
                    else if (Pool.CurGdi.CanMove)
                        FlagPress = 2;
                }
                else
                {
                    // A press on empty space deselects the current object and, unless the Move
                    // tool is active, starts a new shape for the current tool.
                    FlagPress = 0;
                    Pool.CurObj = null;

                    //生成相应的编辑图形
                    if (Pool.CtlType != UserCtlType.Move)
                    {
                        switch (Pool.CtlType)
                        {
                            case UserCtlType.DrawPen:
                                newObj = new GdiPoint();
                                GdiPoint p1 = newObj as GdiPoint;
                                p1.Points.Add(e.Location);
                                p1.PointType = GdiPointTypes.Pen;
                                break;
                            case UserCtlType.DrawBrush:
                            case UserCtlType.DrawRubber:
                                // The rubber builds the same Brush point set as the brush. Both
                                // start from the press point.
                                newObj = new GdiPoint();
                                GdiPoint p2 = newObj as GdiPoint;
                                p2.Points.Add(e.Location);
                                p2.PointType = GdiPointTypes.Brush;
                                break;
                            case UserCtlType.DrawLine:
                                newObj = new GdiLine();
                                GdiLine l = newObj as GdiLine;
                                // The line starts with both ends at the press point and is
                                // stretched as the mouse moves.
                                l.P1 = l.P2 = e.Location;
                                break;
                            case UserCtlType.DrawRect:
                                newObj = new GdiRectangle();
                                break;
                            case UserCtlType.DrawEllipse:
                                newObj = new GdiEllipse();
                                break;
                            case UserCtlType.AddImage:
                                newObj = new GdiImage();
                                break;
                            case UserCtlType.AddText:
                                newObj = new GdiText();
                                break;

                        }

                        // The new shape takes the color, thickness, dash style and font currently
                        // set in Pool.
                        if (newObj != null)
                        {
                            newObj.Bounds.Location = e.Location;
                            newObj.Color = Pool.CurColor;
                            newObj.Thick = Pool.CurThick;
                            newObj.Dash = Pool.CurDash;
                            newObj.Font = Pool.CurFont;

                        }

                    }
                }
            }
            else if (e.Button == MouseButtons.Right)//右键，取消连续操作
            {
                // The first right click drops the selection. A second right click, with nothing
                // selected, switches back to the Move tool.
                if (Pool.CurObj != null)
                    Pool.CurObj = null;
                else if (Pool.CtlType != UserCtlType.Move)
                    Pool.CtlType = UserCtlType.Move;
            }

            // The event is raised again on this control, so its own MouseDown subscribers see
            // presses made on the PictureBox.
            this.OnMouseDown(e);

        }

        private void pbMap_MouseMove(object sender, MouseEventArgs e)
        {
            // hoverMode is set below only over the current object's handle or body, or during a
            // resize or move. Paint uses it to hide the tool previews.
            hoverMode = 0;

            if (!IsPress)
            {
                //更新鼠标
                if (Pool.CurGdi != null && Pool.CurGdi.Bounds.Contains(e.Location))
                {
                    if (Pool.CurGdi.CanResize && Pool.CurGdi.Bounds.Right - e.X <= GdiObj.HandSize && Pool.CurGdi.Bounds.Bottom - e.Y <= GdiObj.HandSize)
                    {
                        pbMap.Cursor = Cursors.SizeNWSE;
                        hoverMode = 1;
                    }
                    else if (Pool.CurGdi.CanMove)
                    {
                        pbMap.Cursor = Cursors.SizeAll;
                        hoverMode = 2;
                    }


                }
                else
                    UpdCursor();

                // These tools draw a preview under the pointer, so the view is repainted on every
                // move.
                switch (Pool.CtlType)
                {
                    case UserCtlType.DrawBrush:
                    case UserCtlType.DrawRubber:
                    case UserCtlType.AddImage:
                        pbMap.Invalidate();
                        break;
                }
            }
            else
            {
                //调整对象大小
                if (FlagPress == 1)
                {
                    hoverMode = 1;
                    // The size changes by the movement since the last event and is clamped to at
                    // least 5. A width of 40 with x moving from 100 to 90 gives 30. A width of 8
                    // with the same move gives -2, which is raised to 5.
                    int w = Pool.CurGdi.Bounds.Width + e.X - pressPoint.X;
                    if (w < 5)
                        w = 5;

                    int h = Pool.CurGdi.Bounds.Height + e.Y - pressPoint.Y;
                    if (h < 5)
                        h = 5;

                    Pool.CurGdi.Bounds.Width = w;
                    Pool.CurGdi.Bounds.Height = h;
                    // pressPoint advances on each event, so every delta is measured from the
                    // previous position and not from the original press.
                    pressPoint = e.Location;
                    pbMap.Invalidate();

                    Pool.Info = "Изменение размера " + Pool.CurGdi.ID + " " + Pool.CurGdi.Bounds.ToString();
                }
                //移动对象
                else if (FlagPress == 2)
                {
                    hoverMode = 2;
                    // Lines and point sets are moved through their own OffSet followed by
                    // InitBounds. Every other shape only has its Bounds shifted.
                    if (Pool.CurGdi.GdiType == GdiObjTypes.Line)
                    {
                        GdiLine l = Pool.CurGdi as GdiLine;
                        l.OffSet(e.X - pressPoint.X, e.Y - pressPoint.Y);
                        l.InitBounds();
                    }
                    else if (Pool.CurGdi.GdiType == GdiObjTypes.Points)
                    {
                        GdiPoint p = Pool.CurGdi as GdiPoint;
                        p.OffSet(e.X - pressPoint.X, e.Y - pressPoint.Y);
                        p.InitBounds();
                    }
                    else
                    {
                        Pool.CurGdi.Bounds.X += e.X - pressPoint.X;
                        Pool.CurGdi.Bounds.Y += e.Y - pressPoint.Y;
                    }
                    pressPoint = e.Location;
                    pbMap.Invalidate();

                    Pool.Info = "Перемещение " + Pool.CurGdi.ID + " " + Pool.CurGdi.Bounds.ToString();
                }
                else if (FlagPress == 3)////由于选中对象而产生的单击，需要特别忽略
                {

                }
                //编辑GDI对象
                else if (FlagPress == 0)
                {
                    // During drawing pressPoint is not updated, so it stays the fixed corner for
                    // rectangles, ellipses and text while the opposite corner follows the pointer.
                    if (Pool.CtlType != UserCtlType.Move && newObj != null)
                    {
                        switch (Pool.CtlType)
                        {
                            case UserCtlType.DrawPen:
                            case UserCtlType.DrawBrush:
                            case UserCtlType.DrawRubber:
                                GdiPoint p = newObj as GdiPoint;
                                p.Points.Add(e.Location);
                                break;
                            case UserCtlType.DrawLine:
                                GdiLine l = newObj as GdiLine;
                                l.P2 = e.Location;
                                break;
                            case UserCtlType.DrawRect:
                            case UserCtlType.DrawEllipse:
                                newObj.Bounds = Tools.GenRectangle(pressPoint, e.Location);
                                break;
                            case UserCtlType.AddImage:
                                // An image only follows the pointer here. Its size is set when the
                                // mouse is released.
                                newObj.Bounds.Location = e.Location;
                                break;
                            case UserCtlType.AddText:
                                GdiText t = newObj as GdiText;
                                t.Bounds = Tools.GenRectangle(pressPoint, e.Location);
                                break;


                        }

                        pbMap.Invalidate();

                        Pool.Info = "Закрашивание " + newObj.ID + " " + newObj.GetDesctript();
                    }

                }
            }


            // Saved so that Paint can draw the tool preview at the pointer.
            Pool.CurLocation = e.Location;
            this.OnMouseMove(e);
        }

        private void pbMap_MouseUp(object sender, MouseEventArgs e)
        {
            // A release inside the current object adds no shape. newObj is still discarded below.
            if (Pool.CurGdi == null || !Pool.CurGdi.Bounds.Contains(e.Location))
            {
                //添加新的编辑图形
                if (newObj != null)
                {
                    // IsPress is false after a press that only selected an object, so no shape is
                    // finished in that case.
                    if (IsPress && Pool.CtlType != UserCtlType.Move && newObj != null)
                    {
                        switch (Pool.CtlType)
                        {
                            case UserCtlType.DrawPen:
                            case UserCtlType.DrawBrush:
                            case UserCtlType.DrawRubber:
                                GdiPoint p = newObj as GdiPoint;
                                p.Points.Add(e.Location);
                                break;
                            case UserCtlType.DrawLine:
                                GdiLine l = newObj as GdiLine;
                                l.P2 = e.Location;
                                break;
                            case UserCtlType.DrawRect:
                            case UserCtlType.DrawEllipse:
                                newObj.Bounds = Tools.GenRectangle(pressPoint, e.Location);
                                break;
                            case UserCtlType.AddImage:


                                GdiImage img = newObj as GdiImage;

                                OpenFileDialog dlg = new OpenFileDialog();
                                dlg.Title = "Пожалуйста, выберите изображение";
                                dlg.Filter = "Image files(*.jpg;*.bmp;*.png;*.gif)|*.jpg;*.bmp;*.png;*.gif";
                                if (dlg.ShowDialog() == DialogResult.OK)
                                {
                                    img.File = dlg.FileName;
                                    img.Image = new Bitmap(dlg.FileName);
                                    img.Bounds.Size = img.Image.Size;

                                    // The picture keeps its file size and is centred on the
                                    // release point. A 100x60 image released at (300,200) is
                                    // placed at (250,170). If the dialog is cancelled, no image is
                                    // set and the object goes on to the IsValid check.
                                    img.Bounds.Location = new Point(e.X - img.Image.Width / 2, e.Y - img.Image.Height / 2);
                                }
                                dlg.Dispose();

                                break;
                            case UserCtlType.AddText:
                                GdiText t = newObj as GdiText;

                                // A drag shorter than 30 pixels is widened to 200 pixels, and on
                                // the Y axis below to 100 pixels, in the direction of the drag. A
                                // press at (100,100) released at (110,105) gives a corner of
                                // (310,205).
                                int x = Math.Abs(pressPoint.X - e.Location.X) < 30 ? (pressPoint.X<=e.Location.X ? e.Location.X + 200 : e.Location.X - 200) : e.Location.X;
                                int y = Math.Abs(pressPoint.Y - e.Location.Y) < 30 ? (pressPoint.Y<=e.Location.Y ? e.Location.Y + 100 : e.Location.Y - 100) : e.Location.Y;

                                t.Bounds = Tools.GenRectangle(pressPoint, new Point(x, y));

                                TextDlg dlg2 = new TextDlg();
                                if (dlg2.ShowDialog() == DialogResult.OK)
                                {
                                    t.Text = dlg2.UserText;
                                }
                                dlg2.Dispose();
                                break;
                        }

                        // Only shapes that pass IsValid are handed to Pool.AddObj.
                        if (newObj != null && newObj.IsValid())
                            Pool.AddObj(newObj);

                    }
                }
            }

            // The reset runs on every release, whatever the button, which returns the control to
            // idle for the next press.
            newObj = null;

            pbMap.Invalidate();

            pressPoint = new Point(-1, -1);
            FlagPress = 0;

            this.OnMouseUp(e);
            Pool.Info = "";
        }


        /// <summary>
        /// 重载绘图函数以绘制编辑图形的标识
        /// </summary>
        /// <param name="g"></param>
        /// <param name="obj"></param>
        public void DrawSltGdiObj(Graphics g, GdiObj obj)
        {
            // The object is drawn first, then its overlay. A movable, resizable object gets a
            // translucent green fill and a red handle square outlined in blue. A movable object
            // that cannot resize gets a translucent red fill. An object that cannot move gets no
            // fill.
            obj.DrawTo(g, 1);
            if (obj.CanMove)
                if (obj.CanResize)
                {
                    using (SolidBrush b = new SolidBrush(Color.FromArgb(50, 0, 255, 0))) g.FillRectangle(b, obj.Bounds);
                    g.FillRectangle(Brushes.Red, new Rectangle(obj.Bounds.Right - GdiObj.HandSize, obj.Bounds.Bottom - GdiObj.HandSize, GdiObj.HandSize, GdiObj.HandSize));
                    g.DrawRectangle(Pens.Blue, new Rectangle(obj.Bounds.Right - GdiObj.HandSize, obj.Bounds.Bottom - GdiObj.HandSize, GdiObj.HandSize, GdiObj.HandSize));
                }
                else
                    using (SolidBrush b = new SolidBrush(Color.FromArgb(50, 255, 0, 0))) g.FillRectangle(b, obj.Bounds);

            // Draws a dashed frame centred on the object, at least 50 by 50. Bounds (10,10,20,80)
            // have their centre at (20,50), and the width is raised to 50, giving the frame
            // (-5,10,50,80).
            int Limit = 50;
            Rectangle rc = new Rectangle(obj.Bounds.X + obj.Bounds.Width / 2, obj.Bounds.Y + obj.Bounds.Height / 2, obj.Bounds.Width, obj.Bounds.Height);
            if (rc.Width < Limit) rc.Width = Limit;
            if (rc.Height < Limit) rc.Height = Limit;
            rc.X -= rc.Width / 2;
            rc.Y -= rc.Height / 2;


            Pen p = new Pen(Color.Blue, 1);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
            g.DrawRectangle(p, rc);
            p.Dispose();
        }




        /// <summary>
        /// Layers are drawn in this order: page objects, the shape in progress, the selection
        /// overlay, then the tool preview, each on top of the previous one. An exception thrown
        /// while drawing one object is swallowed, so the rest are still drawn.
        /// </summary>
        private void pbMap_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            //显示文档中原有的编辑图形
            if (Page != null)
                for (int i = 0; i < Page.Objs.Count; i++)
                {
                    if (Page.Objs[i].PdfType == PdfObjTypes.Gdi)
                    {
                        try
                        {
                            Page.Objs[i].DrawTo(e.Graphics, 1);

                        }
                        catch
                        {

                        }
                    }

                }

            //绘制新添加的标记
            if (newObj != null)
                newObj.DrawTo(e.Graphics, 1);

            //绘制当前对象
            if (Pool.CurObj != null && Pool.CurObj.PdfType == PdfObjTypes.Gdi)
            {
                DrawSltGdiObj(e.Graphics, Pool.CurObj as GdiObj);
            }

            // Previews are drawn only when the pointer is not over the current object's handle or
            // body.
            if (hoverMode == 0)
            {
                switch (Pool.CtlType)
                {
                    case UserCtlType.AddImage:
                        Pen p3 = new Pen(Color.FromArgb(128, 0, 0, 0), 1);
                        p3.DashStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                        // The image preview is a 100 by 100 dashed box centred on the pointer.
                        Rectangle rc2 = new Rectangle(Pool.CurLocation.X - 50, Pool.CurLocation.Y - 50, 100, 100);
                        g.DrawRectangle(p3, rc2);
                        g.DrawString("Добавить\r\nизображение", this.Font, Brushes.Blue, rc2, Pool.sfCenter);
                        p3.Dispose();
                        break;
                    case UserCtlType.DrawBrush:
                    case UserCtlType.DrawRubber:

                        // The brush preview is a square the size of the current thickness, centred
                        // on the pointer and filled with a half-transparent copy of
                        // Pool.backColor. A thickness of 10 at (50,50) gives (45,45,10,10).
                        Color c = Color.FromArgb(128, Pool.backColor.R, Pool.backColor.G, Pool.backColor.B);
                        Rectangle rc = new Rectangle(Pool.CurLocation.X - Pool.CurThick / 2,
                            Pool.CurLocation.Y - Pool.CurThick / 2, Pool.CurThick, Pool.CurThick);

                        using (SolidBrush b = new SolidBrush(c)) e.Graphics.FillRectangle(b, rc);

                        e.Graphics.DrawRectangle(Pens.Black, rc);
                        break;
                }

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
        /// The PictureBox fills the control and stretches its image to fit. Since LoadPage sizes
        /// the control to the page image, pages are shown one to one. All mouse and paint handlers
        /// are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbMap = new PictureBox();
            this.SuspendLayout();
            // 
            // pbMap
            // 
            this.pbMap.Dock = DockStyle.Fill;
            this.pbMap.Location = new Point(0, 0);
            this.pbMap.Name = "pbMap";
            this.pbMap.Size = new Size(282, 361);
            this.pbMap.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbMap.TabIndex = 0;
            this.pbMap.TabStop = false;
            this.pbMap.MouseMove += new MouseEventHandler(this.pbMap_MouseMove);
            this.pbMap.MouseDown += new MouseEventHandler(this.pbMap_MouseDown);
            this.pbMap.Paint += new PaintEventHandler(this.pbMap_Paint);
            this.pbMap.MouseUp += new MouseEventHandler(this.pbMap_MouseUp);
            // 
            // PageCtl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pbMap);
            this.Name = "PageCtl";
            this.Size = new Size(282, 361);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
