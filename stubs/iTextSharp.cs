// Stand-in for iTextSharp 5 (not served here): only the members that PdfEditer calls, each handing
// on to the served iTextSharp.LGPLv2.Core, referenced under the alias "lgpl".
extern alias lgpl;

using System.IO;
using System.Drawing.Imaging;
using L = lgpl::iTextSharp.text;
using LP = lgpl::iTextSharp.text.pdf;

namespace iTextSharp.text
{
    public class Rectangle
    {
        internal readonly L.Rectangle Inner;
        internal Rectangle(L.Rectangle inner) { Inner = inner; }
        public Rectangle(float urx, float ury) : this(new L.Rectangle(urx, ury)) { }
        public Rectangle(float llx, float lly, float urx, float ury) : this(new L.Rectangle(llx, lly, urx, ury)) { }
        public float Left { get { return Inner.Left; } set { Inner.Left = value; } }
        public float Bottom { get { return Inner.Bottom; } set { Inner.Bottom = value; } }
        public float Right { get { return Inner.Right; } set { Inner.Right = value; } }
        public float Top { get { return Inner.Top; } set { Inner.Top = value; } }
        public float Width { get { return Inner.Width; } }
        public float Height { get { return Inner.Height; } }
    }

    public class BaseColor
    {
        internal readonly L.BaseColor Inner;
        public BaseColor(System.Drawing.Color color) { Inner = new L.BaseColor(color); }
    }

    public class Document
    {
        internal readonly L.Document Inner = new L.Document();
        public void Open() { Inner.Open(); }
        public void Close() { Inner.Close(); }
        /// <summary>
        /// SetPageSize and NewPage return nothing in this stub, while in iTextSharp 5 both return a
        /// bool.
        /// </summary>
        public void SetPageSize(Rectangle size) { Inner.SetPageSize(size.Inner); }
        public void NewPage() { Inner.NewPage(); }
    }

    public class Image
    {
        internal readonly L.Image Inner;
        Image(L.Image inner) { Inner = inner; }
        /// <summary>Encodes the picture in the given format and hands the bytes on.</summary>
        public static Image GetInstance(System.Drawing.Image image, ImageFormat format)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, format);
                return new Image(L.Image.GetInstance(ms.ToArray()));
            }
        }
        public void ScaleAbsolute(float width, float height) { Inner.ScaleAbsolute(width, height); }
        public void SetAbsolutePosition(float x, float y) { Inner.SetAbsolutePosition(x, y); }
    }
}

namespace iTextSharp.text.pdf
{
    public class PdfReader
    {
        internal readonly LP.PdfReader Inner;
        public PdfReader(string file) { Inner = new LP.PdfReader(file); }
        public PdfReader(Stream stream) { Inner = new LP.PdfReader(stream); }
        public int NumberOfPages { get { return Inner.NumberOfPages; } }
        public Rectangle GetPageSize(int page) { return new Rectangle(Inner.GetPageSize(page)); }
        public int GetPageRotation(int page) { return Inner.GetPageRotation(page); }
        public void Close() { Inner.Close(); }
    }

    public class PdfWriter
    {
        readonly LP.PdfWriter inner;
        PdfContentByte directContent;
        PdfWriter(LP.PdfWriter inner) { this.inner = inner; }
        public static PdfWriter GetInstance(Document document, Stream os)
        {
            return new PdfWriter(LP.PdfWriter.GetInstance(document.Inner, os));
        }
        public PdfContentByte DirectContent
        {
            get
            {
                if (directContent == null)
                    directContent = new PdfContentByte(inner.DirectContent);
                return directContent;
            }
        }
        public PdfImportedPage GetImportedPage(PdfReader reader, int page)
        {
            return new PdfImportedPage(inner.GetImportedPage(reader.Inner, page));
        }
    }

    public class PdfImportedPage
    {
        internal readonly LP.PdfImportedPage Inner;
        internal PdfImportedPage(LP.PdfImportedPage inner) { Inner = inner; }
        public float Width { get { return Inner.Width; } }
        public float Height { get { return Inner.Height; } }
    }

    public class PdfContentByte
    {
        readonly LP.PdfContentByte inner;
        internal PdfContentByte(LP.PdfContentByte inner) { this.inner = inner; }
        public void AddImage(Image image) { inner.AddImage(image.Inner); }
        public void SetColorFill(BaseColor color) { inner.SetColorFill(color.Inner); }
        public void SetColorStroke(BaseColor color) { inner.SetColorStroke(color.Inner); }
        public void SetLineWidth(float w) { inner.SetLineWidth(w); }
        public void SetLineDash(float phase) { inner.SetLineDash(phase); }
        public void SetLineDash(float unitsOn, float phase) { inner.SetLineDash(unitsOn, phase); }
        public void Rectangle(float x, float y, float w, float h) { inner.Rectangle(x, y, w, h); }
        public void Fill() { inner.Fill(); }
        public void FillStroke() { inner.FillStroke(); }
        public void Stroke() { inner.Stroke(); }
        public void Ellipse(float x1, float y1, float x2, float y2) { inner.Ellipse(x1, y1, x2, y2); }
        public void MoveTo(float x, float y) { inner.MoveTo(x, y); }
        public void LineTo(float x, float y) { inner.LineTo(x, y); }
        public void AddTemplate(PdfImportedPage page, float a, float b, float c, float d, float e, float f)
        {
            inner.AddTemplate(page.Inner, a, b, c, d, e, f);
        }
    }

    public class PdfStamper
    {
        internal readonly LP.PdfStamper Inner;
        public PdfStamper(PdfReader reader, Stream os) { Inner = new LP.PdfStamper(reader.Inner, os); }
        /// <summary>Paints over a page; the clean-up stand-in draws through it.</summary>
        internal PdfContentByte GetOverContent(int page) { return new PdfContentByte(Inner.GetOverContent(page)); }
        public void Close() { Inner.Close(); }
    }
}
