/*
 * Enables visual styles, then runs the main window with a new application object.
 */
using System;
using System.Windows.Forms;
using Trimble.Ssi.SampleApp.Forms;

namespace Trimble.Ssi.SampleApp
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(new MyApplication()));
        }
    }
}
