using System;
using System.Windows.Forms;

namespace fak
{
    /// <summary>
    /// Entry point. It shows Form1, whose Load handler does the whole conversion and then exits.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
