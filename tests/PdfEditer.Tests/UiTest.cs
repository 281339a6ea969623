/*
 * Base for the UI tests: each test gets a freshly shown MainForm. Helpers build small PDFs, reach
 * the form's private toolbar, lists and mouse handlers by reflection, answer modal dialogs from a
 * timer, and read pixels from saved files. Editor state lives in the static Pool, so parallel runs
 * are turned off for the assembly. All files go to one temp folder and are overwritten by name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PdfEditer.Tests
{
    /// <summary>
    /// Shows the real MainForm for each test and drives it as a user would: commands, dialogs and
    /// the edit control's mouse handlers.
    /// </summary>
    public abstract class UiTest : IDisposable
    {
        protected readonly MainForm Form;
        protected static readonly string Dir = Path.Combine(Path.GetTempPath(), "PdfEditer.Tests");

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with its own form.
        /// </summary>
        protected UiTest()
        {
            Directory.CreateDirectory(Dir);
            Form = new MainForm();
            Form.Show();
        }

        public void Dispose()
        {
            Form.Dispose();
        }

        protected static string Fill(string rgb, int w, int h)
        {
            // Fill("0 0 1", 612, 792) gives "0 0 1 rg 0 0 612 792 re f": rg sets the RGB fill
            // colour, and re f fills the whole page rectangle.
            return rgb + " rg 0 0 " + w + " " + h + " re f";
        }

        /// <summary>
        /// Writes a PDF with one page for each (width, height, /Rotate, content stream).
        /// </summary>
        protected static string MakePdf(string name, params Tuple<int, int, int, string>[] pages)
        {
            // Objects are numbered from 1 in list order: the catalog is 1, the page tree is 2, and
            // page i and its content stream are 3 + 2i and 4 + 2i.
            List<string> objs = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (3 + 2 * i) + " 0 R")) + "] /Count " + pages.Length + " >>" };
            foreach (var p in pages)
            {
                // Before this Add the list holds 2 + 2i objects, so the page becomes object Count
                // + 1 and its content becomes Count + 2.
                objs.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + p.Item1 + " " + p.Item2 + "] /Rotate " + p.Item3 + " /Contents " + (objs.Count + 2) + " 0 R >>");
                // /Length counts characters, which equals the byte count for the ASCII content the
                // tests pass.
                objs.Add("<< /Length " + p.Item4.Length + " >>\nstream\n" + p.Item4 + "\nendstream");
            }
            StringBuilder sb = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objs.Count; i++)
            {
                // Each offset is recorded before its object is appended, so it is the object's
                // starting position for the cross-reference table.
                offsets.Add(sb.Length);
                sb.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n");
            }
            int xref = sb.Length;
            // The table starts at the free entry for object 0, so it has one entry more than there
            // are objects, and each entry is a 10-digit offset.
            sb.Append("xref\n0 ").Append(objs.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (int o in offsets)
                sb.Append(o.ToString("D10")).Append(" 00000 n \n");
            // startxref points back at the table's own offset.
            sb.Append("trailer\n<< /Size ").Append(objs.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, sb.ToString());
            return path;
        }

        protected static Tuple<int, int, int, string> Page(int w, int h, int rotate, string content)
        {
            return Tuple.Create(w, h, rotate, content);
        }

        /// <summary>
        /// Blue, green and yellow pages; the last one is A4 across.
        /// </summary>
        protected static string ThreePages()
        {
            return MakePdf("three.pdf", Page(612, 792, 0, Fill("0 0 1", 612, 792)),
                Page(612, 792, 0, Fill("0 1 0", 612, 792)), Page(842, 595, 0, Fill("1 1 0", 842, 595)));
        }

        protected static T Private<T>(object o, string name)
        {
            // Reads a non-public instance field, found by name on the object's runtime type, and
            // casts it to T.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        protected static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        protected ToolStripItem Item(string name)
        {
            // Toolbar buttons are found by their Name in the form's main tool strip.
            return Private<ToolStrip>(Form, "tsMain").Items[name];
        }

        protected static ListView Rows(object listCtl)
        {
            // Both the page list and the object list keep their ListView in a field named lvList.
            return Private<ListView>(listCtl, "lvList");
        }

        protected static void Mouse(string what, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            // Calls the edit control's pbMap_MouseDown, Move or Up handler with a null sender and
            // a one-click event at (x, y).
            typeof(PageEditCtl).GetMethod("pbMap_Mouse" + what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Pool.EditerCtl, new object[] { null, new MouseEventArgs(button, 1, x, y, 0) });
        }

        protected static void Drag(int x1, int y1, int x2, int y2)
        {
            // A drag passes through its integer midpoint before the end: (100, 100) to (200, 150)
            // moves via (150, 125).
            Mouse("Down", x1, y1);
            Mouse("Move", (x1 + x2) / 2, (y1 + y2) / 2);
            Mouse("Move", x2, y2);
            Mouse("Up", x2, y2);
        }

        /// <summary>
        /// Draws with a tool and returns the new mark, which is then selected.
        /// </summary>
        protected static GdiObj Draw(UserCtlType tool, int x1, int y1, int x2, int y2)
        {
            Pool.CtlType = tool;
            Drag(x1, y1, x2, y2);
            return Pool.CurGdi;
        }

        static IEnumerable<Control> All(Control c)
        {
            // The walk is depth-first: each child is yielded before its own descendants.
            foreach (Control x in c.Controls)
                foreach (Control y in new[] { x }.Concat(All(x)))
                    yield return y;
        }

        /// <summary>
        /// Acts on the next modal dialog from inside its own loop.
        /// </summary>
        protected static void Answer(Action<Form> act)
        {
            // A Windows Forms timer ticks on the UI thread and keeps ticking inside a modal
            // dialog's message loop. That is how the callback reaches the dialog while the call
            // that opened it is still blocked.
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Modal);
                // A tick before any modal form exists waits for the next one.
                if (f == null)
                    return;
                // Disposing the timer first makes it act on one dialog only.
                t.Dispose();
                act(f);
            };
            t.Start();
        }

        protected static void AnswerText(string text)
        {
            Answer(f =>
            {
                // The text dialog must hold exactly one RichTextBox, since Single throws
                // otherwise.
                All(f).OfType<RichTextBox>().Single().Text = text;
                All(f).OfType<Button>().First(b => b.Text == "OK").PerformClick();
            });
        }

        /// <summary>
        /// Types a path into the open or save dialog and confirms it.
        /// </summary>
        protected static void AnswerFile(string path)
        {
            Answer(f =>
            {
                // The editable file-name box is the first combo box with DropDown style, and the
                // confirm button is found by its Open or Save caption.
                All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                All(f).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            });
        }

        protected string SaveAs(string name)
        {
            string path = Path.Combine(Dir, name);
            // Deleting first means any file found afterwards comes from this save.
            File.Delete(path);
            AnswerFile(path);
            Item("tsbtSave").PerformClick();
            return path;
        }

        /// <summary>
        /// Renders a page of a PDF at 72 dpi, so a pixel is a point, and reads one pixel.
        /// </summary>
        protected static Color Pixel(string pdf, int page, int x, int y)
        {
            string png = pdf + page;
            // pdftoppm renders only the given page. With -singlefile it writes png + ".png", for
            // example saved.pdf1.png, and waiting for the exit makes sure the file exists before
            // it is read.
            Process.Start(new ProcessStartInfo("pdftoppm", "-png -r 72 -f " + page + " -l " + page + " -singlefile \"" + pdf + "\" \"" + png + "\"") { UseShellExecute = false }).WaitForExit();
            using (Bitmap b = new Bitmap(png + ".png"))
                return b.GetPixel(x, y);
        }

        protected static bool Near(Color c, Color want)
        {
            // Each channel must be within 59 of the wanted one, so nearby shades of the same
            // colour pass.
            return Math.Abs(c.R - want.R) < 60 && Math.Abs(c.G - want.G) < 60 && Math.Abs(c.B - want.B) < 60;
        }
    }
}
