/*
 * Static helpers: 16×16 toolbar icons for the current colour, thickness and font, plus two
 * rectangle builders, one fitting a picture into a box and one spanning two corners.
 */
using System;
using System.Drawing;

namespace PdfEditer
{
    /// <summary>
    /// 工具函数
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// 工具栏上当前颜色的图标
        /// </summary>
        public static Bitmap GetColorImg(Color c)
        {
            Bitmap img = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(img))
            {
                // The fill covers the inside and the black outline the outer pixels.
                g.FillRectangle(new SolidBrush(c), 0, 0, 15, 15);
                g.DrawRectangle(Pens.Black, 0, 0, 15, 15);
            }
            return img;
        }

        /// <summary>
        /// 工具栏上当前厚度的图标, a bar as thick as the value, at most 16
        /// </summary>
        public static Bitmap GetThickImg(int thick)
        {
            // Bar height is clamped to 1–16: thickness 20 gives 16, and 5 gives a bar starting at
            // row 5, centred.
            int h = Math.Max(1, Math.Min(thick, 16));
            Bitmap img = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(img))
                g.FillRectangle(Brushes.Black, 0, (16 - h) / 2, 16, h);
            return img;
        }

        /// <summary>
        /// 工具栏上当前字体的图标
        /// </summary>
        public static Bitmap GetFontImg(Font font)
        {
            Bitmap img = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(img))
            using (Font f = new Font(font.FontFamily, 9, font.Style))
                g.DrawString("A", f, Brushes.Black, new Rectangle(0, 0, 16, 16), Pool.sfCenter);
            return img;
        }

        /// <summary>
        /// 将图像按比例缩放并居中放入框中
        /// </summary>
        public static Rectangle GenRectangle(Size box, Size img)
        {
            // The smaller ratio keeps the whole picture inside: a 400×100 image in a 200×100 box
            // scales by 0.5 to 200×50 at (0,25).
            float scale = Math.Min((float)box.Width / img.Width, (float)box.Height / img.Height);
            int w = (int)(img.Width * scale);
            int h = (int)(img.Height * scale);
            return new Rectangle((box.Width - w) / 2, (box.Height - h) / 2, w, h);
        }

        /// <summary>
        /// 两个角点之间的矩形, in any order
        /// </summary>
        public static Rectangle GenRectangle(Point p1, Point p2)
        {
            // Sorting the coordinates allows any corner order; equal points give a zero-size
            // rectangle.
            return Rectangle.FromLTRB(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Max(p1.X, p2.X), Math.Max(p1.Y, p2.Y));
        }
    }
}
