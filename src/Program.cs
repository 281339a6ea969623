/*
 * Starts the program by running the main window on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace PdfEditer
{
    static class Program
    {
        /// <summary>
        /// 程序入口
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
