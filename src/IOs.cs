/*
 * Holds shared application flags and folder paths, and loads bitmaps from the Image folder under
 * the startup directory. GetImg tries each extension in turn and returns a new Bitmap for the
 * first file that exists, or null when none does.
 */
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PdfEditer
{
    public class IOs
    { 
        public static bool zhuce=false;
        public static bool regTemp = false;
        public static string AppPath = Application.StartupPath;
        public static string ImgPath = AppPath + "\\Image";
        public static string TempPath = "C:\\tmpPDFEditer";
        public static string TempPath2 = "C:\\tmpPDFEdit";
        /// <summary>
        /// Order matters: for a name with both a GIF and a PNG file, the GIF wins because it is
        /// checked first.
        /// </summary>
        static string[] imgType = new string[] { "GIF", "gif", "PNG", "png", "BMP", "bmp", "JPG", "jpg", "JPEG", "jpeg" };
        public static Bitmap GetImg(string name)
        {
            {   
                for (int i = 0; i < imgType.Length; i++)
                {
                    string path = ImgPath + "\\" + name + "." + imgType[i];
                    if (File.Exists(path))
                    {
                        return new Bitmap(path);
                    }
                }
            }
            return null;
        }
        public static Bitmap GetImgPage()
        {
            return GetImg("Страница#");
        }
        public static Bitmap GetImgWelcome()
        {
            return GetImg("Welcome");
        }
    }
}
