/*
 * Holds the shapes a user draws on a page. The abstract GdiObj keeps the shared box, colour,
 * thickness, dash style, font and move/resize flags, and the six subclasses here draw point
 * strokes, lines, white-out rectangles, ellipses, pictures and text. Each DrawTo paints its shape
 * shifted by the given x and y, so one object can be drawn at any origin. Strokes and lines keep
 * their own coordinates and need InitBounds after their points change to recompute Bounds, while
 * the other shapes simply are their Bounds. IsValid tells an empty object from a real one, and
 * GdiText.GetImage renders text into a bitmap of its own size.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PdfEditer
{
    /// <summary>
    /// Gdi对象类型
    /// </summary>
    public enum GdiObjTypes
    {
        Points,
        Line,
        Rectangle,
        Ellipse,
        Image,
        Text
    }

    /// <summary>
    /// 点集类型: Pen joins the points, Brush puts a square on each
    /// </summary>
    public enum GdiPointTypes
    {
        Pen,
        Brush
    }

    /// <summary>
    /// Gdi绘图对象, drawn on screen as iTexts writes it into the PDF
    /// </summary>
    public abstract class GdiObj : PdfObj
    {
        /// <summary>
        /// 调整大小控制点的尺寸
        /// </summary>
        public static int HandSize = 8;

        /// <summary>
        /// For rectangles, ellipses, images and text this is the drawing area itself; for strokes
        /// and lines it is derived from the points by InitBounds.
        /// </summary>
        public Rectangle Bounds;
        public Color Color = Color.Black;
        /// <summary>
        /// Pen width for outlines, side of each brush square, and the margin BoundPoints adds
        /// around points.
        /// </summary>
        public int Thick = 1;
        public DashStyle Dash = DashStyle.Solid;
        /// <summary>
        /// Left null here; only GdiText draws with it, so a text object needs a font set before
        /// DrawTo.
        /// </summary>
        public Font Font;
        public GdiObjTypes GdiType;
        /// <summary>
        /// Strokes and lines turn CanResize off in their constructors, since their points define
        /// them and there is no frame to stretch.
        /// </summary>
        public bool CanMove = true;
        public bool CanResize = true;
        string name;

        protected GdiObj(GdiObjTypes type, string name)
        {
            // Marks every drawing as the Gdi kind in the PdfObj type field, with GdiType telling
            // which shape it is.
            PdfType = PdfObjTypes.Gdi;
            GdiType = type;
            this.name = name;
        }

        /// <summary>
        /// 由内容计算外框; objects whose bounds are their content keep them
        /// </summary>
        public virtual void InitBounds()
        {
        }

        /// <summary>
        /// 空的对象不添加
        /// </summary>
        public virtual bool IsValid()
        {
            // A box with zero or negative width or height, such as a click without a drag, counts
            // as empty.
            return Bounds.Width > 0 && Bounds.Height > 0;
        }

        /// <summary>
        /// 对象列表及状态栏中的描述
        /// </summary>
        public virtual string GetDesctript()
        {
            // Bounds (10,20,30,40) on an ellipse gives "Эллипс 10,20 30×40".
            return name + " " + Bounds.X + "," + Bounds.Y + " " + Bounds.Width + "×" + Bounds.Height;
        }

        protected Pen GetPen()
        {
            Pen p = new Pen(Color, Thick);
            p.DashStyle = Dash;
            return p;
        }

        protected Rectangle GetRect(int x, int y)
        {
            // Bounds moved by the drawing origin, size kept; subclasses draw into this instead of
            // Bounds.
            return new Rectangle(Bounds.X + x, Bounds.Y + y, Bounds.Width, Bounds.Height);
        }

        /// <summary>
        /// 外框包住所有点及其厚度
        /// </summary>
        protected void BoundPoints(IList<Point> ps)
        {
            // An empty list leaves Bounds as it was.
            if (ps.Count == 0)
                return;
            // A point paired with itself gives a zero-size box at that point, and each union
            // widens the box to hold the next point.
            Bounds = Tools.GenRectangle(ps[0], ps[0]);
            for (int i = 1; i < ps.Count; i++)
                Bounds = Rectangle.Union(Bounds, Tools.GenRectangle(ps[i], ps[i]));
            // Adds half the thickness plus one on every side so the stroke fits inside: points
            // (0,0) and (10,4) with Thick 5 give a box from (-3,-3), 16×10.
            Bounds.Inflate(Thick / 2 + 1, Thick / 2 + 1);
        }

        protected static List<Point> Offset(List<Point> ps, int dx, int dy)
        {
            // Builds a new list and leaves the given one unchanged.
            return ps.ConvertAll(p => new Point(p.X + dx, p.Y + dy));
        }
    }

    /// <summary>
    /// 点集: pen, brush and eraser strokes
    /// </summary>
    public class GdiPoint : GdiObj
    {
        public List<Point> Points = new List<Point>();
        public GdiPointTypes PointType = GdiPointTypes.Pen;

        public GdiPoint() : base(GdiObjTypes.Points, "")
        {
            CanResize = false;
        }

        public void OffSet(int dx, int dy)
        {
            // Replaces the list with a shifted copy; Bounds stays as it was until InitBounds runs.
            Points = Offset(Points, dx, dy);
        }

        public override void InitBounds()
        {
            BoundPoints(Points);
        }

        public override bool IsValid()
        {
            // Any point at all counts, whatever the bounds; a single pen point passes here
            // although DrawTo draws nothing for it.
            return Points.Count > 0;
        }

        public override string GetDesctript()
        {
            // A brush stroke of 12 points reads "Кисть, точек: 12".
            return (PointType == GdiPointTypes.Pen ? "Перо" : "Кисть") + ", точек: " + Points.Count;
        }

        public override void DrawTo(Graphics g, int x, int y, int flag)
        {
            List<Point> ps = Offset(Points, x, y);
            // A brush puts a Thick×Thick square centred on each point (Thick 5 at (10,10) fills
            // from (8,8)); a pen joins the points, which needs at least two.
            if (PointType == GdiPointTypes.Brush)
            {
                SolidBrush b = new SolidBrush(Color);
                foreach (Point p in ps)
                    g.FillRectangle(b, p.X - Thick / 2, p.Y - Thick / 2, Thick, Thick);
            }
            else if (ps.Count >= 2)
                g.DrawLines(GetPen(), ps.ToArray());
        }
    }

    /// <summary>
    /// 直线
    /// </summary>
    public class GdiLine : GdiObj
    {
        public Point P1;
        public Point P2;

        public GdiLine() : base(GdiObjTypes.Line, "Линия")
        {
            CanResize = false;
        }

        public void OffSet(int dx, int dy)
        {
            // Moves the endpoints in place; Bounds is recomputed only by InitBounds.
            P1.Offset(dx, dy);
            P2.Offset(dx, dy);
        }

        public override void InitBounds()
        {
            BoundPoints(new Point[] { P1, P2 });
        }

        public override bool IsValid()
        {
            // Two equal endpoints make an empty line.
            return P1 != P2;
        }

        public override string GetDesctript()
        {
            return "Линия " + P1.X + "," + P1.Y + " - " + P2.X + "," + P2.Y;
        }

        public override void DrawTo(Graphics g, int x, int y, int flag)
        {
            g.DrawLine(GetPen(), P1.X + x, P1.Y + y, P2.X + x, P2.Y + y);
        }
    }

    /// <summary>
    /// 矩形, filled with the background colour (white-out)
    /// </summary>
    public class GdiRectangle : GdiObj
    {
        public GdiRectangle() : base(GdiObjTypes.Rectangle, "Прямоугольник")
        {
        }

        public override void DrawTo(Graphics g, int x, int y, int flag)
        {
            // Ignores Color, Thick and Dash and fills with the page background colour, covering
            // whatever lies beneath.
            g.FillRectangle(new SolidBrush(Pool.backColor), GetRect(x, y));
        }
    }

    /// <summary>
    /// 椭圆
    /// </summary>
    public class GdiEllipse : GdiObj
    {
        public GdiEllipse() : base(GdiObjTypes.Ellipse, "Эллипс")
        {
        }

        public override void DrawTo(Graphics g, int x, int y, int flag)
        {
            // Draws only the outline with the current pen; the inside is not filled.
            g.DrawEllipse(GetPen(), GetRect(x, y));
        }
    }

    /// <summary>
    /// 图像
    /// </summary>
    public class GdiImage : GdiObj
    {
        public string File;
        public Bitmap Image;

        public GdiImage() : base(GdiObjTypes.Image, "Изображение")
        {
        }

        public override bool IsValid()
        {
            // Needs a loaded bitmap as well as a box of positive size.
            return Image != null && base.IsValid();
        }

        public override void DrawTo(Graphics g, int x, int y, int flag)
        {
            // The picture is stretched to fill the box, whatever its own proportions.
            g.DrawImage(Image, GetRect(x, y));
        }
    }

    /// <summary>
    /// 文字
    /// </summary>
    public class GdiText : GdiObj
    {
        public string Text = "";

        public GdiText() : base(GdiObjTypes.Text, "Текст")
        {
        }

        public override bool IsValid()
        {
            // Needs non-empty text as well as a box of positive size.
            return !string.IsNullOrEmpty(Text) && base.IsValid();
        }

        public override void DrawTo(Graphics g, int x, int y, int flag)
        {
            // The box is the layout area, so the text wraps inside its width.
            g.DrawString(Text, Font, new SolidBrush(Color), GetRect(x, y));
        }

        /// <summary>
        /// 文字的图像, as large as Bounds, for the PDF
        /// </summary>
        public Bitmap GetImage()
        {
            // Needs a positive width and height, which IsValid checks.
            Bitmap img = new Bitmap(Bounds.Width, Bounds.Height);
            using (Graphics g = Graphics.FromImage(img))
                DrawTo(g, -Bounds.X, -Bounds.Y, 0);
            return img;
        }
    }
}
