// Stand-in for PDFtoX, a native PDF-to-image library that can't be had here. Page sizes come from
// iTextSharp.LGPLv2.Core; pages are rendered by Debian's pdftoppm (poppler-utils).
extern alias lgpl;

using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using LP = lgpl::iTextSharp.text.pdf;

namespace PdfEditer
{
    public class PDFtoX
    {
        static readonly Dictionary<int, string> files = new Dictionary<int, string>();
        static readonly Dictionary<int, LP.PdfReader> readers = new Dictionary<int, LP.PdfReader>();
        static int nextHandle = 0;

        /// <summary>Returns a handle (>= 0) for the file, or -1 when it can't be read.</summary>
        public static int OpenPDF(string file, string password)
        {
            LP.PdfReader reader;
            try
            {
                reader = new LP.PdfReader(file);
            }
            catch
            {
                return -1;
            }
            int handle = nextHandle++;
            files[handle] = file;
            readers[handle] = reader;
            return handle;
        }

        public static void ClosePDF(int handle)
        {
            if (readers.ContainsKey(handle))
                readers[handle].Close();
            readers.Remove(handle);
            files.Remove(handle);
        }

        public static int GetPageNum(int handle)
        {
            return readers[handle].NumberOfPages;
        }

        /// <summary>Width in points of the page as it is shown (page counts from 1).</summary>
        public static float GetPageWidth(int handle, int page)
        {
            return readers[handle].GetPageSizeWithRotation(page).Width;
        }

        public static float GetPageHeight(int handle, int page)
        {
            return readers[handle].GetPageSizeWithRotation(page).Height;
        }

        /// <summary>
        /// Renders pages first..last to folder/name + page in four digits + ".jpg". Format 2 (JPEG)
        /// is the only one the program asks for. Returns the number of pages written.
        /// </summary>
        public static int ExportIMG(int handle, string folder, string name, int format, int xres, int yres, int first, int last, object callback)
        {
            int done = 0;
            for (int page = first; page <= last; page++)
            {
                string prefix = Path.Combine(folder, name + page.ToString("0000"));
                ProcessStartInfo psi = new ProcessStartInfo("pdftoppm",
                    "-jpeg -rx " + xres + " -ry " + yres + " -f " + page + " -l " + page +
                    " -singlefile \"" + files[handle] + "\" \"" + prefix + "\"");
                psi.UseShellExecute = false;
                using (Process p = Process.Start(psi))
                {
                    p.WaitForExit();
                    if (p.ExitCode == 0)
                        done++;
                }
            }
            return done;
        }
    }
}
