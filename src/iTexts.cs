/*
 * Writes an edited PDF by importing each source page, turning it by its own rotation plus the
 * user's, and overlaying the drawing objects recorded for it. Drawing objects use view pixels with
 * y growing downwards. CnvtCoord divides by FVDPI and flips y against the page height to get PDF
 * units. Rectangles are painted in Pool.backColor and also recorded in cleanUpLocs. When
 * IOs.regTemp is set, SaveFile then runs a redaction pass over those areas after writing the file.
 * FVDPI, iPagenum and cleanUpLocs are static and shared by all calls.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.xtra.iTextSharp.text.pdf.pdfcleanup;
using Rectangle = iTextSharp.text.Rectangle;

namespace PdfEditer
{
    public class iTexts
    {
        /// <summary>
        /// View pixels per PDF unit; every coordinate and thickness is divided by it. changeFV
        /// replaces it with a whole number.
        /// </summary>
        static float FVDPI = 2.0f;
        /// <summary>
        /// The 1-based number of the page being written. SaveFile sets it before WriteEditePage so
        /// that WriteRetangle can tag its redaction area.
        /// </summary>
        static int iPagenum=0;
        public static void changeFV(int FVDPI)
        {
            iTexts.FVDPI = FVDPI;
        }
        /// <summary>
        /// Maps a view point to PDF space, returned as a zero-size rectangle whose Left and Bottom
        /// hold x and y. With FVDPI 2 on an 842-unit-high page, (100, 200) becomes x 50, y 842 -
        /// 100 = 742.
        /// </summary>
        public static Rectangle CnvtCoord(Rectangle ps,Point pnt)
        {
            Rectangle re = new Rectangle(0, 0);
            re.Left = pnt.X / FVDPI;
            re.Bottom = ps.Height - pnt.Y / FVDPI;
            return re;
        }
        /// <summary>
        /// The view rectangle's bottom edge becomes the PDF bottom. For example, left 100, top 260,
        /// 60 wide and 40 high (bottom 300), with FVDPI 2 and height 842, gives left 50, bottom
        /// 692, right 80, top 712.
        /// </summary>
        public static Rectangle CnvtCoord(Rectangle ps, System.Drawing.Rectangle rect)
        {
            Rectangle re = new Rectangle(0, 0);
            re.Left = rect.Left / FVDPI;
            re.Bottom = ps.Height - rect.Bottom / FVDPI;
            re.Right = re.Left+rect.Width / FVDPI;
            re.Top = re.Bottom + rect.Height / FVDPI;
            return re;
        }
        public static void WriteImage(PdfContentByte cb, Rectangle ps, GdiImage gdi)
        {
            // The bitmap is embedded as PNG and stretched to the converted bounds, whatever its
            // own pixel size.
            iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(gdi.Image, ImageFormat.Png);
            Rectangle reImg = CnvtCoord(ps, gdi.Bounds);
            img.ScaleAbsolute(reImg.Width, reImg.Height);
            img.SetAbsolutePosition(reImg.Left, reImg.Bottom);
            cb.AddImage(img);
        }
        public static void WriteRetangle(PdfContentByte cb, Rectangle ps, GdiRectangle rect)
        {
            Rectangle re = CnvtCoord(ps, rect.Bounds);
            // This overrides the fill colour set by WriteEditePage with Pool.backColor, and the
            // same area is queued for the redaction pass on page iPagenum.
            BaseColor bc=new BaseColor(Pool.backColor);
            cb.SetColorFill(bc);
            cb.Rectangle(re.Left, re.Bottom, re.Width, re.Height);
            cb.Fill();
            cleanUpLocs.Add(new PdfCleanUpLocation(iPagenum, re,bc));
        }
        public static void WriteEllipse(PdfContentByte cb, Rectangle ps, GdiEllipse rect)
        {
            Rectangle re = CnvtCoord(ps, rect.Bounds);
            // PdfContentByte.Ellipse takes two opposite corners, not a width and height, so Right
            // and Top are passed.
            cb.Ellipse(re.Left, re.Bottom, re.Right, re.Top);
            cb.Stroke();
        }
        public static void WriteLine(PdfContentByte cb, Rectangle ps, GdiLine ln)
        {
            Rectangle re = CnvtCoord(ps, ln.P1);
            cb.MoveTo(re.Left, re.Bottom);
            re = CnvtCoord(ps, ln.P2);
            cb.LineTo(re.Left, re.Bottom);
            cb.Stroke();
        }
        public static void WritePoints(PdfContentByte cb, Rectangle ps, GdiPoint pt)
        {
            Rectangle re =new Rectangle(0,0);
            switch (pt.PointType)
            {
                case GdiPointTypes.Brush:
                    // Each brush point becomes a filled and outlined square of side Thick / FVDPI
                    // centred on it. Thick 10 at FVDPI 2 gives a 5-unit square starting 2.5 units
                    // down and left of the point.
                    cb.SetLineWidth(1 / FVDPI);
                    for (int i = 0; i < pt.Points.Count; i++)
                    {
                        re = CnvtCoord(ps, pt.Points[i]);
                        re.Left = re.Left - pt.Thick / FVDPI / 2.0f;
                        re.Bottom = re.Bottom - pt.Thick / FVDPI / 2.0f;
                        re.Right = re.Left + pt.Thick / FVDPI;
                        re.Top = re.Bottom + pt.Thick / FVDPI;

                        cb.Rectangle(re.Left, re.Bottom, re.Width, re.Height);
                        cb.FillStroke();
                    }
                    break;
                case GdiPointTypes.Pen:
                    // Pen points form one polyline through consecutive points; fewer than two
                    // points draw nothing.
                    if (pt.Points.Count >=2)
                    {
                        re = CnvtCoord(ps, pt.Points[0]);
                        for (int i = 1; i < pt.Points.Count; i++)
                        {
                            cb.MoveTo(re.Left, re.Bottom);
                            re = CnvtCoord(ps, pt.Points[i]);
                            cb.LineTo(re.Left, re.Bottom);
                        }
                    }
                    break;
            }
            // Strokes the path left open, which is the pen polyline; the brush squares are already
            // painted.
            cb.Stroke();
        }
        public static void WriteText(PdfContentByte cb, Rectangle ps, GdiText txt)
        {
            iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(txt.GetImage(), ImageFormat.Png);
            Rectangle reImg = CnvtCoord(ps, txt.Bounds);
            img.ScaleAbsolute(reImg.Width, reImg.Height);
            img.SetAbsolutePosition(reImg.Left, reImg.Bottom);
            cb.AddImage(img);
        }
        public static void WriteEditePage(Document doc, PdfContentByte cb, Rectangle ps, EditPage ep)
        {
            // Only objects of type Gdi are drawn. Colour, width and dash are set for each object
            // before its writer runs, so each writer inherits them.
            for (int i = 0; i < ep.Objs.Count; i++)
                if (ep.Objs[i].PdfType == PdfObjTypes.Gdi)
                {
                    GdiObj gdi = ep.Objs[i] as GdiObj;
                    cb.SetColorStroke(new BaseColor(gdi.Color));
                    cb.SetColorFill(new BaseColor(gdi.Color));
                    cb.SetLineWidth(gdi.Thick / FVDPI);
                    // Any dash style other than the default Solid gives a 2-on, 0.75-off pattern;
                    // otherwise the dash is reset to a solid line.
                    if(gdi.Dash != default(System.Drawing.Drawing2D.DashStyle))
                        cb.SetLineDash(2.0f, 0.75f);
                    else
                        cb.SetLineDash(1.0f);
                    
                    switch (gdi.GdiType)
                    {
                        case GdiObjTypes.Points:
                            WritePoints(cb, ps, gdi as GdiPoint); break;
                        case GdiObjTypes.Line:
                            WriteLine(cb, ps, gdi as GdiLine); break;
                        case GdiObjTypes.Rectangle:
                            WriteRetangle(cb, ps, gdi as GdiRectangle); break;
                        case GdiObjTypes.Ellipse:
                            WriteEllipse(cb, ps, gdi as GdiEllipse); break;
                        case GdiObjTypes.Image:
                            WriteImage(cb, ps, gdi as GdiImage); break;
                        case GdiObjTypes.Text:
                            WriteText(cb, ps, gdi as GdiText); break;
                    }
                }
        }

        /// <summary>
        /// Redaction areas collected by WriteRetangle during one SaveFile call; SaveFile clears the
        /// list when it starts.
        /// </summary>
        static List<PdfCleanUpLocation> cleanUpLocs = new List<PdfCleanUpLocation>();
        /// <summary>
        /// Looks up the edits for 0-based page num. A page without its own entry gets a new
        /// EditPage holding the objects of atOtherLs; a page that has one is returned as is,
        /// without them.
        /// </summary>
        public static EditPage GetEditPage(List<EditPage> ls, List<PdfObj> atOtherLs, int num)
        {
            for (int i = 0; i < ls.Count; i++)
                if (ls[i].PageNum == num)
                    return ls[i];
            EditPage ret = new EditPage();
            ret.PageNum = num;
            ret.Objs.AddRange(atOtherLs);
            return ret;
        }
        /// <summary>
        /// The whole output is built in memory, then written over DesFile. The method returns false
        /// when the redaction step fails, otherwise true whenever no exception escapes.
        /// </summary>
        public static bool SaveFile(string srcFile, string DesFile, List<EditPage> pageLs, List<PdfObj> atOtherLs)
        {
            PdfReader reader = new PdfReader(srcFile);
            cleanUpLocs.Clear();
            Document doc = new Document();
            MemoryStream ms = new MemoryStream();
            PdfWriter writer = PdfWriter.GetInstance(doc, ms);
            doc.Open();
            PdfContentByte cb = writer.DirectContent;

            for (int i = 1; i <= reader.NumberOfPages; i++)
            {
                Rectangle psa = reader.GetPageSize(i);
                PdfImportedPage importedPage = writer.GetImportedPage(reader, i);
                // Source pages are 1-based, while EditPage numbers are 0-based.
                EditPage ep = GetEditPage(pageLs, atOtherLs, i - 1);
                // The templates below turn counter-clockwise, /Rotate and Around turn clockwise as
                // the view shows them. For example, /Rotate 90 with Around 90 gives 270 + 270 = 180.
                int rotate = (360 - reader.GetPageRotation(i)) % 360;
                // Around adds the user's turn: 270 adds 90, 180 adds 180 and 90 adds 270; any
                // other value adds nothing.
                switch (ep.Around)
                {
                    case 270:
                        rotate += 90; break;
                    case 180:
                        rotate += 180; break;
                    case 90:
                        rotate += 270; break;
                }
                rotate = rotate % 360;
                // For 90 and 270, the output page swaps width and height, and the template matrix
                // turns the imported page into it. Case 90, for example, maps (x, y) to (height -
                // y, x).
                switch (rotate)
                {
                    case 90:
                        doc.SetPageSize(new Rectangle(0, 0, psa.Height, psa.Width));
                        doc.NewPage();
                        cb.AddTemplate(importedPage, 0, 1, -1, 0, importedPage.Height, 0);
                        break;
                    case 270:
                        doc.SetPageSize(new Rectangle(0, 0, psa.Height, psa.Width));
                        doc.NewPage();
                        cb.AddTemplate(importedPage, 0, -1, 1, 0, 0, importedPage.Width);
                        break;
                    case 180:
                        doc.SetPageSize(psa);
                        doc.NewPage();
                        cb.AddTemplate(importedPage, -1, 0, 0, -1, importedPage.Width, importedPage.Height);
                        break;
                    default:
                        doc.SetPageSize(new Rectangle(0, 0, psa.Width, psa.Height));
                        doc.NewPage();
                        cb.AddTemplate(importedPage, 1, 0, 0, 1, 0, 0);
                        break;
                }
                iPagenum=i;
                // The overlay uses the rotated page size, so y is flipped against the height the
                // viewer shows.
                WriteEditePage(doc, cb, rotate % 180 == 90 ? new Rectangle(0, 0, psa.Height, psa.Width) : psa, ep);
            }
            doc.Close();
            File.WriteAllBytes(DesFile, ms.ToArray());           
            ms.Close();
            reader.Close();
            // regTemp is cleared first, so one request gives one redaction pass.
            if (IOs.regTemp)
            {
                IOs.regTemp = false;
                // The source copy and the cleaned result are two files in TempPath2 whose names
                // are built from the current time.
                string TempPathSrc = "tmpxPDF" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + ".tmp";
                string TempPath = IOs.TempPath2 + "\\TestPDF" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + ".tmp";
                // Outside the try, so TempPath2 must exist. If anything in the try throws, DesFile
                // keeps the output written above, without redaction, and false is returned.
                File.Copy(DesFile, IOs.TempPath2 + "\\" + TempPathSrc, true);
                System.IO.Stream fs = null, os = null;
                try
                {
                    fs = new System.IO.FileStream(IOs.TempPath2 + "\\" + TempPathSrc, System.IO.FileMode.Open);
                    iTextSharp.text.pdf.PdfReader readerS = new iTextSharp.text.pdf.PdfReader(fs);
                    os = new System.IO.FileStream(TempPath, System.IO.FileMode.Create);
                    PdfStamper stpdr = new PdfStamper(readerS, os);
                    iTextSharp.xtra.iTextSharp.text.pdf.pdfcleanup.PdfCleanUpProcessor cleaner = new iTextSharp.xtra.iTextSharp.text.pdf.pdfcleanup.PdfCleanUpProcessor(cleanUpLocs, stpdr);
                    // PdfCleanUpProcessor removes content inside each recorded location and fills
                    // it with that location's colour; the result then replaces DesFile.
                    cleaner.CleanUp();
                    stpdr.Close();
                    readerS.Close(); 
                    File.Copy(TempPath, DesFile,true);
                }
                catch
                {
                    return false;
                }
                finally
                {
                    if (fs != null) fs.Close();
                    if (os != null) os.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// Returns the /Rotate value of 0-based page ipage, opening and closing its own reader.
        /// </summary>
        public static int CheckRotate(string srcFile, int ipage)
        {
            PdfReader reader = new PdfReader(srcFile);
            int rotate = reader.GetPageRotation(ipage + 1);
            reader.Close();
            return rotate;
        }
    }
}
