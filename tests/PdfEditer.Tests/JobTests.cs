/*
 * Drives whole user jobs through the shown main window: opening a document, picking pages,
 * drawing, styling, selecting, moving, deleting and saving marks. Results are checked in the
 * shared Pool state and, after a save, in pixels rendered from the written PDF. Each test first
 * loads a document, either by answering the open dialog or by setting Pool.CurFile directly, and
 * then feeds mouse events and toolbar clicks through the UiTest helpers. The screen shows two
 * pixels per PDF point, so a saved pixel is read at half the screen position. A dialog's answer is
 * queued before the click that opens it, because that click blocks until the dialog closes.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;

namespace PdfEditer.Tests
{
    /// <summary>
    /// One test a job, through the main window as a user drives it.
    /// </summary>
    public class JobTests : UiTest
    {
        [Fact]
        public void StartOpensOnWelcomePageWithMoveTool()
        {
            // Before any document is open, the editor shows no page (index -1), fills its parent,
            // starts on the move tool and keeps saving off.
            Assert.Equal(-1, Pool.EditerCtl.PageIndex);
            Assert.Equal(DockStyle.Fill, Pool.EditerCtl.Dock);
            Assert.Equal(UserCtlType.Move, Pool.CtlType);
            Assert.True(((ToolStripButton)Item("tsbtMove")).Checked);
            Assert.False(Item("tsbtSave").Enabled);
        }

        [Fact]
        public void OpenShowsPagesAndASecondDocumentItsOwnImages()
        {
            // After opening, the blue first page is shown, and the pixel at (10, 10) checks that.
            AnswerFile(ThreePages());
            Item("tsbtOpen").PerformClick();
            Assert.Equal(3, Pool.CurPageCount);
            Assert.Equal(3, Rows(Pool.PageLsCtl).Items.Count);
            Assert.Equal("1/3", Form.tslbPage.Text);
            // The size label gives the first page in points, width by height.
            Assert.Equal("612×792", Form.tslbPageSize.Text);
            Assert.True(Item("tsbtSave").Enabled);
            Assert.True(Near(Pool.EditerCtl.BackImg.GetPixel(10, 10), Color.Blue));

            // Setting CurFile directly replaces the document: the counter and the background
            // follow the new one-page file instead of keeping the first file's images.
            Pool.CurFile = MakePdf("red.pdf", Page(612, 792, 0, Fill("1 0 0", 612, 792)));
            Assert.Equal("1/1", Form.tslbPage.Text);
            Assert.True(Near(Pool.EditerCtl.BackImg.GetPixel(10, 10), Color.Red));
        }

        [Fact]
        public void ChoosingAPageShowsItAtItsSize()
        {
            Pool.CurFile = ThreePages();
            // Rows are zero-based, so the third row is the A4 landscape page, and the editor grows
            // to twice its 842 by 595 point size.
            Rows(Pool.PageLsCtl).Items[2].Selected = true;
            Assert.Equal("3/3", Form.tslbPage.Text);
            Assert.Equal(new Size(842 * 2, 595 * 2), Pool.EditerCtl.Size);
            Assert.True(Near(Pool.EditerCtl.BackImg.GetPixel(10, 10), Color.Yellow));
        }

        [Fact]
        public void DrawingToolsAddTheirMarks()
        {
            Pool.CurFile = ThreePages();
            // Each in its own place: a press on a mark selects it instead of drawing.
            int y = 0;
            // With y growing by 100 each pass, the pen drags from (100, 100) to (200, 150), the
            // brush from (100, 200), the eraser from (100, 300), and so on down to the ellipse at
            // (100, 600).
            foreach (UserCtlType tool in new[] { UserCtlType.DrawPen, UserCtlType.DrawBrush, UserCtlType.DrawRubber,
                UserCtlType.DrawLine, UserCtlType.DrawRect, UserCtlType.DrawEllipse })
            {
                Pool.CtlType = tool;
                // y += 100 is evaluated before y + 50, so each end point is 50 below the new
                // start.
                Drag(100, y += 100, 200, y + 50);
            }
            var objs = Pool.CurEditPage.Objs;
            Assert.Equal(6, objs.Count);
            Assert.Equal(6, Rows(Pool.ObjLsCtl).Items.Count);
            GdiPoint pen = Assert.IsType<GdiPoint>(objs[0]);
            Assert.Equal(GdiPointTypes.Pen, pen.PointType);
            Assert.Equal(new Point(100, 100), pen.Points.First());
            Assert.Equal(new Point(200, 150), pen.Points.Last());
            Assert.Equal(GdiPointTypes.Brush, Assert.IsType<GdiPoint>(objs[1]).PointType);
            // The eraser is stored as a brush stroke; only its tool default colour differs.
            Assert.Equal(GdiPointTypes.Brush, Assert.IsType<GdiPoint>(objs[2]).PointType);
            GdiLine line = Assert.IsType<GdiLine>(objs[3]);
            Assert.Equal(new Point(200, 450), line.P2);
            // Rectangle and ellipse bounds span the drag's corners, 100 by 50.
            Assert.Equal(new Rectangle(100, 500, 100, 50), Assert.IsType<GdiRectangle>(objs[4]).Bounds);
            Assert.Equal(new Rectangle(100, 600, 100, 50), Assert.IsType<GdiEllipse>(objs[5]).Bounds);
            // On screen: the black brush squares, the white eraser and white-out over the blue page.
            Pool.CurObj = null;
            Bitmap view = new Bitmap(Pool.EditerCtl.Width, Pool.EditerCtl.Height);
            Pool.EditerCtl.Controls[0].DrawToBitmap(view, new Rectangle(Point.Empty, view.Size));
            // Each point read is the middle of one drag: (150, 225) on the brush, (150, 325) on
            // the eraser and (150, 525) inside the rectangle. (150, 575) lies between the
            // rectangle and the ellipse, so the page still shows there.
            Assert.True(Near(view.GetPixel(150, 225), Color.Black));
            Assert.True(Near(view.GetPixel(150, 325), Color.White));
            Assert.True(Near(view.GetPixel(150, 525), Color.White));
            Assert.True(Near(view.GetPixel(150, 575), Color.Blue));
        }

        [Fact]
        public void ClickWithoutDragAddsNothing()
        {
            // A press and a release on one point give a zero-size rectangle or line, and neither
            // adds a mark.
            Pool.CurFile = ThreePages();
            foreach (UserCtlType tool in new[] { UserCtlType.DrawRect, UserCtlType.DrawLine })
            {
                Pool.CtlType = tool;
                Mouse("Down", 300, 300);
                Mouse("Up", 300, 300);
            }
            Assert.Empty(Pool.CurEditPage.Objs);
        }

        [Fact]
        public void TextToolAddsTextAndNotEmptyText()
        {
            Pool.CurFile = ThreePages();
            Pool.CtlType = UserCtlType.AddText;
            AnswerText("Привет");
            Drag(100, 100, 300, 200);
            // The second drag gets an empty answer, so only the first text remains.
            AnswerText("");
            Drag(100, 300, 300, 400);
            GdiText text = Assert.IsType<GdiText>(Pool.CurEditPage.Objs.Single());
            Assert.Equal("Привет", text.Text);
            // The text box spans the drag: (100, 100) to (300, 200) gives 200 by 100.
            Assert.Equal(new Rectangle(100, 100, 200, 100), text.Bounds);
        }

        [Fact]
        public void PictureToolPlacesTheChosenPictureAtTheRelease()
        {
            Pool.CurFile = ThreePages();
            string png = Path.Combine(Dir, "pic.png");
            // A blank 40 by 20 picture is enough, because only its placement is checked.
            new Bitmap(40, 20).Save(png);
            Pool.CtlType = UserCtlType.AddImage;
            AnswerFile(png);
            Mouse("Down", 200, 200);
            Mouse("Up", 200, 200);
            GdiImage img = Assert.IsType<GdiImage>(Pool.CurEditPage.Objs.Single());
            Assert.Equal(png, img.File);
            // The picture keeps its pixel size and is centred on the release point: 200 - 40/2 =
            // 180 and 200 - 20/2 = 190.
            Assert.Equal(new Rectangle(180, 190, 40, 20), img.Bounds);
        }

        [Fact]
        public void SelectedMarkMovesAndResizesByMouse()
        {
            Pool.CurFile = ThreePages();
            GdiObj mark = Draw(UserCtlType.DrawEllipse, 100, 100, 200, 150);
            // The press at (150, 120) is inside the selected ellipse, so the drag moves it by (20,
            // 20) and keeps its size.
            Drag(150, 120, 170, 140);
            Assert.Equal(new Rectangle(120, 120, 100, 50), mark.Bounds);
            // The press at (218, 168) is next to the moved ellipse's bottom-right corner (220,
            // 170), so the same kind of drag now resizes it to 100 + 30 by 50 + 20 and keeps the
            // top-left corner.
            Drag(218, 168, 248, 188);
            Assert.Equal(new Rectangle(120, 120, 130, 70), mark.Bounds);

            GdiLine line = (GdiLine)Draw(UserCtlType.DrawLine, 300, 300, 400, 300);
            // A press one pixel from the line's end still moves both ends by (10, 10), not that
            // end alone.
            Drag(399, 300, 409, 310);
            Assert.Equal(new Point(310, 310), line.P1);
            Assert.Equal(new Point(410, 310), line.P2);
        }

        [Fact]
        public void StyleReachesTheSelectedMark()
        {
            Pool.CurFile = ThreePages();
            GdiObj mark = Draw(UserCtlType.DrawLine, 100, 100, 200, 150);
            Font font = new Font(FontFamily.GenericSerif, 20);
            // Each style change goes to the selected mark, which is the line just drawn.
            Pool.CurColor = Color.Blue;
            ((ToolStripDropDownButton)Item("tsbtThick1")).DropDownItems[3].PerformClick();
            ((ToolStripDropDownButton)Item("tsbtDash")).DropDownItems[1].PerformClick();
            Pool.CurFont = font;
            Assert.Equal(Color.Blue, mark.Color);
            // The fourth thickness item gives 10, and the second dash item gives DashStyle.Dash.
            Assert.Equal(10, mark.Thick);
            Assert.Equal(DashStyle.Dash, mark.Dash);
            // The mark holds the same font instance.
            Assert.Same(font, mark.Font);
        }

        [Fact]
        public void ObjectListSelectsAndDeletes()
        {
            Pool.CurFile = ThreePages();
            foreach (int y in new[] { 100, 300, 500 })
                Draw(UserCtlType.DrawEllipse, 100, y, 200, y + 50);
            var objs = Pool.CurEditPage.Objs;
            // A non-Gdi object first on the page has no row, so rows and objects differ by one.
            objs.Insert(0, new GdiRectangle { PdfType = PdfObjTypes.Comment });
            ListView rows = Rows(Pool.ObjLsCtl);
            // Row 1 is the second ellipse, which sits at objs[2] after the insert.
            rows.Items[1].Selected = true;
            Assert.Same(objs[2], Pool.CurObj);
            GdiObj second = Pool.CurGdi;
            // Shown on every page, then deleted: a page opened afterwards does not get it back.
            Item("tsbtOther").PerformClick();
            // The delete handler is private, so it is reached by reflection with a null sender and
            // null arguments. Afterwards the last object becomes selected.
            Call(Pool.ObjLsCtl, "lblDelete_LinkClicked", null, null);
            Assert.DoesNotContain(second, objs);
            Assert.Equal(2, rows.Items.Count);
            Assert.Same(objs.Last(), Pool.CurObj);
            Assert.DoesNotContain(second, Pool.GetEditPage(1).Objs);

            // The confirmation is answered Yes before the link opens it, and the comment object is
            // deleted too.
            Answer(f => f.DialogResult = DialogResult.Yes);
            Call(Pool.ObjLsCtl, "lbDelAll_LinkClicked", null, null);
            Assert.Empty(objs);
            Assert.Empty(rows.Items);
        }

        [Fact]
        public void MarkShowsOnEveryPageAndIsTakenBack()
        {
            Pool.CurFile = ThreePages();
            GdiObj mark = Draw(UserCtlType.DrawEllipse, 100, 100, 200, 150);
            Item("tsbtOther").PerformClick();
            Assert.True(((ToolStripButton)Item("tsbtOther")).Checked);
            Rows(Pool.PageLsCtl).Items[2].Selected = true;
            Assert.Contains(mark, Pool.CurEditPage.Objs);

            // Toggling again with the mark selected on another page removes it there. Its first
            // page keeps it, and its flag is cleared.
            Pool.CurObj = mark;
            Item("tsbtOther").PerformClick();
            Assert.DoesNotContain(mark, Pool.CurEditPage.Objs);
            Assert.Contains(mark, Pool.GetEditPage(0).Objs);
            Assert.False(mark.ShowAtOtherPage);
        }

        /// <summary>
        /// Each case shows a portrait 612 by 792 page turned once: by the rotate button at 90 or
        /// 270 degrees, or by /Rotate 90 in the file.
        /// </summary>
        [Theory]
        [InlineData(90, 0)]
        [InlineData(270, 0)]
        [InlineData(0, 90)]
        public void MarkOnTurnedPageLandsWhereDrawn(int turn, int rotate)
        {
            // A lime square in the unturned top-left corner shows which way the page is turned.
            Pool.CurFile = MakePdf("turn.pdf", Page(612, 792, rotate, Fill("0 0 1", 612, 792) + " 0 1 0 rg 0 692 100 100 re f"));
            // The loop clicks once per 90 degrees: once for 90 and three times for 270.
            for (int a = 0; a < turn; a += 90)
                Item("tsbtAround").PerformClick();
            // Turned either way, the page shows landscape at two pixels per point.
            Assert.Equal(new Size(792 * 2, 612 * 2), Pool.EditerCtl.Size);
            Pool.CtlType = UserCtlType.DrawBrush;
            Pool.CurColor = Color.Red;
            // The stroke's middle at (50, 40) on screen maps to (25, 20) in the 72 dpi rendering
            // of the saved file.
            Drag(40, 40, 60, 40);

            string saved = SaveAs("turned.pdf");
            PdfReader reader = new PdfReader(saved);
            // The saved page has the turned size, 792 by 612, not the file's unturned MediaBox.
            Assert.Equal(792, reader.GetPageSize(1).Width);
            Assert.Equal(612, reader.GetPageSize(1).Height);
            reader.Close();
            Assert.True(Near(Pixel(saved, 1, 25, 20), Color.Red));
            // Whichever corner shows the lime square on screen, the saved page shows it at the
            // same halved place: (1500, 60) becomes (750, 30).
            foreach (Point p in new[] { new Point(1500, 60), new Point(60, 1160) })
                Assert.Equal(Near(Pool.EditerCtl.BackImg.GetPixel(p.X, p.Y), Color.Lime), Near(Pixel(saved, 1, p.X / 2, p.Y / 2), Color.Lime));
        }

        [Fact]
        public void SaveWritesEveryPageWithTheMarks()
        {
            Pool.CurFile = ThreePages();
            Pool.CtlType = UserCtlType.DrawBrush;
            Pool.CurColor = Color.Red;
            // The stroke's middle at (310, 400) is read back at (155, 200) on the saved page.
            Drag(300, 400, 320, 400);
            string png = Path.Combine(Dir, "lime.png");
            using (Bitmap lime = new Bitmap(40, 40))
            {
                Graphics.FromImage(lime).Clear(Color.Lime);
                lime.Save(png);
            }
            Pool.CtlType = UserCtlType.AddImage;
            AnswerFile(png);
            // The 40 by 40 picture is centred on (600, 800), so its centre reads back at (300,
            // 400).
            Mouse("Down", 600, 800);
            Mouse("Up", 600, 800);
            Pool.CtlType = UserCtlType.AddText;
            AnswerText("Текст");
            // The text lands at (50, 500) to (200, 550) in points, away from every pixel read
            // below.
            Drag(100, 1000, 400, 1100);

            string saved = SaveAs("saved.pdf");
            Assert.StartsWith("Сохранено", Form.tslbInfo.Text);
            PdfReader reader = new PdfReader(saved);
            Assert.Equal(3, reader.NumberOfPages);
            reader.Close();
            Assert.True(Near(Pixel(saved, 1, 155, 200), Color.Red));
            Assert.True(Near(Pixel(saved, 1, 300, 400), Color.Lime));
            // (100, 300) is screen (200, 600), which no mark covers, so the blue page shows
            // through.
            Assert.True(Near(Pixel(saved, 1, 100, 300), Color.Blue));
        }

        [Fact]
        public void CleanUpStepRunsOnlyWhenRegistered()
        {
            Pool.CurFile = ThreePages();
            // The white-out covers (100, 100) to (300, 200) on screen, which is (50, 50) to (150,
            // 100) in saved points.
            Draw(UserCtlType.DrawRect, 100, 100, 300, 200);
            // A red stroke drawn into the white-out after it; the clean-up paints the area over it.
            Pool.CtlType = UserCtlType.DrawBrush;
            Pool.CurColor = Color.Red;
            // The stroke runs from (150, 250) up into the white-out as far as (150, 150), whose
            // saved point is (75, 75). (75, 120) lies on the same stroke below the area.
            Drag(150, 250, 150, 150);
            Assert.True(Near(Pixel(SaveAs("plain.pdf"), 1, 75, 75), Color.Red));
            try
            {
                // regTemp is a static switch that the save uses up, so it reads false afterwards.
                IOs.regTemp = true;
                string saved = SaveAs("cleaned.pdf");
                Assert.False(IOs.regTemp);
                Assert.True(Near(Pixel(saved, 1, 75, 75), Color.White));
                Assert.True(Near(Pixel(saved, 1, 75, 120), Color.Red));
            }
            finally
            {
                // The switch is reset in finally, so a failed assert does not leave it on for the
                // next test, which shares the static state.
                IOs.regTemp = false;
            }
        }
    }
}
