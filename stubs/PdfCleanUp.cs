// Stand-in for itextsharp.xtra's pdfcleanup (not served here). Real removal of the covered content
// is left out: each area is painted in its colour on its page through the stamper.
using System.Collections.Generic;

namespace iTextSharp.xtra.iTextSharp.text.pdf.pdfcleanup
{
    public class PdfCleanUpLocation
    {
        internal readonly int Page;
        internal readonly global::iTextSharp.text.Rectangle Area;
        internal readonly global::iTextSharp.text.BaseColor Color;
        public PdfCleanUpLocation(int page, global::iTextSharp.text.Rectangle area, global::iTextSharp.text.BaseColor color)
        {
            Page = page;
            Area = area;
            Color = color;
        }
    }

    public class PdfCleanUpProcessor
    {
        readonly IList<PdfCleanUpLocation> locations;
        readonly global::iTextSharp.text.pdf.PdfStamper stamper;
        public PdfCleanUpProcessor(IList<PdfCleanUpLocation> locations, global::iTextSharp.text.pdf.PdfStamper stamper)
        {
            this.locations = locations;
            this.stamper = stamper;
        }
        public void CleanUp()
        {
            foreach (PdfCleanUpLocation loc in locations)
            {
                global::iTextSharp.text.pdf.PdfContentByte cb = stamper.GetOverContent(loc.Page);
                cb.SetColorFill(loc.Color);
                cb.Rectangle(loc.Area.Left, loc.Area.Bottom, loc.Area.Width, loc.Area.Height);
                cb.Fill();
            }
        }
    }
}
