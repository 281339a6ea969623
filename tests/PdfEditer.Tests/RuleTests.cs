/*
 * Checks the rules the jobs depend on, one at a time: the mapping from screen to PDF coordinates,
 * fitting and spanning rectangles, hit testing and lookup on an edit page, the defaults each tool
 * sets, and the bounds of page images. The last two tests load the three-page document through
 * Pool first.
 */
using System.Drawing;
using Xunit;

namespace PdfEditer.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests : UiTest
    {
        [Fact]
        public void CnvtCoordScalesAndFlipsY()
        {
            // With factor 2, a screen point is halved and y is measured from the page top: 200/2 =
            // 100 from the top of a 792-point page is 692 from the bottom.
            iTexts.changeFV(2);
            iTextSharp.text.Rectangle page = new iTextSharp.text.Rectangle(612, 792);
            iTextSharp.text.Rectangle p = iTexts.CnvtCoord(page, new Point(100, 200));
            Assert.Equal(50, p.Left);
            Assert.Equal(692, p.Bottom);
            // A 60 by 40 rectangle at (100, 200) gives left 50, right 160/2 = 80, top 792 - 100 =
            // 692 and bottom 792 - 240/2 = 672.
            iTextSharp.text.Rectangle r = iTexts.CnvtCoord(page, new Rectangle(100, 200, 60, 40));
            Assert.Equal(new[] { 50f, 672f, 80f, 692f }, new[] { r.Left, r.Bottom, r.Right, r.Top });
        }

        [Fact]
        public void GenRectangleFitsAndSpans()
        {
            // The second size is fitted into the first and centred: 200 by 100 scales by 0.4 to 80
            // by 40, which leaves (80 - 40)/2 = 20 above. 100 by 160 scales by 0.5 to 50 by 80,
            // which leaves 15 at the side. Two points give the rectangle between them in either
            // order.
            Assert.Equal(new Rectangle(0, 20, 80, 40), Tools.GenRectangle(new Size(80, 80), new Size(200, 100)));
            Assert.Equal(new Rectangle(15, 0, 50, 80), Tools.GenRectangle(new Size(80, 80), new Size(100, 160)));
            Assert.Equal(new Rectangle(5, 20, 5, 30), Tools.GenRectangle(new Point(10, 50), new Point(5, 20)));
        }

        [Fact]
        public void EditPageFindsTheLowestIndexOrNull()
        {
            EditPage page = new EditPage();
            GdiEllipse low = new GdiEllipse { Bounds = new Rectangle(0, 0, 100, 100) };
            GdiEllipse high = new GdiEllipse { Bounds = new Rectangle(50, 50, 100, 100) };
            page.Objs.Add(low);
            page.Objs.Add(high);
            // Both ellipses cover (60, 60), and the one added first wins. A point in neither gives
            // null, and so does an unknown ID.
            Assert.Same(low, page.GetGdiObj(new Point(60, 60)));
            Assert.Same(high, page.GetGdiObj(new Point(120, 120)));
            Assert.Null(page.GetGdiObj(new Point(300, 300)));
            Assert.Same(high, page.GetObj(high.ID));
            Assert.Null(page.GetObj("none"));
        }

        [Fact]
        public void ToolsSetTheirDefaultsAndDropTheSelection()
        {
            Pool.CurFile = ThreePages();
            Assert.NotNull(Draw(UserCtlType.DrawLine, 100, 100, 200, 150));
            // Switching tools clears the selection and sets the colour and thickness that each
            // tool starts with.
            Pool.CtlType = UserCtlType.DrawEllipse;
            Assert.Null(Pool.CurObj);
            Assert.Equal(Color.Red, Pool.CurColor);
            Pool.CtlType = UserCtlType.DrawRubber;
            Assert.Equal(20, Pool.CurThick);
            Assert.Equal(Pool.backColor, Pool.CurColor);
            Pool.CtlType = UserCtlType.DrawPen;
            Assert.Equal(2, Pool.CurThick);
            Pool.CtlType = UserCtlType.DrawBrush;
            Assert.Equal(Color.Black, Pool.CurColor);
            Pool.CtlType = UserCtlType.AddText;
            Assert.Equal(1, Pool.CurThick);
        }

        [Fact]
        public void PageOutOfRangeHasNoImage()
        {
            Pool.CurFile = ThreePages();
            // Page indexes are zero-based, so with three pages both 3 and -1 are outside the range
            // and give null.
            Assert.Null(PDFs.GetPageImg(3));
            Assert.Null(PDFs.GetPageImg(-1));
        }
    }
}
